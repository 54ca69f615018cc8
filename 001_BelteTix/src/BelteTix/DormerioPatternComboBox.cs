/*
 * Shows the pattern resources of the current document as selectable combo items, each of which can
 * carry a delete command. The list is rebuilt in OnInitObjectChanged whenever the document ID
 * changes. The extra item goes first, then one item for each resource ID returned by
 * WpfComboForwarder, each built by CreateItem. CreateItem copies DeleteItemCommand onto the item
 * when it is created, so a command set later reaches only items created after it.
 * refreshItemProperties hands the dialog's current init object to every pattern item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using WpfGuiHelpers;                                                                                

using ObvoNia.Dormerio.Common.ResourceId;                             /* SourceFilter heruntergestuft */ 
using NativeCallForwarders;

namespace BelteTix
{
  /// <summary>
  /// Dormerio Pattern combo box
  /// </summary>
  [RequiresResources(ResourceTypeEnum.PatternResource)]
  public sealed class DormerioPatternComboBox : WPFInPlaceList,
                                               IWpfControlInitObjectConsumer
  {
    #region DormerioPatternComboBox constructor

    public DormerioPatternComboBox()
    {
      try
      {
        // fuer ShowSharedGroup
        SetValue(System.Windows.Controls.Grid.IsSharedSizeScopeProperty, true);
      }
      catch
      {
        // If the constructor fails, the partly built control is disposed before the exception is
        // rethrown unchanged.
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
      return "DormerioPatternComboBox";
    }

    #endregion


    #region DormerioPatternComboBox methods
    /// <summary>
    /// Switch between "Standard" and "only image" upper templates
    /// </summary>
    /// <returns></returns>
    public sealed override string GetSpecialUpperTemplateName()
    {
        return "dormerioPatternItem_ComboUpperDataTemplate";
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
        // Old and new init objects with the same document ID leave the current items in place, and
        // nothing is rebuilt.
        GC.KeepAlive(this);
        return;
      }

      var items = new List<DormerioItemsControlItemBase>();

      // With no new init object, neither the extra item nor any resource item is added, so the
      // list is replaced by an empty one.
      if (pNewValue != null)
      {
        // always add extra item as first item
        if (!String.IsNullOrEmpty(ExtraValueText))
        {
          var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
          if (extraItem != null)
            items.Add(extraItem);
        }

        // add the items from core
        foreach (int resourceId in new WpfComboForwarder().
                              GetComboListFromResourses(ResourceTypeEnum.PatternResource,
                                                        pNewValue.DormerioDocID))
        {
          // A null result from the cast is skipped, so only item-base objects enter the list.
          var item = CreateItem(resourceId) as DormerioItemsControlItemBase;
          if (item != null)
            items.Add(item);
        }
      }

      ItemsSource = items;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Identifies the <see cref="DeleteItemCommand"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty DeleteItemCommandProperty =
      DependencyProperty.Register(nameof(DeleteItemCommand),
                                  typeof(ICommand),
                                  typeof(DormerioPatternComboBox),
                                  new PropertyMetadata(OnPropertyChanged));
    public ICommand DeleteItemCommand
    {
      get { return GetValue(DeleteItemCommandProperty) as ICommand; }
      set { SetValue(DeleteItemCommandProperty, value); }
    }
    #endregion


    #region Overrides

    /// <summary>
    /// Implementation of the item property refresh method according to refresh type
    /// </summary>
    protected sealed override void refreshItemProperties(DependencyObject pItem,
                                                         WpfControlInitObject initObject)
    {
      (pItem as DormerioItemsControlPatternItem)?.SetInitObject(initObject);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Implementation of the item  properties refresh method according to refresh type
    /// </summary>
    protected sealed override void refreshItemProperties()
    {
      var initObject = DormerioDialog.GetWpfControlInitObject(this);

      foreach (var item in Items)
      {
        // Items that are not pattern items, such as the extra item, become null here and are
        // ignored by the conditional call in the overload.
        refreshItemProperties(item as DormerioItemsControlPatternItem, initObject);
      }

      GC.KeepAlive(this);
    }

    protected sealed override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
        return base.shouldNotifyOldMasksLogicOnSelectionChanged();
    }

    /// <summary>
    /// Builds one pattern item for a resource ID and applies ItemHeight only when it is positive,
    /// so a zero or negative value keeps the item's own height.
    /// </summary>
    protected sealed override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlPatternItem();

      item.ID = ID;

      // Setting DeleteItemCommand/ IsDeleteIconVisible regardless of command not being set
      item.DeleteItemCommand = DeleteItemCommand;
      // The delete icon shows only when a command exists and the ID lies outside 256 to 510
      // inclusive. For example, ID 12 shows it, while ID 300 or 510 hides it, and with no command
      // every item hides it.
      if (item.DeleteItemCommand != null && (item.ID < 256 || item.ID > 510))
            item.IsDeleteIconVisible = true;
      else
          item.IsDeleteIconVisible = false;

      if (ItemHeight > 0)
        item.Height = ItemHeight;

      GC.KeepAlive(this);

      return item;
    }

    /// <summary>
    /// This callback has no body, so changing DeleteItemCommand does not update items that were
    /// already created.
    /// </summary>
    protected static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    #endregion
  }
}
