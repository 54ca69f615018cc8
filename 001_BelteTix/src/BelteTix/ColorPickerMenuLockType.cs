namespace BelteTix
{
    /// <summary>
    /// Which menu of the colour picker dialog stays fixed; ColorPickerControl passes it to the
    /// dialog as -1, 1, 2 or 4.
    /// </summary>
    public enum ColorPickerMenuLockType
    {
        None,
        Filling,
        FillingLine,
        PatternHatching
    }

    /// <summary>
    /// Colours cross to native dialogs as Win32 COLORREF values (0x00BBGGRR).
    /// </summary>
    public static class ColorInteropExtensions
    {
        public static int ToInterop(this System.Windows.Media.Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }

        public static System.Windows.Media.Color ToWpf(this int colorRef)
        {
            return System.Windows.Media.Color.FromRgb((byte)(colorRef & 0xFF), (byte)((colorRef >> 8) & 0xFF), (byte)((colorRef >> 16) & 0xFF));
        }
    }
}
