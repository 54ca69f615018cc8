/*
 * Wraps the WPF check box for the dialog framework. Each click goes to the shared
 * CWPFWindowHelper.OnBtnClick handler, and a visitor is dispatched through accept to its overload
 * for this type. GetText reports the content only when it is a plain string. On initialization the
 * control looks up its ControlProperty settings and enables itself unless those settings mark it
 * as disabled.
 */
namespace BelteTix
{
    using System;
    using System.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// checkbox class  - using editpart
    /// </summary>
    public sealed class DormerioCheckBox : CheckBox, INemMaskeWpfControl
    {
        //-----------------------------------------------------------------------------------
        // Standard event handler functions
        //-----------------------------------------------------------------------------------
        #region standardMethods

        /// <summary>
        /// Constructor
        /// </summary>
        public DormerioCheckBox()
        {
            // Subscribed in the constructor, so every instance, whether built in code or loaded
            // from XAML, routes its clicks through the common helper.
            this.Click += new RoutedEventHandler(CWPFWindowHelper.OnBtnClick);
        }
        #endregion

        #region INemMaskeWpfControl
        // --------------------------------------------------------------------------------------------------
        // Interface INemMaskeWpfControl
        // --------------------------------------------------------------------------------------------------

        //-----------------------------------------------------------------------------------
        public void accept(INemMaskeWpfVisitor pVisitor)
        {
            // Double dispatch: the visitor overload is chosen by the static type DormerioCheckBox,
            // so the visitor sees this concrete control rather than a generic one.
            pVisitor.visit(this);
        }

        //-----------------------------------------------------------------------------------
        public string GetText()
        {
            string theText;
            // Content that is not a string, such as a TextBlock or another element, yields an
            // empty string rather than its ToString text, so callers never get null.
            if ((this.Content as String) != null)
                theText = this.Content as String;
            else
                theText = string.Empty;
            return theText;
        }

        //-----------------------------------------------------------------------------------
        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.WIN_TYPE_ITEM_CHECKBOX;
        }
        #endregion


        //-----------------------------------------------------------------------------------
        // Protected Methods and Properties
        //-----------------------------------------------------------------------------------
        #region protected

        protected sealed override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // When no settings are found (null), IsEnabled is left as it is. A disabled flag also
            // leaves it untouched, so this step can only enable the control and never disables it.
            ControlProperty ctrlProp = CNemMaskeWpfWindow.GetSettingsOfControl(this);
            if (ctrlProp != null && !ctrlProp.IsDisabledOn())
                this.IsEnabled = true;
        }
        #endregion
    }
}
