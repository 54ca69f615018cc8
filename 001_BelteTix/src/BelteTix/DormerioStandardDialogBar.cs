namespace BelteTix
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    //-----------------------------------------------------------------------------------
    // Class DormerioStandardDialogBar
    //-----------------------------------------------------------------------------------
    /// <summary>
    /// The row of standard buttons (OK, Cancel, Apply, ...) at the bottom of a dialog or palette.
    /// It holds one button per SDBButtonType; a button is shown only after SetHasButtonId switched
    /// it on. Each button carries its type as ablauf number in bereich 65535, so a click reaches
    /// the dialog like any other button click.
    /// </summary>
    public class DormerioStandardDialogBar : DockPanel
    {
        /// <summary>
        /// The buttons of the bar; the value of each type is the button id used by the dialogs.
        /// </summary>
        public enum SDBButtonType
        {
            eAPPLY_BUTTON = 1,
            ePP_OK_BUTTON,
            ePP_CANCEL_BUTTON,
            ePP_PLOT_BUTTON,
            ePP_ARCHIVE_BUTTON,
            eCANCEL_BUTTON,
            eOK_BUTTON,
            eAUTO_BUTTON,
            ePRINT_BUTTON,
            eSTANDARD_BUTTON,
            eSTART_BUTTON,
            eB121_BUTTON,
            eB123_BUTTON,
            eOPTIONS_BUTTON,
            eEXTEND_BUTTON,
            eDELETE_BUTTON,
            eINSERT_BUTTON,
            eMOD_BUTTON,
            eENDE_BUTTON,
            eZURUECK_BUTTON,
            eWEITER_BUTTON,
            eHELP_TEXT_BUTTON,
            eCUSTOM_ICON_BUTTON,
            eCUSTOM_ICON_BUTTON_2,
            eCUSTOM_ICON_TOGGLE_BUTTON,
            eCUSTOM_ICON_RIGHT_BUTTON,
            eADOPT_BUTTON,
            eAR_STD_IN_BUTTON,
            eAR_STD_OUT_BUTTON,
            eOFF_BUTTON,
            eRESET_BUTTON,
            eRGB_BUTTON
        }

        internal const int DialogBarBereichNum = 65535;

        private readonly Dictionary<SDBButtonType, ButtonBase> m_Buttons = new Dictionary<SDBButtonType, ButtonBase>();

        public DormerioStandardDialogBar()
        {
            LastChildFill = false;
            foreach (SDBButtonType type in Enum.GetValues(typeof(SDBButtonType)))
            {
                ButtonBase button;
                if (type == SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON)
                    button = new DormerioToggleButton();
                else
                    button = new DormerioButton();

                if (isIconButton(type))
                    button.Content = new DormerioImage();
                else
                    button.Content = getDefaultCaption(type);

                button.MinWidth = 21.0;
                button.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
                button.Visibility = Visibility.Collapsed;
                CNemMaskeWpfWindow.SetAblaufNum(button, (int)type);
                // The buttons' own click handler takes the click to a mask window like that of any
                // other button; in palettes the standard dialog bar adapter handles it.
                CNemMaskeWpfWindow.SetBereichNum(button, DialogBarBereichNum);

                // The custom icon buttons sit on the left, all others on the right.
                bool isLeft = (type == SDBButtonType.eCUSTOM_ICON_BUTTON || type == SDBButtonType.eCUSTOM_ICON_BUTTON_2 || type == SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON);
                DockPanel.SetDock(button, isLeft ? Dock.Left : Dock.Right);
                m_Buttons[type] = button;
            }
            // A right-docked child sits left of those added before it, so in reading order the
            // right group runs from the last type to the first: ... OK, Cancel, ..., Apply.
            foreach (SDBButtonType type in Enum.GetValues(typeof(SDBButtonType)))
                Children.Add(m_Buttons[type]);
        }

        /// <summary>
        /// The button of the given type; for eCUSTOM_ICON_TOGGLE_BUTTON it is a ToggleButton,
        /// for all others a Button.
        /// </summary>
        public ButtonBase this[SDBButtonType type]
        {
            get
            {
                ButtonBase button;
                m_Buttons.TryGetValue(type, out button);
                return button;
            }
        }

        public bool Has_OK_BUTTON
        {
            get { return isShown(SDBButtonType.eOK_BUTTON); }
        }

        public bool Has_CANCEL_BUTTON
        {
            get { return isShown(SDBButtonType.eCANCEL_BUTTON); }
        }

        /// <summary>
        /// Shows or hides the button of the given type.
        /// </summary>
        public void SetHasButtonId(SDBButtonType type, bool hasButton)
        {
            ButtonBase button = this[type];
            if (button != null)
                button.Visibility = hasButton ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Shows or hides the button with the given id; ids that are no button of the bar are
        /// ignored.
        /// </summary>
        public void SetHasButtonId(int buttonId, bool hasButton)
        {
            if (Enum.IsDefined(typeof(SDBButtonType), buttonId))
                SetHasButtonId(ConvertButtonIdToButtonType(buttonId), hasButton);
        }

        public void SetFocus(SDBButtonType type)
        {
            ButtonBase button = this[type];
            if (button != null)
                button.Focus();
        }

        /// <summary>
        /// After a text box finished editing, the focus goes to the OK button, or, without a
        /// shown and enabled OK button, to the first shown and enabled button of the bar.
        /// </summary>
        public void SetAutomaticFocusAfterTextBoxEditing()
        {
            ButtonBase target = null;
            if (isShown(SDBButtonType.eOK_BUTTON) && this[SDBButtonType.eOK_BUTTON].IsEnabled)
                target = this[SDBButtonType.eOK_BUTTON];
            else
            {
                foreach (ButtonBase button in m_Buttons.Values)
                {
                    if (button.Visibility == Visibility.Visible && button.IsEnabled)
                    {
                        target = button;
                        break;
                    }
                }
            }
            if (target != null)
                target.Focus();
        }

        public static SDBButtonType ConvertButtonIdToButtonType(int buttonId)
        {
            return (SDBButtonType)buttonId;
        }

        /// <summary>
        /// True for the button slots of a standard dialog bar: they are addressed only by the bar's
        /// own logic, not by the focus search of the dialog.
        /// </summary>
        public static bool IsButtonPlaceholder(object control)
        {
            DependencyObject element = control as DependencyObject;
            return element is ButtonBase && LogicalTreeHelper.GetParent(element) is DormerioStandardDialogBar;
        }

        #region custom icons

        public int CustomIconId
        {
            get { return getIconId(SDBButtonType.eCUSTOM_ICON_BUTTON); }
            set { setIconId(SDBButtonType.eCUSTOM_ICON_BUTTON, value); }
        }

        public string CustomIconToolTip
        {
            get { return this[SDBButtonType.eCUSTOM_ICON_BUTTON].ToolTip as string; }
            set { this[SDBButtonType.eCUSTOM_ICON_BUTTON].ToolTip = value; }
        }

        public int CustomIcon2Id
        {
            get { return getIconId(SDBButtonType.eCUSTOM_ICON_BUTTON_2); }
            set { setIconId(SDBButtonType.eCUSTOM_ICON_BUTTON_2, value); }
        }

        public string CustomIcon2ToolTip
        {
            get { return this[SDBButtonType.eCUSTOM_ICON_BUTTON_2].ToolTip as string; }
            set { this[SDBButtonType.eCUSTOM_ICON_BUTTON_2].ToolTip = value; }
        }

        public int CustomIconToggleId
        {
            get { return getIconId(SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON); }
            set { setIconId(SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON, value); }
        }

        public string CustomIconToggleToolTip
        {
            get { return this[SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON].ToolTip as string; }
            set { this[SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON].ToolTip = value; }
        }

        public int CustomIconRightId
        {
            get { return getIconId(SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON); }
            set { setIconId(SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON, value); }
        }

        public string CustomIconRightToolTip
        {
            get { return this[SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON].ToolTip as string; }
            set { this[SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON].ToolTip = value; }
        }

        #endregion

        private bool isShown(SDBButtonType type)
        {
            ButtonBase button = this[type];
            return button != null && button.Visibility == Visibility.Visible;
        }

        private int getIconId(SDBButtonType type)
        {
            DormerioImage image = this[type].Content as DormerioImage;
            return image != null ? image.NemBitmapId : 0;
        }

        private void setIconId(SDBButtonType type, int bitmapId)
        {
            DormerioImage image = this[type].Content as DormerioImage;
            if (image != null)
                image.NemBitmapId = bitmapId;
        }

        private static bool isIconButton(SDBButtonType type)
        {
            return type == SDBButtonType.eCUSTOM_ICON_BUTTON || type == SDBButtonType.eCUSTOM_ICON_BUTTON_2
                || type == SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON || type == SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON;
        }

        /// <summary>
        /// Caption of a text button until a dialog renames it.
        /// </summary>
        private static string getDefaultCaption(SDBButtonType type)
        {
            switch (type)
            {
                case SDBButtonType.eOK_BUTTON:
                case SDBButtonType.ePP_OK_BUTTON: return "OK";
                case SDBButtonType.eCANCEL_BUTTON:
                case SDBButtonType.ePP_CANCEL_BUTTON: return "Cancel";
                case SDBButtonType.eAPPLY_BUTTON: return "Apply";
                case SDBButtonType.ePP_PLOT_BUTTON: return "Plot";
                case SDBButtonType.ePP_ARCHIVE_BUTTON: return "Archive";
                case SDBButtonType.eAUTO_BUTTON: return "Auto";
                case SDBButtonType.ePRINT_BUTTON: return "Print";
                case SDBButtonType.eSTANDARD_BUTTON: return "Default";
                case SDBButtonType.eSTART_BUTTON: return "Start";
                case SDBButtonType.eB121_BUTTON: return "1:1";
                case SDBButtonType.eB123_BUTTON: return "1,2,3";
                case SDBButtonType.eOPTIONS_BUTTON: return "Options";
                case SDBButtonType.eEXTEND_BUTTON: return "Extend";
                case SDBButtonType.eDELETE_BUTTON: return "Delete";
                case SDBButtonType.eINSERT_BUTTON: return "Insert";
                case SDBButtonType.eMOD_BUTTON: return "Modify";
                case SDBButtonType.eENDE_BUTTON: return "Close";
                case SDBButtonType.eZURUECK_BUTTON: return "< Back";
                case SDBButtonType.eWEITER_BUTTON: return "Next >";
                case SDBButtonType.eHELP_TEXT_BUTTON: return "?";
                case SDBButtonType.eADOPT_BUTTON: return "Adopt";
                case SDBButtonType.eAR_STD_IN_BUTTON: return "Load";
                case SDBButtonType.eAR_STD_OUT_BUTTON: return "Save";
                case SDBButtonType.eOFF_BUTTON: return "Off";
                case SDBButtonType.eRESET_BUTTON: return "Reset";
                case SDBButtonType.eRGB_BUTTON: return "RGB";
            }
            return type.ToString();
        }
    }
}
