using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace WpfGuiHelpers
{
  /// <summary>
  /// Length converter for textual data
  /// </summary>
  [ValueConversion(typeof(int), typeof(double))]
  public sealed partial class TextLengthConverter : IValueConverter
  {
      /// <summary>
      /// The width of the given number of characters: the count times the standard digit width.
      /// </summary>
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
          return System.Convert.ToInt32(value, CultureInfo.InvariantCulture) * TextTools.StandardCharWidth;
      }

      /// <summary>
      /// Convert back iValueConverter
      /// </summary>
      /// <param name="value"></param>
      /// <param name="targetType"></param>
      /// <param name="parameter"></param>
      /// <param name="culture"></param>
      /// <returns></returns>
      public object ConvertBack(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
      {
          // The conversion is one way only, so bindings using this converter must be OneWay.
          throw new System.InvalidOperationException("With high probability, it makes no sense to convert"
              + " text width into text characters count");
      }
  }
}
