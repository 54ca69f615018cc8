using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace BelteTix
{
    /// <summary>
    /// The mask dialog's life with the host: registration, the item templates passed in, and the
    /// actions handed back to the thread that waits in WaitForNextActionAllWinDialog.
    /// </summary>
    public partial class CNemMaskeWpfWindow
    {
        /// <summary>
        /// Copies of the item templates passed in, kept until ProcessDlgItemsPassedIn builds them.
        /// </summary>
        private readonly List<ALLWIN_DlgItemTemplate> m_ItemsToInitialize = new List<ALLWIN_DlgItemTemplate>();
        /// <summary>
        /// Actions not yet taken by the host; accessed under SafeActionDataAccess.
        /// </summary>
        private readonly Queue<ALLWIN_TransferActionData> m_LastActionsData = new Queue<ALLWIN_TransferActionData>();
        /// <summary>
        /// The nested dispatcher frame of a wait on the GUI thread, null when none runs.
        /// </summary>
        private DispatcherFrame m_WaitForActionFrame = null;

        public unsafe CNemMaskeWpfWindow()
        {
            // Auto-reset event: each SetEvent wakes the waiting host thread once.
            m_ThreadGetsIdleEvent = Module1.CreateEventW(null, 0, 0, null);
            // The first open dialog creates the mutex; OnClosed of the last one closes it.
            if (SafeActionDataAccess.m_SafeActionDataAccessMutex == null)
            {
                SafeActionDataAccess.m_SafeActionDataAccessMutex = Module1.CreateMutexW(null, 0, null);
            }
            MainCanvasForDialogItems = new Canvas();
            m_LogicalTreeNodeCache = new LogicalTreeNodeCache(this);
            m_pDialogSpecificLog = new DialogSpecificLog(this);

            this.IsVisibleChanged += OnWindowVisibilityChanged;
            this.SourceInitialized += CWPFWindowHelper.OnWindowSourceInitialized;
            // The dialog is the top window from its creation on, so the host's calls that go to
            // the top window reach it; OnClosed pops it again.
            CWPFWindowHelper.instance().m_WpfWindowStack.Push(this);
        }

        /// <summary>
        /// Sets the ids, the texts and the place of a control from its item template.
        /// </summary>
        unsafe public static void AssignData(FrameworkElement pControl, ALLWIN_DlgItemTemplate* pDlgItem)
        {
            SetAblaufNum(pControl, pDlgItem->AblaufNr);
            SetBereichNum(pControl, pDlgItem->BereichNr);
            SetLocalizedTextId(pControl, pDlgItem->TextId);
            SetButtonText(pControl, new string(pDlgItem->Text));
            SetInternal(pControl, pDlgItem->Internal);

            Canvas.SetLeft(pControl, pDlgItem->x);
            Canvas.SetTop(pControl, pDlgItem->y);
            // A size of 0 leaves the control at its natural size.
            if (pDlgItem->cx > 0)
                pControl.Width = pDlgItem->cx;
            if (pDlgItem->cy > 0)
                pControl.Height = pDlgItem->cy;

            pControl.IsEnabled = pDlgItem->Disabled == 0;
            pControl.Visibility = pDlgItem->Hidden == 0 ? Visibility.Visible : Visibility.Hidden;
            AutomationProperties.SetAutomationId(pControl, CreateAutomationIdText(pControl));
        }

        unsafe public int _GUI_callback_AddItemTmpAllWinDialog(IntPtr pDataPtr)
        {
            ALLWIN_DlgItemTemplate* pDlgItem = (ALLWIN_DlgItemTemplate*)(pDataPtr.ToPointer());
            if (pDlgItem == null)
            {
                GC.KeepAlive(this);
                return 0;
            }

            // The host's template is only valid during the call, so a copy is kept.
            m_ItemsToInitialize.Add(*pDlgItem);
            // Items passed in after the dialog is shown are built at once.
            if (IsVisible)
            {
                ProcessDlgItemsPassedIn(true);
            }
            GC.KeepAlive(this);
            return 1;
        }

        /// <summary>
        /// Builds the controls of the item templates passed in. A template whose control already
        /// exists (from XAML) updates it; the others get a new control. The first processing lays
        /// out a dynamic dialog and shows the window.
        /// </summary>
        unsafe public void ProcessDlgItemsPassedIn(bool bItemsAddedAfterShow)
        {
            if (m_IsProcessingDlgItems)
            {
                return;
            }
            m_IsProcessingDlgItems = true;
            try
            {
                if (m_IsCreatedFromXaml)
                {
                    RefreshMainCanvasForDialogItems();
                }
                object[] initArgs = m_InitObject != null ? new object[] { m_InitObject } : new object[0];
                ALLWIN_DlgItemTemplate[] items = m_ItemsToInitialize.ToArray();
                m_ItemsToInitialize.Clear();
                foreach (ALLWIN_DlgItemTemplate item in items)
                {
                    ALLWIN_DlgItemTemplate dlgItem = item;
                    if (GetNemControl(dlgItem.AblaufNr, dlgItem.BereichNr) is INemMaskeWpfControl)
                    {
                        UpdateControl(&dlgItem);
                        continue;
                    }
                    INemMaskeWpfControl pControl = createControlForItem(dlgItem.TypeItem);
                    if (pControl != null)
                    {
                        CNemWpfInitControlVisitor.instance().Initialize(pControl, &dlgItem, initArgs, IsDynamicWinDialog());
                        m_ControlsCollection.Add(pControl);
                    }
                }
            }
            finally
            {
                m_IsProcessingDlgItems = false;
            }

            if (!bItemsAddedAfterShow)
            {
                introduceDynamicLayoutForDynamicDialog(this);
                SetupHostedControlInitRequests();
                Show();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The control for an item template's type; null for a type that has no control of its own.
        /// </summary>
        private static INemMaskeWpfControl createControlForItem(AllWIN_TypeItem typeItem)
        {
            switch (typeItem)
            {
                case AllWIN_TypeItem.ALLWIN_LABEL: return new DormerioButton();
                case AllWIN_TypeItem.TYPE_BUTTON: return new DormerioRefPointButton();
                case AllWIN_TypeItem.TypeButton: return new DormerioResourceButton();
                case AllWIN_TypeItem.WIN_TYPE_ITEM_LABEL: return new DormerioLabel();
                case AllWIN_TypeItem.WIN_TYPE_ITEM_CHECKBOX: return new DormerioCheckBox();
                case AllWIN_TypeItem.WIN_TYPE_ITEM_RADIOBUTTON: return new DormerioRadioButton();
                case AllWIN_TypeItem.WIN_TYPE_ITEM_GROUPBOX: return new DormerioGroupBox();
                case AllWIN_TypeItem.T_STRING:
                case AllWIN_TypeItem.T_REAL: return new DormerioTextBox();
                case AllWIN_TypeItem.AllWIN_TypeItem_SLIDER: return new DormerioSlider();
                case AllWIN_TypeItem.AllWIN_TypeItem_SCROLLBAR: return new DormerioScrollBar();
                case AllWIN_TypeItem.AllWIN_TypeItem_TAB: return new DormerioTabControl();
                case AllWIN_TypeItem.AllWIN_TypeItem_COMBO: return new DormerioListBox();
                case AllWIN_TypeItem.AllWIN_TYPE_MASK_LISTBOX_ITEM: return new DormerioComboBox();
                case AllWIN_TypeItem.TYPE_DOUBLE_LISTBOX: return new DormerioAdaptiveListBox();
                case AllWIN_TypeItem.WIN_TYPE_ITEM_SIZE_COMBOBOX: return new DormerioSymbolSizeComboBox();
                case AllWIN_TypeItem.allwin_gridcontrol: return new DormerioGridControl();
                default: return null;
            }
        }

        unsafe public void _GUI_callback_FlushSetItemStateCallsCached(IntPtr pSetItemStateParamsListPtr)
        {
            std2.IteratorSource* pList = (std2.IteratorSource*)pSetItemStateParamsListPtr.ToPointer();
            if (pList == null)
            {
                GC.KeepAlive(this);
                return;
            }
            // The cached calls are a native list: the list holds its head node, each node its
            // successor first and its value 16 bytes on.
            void* pHead = null;
            Module1.CopyFromIterator(pList, (std2.NodeIterator2*)&pHead);
            void* pNode = *(void**)pHead;
            while (!Module1.IsSameListIterator((std2.NodeIterator2*)&pNode, (std2.NodeIterator2*)&pHead))
            {
                ALLWIN_DlgItemTemplate* pDlgItem = Module1.GetFirstDlgItem(Module1.GetHeadNodeValue((std2.NodeIterator2*)&pNode));
                if (pDlgItem != null)
                {
                    UpdateControl(pDlgItem);
                }
                pNode = *(void**)pNode;
            }
            GC.KeepAlive(this);
        }

        public unsafe void ClickEventEx(object sender, RoutedEventArgs e, AllWIN_ActionType actionType)
        {
            FillLastActionData(sender, actionType);
            Module1.SetEvent(m_ThreadGetsIdleEvent);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Queues the action of a control for the host: its ids, the action type, its value and
        /// text. The caller wakes the waiting thread (SetEvent on the idle event).
        /// </summary>
        public unsafe void FillLastActionData(object sender, AllWIN_ActionType actionType)
        {
            ALLWIN_TransferActionData actionData = new ALLWIN_TransferActionData();
            actionData.ActionType = actionType;
            DependencyObject pControl = sender as DependencyObject;
            if (pControl != null)
            {
                actionData.AblaufNr = GetAblaufNum(pControl);
                actionData.BereichNr = GetBereichNum(pControl);
                actionData.Internal = GetActualisedInternal(pControl);
                // Check boxes, radio and toggle buttons report their check state.
                ToggleButton pToggleButton = pControl as ToggleButton;
                if (pToggleButton != null)
                    actionData.Value = pToggleButton.IsChecked == true ? 1 : 0;
                // List boxes, tab and view controls answer only the selected-index value type.
                else if (pControl is DormerioListBox || pControl is DormerioTabControl || pControl is UniDataViewControl)
                    actionData.Value = Module1.GetControlValue(pControl, 1441792);
                else
                    actionData.Value = Module1.GetControlValue(pControl, 65536);

                INemMaskeWpfControl pNemControl = pControl as INemMaskeWpfControl;
                string text = pNemControl != null ? pNemControl.GetText() : null;
                if (text != null)
                {
                    // Cut to the buffer, which keeps its terminating zero.
                    int length = Math.Min(text.Length, 35);
                    for (int i = 0; i < length; i++)
                        actionData.Text[i] = text[i];
                    actionData.Text[length] = '\0';
                }
            }

            using (new SafeActionDataAccess())
            {
                m_LastActionsData.Enqueue(actionData);
            }
            // A wait on the GUI thread returns from its nested frame.
            if (m_WaitForActionFrame != null)
                m_WaitForActionFrame.Continue = false;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Waits until a control reports an action and copies it to pGetData; returns 1, or 0 when
        /// the dialog closes first. On the GUI thread the dispatcher runs on in a nested frame;
        /// another thread sleeps on the idle event.
        /// </summary>
        public unsafe int WaitForNextActionAllWinDialog(ALLWIN_TransferActionData* pGetData)
        {
            while (true)
            {
                using (new SafeActionDataAccess())
                {
                    if (m_LastActionsData.Count > 0)
                    {
                        *pGetData = m_LastActionsData.Dequeue();
                        GC.KeepAlive(this);
                        return 1;
                    }
                }
                if (IsClosing || !CWPFWindowHelper.instance().m_WpfWindowStack.Contains(this))
                {
                    GC.KeepAlive(this);
                    return 0;
                }
                if (Dispatcher.CheckAccess())
                {
                    m_WaitForActionFrame = new DispatcherFrame();
                    Dispatcher.PushFrame(m_WaitForActionFrame);
                    m_WaitForActionFrame = null;
                }
                else
                {
                    Module1.WaitForSingleObject(m_ThreadGetsIdleEvent, uint.MaxValue);
                }
            }
        }

        private unsafe void OnWindowVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ++m_VisibleWindowsCount;
            }
            else
            {
                --m_VisibleWindowsCount;
                // A hidden dialog reports no more actions: a waiting thread looks again whether
                // the dialog is closing.
                if (m_WaitForActionFrame != null)
                    m_WaitForActionFrame.Continue = false;
                Module1.SetEvent(m_ThreadGetsIdleEvent);
            }
            GC.KeepAlive(this);
        }
    }
}
