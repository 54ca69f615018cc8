using System.Windows;


namespace BelteTix
{
    /// <summary>
    /// In-place list combo box whose read-only look comes from a named resource template.
    /// </summary>
    public class DormerioStringComboBox : WPFInPlaceList
    {
        public DormerioStringComboBox() : base()
        {
        }

        /// <summary>
        /// Determines the name of the specially built resource template, needed when the combobox is read-only.
        /// </summary>
        /// <returns></returns>
        public override string GetSpecialUpperTemplateName()
        {
            // This name has to match a data template key in the resources. Renaming one side
            // breaks the read-only display.
            return "dormerioStringItem_ComboUpperDataTemplate";
        }
    }
}
