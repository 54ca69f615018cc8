// Stand-in for the CAD host's configuration resources (the settings it reads at start-up). Only the
// switch that turns on the timing of dialog initialisation is read by the dialog framework; it is off
// unless set.
public sealed class DormerioConfigResources
{
    public static DormerioConfigResources Instance { get; } = new DormerioConfigResources();

    public bool TimeInitExcMsgBox { get; set; }
}
