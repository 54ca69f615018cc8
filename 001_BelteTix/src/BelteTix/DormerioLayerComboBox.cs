/*
 * A WPF combo box that lists the layers of one document and keeps the selection in step with the
 * SelectedLayerNumber dependency property. PopulateLayerList builds a new item list in a fixed
 * order. It starts with an optional extra item, then the special entries with IDs 65536, 65537 and
 * 65538, then the selected layer if the document does not list it, then the document's layers from
 * the native forwarder. The list is rebuilt from two entry points: OnInitObjectChanged when the
 * control is bound to a different document, and OnSelectedLayerNumberChanged when the number
 * changes and cannot be found. GetIndexOfLayerItem maps a layer number to a list index.
 * m_ActivatePropertyChangedCallback is cleared while either entry point runs, so their own writes
 * to SelectedLayerNumber do not re-enter the property callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelteTix
{
    #region DormerioLayerComboBox

    /// <summary>
    /// Combobox for all availiable Dormerio Layers (incl. LayerDialog entry, Planset entry & Rechteset entry)
    /// </summary>
    [RequiresResources(1)]
    public sealed class DormerioLayerComboBox : WPFInPlaceList, IWpfControlInitObjectConsumer
    {
        #region Constructors

        /// <summary>
        /// Registers the dependency properties
        /// </summary>
        static DormerioLayerComboBox()
        {
            // Only SelectedLayerNumber gets a change callback; the other properties registered
            // here are plain bindable storage.
            SelectedLayerNumberProperty = DependencyProperty.Register("SelectedLayerNumber", typeof(int), typeof(DormerioLayerComboBox), new PropertyMetadata(new PropertyChangedCallback(OnSelectedLayerNumberChanged)));
            TakeLineTypeFromLayerProperty = DependencyProperty.Register("TakeLineTypeFromLayer", typeof(bool), typeof(DormerioLayerComboBox));
            TakePenFromLayerProperty = DependencyProperty.Register("TakePenFromLayer", typeof(bool), typeof(DormerioLayerComboBox));
            TakeColorFromLayerProperty = DependencyProperty.Register("TakeColorFromLayer", typeof(bool), typeof(DormerioLayerComboBox));
            IsLineTypeFromLayerProperty = DependencyProperty.Register("IsLineTypeFromLayer", typeof(bool), typeof(DormerioLayerComboBox));
            IsPenFromLayerProperty = DependencyProperty.Register("IsPenFromLayer", typeof(bool), typeof(DormerioLayerComboBox));
            IsColorFromLayerProperty = DependencyProperty.Register("IsColorFromLayer", typeof(bool), typeof(DormerioLayerComboBox));
            SelectedFullLayerNameProperty = DependencyProperty.Register("SelectedFullLayerName", typeof(string), typeof(DormerioLayerComboBox));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DormerioLayerComboBox()
        {
            m_FreezSelChange = false;

            // If any step below throws, the finally block disposes the half-built control before
            // the exception propagates.
            bool isOk = false;

            try
            {
                // These flags are read only when PopulateLayerList runs and decide which of the
                // special IDs 65536, 65537 and 65538 get an entry.
                WithLayerDialogEntry = true;
                WithPlansetEntry = false;
                WithRechtesetEntry = false;
                m_FreezSelChange = false;

                // Makes SharedSizeGroup columns inside the item templates share one width across
                // all items of this control.
                this.SetValue(Grid.IsSharedSizeScopeProperty, true);

                // for initObject dependend Properties
                m_pLooselyCoupledCaller = new NativeCallForwarders.WpfComboForwarder();

                // The flag must be true before SelectedLayerNumber is first set, otherwise the
                // property callback ignores every change.
                m_ActivatePropertyChangedCallback = true;
                // A layer number of 0 makes PopulateLayerList put the forwarder's active layer
                // into the extra slot at the head of the layer entries.
                this.SetCurrentValue(DormerioLayerComboBox.SelectedLayerNumberProperty, 0);
                this.SetCurrentValue(DormerioLayerComboBox.TakeLineTypeFromLayerProperty, false);
                this.SetCurrentValue(DormerioLayerComboBox.TakePenFromLayerProperty, false);
                this.SetCurrentValue(DormerioLayerComboBox.TakeColorFromLayerProperty, false);

                this.SetCurrentValue(DormerioLayerComboBox.IsLineTypeFromLayerProperty, false);
                this.SetCurrentValue(DormerioLayerComboBox.IsPenFromLayerProperty, false);
                this.SetCurrentValue(DormerioLayerComboBox.IsColorFromLayerProperty, false);

                isOk = true;
            }
            finally
            {
                if (!isOk)
                {
                    // Runs only when construction threw before isOk was set.
                    this.Dispose(true);
                }
            }
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Double dispatch: the visitor's overload for this exact type is chosen.
        /// </summary>
        public override void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        /// <summary>
        /// This method is used by VbBasiMask.WPFLoad() for adding the Description value in the binding object
        /// </summary>
        /// <returns></returns>
        public override string GetText()
        {
            // Fixed description string, the same for every instance.
            return "DormerioLayerComboBox";
        }

        /// <summary>
        /// Gets the resource key of the XAML DataTemplate that describes how to display the upper value of the DormerioItemsControlItem 
        /// </summary>
        /// <returns>The name of the DataTemplate</returns>
        public override string GetSpecialUpperTemplateName()
        {
            // Resource key looked up for the template of the closed combo's upper part.
            return "dormerioLayerItem_ComboUpperDataTemplate";
        }

        /// <summary>
        /// Implements IWpfControlInitObjectConsumer. Called when the corresponding call-forwarder is setting a new WpfControlInitObject
        /// </summary>
        /// <param name="pOldValue">Old WpfControlInitObject (can be null)</param>
        /// <param name="pNewValue">New WpfControlInitObject</param>        
        public void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue)
        {
            // When both objects refer to the same document the list is left as it is. A rebuild
            // happens on the first binding (old null) or on a change of document.
            if (pOldValue != null && pNewValue != null &&  pOldValue.DormerioDocID == pNewValue.DormerioDocID)
            {
                ;
            }
            else
            {
                // for initObject dependend Properties
                if (DormerioDialog.IsSymbolEditDialog())
                {
                    DormerioDialog.GetWpfControlInitObject(this);
                }

                // Skipped while OnSelectedLayerNumberChanged is running. Clearing the flag here
                // keeps the assignment to SelectedLayerNumber below from re-entering that
                // callback, which would rebuild the list and raise LayerChanged.
                if (m_ActivatePropertyChangedCallback)
                {
                    m_ActivatePropertyChangedCallback = false;

                    // True when the value comes from a macro variable rather than from the user.
                    bool bValueSetByMacro = WpfGuiHelpers.DormerioStyles.GetHasVariableValue(this);

                    // Valid numbers are 0 to 65536, where 65536 is the layer dialog entry. For
                    // example, 65537 without a macro value is replaced by the active layer number;
                    // with a macro value it is kept and the freeze flag is set.
                    if (SelectedLayerNumber < 0 || SelectedLayerNumber > 65536)
                    {
                        if (!bValueSetByMacro)
                        {
                            SelectedLayerNumber = m_pLooselyCoupledCaller.GetActiveLayerNumber();
                        }
                        else
                        {
                            m_FreezSelChange = true;
                        }
                    }
                    else
                    {
                        if (bValueSetByMacro)
                        {
                            // m_FreezSelChange stays true only until the end of this block, where
                            // it is reset.
                            m_FreezSelChange = true;
                        }
                    }

                    // Rebuilds ItemsSource for the new document, so the index lookup below
                    // searches the new list.
                    PopulateLayerList(pNewValue, this.SelectedLayerNumber);
                    int iNewSelection = -1;
                    // With a macro value no entry is looked up and the selection stays at -1.
                    if (!bValueSetByMacro)
                    {
                        iNewSelection = GetIndexOfLayerItem(this.SelectedLayerNumber);
                    }
                    this.SelectedIndex = iNewSelection;

                    // Keeps SelectedFullLayerName in step with the selection. For an item with
                    // ShortName "A1" and LongName "Walls" it becomes "A1 Walls"; with no selection
                    // it becomes empty.
                    if (this.SelectedIndex == -1)
                    {
                        this.SelectedFullLayerName = string.Empty;
                    }
                    else if (SelectedItem != null)
                    {
                        DormerioItemsControlLayerItem layerItem = this.SelectedItem as DormerioItemsControlLayerItem;

                        if (layerItem != null)
                        {
                            this.SelectedFullLayerName = layerItem.ShortName + " " + layerItem.LongName;
                        }
                    }

                    // Re-enables the property callback only after the list, selection and full
                    // name are consistent.
                    m_ActivatePropertyChangedCallback = true;

                    if (bValueSetByMacro)
                    {
                        m_FreezSelChange = false;
                    }
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the value of SelectedLayerNumber was changed from outside of this control
        /// </summary>
        public event EventHandler<LayerChangedEventArgs> LayerChanged;

        /// <summary>
        /// Raises the LayerChanged event
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Event arguments</param>
        protected void raise_LayerChanged(object sender, LayerChangedEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            EventHandler<LayerChangedEventArgs> handler = LayerChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// If to include the layer dialog entry (default = true)
        /// </summary>
        /// <returns>1 = on</returns>
        public bool WithLayerDialogEntry
        {
            // Changing this after the list was built has no effect until the next
            // PopulateLayerList call.
            get;
            set;
        }

        /// <summary>
        /// If to include the planset dialog entry (default = false)
        /// </summary>
        /// <returns>1 = on</returns>
        public bool WithPlansetEntry
        {
            // When true, an entry with ID 65537 follows the layer dialog entry.
            get;
            set;
        }

        /// <summary>
        /// If to include the recheteset dialog entry (default = false)
        /// </summary>
        /// <returns>1 = on</returns>
        public bool WithRechtesetEntry
        {
            // When true, an entry with ID 65538 follows the planset entry.
            get;
            set;
        }

        /// <summary>
        /// The current layernumber which should be displayed. Can also be some special value like 65536, 65537 and 65538
        /// </summary>
        public int SelectedLayerNumber
        {
            get
            {
                return (int) GetValue(SelectedLayerNumberProperty);
            }
            // WPF calls OnSelectedLayerNumberChanged only when the stored value actually changes.
            set
            {
                SetValue(SelectedLayerNumberProperty, value);
            }
        }

        /// <summary>
        /// If the current modified value is to be taken from layer
        /// </summary>
        public bool TakeLineTypeFromLayer
        {
            get
            {
                return (bool) GetValue(TakeLineTypeFromLayerProperty);
            }
            set
            {
                SetValue(TakeLineTypeFromLayerProperty, value);
            }
        }

        /// <summary>
        /// If the current modified value is to be taken from layer
        /// </summary>
        public bool TakePenFromLayer
        {
            get
            {
                return (bool) GetValue(TakePenFromLayerProperty);
            }
            set
            {
                SetValue(TakePenFromLayerProperty, value);
            }
        }

        /// <summary>
        /// If the current modified value is to be taken from layer
        /// </summary>
        public bool TakeColorFromLayer
        {
            get
            {
                return (bool) GetValue(TakeColorFromLayerProperty);
            }
            set
            {
                SetValue(TakeColorFromLayerProperty, value);
            }
        }

        /// <summary>
        /// These three flags have no change callback; the constructor starts them at false and this
        /// class does nothing else with them.
        /// </summary>
        public bool IsLineTypeFromLayer
        {
            get
            {
                return (bool)GetValue(IsLineTypeFromLayerProperty);
            }
            set
            {
                SetValue(IsLineTypeFromLayerProperty, value);
            }
        }

        public bool IsPenFromLayer
        {
            get
            {
                return (bool)GetValue(IsPenFromLayerProperty);
            }
            set
            {
                SetValue(IsPenFromLayerProperty, value);
            }
        }

        public bool IsColorFromLayer
        {
            get
            {
                return (bool)GetValue(IsColorFromLayerProperty);
            }
            set
            {
                SetValue(IsColorFromLayerProperty, value);
            }
        }

        /// <summary>
        /// Written by OnInitObjectChanged from the selected item; OnSelectedLayerNumberChanged
        /// leaves it unchanged.
        /// </summary>
        public string SelectedFullLayerName
        {
            get
            {
                return (string)GetValue(SelectedFullLayerNameProperty);
            }
            set
            {
                SetValue(SelectedFullLayerNameProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Called when SelectedLayerNumber is changed. 
        /// If it was a user caused change a LayerChanged event is raised otherwise nothing happens.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        protected static void OnSelectedLayerNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // In the designer the callback returns before touching the forwarder or the dialog.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(d))
            {
                return;
            }

            DormerioLayerComboBox layerComboBox = d as DormerioLayerComboBox;

            // False while OnInitObjectChanged or an outer run of this callback is working, so
            // their own writes are ignored here.
            if (layerComboBox.m_ActivatePropertyChangedCallback)
            {
                if (e.NewValue == null)
                {
                    throw new ArgumentException("DormerioLayerComboBox.OnSelectedLayerNumberChanged,  OnSelectedLayerNumberChanged = nullptr");
                }
                if (!(e.NewValue is int))
                {
                    throw new ArgumentException("DormerioLayerComboBox.OnSelectedLayerNumberChanged must be of type int");
                }

                // Cleared before the possible reassignment below, so the nested callback it
                // triggers returns at once.
                layerComboBox.m_ActivatePropertyChangedCallback = false;

                int iNewSelection;
                bool bValueSetByMacro = WpfGuiHelpers.DormerioStyles.GetHasVariableValue(layerComboBox);

                // Same range rule as OnInitObjectChanged, but an out-of-range macro value is kept
                // unchanged and no freeze flag is set.
                if (layerComboBox.SelectedLayerNumber < 0 || layerComboBox.SelectedLayerNumber > 65536)
                {
                    if (!bValueSetByMacro)
                    {
                        layerComboBox.SelectedLayerNumber = layerComboBox.m_pLooselyCoupledCaller.GetActiveLayerNumber();
                    }
                }

                iNewSelection = layerComboBox.GetIndexOfLayerItem(layerComboBox.SelectedLayerNumber);
                // A number missing from the current list is added by a rebuild, because
                // PopulateLayerList places an unlisted selected number ahead of the document's
                // layers. For example, with layers [1,2,3], number 7, the dialog entry on and no
                // extra text, the new list is 65536, 7, 1, 2, 3, and 7 is found at index 1.
                if (iNewSelection < 0)
                {
                    var pInitObject = DormerioDialog.GetWpfControlInitObject(layerComboBox);
                    if (pInitObject != null)
                    {
                        layerComboBox.PopulateLayerList(pInitObject, layerComboBox.SelectedLayerNumber);
                        iNewSelection = layerComboBox.GetIndexOfLayerItem(layerComboBox.SelectedLayerNumber);
                    }
                }
                // Stays -1, clearing the selection, when no init object is available or the number
                // is still not found.
                layerComboBox.SelectedIndex = iNewSelection;

                // The event is raised whenever this branch runs, with all three arguments -1;
                // handlers read the new number from the sender.
                layerComboBox.raise_LayerChanged(layerComboBox, new LayerChangedEventArgs(-1, -1, -1));

                layerComboBox.m_ActivatePropertyChangedCallback = true;
            }
        }

        /// <summary>
        /// Called when this control has been initialized
        /// </summary>
        /// <param name="e"></param>
        protected sealed override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Chooses each item's template by the item's type.
            this.ItemTemplateSelector = new DormerioItemTemplateSelector();
        }

        #region Overrides

        /// <summary>
        /// Refreshes the properties of the specified item
        /// </summary>
        /// <param name="pItem">DependencyObject</param>
        /// <param name="initObject">WpfControlInitObject</param>
        protected sealed override void refreshItemProperties(DependencyObject pItem, WpfControlInitObject initObject)
        {
            // Items that are not layer items, such as the extra item, are passed over by the cast.
            DormerioItemsControlLayerItem layerItem = pItem as DormerioItemsControlLayerItem;
            if (layerItem != null)
            {
                layerItem.SetInitObject(initObject);
            }
        }

        /// <summary>
        /// Furthermore refreshes all items of this control
        /// </summary>
        protected sealed override void refreshItemProperties()
        {
            // Fetched once and shared by every item in the loop.
            WpfControlInitObject pInitObject = DormerioDialog.GetWpfControlInitObject(this); //Make Callback and get init object to cpp gui page

            foreach (var item in Items)
            {
                refreshItemProperties(item as DormerioItemsControlLayerItem, pInitObject);
            }

        }

        /// <summary>
        /// Builds one layer entry. PopulateLayerList uses it both for real layer IDs and for the
        /// special IDs 65536 to 65538.
        /// </summary>
        protected sealed override DependencyObject CreateItem(int ID)
        {
            DormerioItemsControlLayerItem item = new DormerioItemsControlLayerItem();

            item.ID = ID;
            // A non-positive ItemHeight leaves the item at its template's default height.
            if (ItemHeight > 0)
                item.Height = ItemHeight;

            // The names are the document's; before the control has its init object the item has none.
            WpfControlInitObject pInitObject = DormerioDialog.GetWpfControlInitObject(this);
            if (pInitObject != null)
            {
                // Names are looked up per document and ID through the forwarder.
                item.ShortName = m_pLooselyCoupledCaller.GetLayerShortName(pInitObject.DormerioDocID, ID);
                item.LongName = m_pLooselyCoupledCaller.GetLayerLongName(pInitObject.DormerioDocID, ID);
            }

            return item;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Always assigns a new list to ItemsSource. GetIndexOfLayerItem relies on it being a
        /// List&lt;DormerioItemsControlItemBase&gt;.
        /// </summary>
        private void PopulateLayerList(WpfControlInitObject pInitObject, int selectedLayerNumber)
        {
            int layerCount;
            List<DormerioItemsControlItemBase> layerMaskItemList = new List<DormerioItemsControlItemBase>();

            // The extra item, when there is text for it, always comes first.
            if (!String.IsNullOrEmpty(ExtraValueText))
            {
                DormerioItemsControlItemBase pAllItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
                if (pAllItem != null)
                {
                    layerMaskItemList.Add(pAllItem);
                }
            }

            if (WithLayerDialogEntry)
            {
                DormerioItemsControlItemBase pLayerDialogItem = CreateItem(65536) as DormerioItemsControlItemBase;
                if (pLayerDialogItem != null)
                {
                    layerMaskItemList.Add(pLayerDialogItem);
                }
            }

            if (WithPlansetEntry)
            {
                DormerioItemsControlItemBase pPlansetItem = CreateItem(65537) as DormerioItemsControlItemBase;
                if (pPlansetItem != null)
                {
                    layerMaskItemList.Add(pPlansetItem);
                }
            }

            if (WithRechtesetEntry)
            {
                DormerioItemsControlItemBase pRechtesetItem = CreateItem(65538) as DormerioItemsControlItemBase;
                if (pRechtesetItem != null)
                {
                    layerMaskItemList.Add(pRechtesetItem);
                }
            }

            List<int> layerIDs = m_pLooselyCoupledCaller.GetLayerList(pInitObject.DormerioDocID);
            layerCount = m_pLooselyCoupledCaller.GetLayerCount(pInitObject.DormerioDocID); //count of Layers displayed trough combobox
            // Caps the count at the length of the ID list so the indexing below stays in range.
            // For example, a count of 10 with 8 IDs shows 8 layers.
            if (layerCount > layerIDs.Count)
            {
                layerCount = layerIDs.Count;
            }

            // 0 stands for the active layer here, as in the constructor's initial value.
            if (selectedLayerNumber == 0)
            {
                selectedLayerNumber = m_pLooselyCoupledCaller.GetActiveLayerNumber();
            }

            // The pass with index -1 adds the selected layer ahead of the document's layers,
            // unless it is among the first layerCount IDs. For example, IDs [3,5,9] with selected
            // 4 give 4, 3, 5, 9; with selected 5 they give 3, 5, 9.
            for (int iLayerCount = -1; iLayerCount < layerCount; iLayerCount++)
            {
                int newLayerNumber;
                if (iLayerCount >= 0)
                {
                    newLayerNumber = layerIDs[iLayerCount];
                }
                else
                {
                    newLayerNumber = selectedLayerNumber;
                    bool isListed = false;
                    for (int iLayerIds = 0; iLayerIds < layerCount; iLayerIds++)
                    {
                        if (selectedLayerNumber == layerIDs[iLayerIds])
                        {
                            isListed = true;
                            break;
                        }
                    }
                    if (isListed)
                    {
                        continue;
                    }
                }
                // Created items that are not DormerioItemsControlItemBase are dropped.
                DormerioItemsControlItemBase pLayerItem = CreateItem(newLayerNumber) as DormerioItemsControlItemBase;
                if (pLayerItem != null)
                {
                    layerMaskItemList.Add(pLayerItem);
                }
            }

            //For every refresh a new List has to be created and the ItemsSource has to be the new List
            this.ItemsSource = layerMaskItemList;
        }

        /// <summary>
        /// Linear search that returns the first index whose layer item has the given ID, so a
        /// duplicate ID resolves to its earlier entry. Items that are not layer items are skipped
        /// but still count towards the index.
        /// </summary>
        private int GetIndexOfLayerItem(int layerNumber)
        {
            List<DormerioItemsControlItemBase> layerItemsList = this.ItemsSource as List<DormerioItemsControlItemBase>;

            if (layerItemsList != null)
            {
                for (int iLayerItem = 0; iLayerItem < layerItemsList.Count; iLayerItem++)
                {
                    DormerioItemsControlLayerItem item = layerItemsList[iLayerItem] as DormerioItemsControlLayerItem;

                    if (item != null)
                    {
                        if (layerNumber == item.ID)
                        {
                            return iLayerItem;
                        }
                    }
                }
            }
            // -1 when ItemsSource is not the expected list type or no item matches.
            return -1;
        }

        #endregion

        #region Dependency Properties
        /// <summary>
        /// Assigned once in the static constructor and shared by all instances.
        /// </summary>
        public static DependencyProperty SelectedLayerNumberProperty;
        public static DependencyProperty TakeLineTypeFromLayerProperty;
        public static DependencyProperty TakePenFromLayerProperty;
        public static DependencyProperty TakeColorFromLayerProperty;
        public static DependencyProperty IsLineTypeFromLayerProperty;
        public static DependencyProperty IsPenFromLayerProperty;
        public static DependencyProperty IsColorFromLayerProperty;
        public static DependencyProperty SelectedFullLayerNameProperty;
        #endregion

        #region MemberVariables
        /// <summary>
        /// Set to true in OnInitObjectChanged while a macro-supplied value is being applied, and
        /// reset at the end of that block.
        /// </summary>
        protected bool m_FreezSelChange;
        #endregion

        #region Private members
        /// <summary>
        /// Created in the constructor; supplies the active layer number, the layer ID list and
        /// count, and the layer names.
        /// </summary>
        private NativeCallForwarders.WpfComboForwarder m_pLooselyCoupledCaller;
        /// <summary>
        /// Re-entry guard shared by OnInitObjectChanged and OnSelectedLayerNumberChanged; true
        /// means the property callback may react.
        /// </summary>
        private bool m_ActivatePropertyChangedCallback;
        #endregion
    }

    #endregion
}
