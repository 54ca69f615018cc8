/*
 * Fills a scale combo box once, when the control first loads, by asking WpfComboForwarder for
 * scale values at index 0, 1, 2 and so on until it answers -1. Each value becomes an item's ID and
 * its displayed decimal text, and an extra item, if configured, goes first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using NativeCallForwarders;

namespace BelteTix
{
  /// <summary>
  /// Funktionen und Eigenschaften der DormerioScaleComboBox-Klasse 
  /// </summary>
  public sealed class DormerioScaleComboBox : WPFInPlaceList
  {
    #region IDormerioControl implementation

    public sealed override void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }

    public sealed override string GetText()
    {
      return "DormerioScaleComboBox";
    }

    #endregion

    #region Overrides

    /// <summary>
    /// The initialization of the <see cref="DormerioScaleComboBox"/> class.
    /// </summary>
    protected sealed override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      ItemTemplateSelector = new DormerioItemTemplateSelector();

      if (DesignerProperties.GetIsInDesignMode(this))
      {
        // Design Mode
        var item = CreateExtraItem("DormerioScaleComboBox");

        AddToItems(item);
        SelectedItem = item;
      }
      else
      {
        // In design mode only the dummy item exists and the forwarder is never queried.
        Loaded += new RoutedEventHandler(onLoaded);
      }
    }

    private void onLoaded(object sender, RoutedEventArgs e)
    {
      // Unhooking first means a later Loaded event does not refill the list.
      Loaded -= new RoutedEventHandler(onLoaded);

      int scaleComboItemAt;
      int piIndIndex = 0;
      var items = new List<DormerioItemsControlItemBase>();

      // Extra-Wert hinzufügen
      if (!String.IsNullOrEmpty(ExtraValueText))
      {
        var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
        if (extraItem != null)
          items.Add(extraItem);
      }

      var forwarder = new WpfComboForwarder();
      scaleComboItemAt = forwarder.GetScaleComboItemAt(piIndIndex);
      // For example, answers of 100, 50 and then -1 for indexes 0, 1 and 2 give two items, 100 and
      // 50, while an immediate -1 leaves only the extra item.
      if (scaleComboItemAt != -1)
      {
        do
        {
          var item = CreateItem(scaleComboItemAt) as DormerioItemsControlItemBase;
          if (item != null)
            items.Add(item);

          ++piIndIndex;
          scaleComboItemAt = forwarder.GetScaleComboItemAt(piIndIndex);
        }
        while (scaleComboItemAt != -1);
      }

      ItemsSource = items;
    }

    protected sealed override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlTextItem();

      item.ID = ID;
      // The text is the number itself, so ID 100 shows as 100.
      item.Text = ID.ToString();
      if (ItemHeight > 0)
        item.Height = ItemHeight;

      return item;
    }

    #endregion
  }
}
