/*
 * Wraps the WPF radio button for the dialog framework, together with the push-button variant
 * DormerioRadioPushButton, which adds nothing of its own. Clicks go to the shared
 * CWPFWindowHelper.OnBtnClick handler, and visitors are dispatched by type. On initialization the
 * control enables itself unless its settings mark it as disabled.
 */
namespace BelteTix
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// RadioButton
    /// </summary>
    public class DormerioRadioButton : RadioButton, INemMaskeWpfControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DormerioRadioButton()
        {
            // Attached per instance in the constructor, so derived push buttons get the same click
            // handling.
            this.Click += new RoutedEventHandler(CWPFWindowHelper.OnBtnClick);
        }

        #region INemMaskeWpfControl
        // --------------------------------------------------------------------------------------------------
        // Interface INemMaskeWpfControl
        // --------------------------------------------------------------------------------------------------

        //-----------------------------------------------------------------------------------
        public virtual void accept(INemMaskeWpfVisitor pVisitor)
        {
            // Virtual so derived types can dispatch to their own visitor overload.
            // DormerioRadioPushButton does not override it, so visitors see it as a
            // DormerioRadioButton.
            pVisitor.visit(this);
        }

        //-----------------------------------------------------------------------------------
        public virtual string GetText()
        {
            string theText;
            // Non-string content, such as an element, returns an empty string rather than null.
            if ((this.Content as String) != null)
                theText = this.Content as String;
            else
                theText = string.Empty;
            return theText;
        }

        //-----------------------------------------------------------------------------------
        public virtual AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.WIN_TYPE_ITEM_RADIOBUTTON;
        }
        #endregion

        //-----------------------------------------------------------------------------------
        // Protected Methods and Properties
        //-----------------------------------------------------------------------------------
        #region protected

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ControlProperty ctrlProp = CNemMaskeWpfWindow.GetSettingsOfControl(this);
            // A missing settings entry, or one with the disabled flag on, leaves IsEnabled
            // unchanged; this step never disables the button.
            if (ctrlProp != null && !ctrlProp.IsDisabledOn())
                this.IsEnabled = true;
        }
        #endregion
    }

    /// <summary>
    /// RadioPushButton
    /// </summary>
    public sealed class DormerioRadioPushButton : DormerioRadioButton
    {
    }
}
