/*
 * Given a TextBlock, measures its text with the block's font settings and returns the text when it
 * is wider than the available width, so a tooltip can show text that was cut off; otherwise it
 * returns null. A System.Windows.Size parameter replaces the block's actual size as the available
 * area.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;
using System.Threading;
using System.Globalization;
using System.Windows.Controls;

namespace WpfGuiHelpers
{
	public class ToolTipTextTrimConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			TextBlock textBlock = value as TextBlock;
			// Before layout, ActualHeight is still 0, so no tooltip is produced.
			if (textBlock == null || textBlock.ActualHeight <= 0)
				return null;

			Typeface typeface = new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
			var formatttedText = new FormattedText(
				textBlock.Text,
				Thread.CurrentThread.CurrentCulture,
				textBlock.FlowDirection,
				typeface,
				textBlock.FontSize,
				textBlock.Foreground,
				VisualTreeHelper.GetDpi(textBlock).PixelsPerDip
				);

			double actualWidth = textBlock.ActualWidth;
			double actualHeight = textBlock.ActualHeight;
			if (parameter != null && parameter is System.Windows.Size)
			{
				actualWidth = ((System.Windows.Size)parameter).Width;
				actualHeight = ((System.Windows.Size)parameter).Height;
			}


			formatttedText.MaxTextHeight = actualHeight;

			// Example: text measuring 180 pixels in a block 150 wide returns the text, while 120
			// pixels in the same block returns null.
			if (formatttedText.Width > actualWidth)
				return textBlock.Text;   // Text trimmed, display it via tooltip
			else
				return null;    // Text not trimmed, no tooltip required
		}

		/// <summary>
		/// Passes the value through unchanged.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}

		#endregion
	}
}
