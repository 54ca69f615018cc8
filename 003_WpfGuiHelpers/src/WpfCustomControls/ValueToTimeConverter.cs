/*
 * One-way binding converter that formats the bound value through TimeLine.GetTimeString_MS;
 * converting back always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfCustomControls
{
    public class ValueToTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unbox requires a boxed double; an int or another type throws
            // InvalidCastException.
            return TimeLine.GetTimeString_MS((double)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
