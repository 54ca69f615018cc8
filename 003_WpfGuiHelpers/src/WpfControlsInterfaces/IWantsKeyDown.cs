namespace WpfControlsInterfaces
{
    /// <summary>
    /// A control that may keep a key for itself: the palette's key handling asks the focused
    /// control before it acts on the key (a Win32 virtual-key code).
    /// </summary>
    public interface IWantsKeyDown
    {
        bool WantsKeyDown(uint keyId);
    }
}
