namespace BelteTix
{
    using System.Windows;

    public partial class DormerioDialog
    {
        /// <summary>
        /// Set (in XAML or by the dialog's creator) on dialogs that edit a symbol; their controls
        /// read the resources of the symbol's document.
        /// </summary>
        public static readonly DependencyProperty IsSymbolEditProperty = DependencyProperty.Register("IsSymbolEdit", typeof(bool), typeof(DormerioDialog), new PropertyMetadata(false));

        public bool IsSymbolEdit
        {
            get { return (bool)GetValue(IsSymbolEditProperty); }
            set { SetValue(IsSymbolEditProperty, value); }
        }

        /// <summary>
        /// Whether the active dialog edits a symbol.
        /// </summary>
        public static bool IsSymbolEditDialog()
        {
            DormerioDialog activeDialog = GetActiveInstance() as DormerioDialog;
            return activeDialog != null && activeDialog.IsSymbolEdit;
        }
    }
}
