/*
 * String helpers and WPF value converters for bindings. AddBackslash copies a managed string into
 * a native char buffer, appends a backslash there and reads the result back. The converters map
 * bound values through Module1 calls, localized texts, a native string forwarder or a
 * ';'-separated list passed as the converter parameter.
 */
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
            // The length plus 2 leaves room for the text, one added backslash and the terminating
            // null. For example, "C:\temp" has 7 chars, so the buffer gets 9.
            ulong charCount = (ulong)(str.Length + 2);
            // Each char takes two bytes. The byte count becomes ulong.MaxValue when doubling would
            // overflow.
            ulong byteCount = charCount <= (ulong)long.MaxValue ? charCount * 2ul : ulong.MaxValue;
            char* buffer = (char*)Module1.aoxi(byteCount);

            // A count of Length + 1 copies every char and the null. For "C:\temp" the null lands
            // at index 7, and AddBackslash then writes '\' at 7 and the null at 8, which still
            // fits in the 9 chars.
            SystemString2Wchar(buffer, str, (ulong)(str.Length + 1));
            AddBackslash(buffer);
            // The string constructor reads up to the first null. An empty input stays empty, and a
            // path that already ends in '\' comes back unchanged.
            str = new string(buffer);
        }

        // Copies at most count - 1 chars of str and a terminating null char into buffer.
        static unsafe void SystemString2Wchar(char* buffer, string str, ulong count)
        {
            ulong i = 0;
            // The loop stops at count - 1 or at the end of str, whichever comes first, so the null
            // written afterwards always stays inside count.
            for (; (i + 1 < count) && (i < (ulong)str.Length); i++)
                buffer[i] = str[(int)i];
            buffer[i] = '\0';
        }

        // Appends a backslash to the null-terminated text in buffer unless it is empty or already
        // ends with one; the buffer needs room for one more char.
        static unsafe void AddBackslash(char* buffer)
        {
            int length = 0;
            while (buffer[length] != '\0')
                length++;
            // A length of 0 skips the append, so an empty string gets no backslash.
            if ((length > 0) && (buffer[length - 1] != '\\'))
            {
                buffer[length] = '\\';
                buffer[length + 1] = '\0';
            }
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
            // The unboxing cast needs a boxed Double. The result is that value times
            // Module1.drad().
            Object result = Module1.drad() * (Double)value;
            GC.KeepAlive(this);
            return result;
        }
        
        //=============================================================================
        public Object ConvertBack(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back multiplies by Module1.dgrad() instead.
            Object result = Module1.dgrad() * (Double)value;
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Turns a bool into one of two localized texts from LocalizeExtension.GetDormerioText, one id
    /// for true and the other for false.
    /// </summary>
    [ValueConversion(typeof(Int32), typeof(Double))]
    public class UnitKgToLbsConverter : IValueConverter
    {
        //=============================================================================
        public virtual Object Convert(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool, or this cast throws.
            bool isMetric = (bool)value;
            if (isMetric==true)  //2010-05-13 '==' to avoid implicit conversion compiler warning
            {
                Object result = LocalizeExtension.GetDormerioText(401084u);
                GC.KeepAlive(this);
                return result;
            }

            Object result_0 = LocalizeExtension.GetDormerioText(1400461u);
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
            // Module1.apaq(Module1.apar()) decides the unit system at each call, not once per
            // converter.
            bool isMetric = Module1.apaq(Module1.apar());
            Double dbl = (Double)value;
            if (!isMetric)
            {
                // 0.453592 kg is one pound, so 10 kg becomes about 22.046 lbs. ConvertBack
                // multiplies by the same factor, which turns 22.046 back into about 10.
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
            if (!isMetric)
            {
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
        /// <summary>
        /// A length in millimetres as the host writes it in its current unit (millimetres or
        /// inches).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing with the invariant culture reads "12.5" the same way on every machine. The
            // number is then formatted by StringConvertForwarder.GetStringFromDouble_MmOrInch.
            string result = new NativeCallForwarders.StringConvertForwarder().GetStringFromDouble_MmOrInch(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
            GC.KeepAlive(this);
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return 0.0;
        }
    }

    [ValueConversion(typeof(Int32), typeof(Double))]
    public partial class DiameterToKomentarIndexConverter : IValueConverter
    {
        /// <summary>
        /// The index of the diameter in the list the parameter gives, e.g. 12 with "8;10;12;14"
        /// gives 2; a diameter not in the list gives -1.
        /// </summary>
        public virtual Object Convert(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            double diameter = System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            // IndexOf compares doubles exactly: 12 matches "12" or "12.0" but not "12.01". A null
            // parameter gives an empty list and so -1.
            return Array.IndexOf(diametersOf(parameter), diameter);
        }

        /// <summary>
        /// The diameter at the index in the parameter's list; an index outside the list leaves the
        /// source unchanged.
        /// </summary>
        public virtual Object ConvertBack(
          Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            double[] diameters = diametersOf(parameter);
            int index = System.Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
            // With "8;10;12;14", index 3 gives 14, while index 4 or -1 gives Binding.DoNothing.
            return ((index >= 0) && (index < diameters.Length)) ? (Object)diameters[index] : Binding.DoNothing;
        }

        // The parameter lists the diameters separated by ';', written with a decimal point.
        static double[] diametersOf(Object parameter)
        {
            // A parameter that is not a string counts as an empty list.
            string list = (parameter as string) ?? string.Empty;
            // Empty entries are dropped, so "8;;10;" gives two diameters. An item that is not a
            // number makes double.Parse throw.
            return Array.ConvertAll(list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries),
                                    item => double.Parse(item, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

}
