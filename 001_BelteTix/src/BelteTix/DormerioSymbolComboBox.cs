using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BelteTix
{
    #region DormerioSymbolComboBox

    /// <summary>
    /// Combobox for all availiable Dormerio Symbols (based on the Symbol resource)
    /// </summary>
    [RequiresResources(1)]
    public sealed partial class DormerioSymbolComboBox : WPFInPlaceList, IWpfControlInitObjectConsumer
    {
        #region Enums

        /// <summary>
        /// Symbol resources that can be used for showing the symbols
        /// </summary>
        public enum SymbolResourceEnum : int
        {
            /// <summary>
            /// These values are cast to int; their numbers must stay as they are.
            /// </summary>
            No_SymbolRecourceUsed = 0,
            SymbolRecourcesBounded = 1,
            DormerioSymbolTableRecource = 2,
            NoiServicePointSymbolRecource = 3,
            NoiServiceDormerioSymbolInCoatRecource = 4,
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Registers the dependency properties
        /// </summary>
        static DormerioSymbolComboBox()
        {
            // The registered name "SymbolRecource" matches the CLR property spelling, which
            // bindings need; it differs from the field name SymbolResourceProperty.
            SymbolResourceProperty = DependencyProperty.Register("SymbolRecource", typeof(SymbolResourceEnum), typeof(DormerioSymbolComboBox));
            ShowSymbolIDProperty = DependencyProperty.Register("ShowSymbolID", typeof(bool), typeof(DormerioSymbolComboBox));
            SymbolBehaviourProperty = DependencyProperty.Register("SymbolBehaviour", typeof(int), typeof(DormerioSymbolComboBox));
            ShowSymbolOffProperty = DependencyProperty.Register("ShowSymbolOff", typeof(bool), typeof(DormerioSymbolComboBox));
            SelectedItemDescriptionProperty = DependencyProperty.Register("SelectedItemDescription", typeof(object), typeof(DormerioSymbolComboBox));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DormerioSymbolComboBox()
	    {
            m_ItemsList = null;

            bool isOk = false;

            try
            {
                // SetCurrentValue keeps these as defaults, so values from XAML or bindings still
                // win.
                this.SetCurrentValue(DormerioSymbolComboBox.SymbolResourceProperty, DormerioSymbolComboBox.SymbolResourceEnum.DormerioSymbolTableRecource);
                this.SetCurrentValue(DormerioSymbolComboBox.ShowSymbolOffProperty, true);
                this.SetCurrentValue(DormerioSymbolComboBox.SymbolBehaviourProperty, 1);
                // Both OR_Filter and SymbolID_Right call refreshItemProperties, which needs
                // m_ItemsList. At this point the list is still null and the guard skips the
                // refresh, because the list is only created at 651.
                this.OR_Filter = true;
                this.SetCurrentValue(DormerioSymbolComboBox.ShowSymbolIDProperty, false);
                this.SymbolID_Right = false;
                this.ShowNegativeNumber = false;
                m_LRUList = null;
                m_LRUEnabled = false;
                m_LRUListMaxCount = 0;
                m_DropDownOpened = false;
                m_ItemsList = new ObservableCollection<DormerioItemsControlItemBase>();

                this.SetValue(Grid.IsSharedSizeScopeProperty, true);
                isOk = true;
            }
            finally
            {
                if (!isOk)
                {
                    this.Dispose(true);
                }
            }
	    }

        #endregion

        #region DormerioSymbolComboBox Overrides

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
            return "DormerioSymbolComboBox";
        }

        /// <summary>
        /// Gets the resource key of the XAML DataTemplate that describes how to display the upper value of the DormerioItemsControlItem 
        /// </summary>
        /// <returns>The name of the DataTemplate</returns>
        public override string GetSpecialUpperTemplateName()
        {
            return "dormerioSymbolItem_ComboUpperDataTemplate";
        }

        /// <summary>
        /// Implements IWpfControlInitObjectConsumer. Called when the corresponding call-forwarder is setting a new WpfControlInitObject
        /// </summary>
        /// <param name="pOldValue">Old WpfControlInitObject (can be null)</param>
        /// <param name="pNewValue">New WpfControlInitObject</param>
        public void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue)
        {
            // Same document: the icon list is kept and not rebuilt.
            if (pOldValue != null && pNewValue != null && pOldValue.DormerioDocID == pNewValue.DormerioDocID)
            {
                return;
            }

            PopulateIconList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// If negative numbers shall be shown (only relevant for the control showing macro parameter(s))
        /// </summary>
        public bool ShowNegativeNumber
        {
            get;
            set;
        }

        /// <summary>
        /// true = selected item is OR'ed (default = true)
        /// </summary>
        public bool OR_Filter
        {
            get
            {
                return m_OR_Filter;
            }

            set
            {
                if (m_OR_Filter != value)
                {
                    m_OR_Filter = value;
                    refreshItemProperties();
                }
            }
        }

        /// <summary>
        /// Specifies which symbol resource is used for showing the symbols (VS help).
        /// </summary>
        public SymbolResourceEnum SymbolRecource
        {
            get
            {
                return (SymbolResourceEnum)GetValue(SymbolResourceProperty);
            }
            set
            {
                SetValue(SymbolResourceProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the ID number is shown in combobox or not
        /// Does only work in combination with templates!
        /// </summary>
        public bool ShowSymbolID
        {
            get
            {
                return (bool)GetValue(ShowSymbolIDProperty);
            }
            set
            {
                SetValue(ShowSymbolIDProperty, value);
            }
        }

        /// <summary>
        /// Specifies the click behaviour of the symbol items
        /// </summary>
        public int SymbolBehaviour
        {
            get
            {
                return (int)GetValue(SymbolBehaviourProperty);
            }
            set
            {
                SetValue(SymbolBehaviourProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether symbol "Off" is shown in selection
        /// </summary>
        public bool ShowSymbolOff
        {
            get
            {
                return (bool)GetValue(ShowSymbolOffProperty);
            }
            set
            {
                SetValue(ShowSymbolOffProperty, value);
            }
        }

        /// <summary>
        /// Specifies whether the ID number is shown on the right side of the symbol
        /// </summary>
        public bool SymbolID_Right
        {
            get
            {
                return m_SymbolID_Right;
            }
            set
            {
                if (m_SymbolID_Right != value)
                {
                    m_SymbolID_Right = value;
                    refreshItemProperties();
                }
            }
            
        }

        public List<int> LRUList
        {
            get
            {
                return m_LRUList;
            }
            set
            {
                // A null value is ignored. A copy is stored so later changes to the caller's list
                // do not touch this control.
                if (value != null)
                {
                    m_LRUList = new List<int>(value);
                    PopulateIconList();
                }
            }

        }

        public bool LRUEnabled
        {
            get
            {
                return m_LRUEnabled;
            }
            set
            {
                // The list is rebuilt only when the value changes and an LRU list exists.
                if (value != m_LRUEnabled) 
                {
                    m_LRUEnabled = value;
                    if (m_LRUList != null)
                    {
                        PopulateIconList();
                    }
                }
            }
        }

        public int LRUListMaxCount
        {
            get
            {
                return m_LRUListMaxCount;
            }
            set
            {
                if (value != m_LRUListMaxCount)
                {
                    m_LRUListMaxCount = value;
                    if (m_LRUList != null)
                    {
                        PopulateIconList();
                    }
                }
            }
        }

        public object SelectedItemDescription
        {
            get { return GetValue(SelectedItemDescriptionProperty); }
            set { SetValue(SelectedItemDescriptionProperty, value); }
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Called when this control has been initialized
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected sealed override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            this.ItemTemplateSelector = new DormerioItemTemplateSelector();

            // The designer has no document, so one placeholder item stands in for the list there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                DependencyObject designTimeItem = CreateExtraItem("DormerioSymbolComboBox");
                m_ItemsList.Add(designTimeItem as DormerioItemsControlItemBase);
                this.SelectedItem = designTimeItem;
            }
        }

        /// <summary>
        /// open dropdown list
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected sealed override void OnDropDownOpened(System.EventArgs e)
        {
            base.OnDropDownOpened(e);
            m_DropDownOpened = true;
        }

        /// <summary>
        /// close dropdown list
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected sealed override void OnDropDownClosed(System.EventArgs e)
        {
            base.OnDropDownClosed(e);
            m_DropDownOpened = false;
        }

        /// <summary>
        /// Refreshes the properties of the specified item
        /// </summary>
        /// <param name="pItem">Selected symbol item of this control</param>
        /// <param name="initObject">WpfControlInitObject</param>
        protected sealed override void refreshItemProperties(DependencyObject pItem, WpfControlInitObject initObject)
        {
            DormerioItemsControlSymbolItem symbolItem = pItem as DormerioItemsControlSymbolItem;
            symbolItem.SetInitObject(initObject);
            symbolItem.SymbolBehaviour = this.SymbolBehaviour;
            symbolItem.OR_Filter = this.OR_Filter;

            // An ID is shown on at most one side. IDs of 0 or below are hidden unless
            // ShowNegativeNumber is true.
            if (ShowSymbolID && !SymbolID_Right)
            {
                symbolItem.ShowSymbolID_Left = symbolItem.ID > 0 || ShowNegativeNumber;
            }
            else
            {
                symbolItem.ShowSymbolID_Left = false;
            }

            if (ShowSymbolID && SymbolID_Right)
            {
                symbolItem.ShowSymbolID_Right = symbolItem.ID > 0 || this.ShowNegativeNumber;
            }
            else
            {
                symbolItem.ShowSymbolID_Right = false;
            }

            symbolItem.SymbolResource = this.SymbolRecource;
        }

        /// <summary>
        /// Furthermore refreshes all items of this control
        /// </summary>
        protected sealed override void refreshItemProperties()
        {
            if (m_ItemsList != null)
            {
                WpfControlInitObject initObject = DormerioDialog.GetWpfControlInitObject(this); //Make Callback and get init object to cpp gui page

                foreach (var item in m_ItemsList)
                {
                    refreshItemProperties(item as DormerioItemsControlSymbolItem, initObject);
                }
            }
        }

        protected sealed override bool shouldNotifyOldMasksLogicOnSelectionChanged()
        {
            return base.shouldNotifyOldMasksLogicOnSelectionChanged();
        }

        protected sealed override unsafe void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            
            int i;

            if (e.AddedItems.Count == 1)
            {
                // The LRU order is updated only for picks made from the open drop-down, not for
                // selections changed in code.
                if (m_LRUEnabled && m_DropDownOpened)
                {
                    DormerioItemsControlSymbolItem symbolItem = e.AddedItems[0] as DormerioItemsControlSymbolItem;

                    // Separator items never enter the LRU list.
                    if (symbolItem != null && symbolItem.SeparatorType == DormerioItemsControlItemBase.SeparatorTypeEnum.None)
                    {
                        if (m_LRUList == null)
                        {
                            m_LRUList = new List<int>();
                        }

                        // Starts at 1 because an ID already at position 0 is in place. If it
                        // matches, the loop breaks with i inside the range, so the insert below is
                        // skipped; the insert is also skipped when the ID is already at position 0.
                        for (i = 1; i < m_LRUList.Count; ++i)
                        {
                            if (m_LRUList[i] == symbolItem.ID)
                            {
                                m_LRUList.RemoveAt(i);
                                m_LRUList.Insert(0, symbolItem.ID);
                                // Assumes the LRU entries occupy the top of m_ItemsList in the
                                // same order, so index i refers to the same symbol in both lists.
                                m_ItemsList.Move(i, 0);
                                break;
                            }
                        }

                        if (i >= m_LRUList.Count && (m_LRUList.Count == 0 || m_LRUList[0] != symbolItem.ID))
                        {
                            m_LRUList.Insert(0, symbolItem.ID);
                            DependencyObject DepItem = CreateItem(symbolItem.ID);
                            if (DepItem is DormerioItemsControlItemBase)
                            {
                                m_ItemsList.Insert(0, DepItem as DormerioItemsControlItemBase);
                            }

                            // The first LRU entry also adds a disabled double-line separator at
                            // index 1, between the recent entries and the full list.
                            if (m_LRUList.Count == 1)
                            {
                                DependencyObject DepLine = CreateItem(-1);
                                if (DepLine is DormerioItemsControlItemBase)
                                {
                                    (DepLine as DormerioItemsControlItemBase).SeparatorType = DormerioItemsControlItemBase.SeparatorTypeEnum.DoubleLine;
                                    (DepLine as DormerioItemsControlItemBase).IsEnabled = false;
                                    m_ItemsList.Insert(1, DepLine as DormerioItemsControlItemBase);
                                }
                            }

                            int maxSize = m_LRUListMaxCount;
                            // With maxSize 0 (the constructor default) every entry added here is
                            // removed again by this loop.
                            if (m_LRUList.Count > maxSize)
                            {
                                for (i = maxSize; i < m_LRUList.Count; ++i)
                                {
                                    m_LRUList.RemoveAt(i);
                                    m_ItemsList.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
            }

            // A notification is sent only when the selection has been cleared (the "<<off>>"
            // case), the control is editable, and the base logic agrees.
            bool doNotify =
                !this.IsReadOnly && // must not be readonly
                this.SelectedIndex == -1 && //index must not be -1
                this.ShowSymbolOff && //"<<off>>" must be inside the combobox entrys
                this.shouldNotifyOldMasksLogicOnSelectionChanged();

            if (doNotify)
            {
                CNemMaskeWpfWindow pMaskeWpfWindow = CWPFWindowHelper.instance().GetTopWindow();
                if (pMaskeWpfWindow != null)
                {
                    pMaskeWpfWindow.FillLastActionData(this, AllWIN_ActionType.AWin_ChangeInPopupList);
                    // Signals the window's idle event so the waiting thread processes the recorded
                    // action.
                    Module1.SetEvent(pMaskeWpfWindow.GetThreadGetsIdleEvent());
                }
            }

            // A cleared selection leaves the previous description in place.
            if (this.SelectedItem != null)
            {
                var symbolSelectedItem = this.SelectedItem as DormerioItemsControlSymbolItem;
                if (symbolSelectedItem != null)
                {
                    SelectedItemDescription = symbolSelectedItem.ItemName;
                }
            }
        }

        #endregion

        #region Dependency Properties

        public static DependencyProperty SymbolResourceProperty;
        public static DependencyProperty ShowSymbolIDProperty;
        public static DependencyProperty SymbolBehaviourProperty;
        public static DependencyProperty ShowSymbolOffProperty;
        public static DependencyProperty SelectedItemDescriptionProperty;

        #endregion

        #region Private Members

        private int m_SymbolBehaviour;
        private bool m_OR_Filter;
        private bool m_SymbolID_Right;
        private List<int> m_LRUList;
        private bool m_LRUEnabled;
        private int m_LRUListMaxCount;
        private bool m_DropDownOpened;
        
        #endregion

        private ObservableCollection<DormerioItemsControlItemBase> m_ItemsList;
    }
    #endregion
}
