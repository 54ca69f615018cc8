namespace WpfCustomControls
{
    /// <summary>
    /// Which icon an InfoIconInformation is shown with.
    /// </summary>
    public enum IconTypeEnum
    {
        InfoIcon,
        WarningIcon
    }
}
