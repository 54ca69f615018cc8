/*
 * Checks a radio button when a bool source equals the button's ConverterParameter, and writes that
 * parameter back when the button is checked; unchecking returns Binding.DoNothing.
 */
using System;
using System.Windows.Data;

namespace WpfGuiHelpers
{
	[ValueConversion(typeof(bool), typeof(bool))]
	public class RadioButtonCheckedConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
		 System.Globalization.CultureInfo culture)
		{
			bool result = System.Convert.ToBoolean(parameter);
			// A null value throws here, because Equals is called on it.
			return value.Equals(result);
		}

		public object ConvertBack(object value, Type targetType, object parameter,
		 System.Globalization.CultureInfo culture)
		{
			bool result = System.Convert.ToBoolean(parameter);
			return (value.Equals(true)) ? result : Binding.DoNothing;
		}
	}
}
