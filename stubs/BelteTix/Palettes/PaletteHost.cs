// Stand-ins for the managed side of the CAD host's palette framework that 001's palette glue
// (PaletteHandling.cpp.cs) reaches: the palette container page's view model and the MVVM helper of a
// native palette's WPF content (only held through GC handles here), the palette's key-down handler,
// and the focus distributor between the host's palettes. Both handlers are the host's; without a host
// keys are left unhandled (0) and focus is not moved.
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
    public int InvokeOnKeyDown(uint keyId) => 0;
}

public sealed class FocusDistributor
{
    public static FocusDistributor Instance { get; } = new FocusDistributor();

    /// <summary>
    /// Puts the focus into the host's current palette; returns whether it did.
    /// </summary>
    public bool InvokeSetFocus() => false;

    /// <summary>
    /// Gives the focus once to the libraries palette.
    /// </summary>
    public void SetFocusForLibrariesPalettesOneShot()
    {
    }
}
