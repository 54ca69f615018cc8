/*
 * Wraps the WPF group box for the dialog framework. A visitor is dispatched through accept,
 * GetText returns the header when it is a plain string, and GetDormerioType reports the group-box
 * item type.
 */
namespace BelteTix
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// groupbox class
    /// </summary>
    public sealed class DormerioGroupBox : GroupBox, INemMaskeWpfControl
    {
        //-----------------------------------------------------------------------------------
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
            // The header, not the content, is treated as the text. A header that is not a string,
            // such as a TextBlock, gives an empty string.
            if ((this.Header as String) != null)
                theText = this.Header as String;
            else
                theText = string.Empty;
            return theText;
        }

        //-----------------------------------------------------------------------------------
        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.WIN_TYPE_ITEM_GROUPBOX;
        }
    }
}
