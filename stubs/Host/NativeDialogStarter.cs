// Stand-in for NativeDialogStarter of the host's WpfDialogService library: the base of the small
// classes that carry their values into one of the host's native dialogs and back. The host opens
// the native dialog that belongs to the derived class; without a host there is no such dialog, so
// ShowDialog reports that nothing was confirmed and the values stay as they were.
namespace WpfDialogService.Library
{
    public class NativeDialogStarter
    {
        public virtual bool ShowDialog()
        {
            return false;
        }
    }
}
