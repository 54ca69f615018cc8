/*
 * Native-callable entry points on the partial Module1 class connect unmanaged callers, which pass
 * raw pointers and null-terminated char* strings, to the managed WPF dialog layer. Most window
 * calls look up the top CNemMaskeWpfWindow through CWPFWindowHelper and forward to it, returning 0
 * or false when no window is open. Each welcome-screen call builds a LooselyCoupledCaller for the
 * DormerioWelcomeScreenDlgHelper type by name and invokes a helper method by its string name.
 * DialogFramework_InitFramework records the main window handle and the caller's thread id in
 * static fields, creates the WPF Application with merged styles if none exists, and then sets up
 * the services, providers and keyboard tracking in a fixed order.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using BelteTix;
using Dormerio.Diagnostic;
using EvleVio;
using EvleVio.WPFDialogFramework;

internal unsafe partial class Module1
{
    /// <summary>
    /// Wraps the native attribute-set and resource-buffer pointers in IntPtr and lets the top
    /// window fill them from its WPF controls, returning that call's result; with no top window it
    /// returns 0 and the buffers are left as they were.
    /// </summary>
    internal static Int32 ShowWpfDialog(CWPFDialogsManager* a, CN_AttribSet* ptrAttribSet, ResourceBuffer* ptrResBuffer)
    {
        CNemMaskeWpfWindow nemMaskeWpfWindow = CWPFWindowHelper.instance().GetTopWindow();
        if (nemMaskeWpfWindow == null) {
            return 0;
        }
        IntPtr ptrAttribSet2 = new IntPtr();
        IntPtr ptrResBuffer2 = new IntPtr();

        ptrAttribSet2 = new IntPtr(ptrAttribSet);
        ptrResBuffer2 = new IntPtr(ptrResBuffer);

        Int32 res = nemMaskeWpfWindow.GetAttributesFromWPFControls(ptrAttribSet2, ptrResBuffer2);

        ptrAttribSet2.ToPointer();
        ptrResBuffer2.ToPointer();

        return res;
    }

    /// <summary>
    /// The char* name is copied into a managed string, so it must point to a null-terminated UTF-16
    /// string that stays valid for the duration of the call.
    /// </summary>
    internal static void PerformanceCounterStart(CWPFDialogsManager* a, char* codeSectionName, [MarshalAs(UnmanagedType.U1)] bool isDistributedSection)
    {
        // Distributed and ordinary sections go through different PerfCountHelper methods;
        // PerformanceCounterStop branches on the same flag, so the flag passed there decides which
        // kind of section is stopped.
        if (isDistributedSection) {
            WpfGuiHelpers.PerfCountHelper.instance().StartDistributed(new string(codeSectionName));
        }
        else {
            WpfGuiHelpers.PerfCountHelper.instance().Start(new string(codeSectionName));
        }
    }

    internal static void PerformanceCounterStop(CWPFDialogsManager* a, char* codeSectionName, [MarshalAs(UnmanagedType.U1)] bool isDistributedSection)
    {
        if (isDistributedSection) {
            WpfGuiHelpers.PerfCountHelper.instance().StopDistributed(new string(codeSectionName));
        }
        else {
            WpfGuiHelpers.PerfCountHelper.instance().Stop(new string(codeSectionName));
        }
    }

    /// <summary>
    /// The native list of cached SetItemState parameters is handed to the top window unchanged;
    /// when no window is open the call does nothing.
    /// </summary>
    internal static void FlushSetItemStateCallsCached(CWPFDialogsManager* a, std2.IteratorSource* pSetItemStateParamsList)
    {
        CNemMaskeWpfWindow nemMaskeWpfWindow = CWPFWindowHelper.instance().GetTopWindow();
        if (nemMaskeWpfWindow != null) {
            nemMaskeWpfWindow.FlushSetItemStateCallsCached(pSetItemStateParamsList);
        }
    }

    /// <summary>
    /// MarshalAs U1 returns the bool to native code as a single byte; the result is false when no
    /// top window exists, otherwise whatever the window's ShowContextMenu reports.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static Boolean ShowContextMenu(CWPFDialogsManager* a, ContextMenu_t* pMenuData)
    {
        CNemMaskeWpfWindow nemMaskeWpfWindow = CWPFWindowHelper.instance().GetTopWindow();
        if (nemMaskeWpfWindow != null) {
            IntPtr pCMenuData = new IntPtr(pMenuData);
            return nemMaskeWpfWindow.ShowContextMenu(pCMenuData);
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static Boolean AnyWpfControlWantsKeyMsgs(CWPFDialogsManager* a)
    {
        // Reads a static flag of KeyboardFocusTracker, which DialogFramework_InitFramework
        // initializes as its last step.
        return KeyboardFocusTracker.AnyWpfControlWantsKeyMsgs;
    }

    /// <summary>
    /// Defaults to false when no top window is open, so the native side falls back to the
    /// non-GUI-thread path in that case.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static Boolean RunDialogInGuiThread(CWPFDialogsManager* a)
    {
        Boolean r = false;
        CNemMaskeWpfWindow nemMaskeWpfWindow = CWPFWindowHelper.instance().GetTopWindow();
        if (nemMaskeWpfWindow != null) {
            r = nemMaskeWpfWindow.RunDialogInGuiThread;
        }
        return r;
    }

    /// <summary>
    /// The parent handle is kept in a static field shared by all callers;
    /// GetParentOfCNemMaskeWpfWindow returns the same pointer unchanged.
    /// </summary>
    internal unsafe static void SetParentOfCNemMaskeWpfWindow(void* hwndParent)
    {
        hwndCNemMaskeWpfWindow = (WindowHandle*)hwndParent;
    }

    internal unsafe static void* GetParentOfCNemMaskeWpfWindow()
    {
        return hwndCNemMaskeWpfWindow;
    }

    /// <summary>
    /// Depth-first search below searchFrom for the first logical descendant whose attached
    /// AblaufNum and BereichNum both match; searchFrom itself is never tested. Both sides are cast
    /// to ushort, so only the low 16 bits count: an ablaufNum of 65537 matches a stored value of 1.
    /// </summary>
    internal static System.Windows.DependencyObject _findLogicalTreeNode(

        System.Windows.DependencyObject searchFrom, int ablaufNum, int bereichNum)
    {
        System.Windows.DependencyObject doFound = null;

        // A null root or a 0/0 pair returns null at once, so 0/0 can never be searched for.
        if (null == searchFrom) return doFound;

        if (ablaufNum == 0 && bereichNum == 0) {
            return doFound;
        }

        // Each child is tested and then its whole subtree is searched before the next sibling, so
        // the first match in pre-order wins. Children that are not DependencyObjects, such as
        // plain string content, are skipped.
        foreach (var child in System.Windows.LogicalTreeHelper.GetChildren(searchFrom)) {
            System.Windows.DependencyObject doChild = child as System.Windows.DependencyObject;  
            if (doChild == null) continue;

            if ((ushort)CNemMaskeWpfWindow.GetAblaufNum(doChild) == (ushort)ablaufNum
                && (ushort)CNemMaskeWpfWindow.GetBereichNum(doChild) == (ushort)bereichNum) {
                doFound = (System.Windows.DependencyObject)child;
                break;
            }
            // recursive call
            System.Windows.DependencyObject doChildOfChild = _findLogicalTreeNode(child as System.Windows.DependencyObject, 
                                                                                  ablaufNum, bereichNum);
            if (doChildOfChild != null) {
                doFound = doChildOfChild;
                break;
            }
        }
        return doFound;
    }

    #region WelcomeScreen

    /// <summary>
    /// Runs once at startup; the handle and thread id stored here are what
    /// DialogFramework_InitFrameworkForApplTest and DialogFramework_DeInitFrameworkForApplTest
    /// check to tell whether this initialization has happened.
    /// </summary>
    internal unsafe static void DialogFramework_InitFramework(WindowHandle* hDormerioMainWnd)
    {
        DummyMethodToInitProviderCLR();

        DialogFramework_hDormerioMainWnd = hDormerioMainWnd;
        // The calling thread's id is recorded as the GUI thread id.
        DialogFramework_DormerioGUIThreadId = (int)GetCurrentThreadId();

        InitNativeModule();

        System.Boolean isToolKitProSkinning = new NativeCallForwarders.XPStylesForwarder().isToolKitProSkinning();

        // WPF allows only one Application per AppDomain, so an existing one is reused as is and no
        // style dictionary is merged into it.
        if (System.Windows.Application.Current == null) {
            new System.Windows.Application();
            // OnExplicitShutdown keeps the Application alive when its last WPF window closes,
            // since the native host controls the process lifetime.
            System.Windows.Application.Current.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;

            // Styles for dialog main window.
            System.Windows.ResourceDictionary rd1 = new System.Windows.ResourceDictionary();

            // Setting Source loads the chosen skin dictionary immediately; a load failure is
            // logged and rethrown, so initialization stops before services, providers and the
            // focus tracker are set up.
            try {
                if (isToolKitProSkinning) {
                    rd1.Source = new Uri("pack://application:,,,/ObvoNia_WPFStyles;component/SnowWhiteStyles/MainDictionary.xaml");
                }
                else {
                    rd1.Source = new Uri("pack://application:,,,/ObvoNia_WPFStyles;component/WindowsXPStyles/MainDictionary.xaml");
                }
            }
            catch (System.Exception ex) {
                System.Console.WriteLine("DialogFramework_InitFramework: ");
                ExceptionHelper.IterateExceptions(ex, true, false, null, 0);
                throw;
            }

            System.Windows.Application.Current.Resources.MergedDictionaries.Add(rd1);
        }

        // DialogFrameworkServicesImpl needs to be initialized before (!) KeyboardFocusTracker.Initialize();
        WpfGuiHelpers.DialogFrameworkServices.Instance = new DialogFrameworkServicesImpl();

        InitFrameworkProviders();

        KeyboardFocusTracker.Initialize();
    }

    /// <summary>
    /// Runs only when the normal initialization has not stored a main window handle or GUI thread
    /// id, and in that case marks the framework as initialized for the application test.
    /// </summary>
    internal unsafe static void DialogFramework_InitFrameworkForApplTest()
    {
        if (DialogFramework_hDormerioMainWnd == null
            && DialogFramework_DormerioGUIThreadId == 0) {
                InitFrameworkProviders();
                InitFrameworkProviders();
                DialogFramework_IsInitializedForApplTest = true;
        }
    }

    /// <summary>
    /// Uses the same guard, so providers are only torn down when the normal initialization never
    /// ran.
    /// </summary>
    internal unsafe static void DialogFramework_DeInitFrameworkForApplTest()
    {
        if (DialogFramework_hDormerioMainWnd == null
            && DialogFramework_DormerioGUIThreadId == 0) {
            DeInitFrameworkProviders();
        }
    }

    /// <summary>
    /// SetEnableConnectLink receives the negation of IsWeltatorVersion before the screen is shown,
    /// so the connect link is disabled in that version.
    /// </summary>
    internal static void ShowWelcomeScreenOnInit(
        System.Int32 middleX, System.Int32 middleY, [MarshalAs(UnmanagedType.U1)] bool devState, System.Int32 welcomeScreenMode, Char* customerGroup)
    {
        // The helper is reached by assembly and type name, and methods are invoked by string name
        // with boxed arguments, so renaming a helper method or changing its parameter order is not
        // caught at compile time.
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetEnableConnectLink", new object[] { !IsWeltatorVersion() });
            wpfDialogs.CallMethod("ShowWelcomeScreenOnInit", new object[] {middleX,
                                                                           middleY,
                                                                           devState,
                                                                           welcomeScreenMode,
                                                                           new string(customerGroup)});
        }
    }

    /// <summary>
    /// Same link setup as ShowWelcomeScreenOnInit, but passes only the position and customer group
    /// to the helper's CreateWelcomeScreen.
    /// </summary>
    internal static void CreateWelcomeScreen(System.Int32 middleX, System.Int32 middleY, Char* customerGroup)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetEnableConnectLink", new object[] { !IsWeltatorVersion() });
            wpfDialogs.CallMethod("CreateWelcomeScreen", new object[] {middleX,
                                                                       middleY,
                                                                       new string(customerGroup)});
        }
    }

    internal static void ShowWelcomeScreenModal()
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("ShowWelcomeScreenModal", null);
        }
    }

    /// <summary>
    /// The native parent window handle is boxed as an IntPtr for the reflective call.
    /// </summary>
    internal unsafe static void SetWelcomeScreenParent(WindowHandle* parentWnd)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetWelcomeScreenParent", new object[] { new IntPtr(parentWnd) });
        }
    }

    internal static void ChangeWelcomeScreenToModal()
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("ChangeToModal", null);
        }
    }

    internal static void WelcomeScreenHide()
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("WelcomeScreenHide", null);
        }
    }

    internal static void WelcomeScreenShow()
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("WelcomeScreenShow", null);
        }
    }

    /// <summary>
    /// Both the percentage and the text are forwarded as is; no range check is done here.
    /// </summary>
    internal static void SetDormerioLoadProgress(System.Int32 loadedPercent, Char* loadInfo)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetDormerioLoadProgress", new object[] { loadedPercent, new string(loadInfo) });
        }
    }

    internal static void SetProgressInfo(Char* progressInfo)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetProgressInfo", new object[] { new string(progressInfo) });
        }
    }

    internal static void SetProgressInfoStep(System.Int32 percent, Char* progressInfo)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetProgressInfoStep", new object[] { percent, new string(progressInfo) });
        }
    }

    /// <summary>
    /// Forwarded under the helper's method name SetRegistryPath, not the name of this wrapper.
    /// </summary>
    internal static void SetWelcomeScreenRegistryPath(char* sectionPath, char* keyName)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("SetRegistryPath", new object[] { new string(sectionPath),
                                                                    new string(keyName) });
        }
    }

    /// <summary>
    /// The text, event id and info type are passed in that order to the helper's
    /// AddWelcomeScreenInfo.
    /// </summary>
    internal static void AddWelcomeScreenInfo(char* info, System.Int32 eventID, System.Int32 infoType)
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("AddWelcomeScreenInfo", new object[] { new string(info), eventID, infoType });
        }
    }

    internal static void CloseWelcomeScreen()
    {
        LooselyCoupledCaller wpfDialogs = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.DormerioWelcomeScreenDlgHelper");
        if (wpfDialogs != null) {
            wpfDialogs.CallMethod("CloseWelcomeScreen", null);
        }
    }

    #endregion // WelcomeScreen

    /// <summary>
    /// Pushes a frame whose Continue is already false, so PushFrame returns at once when processing
    /// is allowed and 1 is returned; an InvalidOperationException, which PushFrame raises while
    /// dispatcher processing is disabled, yields 0.
    /// </summary>
    internal static int IsDispatcherProcessingEnabled()
    {
        int ret = 1;

        DispatcherFrame dispatcherFrame = new DispatcherFrame();
        dispatcherFrame.Continue = false;
        try {
            System.Windows.Threading.Dispatcher.PushFrame(dispatcherFrame);
        }
        catch (InvalidOperationException) {
            ret = 0; // Onidle processing is disabled
        }

        return ret;
    }

#region MethodForwarders (forwarders to C++ -Methods)

    // Progressbar-related methods

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DestroyWPFProgressBar(System.Int32 progressBarId)
    {
        // Returns the native DestroyProgressBar result for the given id unchanged.
        return DestroyProgressBar(progressBarId);
    }

    /// <summary>
    /// Passes the native progress bar handle through without wrapping it.
    /// </summary>
    internal unsafe static void* GetWPFPProgressbarHwnd()
    {
        return GetProgressbarHwnd();
    }
#endregion
}
