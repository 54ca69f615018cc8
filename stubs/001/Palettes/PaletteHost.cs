// Stand-ins for the managed side of the CAD host's palette framework that 001's palette glue
// (PaletteHandling.cpp.cs) reaches: the palette container page's view model and the MVVM helper of a
// native palette's WPF content (only held through GC handles here), the registration of the palette's
// key-down handler, and the focus distributor between the host's palettes. The host registers its
// handlers; without a host none is registered, so keys are left unhandled (0) and focus is not moved.
using System;

public class PaletteContainerPageViewModel
{
}

public class PaletteForWPFContentMVVMHelper
{
}

public sealed class PaletteKeyDownRegistration
{
    public static PaletteKeyDownRegistration Instance { get; } = new PaletteKeyDownRegistration();

    /// <summary>
    /// The palette's key handler: takes the virtual-key code, returns what the native palette gets.
    /// </summary>
    public Func<uint, int> OnKeyDown { get; set; }

    public int InvokeOnKeyDown(uint keyId)
    {
        Func<uint, int> handler = OnKeyDown;
        return handler != null ? handler(keyId) : 0;
    }
}

public sealed class FocusDistributor
{
    public static FocusDistributor Instance { get; } = new FocusDistributor();

    /// <summary>
    /// Puts the focus into the host's current palette; returns whether it did.
    /// </summary>
    public Func<bool> SetFocus { get; set; }

    /// <summary>
    /// Set by the host: gives the focus once to the libraries palette.
    /// </summary>
    public Action SetFocusForLibrariesPalettes { get; set; }

    public bool InvokeSetFocus()
    {
        Func<bool> setFocus = SetFocus;
        return setFocus != null && setFocus();
    }

    public void SetFocusForLibrariesPalettesOneShot()
    {
        Action setFocus = SetFocusForLibrariesPalettes;
        if (setFocus != null)
            setFocus();
    }
}
