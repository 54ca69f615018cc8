/*
 * Turns an integer binding value into display content: values from 0 to 255 pass through
 * unchanged, and every other value is replaced by one fixed localized string looked up through
 * LocalizeExtension. Conversion back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Converts ID from Dormerio API to string from resource file using LocalizeExtension
    /// </summary>
    [ValueConversion(typeof(int), typeof(double))]
    public sealed class FillingTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // The value must be a boxed int; null or any other type makes this unboxing throw.
            int ret = (int)value;

            // The unsigned cast folds both range checks into one comparison. A negative value
            // wraps to a large number, so -1 becomes 4294967295 and fails just as 300 does, while
            // 0 and 255 pass.
            if ((uint)ret <= 255)
            {
                return value;
            }

            // Every out-of-range value maps to this same resource id; nothing in it depends on the
            // input.
            LocalizeExtension localizeExtension = new LocalizeExtension
            {
                Id = 1000055.ToString()
            };

            // ProvideValue is called without a service provider, and a result that is not a string
            // becomes null.
            string     objStr = localizeExtension.ProvideValue(null) as string;

            GC.KeepAlive(this);
            return objStr;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Binding back throws, so only one-way bindings can use this converter.
            throw new InvalidOperationException("With high probability, it makes no sense to convert " +
                                                "text to ID");
        }
    }
}
