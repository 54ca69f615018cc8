/*
 * Turns an ItemPosition into a CornerRadius so a row of items looks like one rounded strip: First
 * rounds its left corners by 4, Last its right corners, and Middle none.
 */
using System;
using System.Windows;
using System.Windows.Data;
using ObvoNia.WPF.Essentials.Extensions;

namespace WpfGuiHelpers
{
	public class CornerRadiusConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// An ItemPosition outside the three cases keeps this zero radius.
			CornerRadius cr = new CornerRadius();

			switch ((ItemPosition)value)
			{
				case ItemPosition.First:
					cr = new CornerRadius(4, 0, 0, 4);
					break;
				case ItemPosition.Middle:
					cr = new CornerRadius(0);
					break;
				case ItemPosition.Last:
					cr = new CornerRadius(0, 4, 4, 0);
					break;
			}

			return cr;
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
