/*
 * Gives dialog code WPF images and display scale values through IDialogFrameworkServices. Icons
 * become BelteTix.DormerioImage instances keyed by an ID. The DPI figures come from
 * Module1.GetDpiScale, called with isX false.
 */
#define DEBUG

using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using WpfGuiHelpers;

class DialogFrameworkServicesImpl : IDialogFrameworkServices
{
    public virtual Image GetDormerioIcon(int dormerioIconID)
    {
        var image = new BelteTix.DormerioImage();
        image.NemBitmapId = dormerioIconID;
        return image;
    }

    /// <summary>
    /// Builds a new image instead of changing the given one. Size and enabled state are copied from
    /// the old image before RebuildImage runs.
    /// </summary>
    public virtual Image RebuildDormerioIcon(Image image, int dormerioIconID)
    {
        var assignedImage = new BelteTix.DormerioImage();
        assignedImage.NemBitmapId = dormerioIconID;
        assignedImage.Width = image.Width;
        assignedImage.Height = image.Height;
        assignedImage.IsEnabled = image.IsEnabled;
        assignedImage.RebuildImage();
        return assignedImage;
    }

    public virtual double GetCurrentDPISetting()
    {
        // The scale times 96, the base WPF DPI, so a scale of 1.5 gives 144.
        double retVal = Module1.GetDpiScale(/*isX = */ false) * 96.0;
        GC.KeepAlive(this);
        return retVal;
    }

    public virtual double GetCurrentDPIScaling()
    {
        double retVal = Module1.GetDpiScale(/*isX = */ false);
        GC.KeepAlive(this);
        return retVal;
    }
}
