using System;
using System.Windows.Data;

namespace WpfGuiHelpers
{
    //=============================================================================
    public partial class CommonUtils
    {
        //=============================================================================
        public static unsafe void AddBackslash(ref string str)
        {
            // The length plus 2 leaves room for one appended backslash and the terminator; for a
            // length of 10 that is 12 chars, 24 bytes.
            ulong charCount = (ulong)(str.Length + 2);
            // The byte count saturates at ulong.MaxValue when doubling would overflow.
            ulong byteCount = charCount <= (ulong)long.MaxValue ? charCount * 2ul : ulong.MaxValue;
            char* buffer = (char*)Module1.aoxi(byteCount);

            // Copies the length plus 1 chars, which includes the terminator.
            SystemString2Wchar(buffer, str, (ulong)(str.Length + 1));
            AddBackslash(buffer);
            // The result is read up to the first null char.
            str = new string(buffer);
        }
    }

    /// <summary>
    /// Convert degrees to radians.
    /// </summary>
    [ValueConversion(typeof(Int32), typeof(Double))]
    public sealed class AngleDegToRadConverter : IValueConverter
    {
        //=============================================================================
        public Object Convert(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed as Double, so a boxed Int32 would throw InvalidCastException
            // here.
            Object result = Module1.drad() * (Double)value;
            GC.KeepAlive(this);
            return result;
        }
        
        //=============================================================================
        public Object ConvertBack(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Object result = Module1.dgrad() * (Double)value;
            GC.KeepAlive(this);
            return result;
        }
    }

    [ValueConversion(typeof(Int32), typeof(Double))]
    public class UnitKgToLbsConverter : IValueConverter
    {
        //=============================================================================
        public virtual Object Convert(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool isMetric = (bool)value;
            // True selects the text shown for metric units, false the text for imperial units.
            if (isMetric==true)  //2010-05-13 '==' to avoid implicit conversion compiler warning
            {
                Object result = LocalizeExtension.GetAllplotText(401084u);
                GC.KeepAlive(this);
                return result;
            }

            Object result_0 = LocalizeExtension.GetAllplotText(1400461u);
            GC.KeepAlive(this);
            return result_0;
        }

        //=============================================================================
        public virtual Object ConvertBack(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Convert kilos to pounds.
    /// </summary>
    [ValueConversion(typeof(Int32), typeof(Double))]
    public class WeightKgToLbsConverter : IValueConverter
    {
        //=============================================================================
        public virtual Object Convert(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool isMetric = Module1.apaq(Module1.apar());
            Double dbl = (Double)value;
            if (isMetric)
            {
                // 0.453592 is kilograms per pound; for example, 10 divided by 0.453592 gives about
                // 22.05.
                return dbl / 0.453592;
            }
            else
            {
                return dbl;
            }
        }

        //=============================================================================
        public virtual Object ConvertBack(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            bool isMetric = Module1.apaq(Module1.apar());
            Double dbl = (Double)value;
            if (isMetric)
            {
                // The reverse factor; for example, 22.05 times 0.453592 gives about 10.
                return dbl * 0.453592;
            }
            else
            {
                return dbl;
            }
        }
    }

    [ValueConversion(typeof(double), typeof(string))]
    public sealed partial class MillimeterToActualUnitStringConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0.0;
        }
    }

    [ValueConversion(typeof(Int32), typeof(Double))]
    public partial class DiameterToKomentarIndexConverter : IValueConverter
    {
    }

}
