/*
 * Maps a bool binding value to an integer id: true yields 8500 and false yields 0. A null or
 * non-bool value makes the cast throw, and conversion back is refused.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Converts default icon to empty icon
    /// </summary>
    [ValueConversion(typeof(int), typeof(double))]
    public sealed class IsConvertedIDBitmapConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            bool isConvertedId = (bool)value;

            int ret = isConvertedId
                ? 8500
                : 0;

            // The result is always a boxed int, whatever target type the binding asks for.
            return ret;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Throws on purpose, so this converter only suits one-way bindings.
            throw new InvalidOperationException("With high probability, it makes no sense to convert " +
                                                "bitmap id back");
        }
    }
}
