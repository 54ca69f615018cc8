namespace BelteTix
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// List box of the mask dialogs whose kind (ListBoxType) decides the selection mode and how
    /// its value is read: a one-based row index, or the number shown in the selected row.
    /// Separator rows are not counted.
    /// </summary>
    public class DormerioAdaptiveListBox : ListBox, INemMaskeWpfControl
    {
        public enum ListBoxTypeEnum
        {
            SingleString,
            MultiString,
            SingleInt,
            MultiInt,
            SingleDouble,
            SingleDoubleDim
        }

        public static readonly DependencyProperty ListBoxTypeProperty = DependencyProperty.Register("ListBoxType", typeof(ListBoxTypeEnum), typeof(DormerioAdaptiveListBox), new PropertyMetadata(ListBoxTypeEnum.SingleString, OnListBoxTypeChanged));
        /// <summary>
        /// Whether the title row of the list box template is shown.
        /// </summary>
        public static readonly DependencyProperty IsTitleVisibleProperty = DependencyProperty.Register("IsTitleVisible", typeof(bool), typeof(DormerioAdaptiveListBox), new PropertyMetadata(true));

        public DormerioAdaptiveListBox() : base()
        {
            // Clicks are reported on mouse-up through the shared helper.
            MouseLeftButtonUp += CWPFWindowHelper.OnMouseLeftButtonUp;
        }

        public ListBoxTypeEnum ListBoxType
        {
            get { return (ListBoxTypeEnum)GetValue(ListBoxTypeProperty); }
            set { SetValue(ListBoxTypeProperty, value); }
        }

        public bool IsTitleVisible
        {
            get { return (bool)GetValue(IsTitleVisibleProperty); }
            set { SetValue(IsTitleVisibleProperty, value); }
        }

        /// <summary>
        /// The selected row counted without separators, or -1.
        /// </summary>
        public int GetSelectedItemIndex()
        {
            return Module1.GetSeparatorFreeSelectedIndex(this, -1);
        }

        public AllWIN_TypeItem GetAllwinTypeFromListBoxType()
        {
            if (ListBoxType == ListBoxTypeEnum.SingleDouble || ListBoxType == ListBoxTypeEnum.SingleDoubleDim)
                return AllWIN_TypeItem.TYPE_DOUBLE_LISTBOX;
            return AllWIN_TypeItem.AllWIN_TYPE_MASK_LISTBOX_ITEM;
        }

        /// <summary>
        /// The number shown in the row at the given raw index; 0 for -1 (no selection) or a row
        /// that shows no number.
        /// </summary>
        public double GetDoubleValueAt(int index)
        {
            if (index < 0)
                return 0.0;
            double value;
            if (!double.TryParse(Items[index].ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return 0.0;
            return value;
        }

        #region INemMaskeWpfControl

        public void accept(INemMaskeWpfVisitor pVisitor) { pVisitor.visit(this); }

        /// <summary>
        /// The list box reports no text of its own.
        /// </summary>
        public string GetText() { return ""; }

        public AllWIN_TypeItem GetDormerioType() { return GetAllwinTypeFromListBoxType(); }

        #endregion

        private static void OnListBoxTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioAdaptiveListBox listBox = (DormerioAdaptiveListBox)d;
            ListBoxTypeEnum type = (ListBoxTypeEnum)e.NewValue;
            listBox.SelectionMode = (type == ListBoxTypeEnum.MultiString || type == ListBoxTypeEnum.MultiInt) ? SelectionMode.Multiple : SelectionMode.Single;
        }
    }
}
