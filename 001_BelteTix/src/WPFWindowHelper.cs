using BelteTix;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;

/// <summary>
/// Event-Argument for the ReadyForPositioningAndSizing-Event
/// got sent when the window is ready to be positioned and sized.
/// And when WindowHelper is ready to receive requested (and thus changed) Position and Size.
/// </summary>
class ReadyForPositioningAndSizingArgs : EventArgs
{
    /// <summary>
    /// The current left position of the window
    /// </summary>
    public int CurrentLeft { get; set; } = 0;
    /// <summary>
    /// The current top position of the window
    /// </summary>
    public int CurrentTop { get; set; } = 0;
    /// <summary>
    /// The current width of the window
    /// </summary>
    public int CurrentWidth { get; set; } = 0;
    /// <summary>
    /// The current height of the window
    /// </summary>
    public int CurrentHeight { get; set; } = 0;
    /// <summary>
    /// Can be changed to a new left position of the window.
    /// </summary>
    public double RequestedLeftPos { get; set; } = 0;
    /// <summary>
    /// Can be changed to a new top position of the window.
    /// </summary>
    public double RequestedTopPos { get; set; } = 0;
    /// <summary>
    /// Can be changed to a new width of the window.
    /// </summary>
    public double RequestedWidthVal { get; set; } = 0;

    /// <summary>
    /// Can be changed to a new height of the window.
    /// </summary>
    public double RequestedHeightVal { get; set; } = 0;
    /// <summary>
    /// The window that is going to be positioned and sized.
    /// </summary>
    public Window WindowBeingPlaced { get; set; } = null;
}
/// <summary>
/// Helper class for Window Handling.
/// </summary>
internal partial class CWPFWindowHelper
{
    /// <summary>
    /// Window-long indexes, style bits, system-menu commands and the WM_SETICON message are the
    /// standard Win32 values; they are passed unchanged to GetWindowLongW, SetWindowLongW,
    /// RemoveMenu and SendMessageW.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const int GWL_EXSTYLE = -20;
    private const int WS_VISIBLE = 0x10000000;
    private const int WS_MINIMIZEBOX = 0x20000;
    private const int WS_MAXIMIZEBOX = 0x10000;
    private const int WS_THICKFRAME = 0x40000;
    private const int WS_EX_DLGMODALFRAME = 0x1;
    private const int WS_EX_APPWINDOW = 0x40000;
    private const uint WM_SETICON = 0x80;
    private const ulong ICON_SMALL = 0;
    private const ulong ICON_BIG = 1;
    private const uint SC_SIZE = 0xF000;
    private const uint SC_MINIMIZE = 0xF020;
    private const uint SC_MAXIMIZE = 0xF030;
    private const uint SC_RESTORE = 0xF120;
    private const uint SC_CONTEXTHELP = 0xF180;
    private const uint MF_BYCOMMAND = 0x0;

    /// <summary>
    /// Singleton implementation
    /// </summary>
    public static CWPFWindowHelper instance()
    {
        // Lazy creation without locking, so the first call is expected on the UI thread that owns
        // every dialog.
        if (m_pTheInstance == null)
            m_pTheInstance = new CWPFWindowHelper();
        return (m_pTheInstance);
    }

    /// <summary>
    /// Internal members to be assigned at creation-time.
    /// </summary>
    private readonly Dictionary<System.Windows.Window, DeferredPersistentPositioningAndSizingRequest> m_DeferredPersistentPositioningAndSizingRequests = new Dictionary<System.Windows.Window, DeferredPersistentPositioningAndSizingRequest>();

    /// <summary>
    /// Holds each started placement action so it stays referenced until its
    /// ReadyForPositioningAndSizing event has been handled.
    /// </summary>
    private HashSet<IWindowPlacementAction> m_PendingPlacementActions;
    /// <summary>
    /// Keep a stack of all open dialog windows to use in static procedures
    /// </summary>
    public readonly Stack<CNemMaskeWpfWindow> m_WpfWindowStack = new Stack<CNemMaskeWpfWindow>();

    /// <summary>
    /// Adjusts the window style once the window source is initialized and signals the idle event of the dialog.
    /// </summary>
    public static unsafe void OnWindowSourceInitialized(object sender, EventArgs e)
    {
        // use CNemMaskeWpfWindow directly as sender here...
        CNemMaskeWpfWindow pDialog = (CNemMaskeWpfWindow)sender;

        // Passing false clears WS_VISIBLE, so the frame is restyled while hidden and is shown
        // later by the usual window logic.
        AdjustWindowToDialogStyle(pDialog, false);

        // Only signalled after the style change, so a thread waiting for idle never sees the
        // unstyled frame.
        Module1.SetEvent(pDialog.GetThreadGetsIdleEvent());
    }
    /// <summary>
    /// Opens the web address of a web address button and passes the click to the top window.
    /// </summary>
    public static void OnBtnClick(object sender, RoutedEventArgs e)
    {
        // Web address buttons are handled here whatever their parent, and then still fall through
        // to the top dialog's click handling below.
        if (sender is DormerioButton && (sender as DormerioButton).Type == DormerioButton.TypeButton_Type.TYPE_WEB_ADDRESS)
        {
            //Open web browser on a given web address for button with TYPE_WEB_ADDRESS type
            AddressCollectionFile.WebAddressCollectionManager pWebAddressCollectionManager = AddressCollectionFile.WebAddressCollectionManager.GetInstance();
            if (pWebAddressCollectionManager != null)
            {
                AddressCollectionFile.AddressDescription addressDataContainer = new AddressCollectionFile.AddressDescription();
                if (addressDataContainer != null)
                {
                    //Get web address from file
                    pWebAddressCollectionManager.getDescriptionItemData((sender as DormerioButton).TextId, addressDataContainer);
                    // An empty or missing entry in the address file shows an error box instead of
                    // starting an empty process.
                    if (!String.IsNullOrEmpty(addressDataContainer.WebAddress))
                    {
                        System.Diagnostics.Process.Start(addressDataContainer.WebAddress);

                    }
                    else
                        System.Windows.MessageBox.Show(String.Format("Web page can not be loaded. \n Check your {0} file. ", AddressCollectionFile.WebAddressCollectionManager.LocalisedWebAddressCollectionFileName), "WebAddressCollectionManager", MessageBoxButton.OK, MessageBoxImage.Error);
                    // Marked handled in both cases so the routed click does not bubble further.
                    e.Handled = true;
                }

            }
        }
        else if (!Module1.IsCNemMaskeWpfWindowParent(sender))
        {
            // Clicks from controls outside a dialog window are ignored and never reach the dialog
            // stack.
            return;
        }

        // Clicks always go to the dialog on top of the stack, not to the window that owns the
        // sender.
        CNemMaskeWpfWindow pDialog = CWPFWindowHelper.instance().GetTopWindow();
        if (pDialog != null)
            pDialog.ClickEvent(sender, e);
        return;


    }

    /// <summary>
    /// Reads an svg file and converts it into a WPF element.
    /// </summary>
    /// <param name="svgFilename"></param>
    /// <returns></returns>
    public static UIElement ConvertSvgFileToXaml(string svgFilename)
    {
        object[] args;
        Type readerType;
        Assembly readerSvgDLL;
        UIElement mainElement = null;
        try
        {
            string folder = GetDialogFrameworkPrivateFolder();

            // The SVG reader assembly is loaded late from the private folder, which
            // GetDialogFrameworkPrivateFolder returns with a trailing separator because the file
            // name is appended directly.
            readerSvgDLL = Assembly.LoadFrom(string.Format("{0}Ab2d.ReaderSvg.dll", folder));

            readerType = readerSvgDLL.GetType("Ab2d.ReaderSvg", true);
            args = new object[1];
            args[0] = (svgFilename);
            var instance = readerSvgDLL.CreateInstance(readerType.FullName);
            // Late-bound call to the instance method Read with the file name as its only argument.
            mainElement = (UIElement)readerType.InvokeMember("Read", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null, instance, args);
        }
        catch (Exception ex)
        {
            // Any load or read failure is shown to the user and null is returned, so callers must
            // allow a null element.
            System.Windows.MessageBox.Show(ex.Message);
        }
        return (mainElement);
    }
   public static unsafe string GetDialogFrameworkPrivateFolder()
    {
        // Builds a managed string from the native buffer that is returned for folder index 29.
        return new string(Module1.EvleVio_GetPrivateFolderPath_P(29));
    }

    /// <summary>
    /// Passes a left mouse button up to the top window.
    /// </summary>
    public static void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (!Module1.IsCNemMaskeWpfWindowParent(sender))
            return;
        CNemMaskeWpfWindow pDialog = CWPFWindowHelper.instance().GetTopWindow();
        if (pDialog != null)
            pDialog.ClickEvent(sender, e);
    }

    /// <summary>
    /// Passes a right mouse button up to the top window as right click.
    /// </summary>
    public static void OnMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (!Module1.IsCNemMaskeWpfWindowParent(sender))
            return;
        CNemMaskeWpfWindow pDialog = CWPFWindowHelper.instance().GetTopWindow();

        if (pDialog != null)
            pDialog.ClickEventEx(sender, e, AllWIN_ActionType.ALLWIN_RIGHT_CLICK);
    }

    /// <summary>
    /// Passes a selection change of a tab control to the top window.
    /// </summary>
    public static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (!Module1.IsCNemMaskeWpfWindowParent(sender)) return;

        // Only selection changes raised by a tab control are passed on; selection changes from
        // lists or combo boxes that bubble up are dropped.
        if (e.Source != null && e.Source is DormerioTabControl)
        {

            CNemMaskeWpfWindow pDialog = CWPFWindowHelper.instance().GetTopWindow();
            if (pDialog != null)
            {
                pDialog.ClickEvent(sender, e);
            }

        }

    }
    /// <summary>
    /// Passes a scroll change to the top window.
    /// </summary>
    public static void OnScrollChanged(object sender, RoutedEventArgs e)
    {
        if (!Module1.IsCNemMaskeWpfWindowParent(sender))
            return;
        CNemMaskeWpfWindow pDialog = CWPFWindowHelper.instance().GetTopWindow();
        if (pDialog != null)
            pDialog.ClickEvent(sender, e);
    }

    /// <summary> Adjusts the native window styles and the system menu to the dialog style
    /// </summary>
    public static bool AdjustWindowToDialogStyle(System.Windows.Window pWindow, bool bVisibleStyle)
         {
                 if (pWindow == null)
                         return (false);

                 System.Windows.Interop.WindowInteropHelper pWndInteropHlp = new System.Windows.Interop.WindowInteropHelper(pWindow);
                 if (pWndInteropHlp == null)
                         return (false);

                 System.IntPtr pHWND = pWndInteropHlp.Handle;
                 unsafe
                 {
                         WindowHandle * pRawHWND = (WindowHandle *)(pHWND.ToPointer());
                         if (pRawHWND == null)
                                 return (false);

                         // Both resizable modes count as resizable; in the other modes the thick
                         // frame and the Size menu entry are removed.
                         bool bCanResize = (pWindow.ResizeMode == ResizeMode.CanResize || pWindow.ResizeMode == ResizeMode.CanResizeWithGrip) ;

                         int style = Module1.GetWindowLongW(pRawHWND, GWL_STYLE) ;
                         int styleEx = Module1.GetWindowLongW(pRawHWND, GWL_EXSTYLE);

                         if (bVisibleStyle)
                         style |= WS_VISIBLE;
                         else style &= ~WS_VISIBLE;
                         // Minimize and maximize bits are always cleared first and then set again
                         // only when the DormerioDialog asks for them, so plain WPF windows never
                         // get those boxes.
                         style &= ~(WS_MINIMIZEBOX | WS_MAXIMIZEBOX);

                         if (!bCanResize)
                                 style &= ~WS_THICKFRAME;

                         DormerioDialog pNemMsKWin = pWindow as DormerioDialog;
                         bool bHasMinimizeBox = (pNemMsKWin != null) && pNemMsKWin.HasMinimizeBox ;
                         bool bHasMaximizeBox = (pNemMsKWin != null) && pNemMsKWin.HasMaximizeBox ;
                         int styleToAdd =
                                 (bHasMinimizeBox ? WS_MINIMIZEBOX : 0)
                                 | (bHasMaximizeBox ? WS_MAXIMIZEBOX : 0)
                         ;
                         int styleExToAdd = (pWindow.ShowInTaskbar ? WS_EX_APPWINDOW : 0) ;
                         Module1.SetWindowLongW(pRawHWND, GWL_STYLE, styleToAdd | style) ;
                         // WS_EX_DLGMODALFRAME is always added to give the dialog frame, and
                         // WS_EX_APPWINDOW only when the window is shown in the taskbar; existing
                         // extended bits are kept.
                         Module1.SetWindowLongW(pRawHWND, GWL_EXSTYLE, styleExToAdd | styleEx | WS_EX_DLGMODALFRAME) ;

                         // without an icon of the dialog, clear the big and the small window icon
                         if (pNemMsKWin != null && pNemMsKWin.Icon == null)
                         {
                             Module1.SendMessageW(pRawHWND, WM_SETICON, ICON_BIG, 0L);
                             Module1.SendMessageW(pRawHWND, WM_SETICON, ICON_SMALL, 0L);
                         }

                         // Measure is invalidated because the changed frame alters the client
                         // area.
                         pWindow.InvalidateMeasure() ;

                         HMENU__ * pSysMenuRawHWND = Module1.GetSystemMenu(pRawHWND, 0) ;
                         if (pSysMenuRawHWND != null)
                         {
                                 if (!bCanResize)
                                         Module1.RemoveMenu(pSysMenuRawHWND, SC_SIZE, MF_BYCOMMAND);

                                 if (!bHasMinimizeBox)
                                         Module1.RemoveMenu(pSysMenuRawHWND, SC_MINIMIZE, MF_BYCOMMAND);

                                 if (!bHasMaximizeBox)
                                 {
                                         Module1.RemoveMenu(pSysMenuRawHWND, SC_MAXIMIZE, MF_BYCOMMAND);
                                         Module1.RemoveMenu(pSysMenuRawHWND, SC_RESTORE, MF_BYCOMMAND);
                                 }

                                 // The context help entry is always removed, whatever the window
                                 // settings.
                                 Module1.RemoveMenu(pSysMenuRawHWND, SC_CONTEXTHELP, MF_BYCOMMAND);
                         }

                         // use default or requested window size and position
                         instance().adjustDefaultDialogPositionAndSize(pWindow);
                 }
                 return (true);
         }
    /// <summary> Returns the top-most dialog window
    /// </summary>
    public CNemMaskeWpfWindow GetTopWindow()
    {
        if (m_WpfWindowStack.Count == 0)
        {
            // The KeepAlive calls in this class keep the helper referenced until the method
            // returns, including during calls into native code.
            GC.KeepAlive(this) ;
            return null ;
        }
        CNemMaskeWpfWindow pRetVal = m_WpfWindowStack.Peek();
        GC.KeepAlive(this) ;
        return pRetVal;
    }
    public IntPtr GetTopWindowHandle()
    {
        CNemMaskeWpfWindow pWindow = GetTopWindow() ;
        IntPtr hWnd ;
        if (pWindow != null)
        {
            hWnd = pWindow.Win32Handle ;
        }
        else hWnd = IntPtr.Zero ;
        GC.KeepAlive(this) ;
        return (hWnd) ;
    }
    public IntPtr GetSpecificWindowHandle(int tbNum, int folgeNum)
    {
        CNemMaskeWpfWindow pWindow = GetSpecificWindow(tbNum, folgeNum) ;
        IntPtr hWnd ;
        if (pWindow != null)
        {
            hWnd = pWindow.Win32Handle ;
        }
        else hWnd = IntPtr.Zero ;
        GC.KeepAlive(this) ;
        return (hWnd) ;
    }

    public void AddDeferredPersistentPositioningAndSizingRequest(System.Windows.Window pWindowToAutoPositionAndSize, double left, double top, double width, double height)
    {
        DeferredPersistentPositioningAndSizingRequest pNew = new DeferredPersistentPositioningAndSizingRequest();
        pNew.LeftPos = left;
        pNew.TopPos = top;
        pNew.WidthVal = width;
        pNew.HeightVal = height;
        // Indexer assignment replaces any earlier request for the same window, so only the latest
        // one is used.
        m_DeferredPersistentPositioningAndSizingRequests[pWindowToAutoPositionAndSize] = pNew;
        GC.KeepAlive(this);
    }
    public void RemoveDeferredPersistentPositioningAndSizingRequest(System.Windows.Window pWindowToRemove)
    {
        if (m_DeferredPersistentPositioningAndSizingRequests.ContainsKey(pWindowToRemove))
            m_DeferredPersistentPositioningAndSizingRequests.Remove(pWindowToRemove);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Protected default constructor
    /// </summary>
    protected CWPFWindowHelper()
    {
        m_PendingPlacementActions = new HashSet<IWindowPlacementAction>();
    }
    private void adjustDefaultDialogPositionAndSize(System.Windows.Window v)
    {
        if (v == null)
            return;

        DeferredPersistentPositioningAndSizingRequest persistRequest = null;
        // A request is used once: it is taken out before placement, so a later restyle of the same
        // window falls back to default placement.
        if( m_DeferredPersistentPositioningAndSizingRequests.ContainsKey( v ) ) {
            persistRequest = m_DeferredPersistentPositioningAndSizingRequests[ v ];
            RemoveDeferredPersistentPositioningAndSizingRequest( v );
        }
        
        var placementAction = createWindowPlacementAction(v, persistRequest);
        m_PendingPlacementActions.Add(placementAction);
        placementAction.ReadyForPositioningAndSizing += onReadyForPositioningAndSizing;
        placementAction.Start();
        
        GC.KeepAlive(this);

    }
    private IWindowPlacementAction createWindowPlacementAction(System.Windows.Window window, DeferredPersistentPositioningAndSizingRequest persistRequest)
    {
        // Without a stored request all four values stay 0 and go to the placement action.
        double left = 0;
        double top = 0;
        double width = 0;
        double height = 0;
        if( persistRequest != null ) {
            left = persistRequest.LeftPos;
            top = persistRequest.TopPos;
            width = persistRequest.WidthVal;
            height = persistRequest.HeightVal;
        }

        // Windows sized by content get a separate action that lets the content decide the size;
        // Manual windows use the default action.
        if (window.SizeToContent == SizeToContent.Manual)
        {
            GC.KeepAlive(this);
            return new DefaultWindowPlacementAction(window, left, top, width, height);
        }
        else
        {
            return new SizeToContentWindowPlacementAction(window, left, top, width, height);
        }
    }
    /// <summary>
    /// One and only instance of this class
    /// </summary>
    protected static CWPFWindowHelper m_pTheInstance = null;

    /// <summary>
    /// Window position and size kept for a window until its source is initialized.
    /// </summary>
    class DeferredPersistentPositioningAndSizingRequest {
        public double LeftPos = 0;
        public double TopPos = 0;
        public double WidthVal = 0;
        public double HeightVal = 0;
    }
}
//============================================================================
