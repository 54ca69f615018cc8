/*
 * Binds a group of radio buttons to a nullable bool: each button passes true or false as
 * ConverterParameter and is checked only when the value equals it, so null checks none.
 */
using System;
using System.Windows.Data;

namespace WpfGuiHelpers
{
	[ValueConversion(typeof(Nullable<bool>), typeof(bool))]
	public class ExtendedRadioButtonCheckedConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
		 System.Globalization.CultureInfo culture)
		{
			bool result = System.Convert.ToBoolean(parameter);

			Nullable<bool> val = (Nullable<bool>)value;
			if (val.HasValue)
			{
				return val.Value.Equals(result);
			}
			else
				return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
		 System.Globalization.CultureInfo culture)
		{
			// Only a button becoming checked writes its parameter back; unchecking or null returns
			// Binding.DoNothing, so the source keeps the value set by the other button.
			bool result = System.Convert.ToBoolean(parameter);

			Nullable<bool> val = (Nullable<bool>)value;
			if (val.HasValue)
			{
				return val.Value.Equals(true) ? result : Binding.DoNothing;
			}
			else
				return Binding.DoNothing;
		}
	}
}
