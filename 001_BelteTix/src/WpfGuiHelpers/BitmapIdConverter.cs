using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfGuiHelpers
{
	[ValueConversion(typeof(Int32), typeof(String))]
	public sealed partial class BitmapIdConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // Throws on a null value; any other value gives its ToString text.
            String s = value.ToString();

            GC.KeepAlive(this);

			return s;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The id text back to its number; a text that is no number gives 0.
			Int32 id;
			Int32.TryParse(value as String, NumberStyles.Integer, CultureInfo.InvariantCulture, out id);

			GC.KeepAlive(this);

			return id;
		}
	}
}
