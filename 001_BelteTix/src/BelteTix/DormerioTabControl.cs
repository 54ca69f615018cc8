using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;

namespace BelteTix
{
	/// <summary>
	/// Alllplan TabControl with support for index transfer view model -> view and view model <- view.
	/// </summary>
    public sealed class DormerioTabControl : TabControl, INemMaskeWpfControl
    {
		///<summary>
		///Adding of an additional event handler
		///</summary>
        public DormerioTabControl() : base() { SelectionChanged += CWPFWindowHelper.OnSelectionChanged; }

		/// <summary>
		/// Accept the visitor
		/// </summary>
        public void accept(INemMaskeWpfVisitor pVisitor) { pVisitor.visit(this); }

		public string GetText() { return "- DormerioTabControl -"; }

		/// <summary>
		/// Type information for Dormerio
		/// </summary>
		public AllWIN_TypeItem GetDormerioType() { return AllWIN_TypeItem.AllWIN_TypeItem_TAB; }

		/// <summary>
		/// Transfer selected tab index from wpf to dormerio
		/// </summary>
		public int ForwardSelectedTabIndexToDormerio()
		{
			// Searches for the first TabItem whose IsSelected is true; every item must be a
			// TabItem or the cast yields null and the loop throws.
			int iCurrentIndex = 0;
			// With no items the loop is skipped and 0 is returned.
			if (Items.Count > 0) {
				while (!(Items[iCurrentIndex] as TabItem).IsSelected)
				{
					iCurrentIndex++;
					// If no tab is selected the loop stops at Items.Count, so the result equals
					// the item count rather than a valid index.
					if (iCurrentIndex >= Items.Count) break;
				}
			}
			// Keeps this control reachable until the search has finished.
			System.GC.KeepAlive(this);
			return iCurrentIndex;
		}

		//---------------------------------------
		// Receive message - Selected tab id from dormerio
		//---------------------------------------
		public void ApplySelectedTabIndexFromDormerio(int index)
		{
			// index must be in 0..Items.Count-1; otherwise the indexer throws before any selection
			// changes.
			TabItem selectedTabItem = Items[index] as TabItem;
			// Ensure trigger of SelectionChangedEvent in C#
			this.SelectedIndex = index + 1;
			// Selecting the item itself sets the wanted tab after SelectedIndex was moved, so a
			// SelectionChanged is raised even when index was already selected. Example: index 2
			// sets SelectedIndex to 3, then item 2 becomes selected.
			selectedTabItem.IsSelected = true;
			System.GC.KeepAlive(this);
		}

	}
}
