// Stand-ins for the CAD host's native side of the hosted Win32 windows, called through Module1 (the classes name it
// FunctionProxy): the MFC hosting helper window (HwndHostingHelperWnd) that an HwndHost owns, and the native 3-D view
// control (CUniDataViewControl) behind LanveNix.WpfUniDataViewControl. IsWindow, SetFocus and the window functions
// are the real Win32 imports. The helper is a plain child window whose block keeps the two handler slots the
// native helper has (Module1.ItemSelection.cs's ForwardedMessageHandle / NotifyHandle functions); the 3-D view is a plain child
// window that keeps the camera, render type and projection it is given, so they read back. There is no 3-D drawing
// without the host, so the data to draw and the view's toolbar settings are not kept.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
    private const uint WS_CHILD = 0x40000000, WS_VISIBLE = 0x10000000, WS_CLIPCHILDREN = 0x02000000, WS_CLIPSIBLINGS = 0x04000000;

    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT { public int left, top, right, bottom; }

    [DllImport("user32.dll")]
    internal static extern unsafe int IsWindow(WindowHandle* hWnd);
    [DllImport("user32.dll")]
    internal static extern unsafe WindowHandle* SetFocus(WindowHandle* hWnd);
    [DllImport("user32.dll")]
    internal static extern unsafe int GetClientRect(WindowHandle* hWnd, out RECT rect);
    [DllImport("user32.dll")]
    internal static extern unsafe int GetWindowRect(WindowHandle* hWnd, out RECT rect);
    [DllImport("user32.dll")]
    internal static extern unsafe int MoveWindow(WindowHandle* hWnd, int x, int y, int width, int height, int repaint);
    [DllImport("user32.dll")]
    internal static extern unsafe WindowHandle* GetParent(WindowHandle* hWnd);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern unsafe WindowHandle* CreateWindowExW(uint exStyle, string className, string windowName, uint style,
        int x, int y, int width, int height, WindowHandle* parent, IntPtr menu, IntPtr instance, IntPtr param);
    [DllImport("user32.dll")]
    private static extern unsafe int DestroyWindow(WindowHandle* hWnd);

    private static unsafe WindowHandle* CreateChildWindow(WindowHandle* parent, int width, int height)
    {
        return CreateWindowExW(0, "Static", null, WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN | WS_CLIPSIBLINGS,
                               0, 0, Math.Max(width, 0), Math.Max(height, 0), parent, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
    }

    // Hosting helper block: [HWND][ForwardedMessageHandle slot][NotifyHandle slot].
    internal static unsafe HwndHostingHelperWnd* CreateHwndHostingHelper(WindowHandle* hWndParent, int width, int height)
    {
        WindowHandle* hWnd = CreateChildWindow(hWndParent, width, height);
        if (hWnd == null)
            return null;
        byte* helper = (byte*)NativeHeap.Alloc(24);
        *(WindowHandle**)helper = hWnd;
        AllocateEmptyForwardedMessageHandler((ForwardedMessageHandle*)(helper + 8));
        AllocateEmptyNotifyHandler((NotifyHandle*)(helper + 16));
        return (HwndHostingHelperWnd*)helper;
    }

    internal static unsafe WindowHandle* GetHostingHelperHwnd(HwndHostingHelperWnd* helper)
    {
        return helper == null ? null : *(WindowHandle**)helper;
    }

    internal static unsafe void SetHostingHelperHandlers(HwndHostingHelperWnd* helper, IHostedChildForwardedMessageHandler forwardHandler, IHostedChildNotifyHandler notifyHandler)
    {
        SetForwardedMessageHandler((ForwardedMessageHandle*)((byte*)helper + 8), forwardHandler);
        SetNotifyHandler((NotifyHandle*)((byte*)helper + 16), notifyHandler);
    }

    internal static unsafe void DeleteHwndHostingHelper(CWnd* helper)
    {
        if (helper == null)
            return;
        WindowHandle* hWnd = *(WindowHandle**)helper;
        if (IsWindow(hWnd) != 0)
            DestroyWindow(hWnd);
        FreeForwardedMessageHandler((ForwardedMessageHandle*)((byte*)helper + 8));
        FreeNotifyHandler((NotifyHandle*)((byte*)helper + 16));
        NativeHeap.Free(helper);
    }

    // The native 3-D view: its block holds the HWND, the rest lives in a managed record keyed by the block.
    private sealed class UniDataViewState
    {
        internal double[] Camera = new double[6];
        internal ulong RenderType;
        internal int Projection;
    }
    private static readonly Dictionary<IntPtr, UniDataViewState> UniDataViews = new Dictionary<IntPtr, UniDataViewState>();

    internal static unsafe CUniDataViewControl* CreateUniDataViewControl(WindowHandle* hWndParent, int width, int height, IUniDataViewControlListener* listener)
    {
        WindowHandle* hWnd = CreateChildWindow(hWndParent, width, height);
        if (hWnd == null)
            return null;
        CUniDataViewControl* control = (CUniDataViewControl*)NativeHeap.Alloc(8);
        *(WindowHandle**)control = hWnd;
        UniDataViews[(IntPtr)control] = new UniDataViewState();
        return control;
    }

    internal static unsafe WindowHandle* GetUniDataViewControlHwnd(CUniDataViewControl* control) => *(WindowHandle**)control;

    internal static unsafe void DeleteUniDataViewControl(CUniDataViewControl* control)
    {
        WindowHandle* hWnd = *(WindowHandle**)control;
        if (IsWindow(hWnd) != 0)
            DestroyWindow(hWnd);
        UniDataViews.Remove((IntPtr)control);
        NativeHeap.Free(control);
    }

    internal static unsafe bool IsInitialized(CUniDataViewControl* control) => IsWindow(*(WindowHandle**)control) != 0;

    // Fits the view into its parent's client area.
    internal static unsafe void Resize(CUniDataViewControl* control)
    {
        WindowHandle* hWnd = *(WindowHandle**)control;
        RECT rect;
        if (GetClientRect(GetParent(hWnd), out rect) != 0)
            MoveWindow(hWnd, 0, 0, rect.right - rect.left, rect.bottom - rect.top, 1);
    }

    internal static unsafe void MoveWindow(CUniDataViewControl* control, int left, int top, int width, int height, bool repaint)
    {
        MoveWindow(*(WindowHandle**)control, left, top, width, height, repaint ? 1 : 0);
    }

    internal static unsafe void SetData(CUniDataViewControl* control, ArrayData* arrayData) { }
    internal static unsafe void SetProjection(CUniDataViewControl* control, int projection) => UniDataViews[(IntPtr)control].Projection = projection;
    internal static unsafe int GetProjection(CUniDataViewControl* control) => UniDataViews[(IntPtr)control].Projection;
    internal static unsafe void SetRenderType(CUniDataViewControl* control, ulong renderType) => UniDataViews[(IntPtr)control].RenderType = renderType;
    internal static unsafe ulong GetRenderType(CUniDataViewControl* control) => UniDataViews[(IntPtr)control].RenderType;

    internal static unsafe void SetEyePointViewPoint(CUniDataViewControl* control, double eyeX, double eyeY, double eyeZ, double viewX, double viewY, double viewZ)
    {
        double[] camera = UniDataViews[(IntPtr)control].Camera;
        camera[0] = eyeX; camera[1] = eyeY; camera[2] = eyeZ;
        camera[3] = viewX; camera[4] = viewY; camera[5] = viewZ;
    }

    internal static unsafe void GetEyePointViewPoint(CUniDataViewControl* control, ref double eyeX, ref double eyeY, ref double eyeZ, ref double viewX, ref double viewY, ref double viewZ)
    {
        double[] camera = UniDataViews[(IntPtr)control].Camera;
        eyeX = camera[0]; eyeY = camera[1]; eyeZ = camera[2];
        viewX = camera[3]; viewY = camera[4]; viewZ = camera[5];
    }

    internal static unsafe void SetToolbarControlVisible(CUniDataViewControl* control, WpfCustomControls.ToggleButton controlType, bool visibility) { }
}
