using System.Windows;

using NativeCallForwarders;

namespace BelteTix
{
    /// <summary>
    /// The items of the symbol combo box: one symbol item per symbol of the document, the recently
    /// used ones on top.
    /// </summary>
    public sealed partial class DormerioSymbolComboBox
    {
        /// <summary>
        /// A symbol item for the symbol number ID (the value the box selects), set up like the
        /// other items; -1 gives the item that serves as separator line.
        /// </summary>
        protected sealed override DependencyObject CreateItem(int ID)
        {
            DormerioItemsControlSymbolItem item = new DormerioItemsControlSymbolItem();
            item.ID = ID;
            item.SymbolNumber = ID;
            if (ItemHeight > 0)
            {
                item.Height = ItemHeight;
            }
            refreshItemProperties(item, DormerioDialog.GetWpfControlInitObject(this));
            return item;
        }

        /// <summary>
        /// Rebuilds the list: with LRU on, the recently used symbols first and a disabled double
        /// line below them (the order OnSelectionChanged keeps), then every symbol of the document.
        /// </summary>
        private void PopulateIconList()
        {
            m_ItemsList.Clear();

            if (m_LRUEnabled && m_LRUList != null && m_LRUList.Count > 0)
            {
                foreach (int id in m_LRUList)
                {
                    m_ItemsList.Add(CreateItem(id) as DormerioItemsControlItemBase);
                }

                DormerioItemsControlItemBase line = CreateItem(-1) as DormerioItemsControlItemBase;
                line.SeparatorType = DormerioItemsControlItemBase.SeparatorTypeEnum.DoubleLine;
                line.IsEnabled = false;
                m_ItemsList.Add(line);
            }

            WpfControlInitObject initObject = DormerioDialog.GetWpfControlInitObject(this);
            if (initObject != null)
            {
                foreach (int id in new WpfComboForwarder().GetComboListFromResourses(ResourceTypeEnum.SymbolResource, initObject.DormerioDocID))
                {
                    m_ItemsList.Add(CreateItem(id) as DormerioItemsControlItemBase);
                }
            }

            if (ItemsSource != m_ItemsList)
            {
                ItemsSource = m_ItemsList;
            }
        }
    }
}
