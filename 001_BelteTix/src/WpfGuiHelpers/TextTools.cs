using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Controls;

namespace WpfGuiHelpers
{
      /// <summary>
      /// Helper for std digits length determination
      /// </summary>
    public class TextTools
    {
        /// <summary>
        /// Standard digits length (cached, for overall speed increase)
        /// </summary>
      static double? m_StandardCharWidth = null;

      /// <summary>
      /// Calculate/obtain the standard digit width
      /// </summary>
      public static double StandardCharWidth
      {
          get
          {
              // Measured once per process and cached; DPI or font changes after the first call are
              // not picked up.
              if (m_StandardCharWidth == null)
              {
                  // measure the width of a digit in the default window font
                  Window oWindow = new Window();
                  // The DPI is taken from a new window that is never shown; the resulting width is
                  // in device-independent units.
                  var dpi = VisualTreeHelper.GetDpi(oWindow);
                  FormattedText formattedText = new FormattedText(
                      "8",
                      CultureInfo.InvariantCulture,
                      FlowDirection.LeftToRight,
                      new Typeface(oWindow.FontFamily,
                          oWindow.FontStyle,
                          oWindow.FontWeight,
                          oWindow.FontStretch),
                      oWindow.FontSize,
                      Brushes.Black,
                      dpi.PixelsPerDip);

                  m_StandardCharWidth = formattedText.Width;
              }
              return m_StandardCharWidth.GetValueOrDefault();
          }
      }
    }
}
