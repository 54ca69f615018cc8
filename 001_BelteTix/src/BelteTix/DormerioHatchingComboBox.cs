using System;
using System.Collections.Generic;
using System.Windows;

using WpfGuiHelpers;                                 /* SourceFilter heruntergestuft */

using ObvoNia.Dormerio.Common.ResourceId;                                          /* SourceFilter heruntergestuft */
using NativeCallForwarders;

namespace BelteTix
{
  /// <summary>
  /// Dormerio hatching combo box (ComboLayeredHatching)
  /// </summary>
  [RequiresResources(ResourceTypeEnum.HatchingResource)]
  public sealed class DormerioHatchingComboBox : WPFInPlaceList,
                                                IWpfControlInitObjectConsumer
  {

    #region DormerioHatchingComboBox constructor

    public DormerioHatchingComboBox()
    {
      try
      {
        // fuer ShowSharedGroup
        SetValue(System.Windows.Controls.Grid.IsSharedSizeScopeProperty, true);
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    #endregion


    #region IDormerioControl implementation

    public sealed override void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }

    public sealed override string GetText()
    {
      return "DormerioHatchingComboBox";
    }

    #endregion

    #region DormerioHatchingComboBox methods
    /// <summary>
    /// Switch between "Standard" and "only image" upper templates
    /// </summary>
    /// <returns></returns>
    public sealed override string GetSpecialUpperTemplateName()
    {
        return "dormerioHatchingItem_ComboUpperDataTemplate";
    }

    #endregion

    #region IWpfControlInitObjectConsumer implementation

    /// <summary>
    /// Process object changes
    /// </summary>
    public void OnInitObjectChanged(WpfControlInitObject pOldValue,
                                    WpfControlInitObject pNewValue)
    {
      // same document -> still same content.
      if (pOldValue != null && pNewValue != null &&
          pOldValue.DormerioDocID == pNewValue.DormerioDocID)
      {
        // The same document means the same hatching resources, so the existing list is kept.
        GC.KeepAlive(this);
        return;
      }

      // A new list is built even when the old one is not reused; the extra item always comes
      // first.
      var items = new List<DormerioItemsControlItemBase>();

      // always add extra item as first item
      if (!String.IsNullOrEmpty(ExtraValueText))
      {
        var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
        if (extraItem != null)
            items.Add(extraItem);
      }

      // add the items from core
      if (pNewValue != null)
      foreach (int resourceId in new WpfComboForwarder().
                              GetComboListFromResourses(ResourceTypeEnum.HatchingResource,
                                                        pNewValue.DormerioDocID))
      {
        var item = CreateItem(resourceId) as DormerioItemsControlItemBase;
        if (item != null)
          items.Add(item);
      }

      // Assigning ItemsSource replaces all earlier items.
      ItemsSource = items;
    }

    #endregion


    #region Overrides

    /// <summary>
    /// Implementation of the item property refresh method according to refresh type
    /// </summary>
    protected sealed override void refreshItemProperties(DependencyObject pItem,
                                                         WpfControlInitObject initObject)
    {
      (pItem as DormerioItemsControlHatchingItem).SetInitObject(initObject);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Implementation of the item  properties refresh method according to refresh type
    /// </summary>
    protected sealed override void refreshItemProperties()
    {
      var initObject = DormerioDialog.GetWpfControlInitObject(this);

      // Only try refresh items property for item of specific class type
      foreach (var item in this.Items)
      {
        // The cast gives null for items that are not hatching items, such as the extra item.
        var hatchingItem = item as DormerioItemsControlHatchingItem;
        if (hatchingItem != null)
          refreshItemProperties(hatchingItem, initObject);
      }

      GC.KeepAlive(this);
    }

    protected sealed override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
        return base.shouldNotifyOldMasksLogicOnSelectionChanged();
    }

    protected sealed override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlHatchingItem();

      item.ID = ID;
      if (ItemHeight > 0)
        item.Height = ItemHeight;

      GC.KeepAlive(this);

      return item;
    }

    #endregion
  }
}
