using System;
using System.Windows;
using BelteTix;

internal partial class Module1
{
    /// <summary>Checks if the object is a DormerioTabControl.</summary>
    internal static Boolean IsAllplanTabControl(object u)
    {
        // Derived types also pass, and null gives false rather than throwing.
        return (u as DormerioTabControl) != null;
    }

    /// <summary>Checks if the object is a FrameworkElement.</summary>
    internal static Boolean IsFrameworkElement(object u)
    {
        return (u as FrameworkElement) != null;
    }

    /// <summary>Checks if the dependency object is a mask window.</summary>
    internal static Boolean IsMaskWindow(DependencyObject u)
    {
        // A null argument yields false.
        return (u as CNemMaskeWpfWindow) != null;
    }

    /// <summary>Checks if the object is a DormerioStandardDialogBar.</summary>
    internal static Boolean IsStandardDialogBar(object u)
    {
        return (u as DormerioStandardDialogBar) != null;
    }
}
