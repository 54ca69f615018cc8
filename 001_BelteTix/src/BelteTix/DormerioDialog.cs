/*
 * Base WPF window for the application's dialogs, linking WPF windows to a native dispatcher
 * bridge. Static counters track how many dialogs exist and how many activations are outstanding.
 * The last activated dialog is published both through GetActiveInstance and to the bridge on each
 * activation and deactivation. The static constructor registers the dependency properties,
 * including an attached WpfControlInitObject whose change callback checks a control's declared
 * resource needs before handing the object to it. It also mirrors the dispatcher's thread-modal
 * state. Instances settle the standard dialog bar's focus flag once loaded, map a right
 * double-click to the OK button, and cache their Win32 handle on first request.
 */
namespace BelteTix
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Collections.Generic;

    //-----------------------------------------------------------------------------------
    // Class DormerioDialog
    //-----------------------------------------------------------------------------------
    public partial class DormerioDialog : Window, IDormerioWpfDialog
    {
        //-------------------------------------------------------
        // Public Dependency Properties
        //-------------------------------------------------------
        public static DependencyProperty WpfControlInitObjectProperty;     // if this is specified in XAML, the control will request an appropriate inicialization actions (see class WpfControlInitObject)
        /// <summary>
        /// Read in OnSourceInitialized. It is registered without metadata, so it defaults to false.
        /// </summary>
        public static DependencyProperty SizeToContentFirstTimeOnlyProperty;
        /// <summary>
        /// HasMinimizeBox and HasMaximizeBox get an explicit false default through their metadata
        /// in the static constructor.
        /// </summary>
        public static DependencyProperty HasMinimizeBoxProperty;
        public static DependencyProperty HasMaximizeBoxProperty;

        //-------------------------------------------------------
        // Data Members
        //-------------------------------------------------------
        private static int m_IsAnyWpfDialogActive;
        /// <summary>
        /// Counts dialogs constructed and not yet closed: the constructor adds one and OnClosed
        /// removes one.
        /// </summary>
        private static int m_WpfDialogInstancesCount;
        /// <summary>
        /// Set and cleared only by the ComponentDispatcher thread-modal handlers subscribed in the
        /// static constructor.
        /// </summary>
        private static bool m_IsWpfDispatcherInModalState;
        /// <summary>
        /// The last dialog that ran OnActivated. It is cleared only when the activation counter
        /// falls back to zero, not on each deactivation.
        /// </summary>
        private static IDormerioWpfDialog m_pActiveWpfDialog;
        private unsafe WindowHandle* m_PreviousDormerioGraphicsView;
        /// <summary>
        /// True from the start of OnClosing until a Closing handler cancels; exposed through
        /// IsClosing.
        /// </summary>
        private bool m_IsClosing;
        /// <summary>
        /// Cached window handle. It stays zero until Win32Handle first obtains a non-zero value.
        /// </summary>
        private IntPtr m_hWndWin32;


        //-----------------------------------------------------------------------------------
        // Constructor calls (static)
        //-----------------------------------------------------------------------------------
        static DormerioDialog()
        {
            System.Windows.PropertyMetadata initObjectPropertyMetadata = new System.Windows.PropertyMetadata(
                new PropertyChangedCallback(OnWpfControlInitObjectChanged));
            // Registered as an attached property so any control in a dialog's tree can carry an
            // init object. The callback rejects carriers that do not implement
            // IWpfControlInitObjectConsumer.
            WpfControlInitObjectProperty = DependencyProperty.RegisterAttached("WpfControlInitObject", typeof(WpfControlInitObject), typeof(DormerioDialog), initObjectPropertyMetadata);

            SizeToContentFirstTimeOnlyProperty = DependencyProperty.Register("SizeToContentFirstTimeOnly", typeof(bool), typeof(DormerioDialog));

            System.Windows.PropertyMetadata minimizeBoxPropertyMetadata = new System.Windows.PropertyMetadata(false);
            HasMinimizeBoxProperty = DependencyProperty.Register("HasMinimizeBox", typeof(bool), typeof(DormerioDialog), minimizeBoxPropertyMetadata);

            System.Windows.PropertyMetadata maximizeBoxPropertyMetadata = new System.Windows.PropertyMetadata(false);
            HasMaximizeBoxProperty = DependencyProperty.Register("HasMaximizeBox", typeof(bool), typeof(DormerioDialog), maximizeBoxPropertyMetadata);

            m_IsAnyWpfDialogActive = 0;
            m_WpfDialogInstancesCount = 0;
            m_IsWpfDispatcherInModalState = false;
            m_pActiveWpfDialog = null;

            // These static subscriptions stay for the life of the application domain. Entering and
            // leaving a nested modal loop, for example through ShowDialog, toggles
            // m_IsWpfDispatcherInModalState.
            ComponentDispatcher.EnterThreadModal += new EventHandler(onEnterThreadModal);
            ComponentDispatcher.LeaveThreadModal += new EventHandler(onLeaveThreadModal);
        }

        //-----------------------------------------------------------------------------------
        // Static Methods
        //-----------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAnyInstanceActive()
        {
            // Holds activations minus deactivations across all dialogs, so a value above zero
            // means some dialog currently counts as active.
            return m_IsAnyWpfDialogActive > 0;
        }

        //-----------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAnyInstanceCreated()
        {
            return m_WpfDialogInstancesCount > 0;
        }

        //-----------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsWpfInModalState()
        {
            return m_IsWpfDispatcherInModalState;
        }

        //-----------------------------------------------------------------------------------
        public static IDormerioWpfDialog GetActiveInstance()
        {
            return m_pActiveWpfDialog;
        }

        //-----------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetAutomaticFocusAfterTextBoxEditing()
        {
            // Returns true only when there is an active dialog that contains a standard dialog
            // bar; otherwise nothing is changed and false is returned.
            bool result = false;
            // The cast throws if the active instance is an IDormerioWpfDialog that is not a
            // DormerioDialog.
            DormerioDialog activeDialog = (DormerioDialog)GetActiveInstance();
            if (activeDialog != null)
            {
                DormerioStandardDialogBar sdBar = activeDialog.getStandardDialogBarInstance();
                if (sdBar != null)
                {
                    sdBar.SetAutomaticFocusAfterTextBoxEditing();
                    result = true;
                }
            }
            return result;
        }

        //-----------------------------------------------------------------------------------
        // Constructor calls
        //-----------------------------------------------------------------------------------
        public DormerioDialog()
        {
            // Released again in OnClosed, so IsAnyInstanceCreated reports dialogs that have not
            // yet closed.
            ++m_WpfDialogInstancesCount;
            this.MouseDoubleClick += new MouseButtonEventHandler(OnMouseDoubleClick);
            m_IsClosing = false;
            m_hWndWin32 = IntPtr.Zero;
            // Loaded fires after the control tree exists, which is when SetInitialFocus can find
            // the standard dialog bar.
            this.Loaded += new RoutedEventHandler(OnLoaded);
            // Keeps dialogs out of the taskbar. UseLayoutRounding snaps layout to whole device
            // pixels.
            ShowInTaskbar = false;
            this.UseLayoutRounding = true;
        }


        #region DependencyProperties

        //-----------------------------------------------------------------------------------
        public static WpfControlInitObject GetWpfControlInitObject(DependencyObject wpfControl)
        {
            Debug.Assert(wpfControl != null, "DormerioDialog.GetWpfControlInitObject: wpfControl should never be NULL");

            return (WpfControlInitObject)wpfControl.GetValue(WpfControlInitObjectProperty);
        }

        //-----------------------------------------------------------------------------------
        public static void SetWpfControlInitObject(DependencyObject wpfControl, WpfControlInitObject value)
        {
            Debug.Assert(wpfControl != null, "DormerioDialog.SetWpfControlInitObject: wpfControl should never be NULL");

            wpfControl.SetValue(WpfControlInitObjectProperty, value);
        }

        //-----------------------------------------------------------------------------------
        public bool SizeToContentFirstTimeOnly
        {
            get { return (bool)GetValue(SizeToContentFirstTimeOnlyProperty); }
            set { SetValue(SizeToContentFirstTimeOnlyProperty, value); }
        }

        //-----------------------------------------------------------------------------------
        public bool HasMinimizeBox
        {
            get { return (bool)GetValue(HasMinimizeBoxProperty); }
            set { SetValue(HasMinimizeBoxProperty, value); }
        }

        //-----------------------------------------------------------------------------------
        public bool HasMaximizeBox
        {
            get { return (bool)GetValue(HasMaximizeBoxProperty); }
            set { SetValue(HasMaximizeBoxProperty, value); }
        }

        #endregion


        //-------------------------------------------------------
        // Public Methods and Properties
        //-------------------------------------------------------
        #region IDormerioWpfDialog

        //-----------------------------------------------------------------------------------
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsClosing
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsClosing; }
        }

        //-----------------------------------------------------------------------------------
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public IntPtr Win32Handle
        {
            get
            {
                // A zero result is not cached, so an access made before the window's source exists
                // tries again on the next access.
                if (m_hWndWin32 == IntPtr.Zero)
                {
                    m_hWndWin32 = retrieveWin32Handle(this);
                }

                return m_hWndWin32;
            }
        }

        //-----------------------------------------------------------------------------------
        public void EnableWindow([MarshalAs(UnmanagedType.U1)] bool enable)
        {
            unsafe
            {
                IntPtr pWin32Handle = Win32Handle;
                // The cached handle is passed to the native EnableWindow as a pointer, with the
                // flag converted to 1 or 0.
                WindowHandle* hWndWin32 = (WindowHandle*)pWin32Handle.ToPointer();

                Module1.EnableWindow(hWndWin32, enable ? 1 : 0);
                // Keeps this dialog reachable until the native call has returned.
                GC.KeepAlive(this);
            }
        }

        //-----------------------------------------------------------------------------------
        // In case you derive a window from this class, you will probably want to override this method
        public virtual System.Windows.Media.Visual GetGUIObject()
        {
            return this;
        }

        //-----------------------------------------------------------------------------------
        public virtual IElsatraNativeDataMarshaller GetNativeDataMarshaller()
        {
            // Base dialogs supply no native data marshaller; derived dialogs return one by
            // overriding.
            return null;
        }

        //-----------------------------------------------------------------------------------
        // In case you derive a window from this class, you should probably override this method
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool WantsKeyboardMsgWhenModeless(uint vkCode)
        {
            // By default a modeless dialog accepts every key code.
            return true;
        }

        #endregion


        //-------------------------------------------------------
        // Protected Methods and Properties
        //-------------------------------------------------------
        #region protected

        //-----------------------------------------------------------------------------------
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The performance counters are stopped only for dialogs derived from
            // CNemMaskeWpfWindow.
            if (this as CNemMaskeWpfWindow != null)
            {
                WpfGuiHelpers.PerfCountHelper.instance().Stop("after OnLoaded()");
                WpfGuiHelpers.PerfCountHelper.instance().Stop("Whole dialog time");
                WpfGuiHelpers.PerfCountHelper.instance().Stop("Dlg ctor till Show");
            }

            // The base call raises SourceInitialized, and the window's HWND already exists at this
            // point, so the style adjustment below works on a real native window.
            base.OnSourceInitialized(e);

            // Skipped in the designer, where there is no real dialog window.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                CWPFWindowHelper.AdjustWindowToDialogStyle(this, false);
                // Switching to Manual at this point means later content changes no longer resize
                // the window, so sizing to content applies only to the first layout.
                if (SizeToContentFirstTimeOnly == true)
                    SizeToContent = SizeToContent.Manual;
            }
        }

        //-----------------------------------------------------------------------------------
        protected override unsafe void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The counter and the pointer are updated before the bridge is told. OnDeactivated
            // lowers the counter but clears the pointer only at zero.
            ++m_IsAnyWpfDialogActive;
            m_pActiveWpfDialog = this;

            Module1.SetActiveWpfDialog(Module1.GetDispatcherBridge(), this);        // tell the dispatcher who is the active dialog so that the dispatcher can use the dialog's modal frame

            CNemMaskeWpfWindow activeTopWnd = CWPFWindowHelper.instance().GetTopWindow();
            // Focus is restored here only when there is no top NemMaske window, or when that
            // window does not set keyboard focus asynchronously itself.
            if ((activeTopWnd == null || !activeTopWnd.SetKeyboardFocusAsyncOn))
            {
                // FocusManager returns the element that this window's focus scope remembers. After
                // reactivation that element may not hold real keyboard focus, which is the case
                // handled below.
                IInputElement focusedElement = FocusManager.GetFocusedElement(this);
                if (focusedElement != null && !focusedElement.IsKeyboardFocused)
                {
                    // This is a special case for listboxes - they need to get the focus through their items
                    DormerioAdaptiveListBox listBox = focusedElement as DormerioAdaptiveListBox;
                    if (listBox != null)
                    {
                        // No selection (-1) or an item container that has not been generated
                        // (null) leaves focus alone.
                        if (listBox.SelectedIndex >= 0)
                        {
                            ListBoxItem item = listBox.ItemContainerGenerator.ContainerFromIndex(listBox.SelectedIndex) as ListBoxItem;
                            if (item != null)
                                Module1.FocusElementDeferred(this, item);
                        }
                    }
                    else if (focusedElement as ListBoxItem == null && !focusedElement.IsKeyboardFocusWithin)
                    {
                        Module1.FocusElementDeferred(this, focusedElement);
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------------
        protected override unsafe void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);
            // With a single dialog, activation gives 1 and deactivation gives 0, which clears the
            // pointer. If dialog B activates before A deactivates, the count goes 1, 2, then 1, so
            // the pointer keeps B.
            --m_IsAnyWpfDialogActive;
            if (m_IsAnyWpfDialogActive == 0)
                m_pActiveWpfDialog = null;

            // The bridge is reset on every deactivation, even while another dialog still counts as
            // active.
            Module1.ResetActiveWpfDialog(Module1.GetDispatcherBridge());          // tell the dispatcher that the current dialog is no longer active

            GC.KeepAlive(this);   // makes sure the "this" won't be killed prematurely by GC
        }

        //-----------------------------------------------------------------------------------
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Pairs with the increment in the constructor.
            --m_WpfDialogInstancesCount;

            WpfGuiHelpers.DialogLifeCycleMonitor.OnWindowClosed(this);
        }

        //-----------------------------------------------------------------------------------
        protected virtual void SetInitialFocus()
        {
            // The base version only resets the bar's focus flag to its default. Derived dialogs
            // can override it, and it runs from OnLoaded.
            DormerioStandardDialogBar sdBar = getStandardDialogBarInstance();
            if (sdBar != null)
                sdBar.SetAutomaticFocusAfterTextBoxEditing();       // this just settles down the flag to default
            GC.KeepAlive(this);
        }

        //-----------------------------------------------------------------------------------
        protected override void OnClosing(CancelEventArgs e)
        {
            // Set before base.OnClosing so Closing handlers already see IsClosing as true. If one
            // of them cancels, the flag returns to false and the window stays open.
            m_IsClosing = true;
            base.OnClosing(e);
            if (e.Cancel == true)
                m_IsClosing = false;
        }

        #endregion


        //-------------------------------------------------------
        // Private Methods
        //-------------------------------------------------------
        #region private


        //-----------------------------------------------------------------------------------
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Once the controls are laid out, the dialog gives the focus to its first control.
            SetInitialFocus();
        }

        //-----------------------------------------------------------------------------------
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a right-button double-click raised for this window counts; left double-clicks
            // pass through untouched.
            if ((sender == this) && (e.ChangedButton == MouseButton.Right))
            {
                DormerioStandardDialogBar sdBar = this.getStandardDialogBarInstance();
                if (sdBar != null)
                {
                    if (sdBar.Has_OK_BUTTON)
                    {
                        // behave like somebody pressed Enter - this will come usually from listboxes
                        Button btn = sdBar[DormerioStandardDialogBar.SDBButtonType.eOK_BUTTON] as Button;
                        // A missing or disabled OK button means nothing happens.
                        if (btn != null && btn.IsEnabled)
                        {
                            // Invoking through the automation peer raises the button's Click as if
                            // it had been pressed, so the OK handling runs as usual.
                            IInvokeProvider provider = (IInvokeProvider)new ButtonAutomationPeer(btn).GetPattern(PatternInterface.Invoke);
                            provider.Invoke();
                        }
                    }
                }
            }
            GC.KeepAlive(this);
        }

        //-----------------------------------------------------------------------------------
        private DormerioStandardDialogBar getStandardDialogBarInstance()
        {
            DormerioStandardDialogBar dialogBar = null;
            // The bars are collected afresh on every call. With several bars the first one
            // collected is used, and with none the result is null.
            List<DormerioStandardDialogBar> sdBarList = new List<DormerioStandardDialogBar>();
            Module1.CollectStandardDialogBars(this, sdBarList);
            if (sdBarList.Count > 0)
                dialogBar = sdBarList[0];
            GC.KeepAlive(this);
            return dialogBar;
        }

        //-----------------------------------------------------------------------------------
        private IntPtr retrieveWin32Handle(Window pWindow)
        {
            // When called from another thread, the method runs itself synchronously on the
            // window's dispatcher at Send priority, so the handle is always read on the UI thread.
            if (!pWindow.Dispatcher.CheckAccess())
            {
                CNemMaskeWpfWindow.ActionWithReturn<IntPtr, Window> method = new CNemMaskeWpfWindow.ActionWithReturn<IntPtr, Window>(retrieveWin32Handle);
                IntPtr result = (IntPtr)pWindow.Dispatcher.Invoke(DispatcherPriority.Send, method, pWindow);
                GC.KeepAlive(this);   // just to make sure our "ActionWithParam method" gets called
                return result;
            }
            else
            {
                IntPtr hWnd = new IntPtr(0);
                // WindowInteropHelper.Handle stays zero until the window's source has been
                // created, for example before Show.
                WindowInteropHelper windowHelper = new WindowInteropHelper(pWindow);
                if (windowHelper != null)
                {
                    hWnd = windowHelper.Handle;
                }
                GC.KeepAlive(this);   // just to make sure our "ActionWithParam method" gets called
                return hWnd;
            }
        }

        //-----------------------------------------------------------------------------------
        private static unsafe void OnWpfControlInitObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs for every change, including clearing to null, so a control that is not a
            // consumer cannot carry this property at all.
            if (d as IWpfControlInitObjectConsumer == null)
            {
                string typeName = System.ComponentModel.TypeDescriptor.GetClassName(d);
                throw new ArgumentException(String.Format("{0} doesn't implement IWpfControlInitObjectConsumer, thus setting DormerioDialog::WpfControlInitObject is illegal", typeName));
            }

            // A null new value skips all checks, and the consumer is not notified.
            WpfControlInitObject initObject = (WpfControlInitObject)e.NewValue;
            if (initObject != null)
            {
                object[] resourcesAttributes = d.GetType().GetCustomAttributes(typeof(RequiresResourcesAttribute), true);
                if (resourcesAttributes.Length == 0)
                {
                    string typeName = System.ComponentModel.TypeDescriptor.GetClassName(d);
                    throw new ArgumentException(String.Format("The {0} class implements IWpfControlInitObjectConsumer, but does not specify any RequiresResources attributes", typeName));
                }

                // The needs from all RequiresResources attributes are ORed. For example,
                // attributes of 1 and 4 give 5, so the checks for bits 1 and 4 run and the check
                // for bit 2 is skipped.
                int neededResources = 0;
                for (int i = 0; i < resourcesAttributes.Length; ++i)
                {
                    RequiresResourcesAttribute resourcesAttribute = (RequiresResourcesAttribute)resourcesAttributes[i];
                    neededResources |= resourcesAttribute.NeededResourceType;
                }

                // Bit 1 requires a non-negative DormerioDocID; -1, for instance, throws.
                if ((neededResources & 1) != 0)
                {
                    if (initObject.DormerioDocID < 0)
                    {
                        string typeName = System.ComponentModel.TypeDescriptor.GetClassName(d);
                        throw new ArgumentException(String.Format("{0} needs DocumentID to be set in WpfControlInitObject", typeName));
                    }
                }

                // Bit 2 requires a non-null StwPointer, and bit 4 below requires a non-null
                // ArrayDataPointer.
                if ((neededResources & 2) != 0)
                {
                    IntPtr pStwName = initObject.DormerioStwPointer;
                    if (pStwName.ToPointer() == null)
                    {
                        string typeName = System.ComponentModel.TypeDescriptor.GetClassName(d);
                        throw new ArgumentException(String.Format("{0} needs StwPointer to be set in WpfControlInitObject", typeName));
                    }
                }

                if ((neededResources & 4) != 0)
                {
                    IntPtr pArrayData = initObject.DormerioArrayDataPointer;
                    if (pArrayData.ToPointer() == null)
                    {
                        string typeName = System.ComponentModel.TypeDescriptor.GetClassName(d);
                        throw new ArgumentException(String.Format("{0} needs ArrayDataPointer to be set in WpfControlInitObject", typeName));
                    }
                }

                // Reached only when every check has passed. The consumer receives both the old and
                // the new object.
                IWpfControlInitObjectConsumer initController = d as IWpfControlInitObjectConsumer;
                if (initController != null)
                    initController.OnInitObjectChanged((WpfControlInitObject)e.OldValue, initObject);
            }
        }

        //-----------------------------------------------------------------------------------
        private static void onEnterThreadModal(object sender, EventArgs e)
        {
            m_IsWpfDispatcherInModalState = true;
        }

        //-----------------------------------------------------------------------------------
        private static void onLeaveThreadModal(object sender, EventArgs e)
        {
            m_IsWpfDispatcherInModalState = false;
        }

        #endregion
    }
}
