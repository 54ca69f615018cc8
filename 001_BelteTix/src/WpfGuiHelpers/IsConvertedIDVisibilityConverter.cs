/*
 * Maps a bool binding value to Visibility for one-way bindings: true shows the element, and false
 * collapses it, so it also gives up its layout space instead of just being hidden.
 */
using System;
using System.Windows.Data;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Converts IsConvertedId to Visibility
    /// </summary>
    [ValueConversion(typeof(int), typeof(double))]
    public sealed partial class IsConvertedIDVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// A converted id shows the element; anything else collapses it.
        /// </summary>
        public object Convert(object value, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            // Unlike the bitmap converter, a null or non-bool value does not throw here; it falls
            // through to Collapsed.
            return (value is bool && (bool)value) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back throws, so a two-way binding through this converter fails.
            throw new InvalidOperationException("With high probability, it makes no sense to convert " +
                                                "visibility back");
        }
    }
}
