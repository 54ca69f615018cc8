/*
 * Maps a nullable bool to a Visibility: Visible for true, and Collapsed for false or null by
 * default. A string ConverterParameter of the form "TrueValue|FalseValue", such as
 * "Visible|Hidden", replaces both defaults and is parsed without regard to case. ConvertBack
 * always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;


namespace WpfGuiHelpers
{
	public class VisibilityConverter : IValueConverter
	{
		#region IValueConverter Members

		public Object Convert(
				Object value,
				Type targetType,
				Object parameter,
				System.Globalization.CultureInfo culture)
		{
			Visibility visibilityOnTrue = Visibility.Visible;
			Visibility visibilityOnFalse = Visibility.Collapsed;

			// A parameter that is not a string keeps both defaults.
			if (parameter != null)
				extractDesiredVisibilityValues(parameter, ref visibilityOnTrue, ref visibilityOnFalse);

			Nullable<bool> val = (Nullable<bool>)value;
			if (val == true)
				return visibilityOnTrue;
			else if (val == false)
				return visibilityOnFalse;

			// Null falls through to here and so shares the false visibility; with
			// "Visible|Hidden", null gives Hidden.
			return visibilityOnFalse;
		}

		private static bool extractDesiredVisibilityValues(Object converterParameter, ref Visibility visibilityOnTrue, ref Visibility visibilityOnFalse)
		{
			bool retValue = false;
			if ((converterParameter != null) && (converterParameter is string))
			{
				string visibilities = converterParameter as string;
				// "Visible" alone splits into one name and "A|B|C" into three; both lead to the
				// FormatException below.
				string[] visibilityNames = visibilities.Split(new char[] { '|' });
				if (visibilityNames.Length == 2)
				{
					try
					{
						// Enum.Parse reports an unknown name with ArgumentException, which passes
						// through the catch below unchanged.
						visibilityOnTrue = (Visibility)Enum.Parse(typeof(Visibility), visibilityNames[0], true);
						visibilityOnFalse = (Visibility)Enum.Parse(typeof(Visibility), visibilityNames[1], true);
						retValue = true;
					}
					catch (FormatException ex)
					{
						throw new FormatException("Invalid strings specified as the ConverterParameter. Use e.g. 'Visible|Hidden'.", ex);
					}
				}
				else
				{
					throw new FormatException("Invalid strings specified as the ConverterParameter. Use e.g. 'Visible|Hidden'.");
				}
			}
			return retValue;
		}

		public Object ConvertBack(
				Object value,
				Type targetType,
				Object parameter,
				System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
