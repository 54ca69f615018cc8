/*
 * Links a group of radio buttons to one integer index: each button's ConverterParameter holds its
 * index, either as an int or as a numeric string, and the button is checked when the bound value
 * equals it.
 */
using System;
using System.Windows.Data;

namespace WpfGuiHelpers
{
	[ValueConversion(typeof(int), typeof(bool))]
	public class RadioButtonIndexConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
		 System.Globalization.CultureInfo culture)
		{
			bool isChecked = false;

			int indexValue = (int)value;
			int desiredIndex = 0;
			// TryParse leaves 0 on failure, so a parameter of "abc" matches index 0.
			if (parameter is string)
				Int32.TryParse(parameter as string, out desiredIndex);
			else
				desiredIndex = (int)parameter;

			if (indexValue == desiredIndex)
				isChecked = true;
			return isChecked;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
		 System.Globalization.CultureInfo culture)
		{
			bool myValue = (bool)value;
			int retVal = 0;
			if (parameter is string)
				Int32.TryParse(parameter as string, out retVal);
			else
				retVal = (int)parameter;

			// Only the newly checked button writes its index: with parameter "2", checking sets
			// the source to 2, while unchecking changes nothing.
			if (myValue == true)
				return retVal;
			else
				return Binding.DoNothing;
		}
	}
}
