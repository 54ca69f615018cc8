using BelteTix;
using System;
using System.Windows;

internal partial class CWPFWindowHelper
{
    /// <summary> Returns the top-most dialog window with the given mask numbers, null when none is open
    /// </summary>
    public CNemMaskeWpfWindow GetSpecificWindow(int tbNum, int folgeNum)
    {
        // The stack enumerates from the top down.
        foreach (CNemMaskeWpfWindow pWindow in m_WpfWindowStack)
        {
            // The mask numbers are dependency properties, read on the window's own thread.
            bool bMatches = (bool)pWindow.Dispatcher.Invoke(new Func<bool>(() => pWindow.NemMaskenTb == tbNum && pWindow.NemMaskenFolge == folgeNum));
            if (bMatches)
            {
                GC.KeepAlive(this);
                return pWindow;
            }
        }
        GC.KeepAlive(this);
        return null;
    }

    /// <summary> Returns the top-most dialog window controlled by the given thread, null when none is open
    /// </summary>
    public CNemMaskeWpfWindow GetTopWindowOfThread(uint threadId)
    {
        foreach (CNemMaskeWpfWindow pWindow in m_WpfWindowStack)
        {
            if (pWindow.GetControllingThreadId() == threadId)
            {
                GC.KeepAlive(this);
                return pWindow;
            }
        }
        GC.KeepAlive(this);
        return null;
    }

    private void onReadyForPositioningAndSizing(object sender, ReadyForPositioningAndSizingArgs e)
    {
        // The action has done its work once it is ready; it is no longer kept.
        IWindowPlacementAction placementAction = (IWindowPlacementAction)sender;
        placementAction.ReadyForPositioningAndSizing -= onReadyForPositioningAndSizing;
        m_PendingPlacementActions.Remove(placementAction);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Places a window of manual size: it is ready as soon as placement starts. The requested values
/// (0 = the default the window already has) are applied after ReadyForPositioningAndSizing.
/// </summary>
class DefaultWindowPlacementAction : IWindowPlacementAction
{
    protected readonly Window m_Window;
    private readonly double m_Left;
    private readonly double m_Top;
    private readonly double m_Width;
    private readonly double m_Height;

    public event EventHandler<ReadyForPositioningAndSizingArgs> ReadyForPositioningAndSizing;

    public DefaultWindowPlacementAction(Window window, double left, double top, double width, double height)
    {
        m_Window = window;
        m_Left = left;
        m_Top = top;
        m_Width = width;
        m_Height = height;
    }

    public virtual void Start()
    {
        placeWindow();
    }

    protected void placeWindow()
    {
        ReadyForPositioningAndSizingArgs args = new ReadyForPositioningAndSizingArgs();
        // A window without a position yet (NaN) counts as 0.
        args.CurrentLeft = double.IsNaN(m_Window.Left) ? 0 : (int)m_Window.Left;
        args.CurrentTop = double.IsNaN(m_Window.Top) ? 0 : (int)m_Window.Top;
        args.CurrentWidth = (int)m_Window.ActualWidth;
        args.CurrentHeight = (int)m_Window.ActualHeight;
        args.RequestedLeftPos = m_Left;
        args.RequestedTopPos = m_Top;
        args.RequestedWidthVal = m_Width;
        args.RequestedHeightVal = m_Height;
        args.WindowBeingPlaced = m_Window;

        EventHandler<ReadyForPositioningAndSizingArgs> handler = ReadyForPositioningAndSizing;
        if (handler != null)
            handler(this, args);

        if (args.RequestedWidthVal > 0 && args.RequestedHeightVal > 0)
        {
            m_Window.Width = args.RequestedWidthVal;
            m_Window.Height = args.RequestedHeightVal;
        }
        if (args.RequestedLeftPos != 0 || args.RequestedTopPos != 0)
        {
            m_Window.Left = args.RequestedLeftPos;
            m_Window.Top = args.RequestedTopPos;
        }
    }
}

/// <summary>
/// Places a window sized by its content: it is ready once the content is laid out (Loaded).
/// </summary>
class SizeToContentWindowPlacementAction : DefaultWindowPlacementAction
{
    public SizeToContentWindowPlacementAction(Window window, double left, double top, double width, double height)
        : base(window, left, top, width, height)
    {
    }

    public override void Start()
    {
        if (m_Window.IsLoaded)
            placeWindow();
        else
            m_Window.Loaded += onWindowLoaded;
    }

    private void onWindowLoaded(object sender, RoutedEventArgs e)
    {
        m_Window.Loaded -= onWindowLoaded;
        placeWindow();
    }
}
