/*
 * A combo box base that adds a missing item on demand when a bound ID passes through IDConverter.
 * If the converter parameter is the list, Convert calls EnsureItemExists, which looks for the ID
 * among the items and, when absent, asks CreateItem for one. The new item is given properties from
 * the dialog's init object and is then appended, either to a List-typed ItemsSource or to Items.
 * Values pass through unchanged in both directions.
 */
using BelteTix;
using ObvoNia_UtilityCSharpWrapper.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

public abstract class WPFInPlaceList : DormerioComboBox, INemMaskeWpfControl, IDisposable
{
    public class IDConverter : IValueConverter
    {
        public virtual object Convert(object value, Type __unnamed001, object parameter, System.Globalization.CultureInfo __unnamed003)
        {
            var list = parameter as WPFInPlaceList;
            if (list != null)
            {
                // The cast requires an int, so a null or other boxed type throws here, but only
                // when a WPFInPlaceList was passed as parameter.
                int ID = (int)value;
                list.EnsureItemExists(ID);
            }
            // Returning the input unchanged means the conversion exists only for its side effect
            // of adding the item.
            return value;
        }

        public virtual object ConvertBack(object value, Type __unnamed001, object __unnamed002, System.Globalization.CultureInfo __unnamed003)
        {
            return value;
        }
    }

    /// <summary>
    /// Public and mutable, but CreateExtraItem uses its own literal, so reassigning this does not
    /// change that item's ID.
    /// </summary>
    public static int ExtraValueItemID = 15380205;

    string _extraText;
    public WPFInPlaceList()
    {
        // Zero makes CreateExtraItem leave the item's Height at its default.
        ItemHeight = 0;
        // SelectedValue then reads each item's ID, the same key ItemExists matches on.
        this.SelectedValuePath = "ID";
    }
    private void ReleaseManagedResources()
    {
    }
    public override void accept(INemMaskeWpfVisitor A_0) {
    }
    public override string GetText()
    {
        return "Abstract WPFInPlaceList";
    }
    public override AllWIN_TypeItem GetDormerioType()
    {
        return AllWIN_TypeItem.T_COMBOBOX;
    }
    public String ExtraValueText
    {
        get { return _extraText; }
        set { _extraText = value; }
    }
    protected override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
        return false;
    }

    protected virtual void refreshItemProperties(DependencyObject pItem, WpfControlInitObject initObject)
    {
    }
    protected virtual void refreshItemProperties()
    {
    }
    protected virtual bool ItemExists(int ID)
    {
        foreach (var item in this.Items)
        {
            DormerioItemsControlItemBase pItem = item as DormerioItemsControlItemBase;
            if (pItem != null && pItem.ID == ID)
            {
                GC.KeepAlive(this);
                // Match only by ID; items that are not DormerioItemsControlItemBase are skipped, so
                // an ID carried by any other item type still counts as missing.
                return true;
            }
        }
        GC.KeepAlive(this);
        return false;
    }
    protected virtual void EnsureItemExists(int ID)
    {
        if (!ItemExists(ID))
        {
            // The default CreateItem returns null, so nothing is added unless a subclass overrides
            // it.
            DependencyObject item = CreateItem(ID);
            if (item != null)
            {
                WpfControlInitObject initObject = DormerioDialog.GetWpfControlInitObject(this);
                // Properties are refreshed before the item is added, so it enters the list already
                // configured.
                refreshItemProperties(item, initObject);
                AddToItems(item);
            }
        }
    }
    protected virtual DependencyObject CreateItem(int ID)
    {
        return null;
    }
    protected virtual void AddToItems(DependencyObject pItem)
    {
        if (pItem != null)
        {
            // With an ItemsSource, the item is added only if the source is a List of
            // DormerioItemsControlItemBase; any other source type silently drops it. Adding to
            // Items while ItemsSource is set would throw.
            if (this.ItemsSource != null)
            {
                DormerioItemsControlItemBase gg;
                List<DormerioItemsControlItemBase> list = this.ItemsSource as List<DormerioItemsControlItemBase>;
                if (list != null)
                {
                    gg = pItem as DormerioItemsControlItemBase;
                    if (gg != null)
                    {
                        list.Add(gg);
                    }
                }
            }
            else
            {
                this.Items.Add(pItem);
            }
        }
        GC.KeepAlive(this);
    }
    protected virtual DependencyObject CreateExtraItem(String Text)
    {
        DormerioItemsControlTextItem item = new DormerioItemsControlTextItem();
        // Hard-coded rather than read from ExtraValueItemID.
        item.ID = 15380205;
        item.Text = Text;
        if (ItemHeight > 0)
        {
            item.Height = ItemHeight;
        }
        GC.KeepAlive(this);
        return item;
    }
    /// <summary>
    /// Each call returns a new converter; it only adds items when this list is supplied as the
    /// binding's ConverterParameter.
    /// </summary>
    public virtual IDConverter getIDConverter()
    {
        return new IDConverter();
    }
    protected virtual void Dispose(bool disposing)
    {
        // With disposing false nothing is released; ReleaseManagedResources is empty here.
        if (disposing)
        {
            ReleaseManagedResources();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

}
