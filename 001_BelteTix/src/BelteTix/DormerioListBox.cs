using System.Windows.Controls;

namespace BelteTix
{
	/// <summary>
	/// Listbox for window comunication between wpf and dormerio
	/// </summary>
    public sealed class DormerioListBox : ListBox, INemMaskeWpfControl
    {
		/// <summary>
		/// Initialisation of the DormerioListBox
		/// </summary>
        public DormerioListBox() : base()
		{
			// Clicks are reported on mouse-up through the shared helper.
			MouseLeftButtonUp += CWPFWindowHelper.OnMouseLeftButtonUp;
		}

		public void accept(INemMaskeWpfVisitor pVisitor) { pVisitor.visit(this); }

		/// <summary>
		/// The list box reports no text of its own.
		/// </summary>
		public string GetText() { return ""; }

		/// <summary>
		/// Type information for Dormerio
		/// </summary>
		public AllWIN_TypeItem GetDormerioType() { return AllWIN_TypeItem.AllWIN_TypeItem_COMBO; }
	}
}
