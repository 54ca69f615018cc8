using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using WpfGuiHelpers;                             /* SourceFilter heruntergestuft */

using ObvoNia.Dormerio.Common.ResourceId;
using NativeCallForwarders;

namespace BelteTix
{
  /// <summary>
  /// Dormerio line type combo box
  /// </summary>
  [RequiresResources(ResourceTypeEnum.LineTypeResource)]
  [RequiresResources(ResourceTypeEnum.LineRotationResource)]
  public class DormerioLineTypeComboBox : DormerioByLayerComboBox
  {
    /// <summary>
    /// Zero or negative means no limit on which line types are shown.
    /// </summary>
    private int m_MaxLineTypes;

    public DormerioLineTypeComboBox() : base(ResourceTypeEnum.LineTypeResource)
    {
        m_MaxLineTypes = 0;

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


    #region IDormerioControl implementation

    public override void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }

    public override string GetText()
    {
      return "DormerioLineTypeComboBox";
    }
    #endregion

    #region DormerioLineTypeComboBox methods
    /// <summary>
    /// Switch between "Standard" and "only image" upper templates
    /// </summary>
    /// <returns></returns>
    public override string GetSpecialUpperTemplateName()
    {
        return "dormerioLineTypeItem_ComboUpperDataTemplate";
    }

    #endregion

    #region IWpfControlInitObjectConsumer implementation
    /// <summary>
    /// Process object changes
    /// </summary>
    public override void OnInitObjectChanged(WpfControlInitObject pOldValue,
                                    WpfControlInitObject pNewValue)
    {
      // The base handler runs before the same-document check, so it runs on every change.
      base.OnInitObjectChanged(pOldValue, pNewValue);
      // same document -> still same content.
      if (pOldValue != null && pNewValue != null &&
          pOldValue.DormerioDocID == pNewValue.DormerioDocID)
      {
        GC.KeepAlive(this);
        return;
      }

      // Only a change of document or a null value triggers a refill.
      refillItems();
    }

    #endregion

    #region overrides

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      ItemTemplateSelector = new DormerioItemTemplateSelector();

      if (DesignerProperties.GetIsInDesignMode(this))
      {
        // Design Mode
        // add a dummy item
        var item = CreateExtraItem("DormerioLineTypeComboBox");

        AddToItems(item);
        SelectedItem = item;
      }
    }

    protected override void refreshItemProperties(DependencyObject pItem,
                                         WpfControlInitObject initObject)
    {
        (pItem as DormerioItemsControlLineTypeItem)?.SetInitObject(initObject);
        GC.KeepAlive(this);
    }

    protected override void refreshItemProperties()
    {
        var initObject = DormerioDialog.GetWpfControlInitObject(this);

        // Only try refresh items property for item of specific class type
        foreach (var item in this.Items)
        {
            refreshItemProperties(item as DormerioItemsControlLineTypeItem, initObject);
        }

        GC.KeepAlive(this);
    }

    protected override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
        return base.shouldNotifyOldMasksLogicOnSelectionChanged();
    }

    protected override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlLineTypeItem();

      item.ID = ID;
      if (ItemHeight > 0)
        item.Height = ItemHeight;

      SetByLayerBindings(item);

      return item;
    }

    /// <summary>
    /// Items are not explicitly filled but referred to shared resources.
    /// Add items with respect to MaxLineTypes
    /// </summary>
    private void refillItems()
    {
      var items = new List<DormerioItemsControlItemBase>();

      // always add extra item as first item
      if (!String.IsNullOrEmpty(ExtraValueText))
      {
        var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
        if (extraItem != null)
          items.Add(extraItem);
      }

      var wpfForwarder = new WpfComboForwarder();
      // The document ID is read from the dialog's current init object; if there is none, no
      // resource items are added.
      WpfControlInitObject initObj = DormerioDialog.GetWpfControlInitObject(this);
      // add the items from resources
      if (initObj != null)
      foreach (int resourceId in wpfForwarder.GetComboListFromResourses(ResourceTypeEnum.LineTypeResource, initObj.DormerioDocID))
      {
        int MaxLine_Types = m_MaxLineTypes;
        // With a positive limit, resource IDs greater than the limit are skipped; resource order
        // is kept.
        if(MaxLine_Types > 0)
        {
            if (resourceId > MaxLine_Types)
                continue;
        }

        var item = CreateItem(resourceId) as DormerioItemsControlItemBase;
        if (item != null)
          items.Add(item);
      }

      ItemsSource = items;
    }

    // Number of Line Types to show.
    public int MaxLineTypes
    {
      get { return m_MaxLineTypes; }
      set
      {
        if (m_MaxLineTypes != value)
        {
          m_MaxLineTypes = value;
          // Before Loaded the new limit is only stored, and the next init object change applies
          // it.
          if (IsLoaded)
            refillItems();
        }
      }
    }

    #endregion
  }
}
