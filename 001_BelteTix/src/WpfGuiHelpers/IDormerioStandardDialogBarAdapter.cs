using BelteTix;

namespace WpfGuiHelpers
{
    /// <summary>
    /// What a dialog bar query command can ask of the adapter that sent it the query.
    /// </summary>
    public interface IDormerioStandardDialogBarAdapter
    {
        void RequeryButtonsVisibility();

        void RequeryButtonsEnabling();

        void RequeryButtonFocusing();

        void InvokeButtonClick(DormerioStandardDialogBar.SDBButtonType buttonToClick);
    }
}
