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
        /// Binding is one-way only; the TwoWay mode would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
                                  object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException("With high probability, it makes no sense to convert " +
                                                "visibility back");
        }
    }
}
