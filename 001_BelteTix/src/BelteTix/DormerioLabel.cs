/*
 * Wraps the WPF label for the dialog framework and lets callers show a number in it. SetValue asks
 * the label's ControlProperty settings to format the value with the given dimension settings and
 * shows the result as the label's content. GetText reads the content back only when it is a plain
 * string.
 */
namespace BelteTix
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Label class
    /// </summary>
    public sealed class DormerioLabel : Label, INemMaskeWpfControl
    {
        // --------------------------------------------------------------------------------------------------
        // Interface INemMaskeWpfControl
        // --------------------------------------------------------------------------------------------------

        //-----------------------------------------------------------------------------------
        public void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        //-----------------------------------------------------------------------------------
        public string GetText()
        {
            string theText;
            if ((this.Content as String) != null)
                theText = this.Content as String;
            else
                theText = string.Empty;
            return theText;
        }

        //-----------------------------------------------------------------------------------
        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.WIN_TYPE_ITEM_LABEL;
        }
        //-----------------------------------------------------------------------------------
        /// <summary>
        /// Set the value in the dialog dll element.
        /// </summary>
        /// <param name="newValue">New value to set</param>
        unsafe public void SetValue(double newValue, Dormerio.Formatter.DimensionSettings* dimensionSettings)
        {
            // When there are no settings for this label, or formatting returns null, the content
            // keeps its previous value.
            ControlProperty ctrlProp = CNemMaskeWpfWindow.GetSettingsOfControl(this);
            if (ctrlProp != null)
            {
                string tmpString = ctrlProp.GetStringFromVariable(newValue, false, eOutputFormat.eOTManager, dimensionSettings);
                // A WPF Label treats an underscore in string content as an access-key marker, so
                // the formatted text passes through CheckAndPreserveUnderscores before it is
                // shown.
                if (tmpString != null)
                    this.Content = WpfGuiHelpers.LocalizeExtension.CheckAndPreserveUnderscores(tmpString);
            }
            // Keeps the label reachable until after the formatting call, which receives a raw
            // pointer.
            GC.KeepAlive(this);
        }
    }
}
