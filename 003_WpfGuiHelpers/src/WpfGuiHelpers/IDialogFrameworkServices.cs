using System.Windows.Controls;

namespace WpfGuiHelpers
{
    /// <summary>
    /// What the host supplies through DialogFrameworkServices.Instance: its icons by bitmap id and
    /// the current screen DPI.
    /// </summary>
    public interface IDialogFrameworkServices
    {
        Image GetDormerioIcon(int dormerioIconID);

        /// <summary>
        /// A new image for the id, with the size and enabled state of the given one.
        /// </summary>
        Image RebuildDormerioIcon(Image image, int dormerioIconID);

        double GetCurrentDPISetting();

        double GetCurrentDPIScaling();
    }
}
