/*
 * Converts a double to an int for display and parses text back to an int.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace WpfGuiHelpers
{
	[ValueConversion(typeof(Double), typeof(Int32))]
	public sealed class DoubleToIntConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Double stepWidth = (Double)value;
			// The cast truncates toward zero, so 3.9 gives 3 and -3.9 gives -3.
			return (int)stepWidth;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			String strStepWidth = value as String;

			int stepWidth = 0;

			// Input that is not a string, or that does not parse, returns 0.
			if (strStepWidth != null)
				Int32.TryParse(strStepWidth, out stepWidth);

			return stepWidth;
		}
	}
}
