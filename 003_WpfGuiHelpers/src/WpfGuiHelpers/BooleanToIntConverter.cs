/*
 * Maps a nullable bool to one of three settable integers for binding, and maps an integer back to
 * true, false or null by comparing it with those same values.
 */
using System;
using System.Windows.Data;

namespace WpfGuiHelpers
{
	public class BooleanToIntConverter : IValueConverter
	{
		public BooleanToIntConverter()
		{
			True = 1;
			False = 0;
			Undeterminated = -1;
		}

		public int True { get; set; }

		public int False { get; set; }

		public int Undeterminated { get; set; }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value yields Undeterminated, while a value that is neither a bool nor null
			// throws on this cast.
			Nullable<bool> rVal = (Nullable<bool>)value;
			if (rVal == true)
				return True;
			else if (rVal == false)
				return False;

			return Undeterminated;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// If True and False hold the same number, this test wins and false is never returned.
			if (((int)value) == True)
				return true;
			else if (((int)value) == False)
				return false;

			return null;
		}

	}
}
