/*
 * Carries a click on a standard dialog bar button to an event handler. The first group names the
 * adapter and the clicked button, and the second group starts at defaults that the handler can
 * overwrite to ask for changes in return.
 */
using System.Collections.Generic;

namespace WpfGuiHelpers
{
    public class DormerioStandardDialogBarAdapterArgs
    {
        #region Required as input
        public IDormerioStandardDialogBarAdapter Adapter; // required as input
        public BelteTix.DormerioStandardDialogBar.SDBButtonType ClickedButton;
        public System.EventArgs AdditionalEventArgs;
        #endregion

        #region Can be set in event handler as response to argument
        /// <summary>
        /// Only this field starts true. The lists, focus fields, tooltips and rename dictionary
        /// start null or false, and the bitmap IDs start at zero, so a handler sets just what it
        /// needs.
        /// </summary>
        public bool RequireDefaultFileOpenSaveDialog = true;
        public IList<BelteTix.DormerioStandardDialogBar.SDBButtonType> ButtonsToMakeVisible = null;
        public IList<BelteTix.DormerioStandardDialogBar.SDBButtonType> ButtonsToMakeDisabled = null;
        public System.Enum ButtonToMakeFocused = null;
        public bool SettingButtonToMakeFocused = false;
        public string CustomIconToolTip;
        public int CustomIconBitmapId;
        public string CustomIcon2ToolTip;
        public int CustomIcon2BitmapId;
        public string CustomIconToggleToolTip;
        public int CustomIconToggleBitmapId;
        public string CustomIconRightToolTip;
        public int CustomIconRightBitmapId;
        public Dictionary<BelteTix.DormerioStandardDialogBar.SDBButtonType, string> ButtonsToRename;
        #endregion
    }
}
