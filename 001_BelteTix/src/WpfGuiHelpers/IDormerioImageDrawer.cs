using System;
using System.Windows.Controls;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Draws the picture of a DormerioImage into a device context; VisualAspectsChanged asks the
    /// image to draw again.
    /// </summary>
    public interface IDormerioImageDrawer
    {
        bool DrawItem(IntPtr pDestinationDC, int width, int height, Image pImageToDraw);

        event Action VisualAspectsChanged;
    }
}
