using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using ObvoNia.Dormerio.Common.ResourceId;                             /* SourceFilter heruntergestuft */
using NativeCallForwarders;

namespace BelteTix
{
  /// <summary>
  /// Dormerio line thickness combo box
  /// </summary>
  [RequiresResources(ResourceTypeEnum.PenResource)]
  [RequiresResources(ResourceTypeEnum.LineThicknessResource)]
  public class DormerioLineThicknessComboBox : DormerioByLayerComboBox
  {

    #region Dependency properties

    /// <summary>
    /// Identifies the <see cref="ColorPenCoupling"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty ColorPenCouplingProperty =
      DependencyProperty.Register(nameof(ColorPenCoupling),
                                  typeof(bool),
                                  typeof(DormerioLineThicknessComboBox),
                                  new PropertyMetadata(ColorPenCouplingChanged));



    #endregion


    /// <summary>
    /// Zero or negative means the list comes from document resources instead of a fixed count.
    /// </summary>
    int m_NumberOfItems;
    public DormerioLineThicknessComboBox() : base(ResourceTypeEnum.PenResource)
    {
      try
      {
        // default
        NumberOfItems = -1;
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
      return "DormerioLineThicknessComboBox";
    }

    #endregion

    #region DormerioLineThicknessComboBox methods
    /// <summary>
    /// Switch between "Standard" and "only image" upper templates
    /// </summary>
    /// <returns></returns>
    public override string GetSpecialUpperTemplateName()
    {
      return "dormerioLineThicknessItem_ComboUpperDataTemplate";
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

      var items = new List<DormerioItemsControlItemBase>();

      // always add extra item as first item
      if (!String.IsNullOrEmpty(ExtraValueText))
      {
        var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
        if (extraItem != null)
          items.Add(extraItem);
      }

      // Zero or negative uses the document's line thickness resources; a positive N builds items
      // 1..N instead.
      if (NumberOfItems <= 0)
      {
        // add the items from core - resources
        if (pNewValue != null)
        foreach (int resourceId in new WpfComboForwarder().
                              GetComboListFromResourses(ResourceTypeEnum.LineThicknessResource,
                                                        pNewValue.DormerioDocID))
        {
          var item = CreateItem(resourceId) as DormerioItemsControlItemBase;
          if (item != null)
            items.Add(item);
        }
      }
      else
      {
        // add the items from core - configurable number
        int count = 1;  // dont start at 0 !
        while (count <= NumberOfItems)
        {
          var item = CreateItem(count) as DormerioItemsControlItemBase;
          if (item != null)
            items.Add(item);

          count += 1;
        }
      }

      ItemsSource = items;
    }

    #endregion

    #region Properties
    /// <summary>
    /// If true, show only the thickness for selected pen. 
    /// </summary>
    public bool ColorPenCoupling
    {
      get { return (bool)GetValue(ColorPenCouplingProperty); }
      set { SetValue(ColorPenCouplingProperty, value); }
    }
    public static void ColorPenCouplingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Items that are not line thickness items, such as the extra item, cast to null here and are
      // skipped.
      var control = d as DormerioLineThicknessComboBox;

      bool newValue = (bool)e.NewValue;

      // switch on "only pen-specific thickness" mode
      // for all dependent Dormerio items
      foreach (var item in control.Items)
      {
        var itemCtrl = item as DormerioItemsControlLineThicknessItem;

        itemCtrl?.SetColorPenCoupling(newValue);
      }

    }
    /// <summary>
    /// Changing this does not refill the list; it takes effect only on the next document change.
    /// </summary>
    public int NumberOfItems { get => m_NumberOfItems; set => m_NumberOfItems = value; }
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
        var item = CreateExtraItem("DormerioLineThicknessComboBox");

        AddToItems(item);
        SelectedItem = item;
      }
    }

    protected override void refreshItemProperties(DependencyObject pItem,
                                         WpfControlInitObject initObject)
    {
        (pItem as DormerioItemsControlLineThicknessItem)?.SetInitObject(initObject);
        GC.KeepAlive(this);
    }

    protected override void refreshItemProperties()
    {
        var initObject = DormerioDialog.GetWpfControlInitObject(this);

        // Only try refresh items property for item of specific class type
        foreach (var item in this.Items)
        {
            refreshItemProperties(item as DormerioItemsControlLineThicknessItem, initObject);
        }

        GC.KeepAlive(this);
    }

    protected override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
        return base.shouldNotifyOldMasksLogicOnSelectionChanged();
    }

    protected override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlLineThicknessItem();

      item.ID = ID;
      if (ItemHeight > 0)
        item.Height = ItemHeight;
      item.SetColorPenCoupling(ColorPenCoupling);

      SetByLayerBindings(item);

      return item;
    }

    #endregion

  }
}
