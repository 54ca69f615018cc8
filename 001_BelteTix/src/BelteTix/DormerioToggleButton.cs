namespace BelteTix
{
    using System.Windows;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Toggle button of the mask dialogs; each click reaches the dialog like that of a button.
    /// </summary>
    public class DormerioToggleButton : ToggleButton, INemMaskeWpfControl
    {
        public DormerioToggleButton()
        {
            this.Click += new RoutedEventHandler(CWPFWindowHelper.OnBtnClick);
        }

        #region INemMaskeWpfControl

        public void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        /// <summary>
        /// Only string content is reported; any other content, or none, gives an empty string.
        /// </summary>
        public string GetText()
        {
            string theText = this.Content as string;
            return theText != null ? theText : string.Empty;
        }

        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.TYPE_BUTTON;
        }

        #endregion
    }
}
