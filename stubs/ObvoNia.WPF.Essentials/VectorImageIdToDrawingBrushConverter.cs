// Stand-in for VectorImageIdToDrawingBrushConverter of the host's ObvoNia.WPF.Essentials assembly:
// turns a vector icon id into the icon's brush through IconResources.
using System;
using System.Globalization;
using System.Windows.Data;

namespace ObvoNia.WPF.Essentials
{
    public class VectorImageIdToDrawingBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IconResources.GetIconBrush(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
