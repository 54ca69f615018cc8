namespace BelteTix
{
    /// <summary>
    /// Gives native code the window handle of a WPF HwndSource.
    /// </summary>
    public unsafe interface IHwndSourceWrapper
    {
        WindowHandle* GetHwnd();

        bool IsValid();
    }
}
