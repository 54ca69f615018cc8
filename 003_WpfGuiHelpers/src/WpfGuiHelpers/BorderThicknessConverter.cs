/*
 * Turns an ItemPosition into a border Thickness so neighbouring items share edges: First and
 * Middle leave out the right edge, and Last gets all four sides.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ObvoNia.WPF.Essentials.Extensions;

namespace WpfGuiHelpers
{
	public class BorderThicknessConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Any ItemPosition outside the cases below keeps this all-zero Thickness.
			Thickness th = new Thickness();

			switch ((ItemPosition)value)
			{
				case ItemPosition.First:
				case ItemPosition.Middle:
					th = new Thickness(1, 1, 0, 1);
					break;
				case ItemPosition.Last:
					th = new Thickness(1);
					break;
			}

			return th;
		}

		/// <summary>
		/// Ignores its input and always returns First.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return ItemPosition.First;
		}
	}
}
