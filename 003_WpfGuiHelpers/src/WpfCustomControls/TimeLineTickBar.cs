/*
 * Draws a time ruler over a TickBar's Minimum to Maximum range, with values treated as
 * milliseconds. It draws short and long ticks, labels at long ticks, an end mark labelled with the
 * range length, and a bottom line. OnRender picks the tick spacing from the pixels-per-millisecond
 * ratio and steps across the width. It skips labels that would crowd each other or the end label.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WpfCustomControls
{
    public class TimeLineTickBar : TickBar
    {
        private SolidColorBrush blue_2;
        private SolidColorBrush grey_1;

        private int largeLineLength = 8;
        private int shortLineLength = 4;
        private int margin = 3;
        private int textHeight = 10;

        private int tickBarHeight;

        public TimeLineTickBar()
            : base()
        {
            var resourceDict = new ResourceDictionary();
            // Brushes come from a style dictionary loaded by pack URI; if a key is missing, the as
            // cast leaves that brush null.
            resourceDict.Source = new Uri("pack://application:,,,/ObvoNia_WPFStyles;component/SnowWhiteStyles/BrushesSnowWhite.xaml");
            blue_2 = resourceDict["Brush_Color_Blue_2"] as SolidColorBrush;
            grey_1 = resourceDict["Brush_Color_Gray_1"] as SolidColorBrush;

            // 8 + 10 + 2 * 3 = 24 pixels; labels start at y = 3 and long ticks run from y = 16 to
            // the bottom.
            tickBarHeight = largeLineLength + textHeight + 2 * margin;

            Height = tickBarHeight;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Range length in milliseconds; when it is zero or negative, the tick loop draws
            // nothing.
            double w = Maximum - Minimum;

            // A sample label measured only for its width, which is used to space the labels.
            FormattedText ft = new FormattedText("00:00:00", CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), textHeight, grey_1, VisualTreeHelper.GetDpi(this).PixelsPerDip);

            double textWidth = ft.Width;

            double WertAbstand = 60000; //ms
            double WertAbstandGross = 60000 * 10; //ms

            // The checks run in rising order, so the last threshold passed wins. For example, 600
            // px over 60000 ms gives a ratio of 0.01, which passes 0.0035 but not 0.01, so ticks
            // fall every 1000 ms and long ticks every 10000 ms.
            if ((ActualWidth / w) > 0.0003)
            {
                WertAbstand = 10000;
                WertAbstandGross = 60000;            
            }

            if ((ActualWidth / w) > 0.001)
            {
                WertAbstand = 5000;
                WertAbstandGross = 30000;
            }

            if ((ActualWidth / w) > 0.0035)
            {
                WertAbstand = 1000;
                WertAbstandGross = 10000;
            }

            if ((ActualWidth / w) > 0.01)
            {
                WertAbstand = 500;
                WertAbstandGross = 5000;
            }

            if ((ActualWidth / w) > 0.03)
            {
                WertAbstand = 100;
                WertAbstandGross = 1000;
            }

            double xPos = 0;
            double lastTextPos = 0;
            bool firstDraw = true;

            //draw tick lines
            for (double i = this.Minimum; i < this.Maximum; i += WertAbstand)
            {
                if (i == this.Minimum)
                    xPos = 0;
                else
                    xPos = xPos + ((ActualWidth) / (w / WertAbstand));

                int lineHeight = shortLineLength;

                int rest;
                // A tick is long when its absolute value, truncated to int, is a multiple of the
                // long spacing; the count does not start from Minimum.
                Math.DivRem((int)i, (int)WertAbstandGross, out rest);

                if (rest == 0)
                {
                    lineHeight = largeLineLength;

                    //check if text is too big for following tick line or draw area
                    if ((firstDraw || xPos - lastTextPos > textWidth * 1.3) && xPos < ActualWidth - textWidth * 1.3)
                    {
                        ft = new FormattedText(TimeLine.GetTimeString_MS(i), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            new Typeface("Segoe UI"), textHeight, grey_1, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                        dc.DrawText(ft, new Point((int)(xPos - ft.Width / 2), margin));

                        lastTextPos = xPos;
                        firstDraw = false;
                    }
                }

                // Whole pixel minus 0.5 centres the 1-pixel pen on a pixel column so the line
                // renders sharp.
                dc.DrawLine(new Pen(blue_2, 1), new Point((int)xPos - 0.5, tickBarHeight - lineHeight), new Point((int)xPos - 0.5, tickBarHeight));
            }

            //right margin
            dc.DrawLine(new Pen(blue_2, 1), new Point((int)ActualWidth - 0.5, tickBarHeight - largeLineLength), new Point((int)ActualWidth - 0.5, tickBarHeight));

            // The end label shows the range length w, not Maximum.
            ft = new FormattedText(TimeLine.GetTimeString_MS(w), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), textHeight, grey_1, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawText(ft, new Point((int)(ActualWidth - ft.Width / 2), margin));

            //draw bottom line
            dc.DrawLine(new Pen(blue_2, 1), new Point(-0.5, tickBarHeight - 0.5), new Point((int)ActualWidth - 0.5, tickBarHeight - 0.5));
        }
    }
}
