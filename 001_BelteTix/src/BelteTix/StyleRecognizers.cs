/*
 * Hosts a WPF toolbar control inside a native parent window and relays state in both directions.
 * MDIToolbar owns the hosting source and the native pointers. Its Show method creates the source
 * lazily, positions it and makes the window visible, while the WM_DESTROY hook or Dispose drops
 * the source. WpfToolbar builds the inner WpfPopupWnd in its constructor, forwards setters to it
 * on the UI thread and caches render type, display scale, popup size and combo state. Its
 * subclasses turn control events into WM_COMMAND messages for the parent window, and a lazily
 * created config object reads and writes path histories in the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Runtime.ExceptionServices;

using WpfGuiHelpers;

using WpfCustomControls;


using ToggleButton = WpfCustomControls.ToggleButton;


namespace BelteTix
{
  #region Layer3ControlWrapper

  public abstract partial class MDIToolbar : IDisposable
  {
    /// <summary>
    /// Win32 message and ShowWindow command values used by the message hook, by Show and Hide, and
    /// by the WM_COMMAND notifications sent to the parent window.
    /// </summary>
    protected const uint WM_DESTROY = 0x0002;
    protected const uint WM_COMMAND = 0x0111;
    protected const int SW_HIDE = 0;
    protected const int SW_SHOW = 5;

    /// <summary>
    /// Hosting source for the WPF visual; it is set to null once disposed, so every method checks
    /// it for null before use.
    /// </summary>
    protected IHwndSourceWrapper m_HwndSource;
    /// <summary>
    /// Root WPF element; the subclasses expect a WpfPopupWnd here and treat any other value as
    /// absent.
    /// </summary>
    protected Visual m_Visual;
    protected StackPanel m_RightCustomPanel;
    protected unsafe std2.KeyShortcutCallback * m_pKeyShortcutCallback;
    protected unsafe WindowHandle * m_ParentHwnd;
    protected unsafe ViewFrames.IVFrame * m_VFrame;
    protected unsafe ViewFrames.IVFrameZoomStackWrapper * m_ZoomStackWrapper;

    /// <summary>
    /// Stores the native pointers without checking them; a null parent handle later makes Show do
    /// nothing and makes OnStatusChanged return early.
    /// </summary>
    unsafe public MDIToolbar(WindowHandle * parentHwnd, ViewFrames.IVFrame * vframe,
                             ViewFrames.IVFrameZoomStackWrapper * zoomStackWrapper)
    {
      m_pKeyShortcutCallback = null;
      m_ParentHwnd = parentHwnd;
      m_VFrame = vframe;
      m_ZoomStackWrapper = zoomStackWrapper;
      m_HwndSource = new HwndSourceWrapper();
    }

    /// <summary>
    /// Disposes the source only if it implements IDisposable, but clears the field either way, so a
    /// second call does nothing.
    /// </summary>
    private void ReleaseHwndSource()
    {
      if (m_HwndSource != null) {
        IDisposable disposable = m_HwndSource as IDisposable;
        if (disposable != null)
          disposable.Dispose();
        m_HwndSource = null;
      }
    }

    /// <summary>
    /// Runs only when a visual, a source and a parent window all exist. The source is created on
    /// first use or after it became invalid, repositioning happens on every call, and ShowWindow is
    /// issued only when the window is hidden and has a handle.
    /// </summary>
    unsafe public virtual void Show(int horizMargin, int vertMargin, int nearToEdge)
    {
      if (m_Visual != null && m_HwndSource != null && m_ParentHwnd != null) {
        if (!m_HwndSource.IsValid())
          createHwndSource(m_HwndSource, m_ParentHwnd, horizMargin, vertMargin, nearToEdge);

        Reposition(horizMargin, vertMargin, nearToEdge);

        if (!IsShown() && m_HwndSource.IsValid() && m_HwndSource.GetHwnd() != null)
          Module1.ShowWindow(m_HwndSource.GetHwnd(), SW_SHOW);

        // Keeps this object reachable until the native calls above have returned.
        GC.KeepAlive(this);
      }
    }

    unsafe public virtual void Hide()
    {
      if (m_HwndSource != null && m_HwndSource.IsValid() && m_HwndSource.GetHwnd() != null)
        Module1.ShowWindow(m_HwndSource.GetHwnd(), SW_HIDE);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Returns false whenever the source is missing, invalid or has no handle; otherwise it asks
    /// Win32 whether the window is visible.
    /// </summary>
    unsafe public virtual bool IsShown()
    {
      bool shown = false;
      if (m_HwndSource != null && m_HwndSource.IsValid() && m_HwndSource.GetHwnd() != null)
        shown = 0 != Module1.IsWindowVisible(m_HwndSource.GetHwnd());
      GC.KeepAlive(this);
      return shown;
    }

    /// <summary>
    /// On WM_DESTROY the source is released through Cleanup; the message is never marked handled,
    /// and zero is returned for every message.
    /// </summary>
    protected virtual IntPtr MDIToolbarMessageHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      if (WM_DESTROY == msg)
        Cleanup();
      return IntPtr.Zero;
    }

    /// <summary>
    /// Subclasses override this to reset their own state and then call the base, which disposes and
    /// clears the source the same way ReleaseHwndSource does.
    /// </summary>
    protected virtual void Cleanup()
    {
      if (m_HwndSource != null) {
        IDisposable disposable = m_HwndSource as IDisposable;
        if (disposable != null)
          disposable.Dispose();
        m_HwndSource = null;
      }
    }

    /// <summary>
    /// Only an explicit Dispose releases the source; the finalizer path leaves it alone.
    /// </summary>
    protected virtual void Dispose(bool __explicitDisposing)
    {
      if (__explicitDisposing)
        ReleaseHwndSource();
    }

    /// <summary>
    /// Releases resources, then suppresses finalization so the cleanup does not run a second time.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }

  public class WpfToolbar : MDIToolbar
  {
    /// <summary>
    /// Size of the projections popup in device pixels; it is set while the popup is open and reset
    /// to zero when it closes.
    /// </summary>
    protected int m_ProjectionsPopupHeight;
    protected int m_ProjectionsPopupWidth;
    protected int m_RenderType;
    protected double m_DisplayScale;
    /// <summary>
    /// True while a combo popup other than the direction popup is open; cleared when it closes and
    /// on Cleanup.
    /// </summary>
    protected bool m_ComboOpened;
    protected bool m_IsPlanPlotMode;

    unsafe public WpfToolbar(WindowHandle * parentHwnd, ViewFrames.IVFrame * vframe,
                             ViewFrames.IVFrameZoomStackWrapper * zoomStackWrapper)
      : base(parentHwnd, vframe, zoomStackWrapper)
    {
      // __disposed becomes true only when the body finishes. If anything throws first, the finally
      // block releases the base resources before the exception leaves the constructor.
      bool __disposed = false;
      try {

        // A null result leaves m_Visual and m_RightCustomPanel null, which turns the forwarding
        // methods below into no-ops.
        WpfPopupWnd inner = CreateInnerWpfControl();
        if (null != inner) {
          m_Visual = inner;
          m_RightCustomPanel = inner.GetRightCustomPanel();
        }

        m_ProjectionsPopupWidth = 0;
        m_ProjectionsPopupHeight = 0;
        m_ComboOpened = false;
        m_IsPlanPlotMode = false;
        __disposed = true;
      }
      finally { if ( !__disposed ) base.Dispose(true); }
    }

    /// <summary>
    /// Repaints the whole client area (null rectangle, no background erase), but only while the
    /// window is visible.
    /// </summary>
    unsafe public virtual void UpdateToolbarProperties(ViewFrames.IVFrame * containingVFrame)
    {
      if (m_HwndSource != null && m_HwndSource.IsValid()) {
        WindowHandle * hwnd = m_HwndSource.GetHwnd();
        if (hwnd != null && 0 != Module1.IsWindowVisible(hwnd))
          Module1.InvalidateRect(hwnd, null, 0);
      }

      GC.KeepAlive(this);
    }

    /// <summary>
    /// Forwards to the control only on its UI thread. VerifyAccess throws InvalidOperationException
    /// on any other thread and that exception is swallowed, so calls from elsewhere are silently
    /// dropped. The other forwarding setters below work the same way.
    /// </summary>
    public void SetToolbarProjection(int projection)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetProjection(projection);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public void SetToolbarButtonVisible(int buttonType, bool visible)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          // The integer comes from native code and is cast straight to the ToggleButton enum
          // without a range check.
          mdiToolbarView.SetToggleButtonVisibility((WpfCustomControls.ToggleButton)buttonType, visible);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public void SetToolbarButtonStatus(int buttonType, bool @checked)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetToggleButtonStatus((WpfCustomControls.ToggleButton)buttonType, @checked);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public bool GetToolbarButtonStatus(int buttonType)
    {
      // Unlike the setters, this has no null or thread check, so m_Visual must be a WpfPopupWnd
      // and the call must run on the UI thread.
      bool ret = (m_Visual as WpfPopupWnd).GetToggleButtonStatus((WpfCustomControls.ToggleButton)buttonType);
      GC.KeepAlive(this);
      return ret;
    }

    public void SetToggleButtonEnabled(int buttonType, bool enabled)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetToggleButtonEnabled((WpfCustomControls.ToggleButton)buttonType, enabled);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public int GetProjectionsPopupHeight()
    {
      return m_ProjectionsPopupHeight;
    }

    public int GetProjectionsPopupWidth()
    {
      return m_ProjectionsPopupWidth;
    }

    public int GetRenderType()
    {
      return m_RenderType;
    }

    public double GetDisplayScale()
    {
      return m_DisplayScale;
    }

    /// <summary>
    /// The cached value is updated before forwarding, so GetRenderType returns it even when
    /// forwarding is skipped or fails the thread check.
    /// </summary>
    public void SetRenderType(int value)
    {
      m_RenderType = value;
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetRenderType(value);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public void SetDisplayScale(double value)
    {
      m_DisplayScale = value;
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetDisplayScale(value);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public bool GetComboOpened()
    {
      return m_ComboOpened;
    }

    /// <summary>
    /// The native pointer is read as a null-terminated UTF-16 string before any check, so it must
    /// be valid even when the control is absent.
    /// </summary>
    unsafe public void AddComboBoxItem(int comboType, char* item)
    {
      String itemString = new String(item);

      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.AddComboBoxItem((WpfCustomControls.ToggleButton)comboType, itemString);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public void RemoveComboBoxItemAt(int comboType, int itemIndex)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.RemoveComboBoxItemAt((WpfCustomControls.ToggleButton)comboType, itemIndex);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    public void RemoveComboBoxItems(int comboType)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.RemoveComboBoxItems((WpfCustomControls.ToggleButton)comboType);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Only records the flag; TopCoreViewToolbar applies it to the control on its next Show.
    /// </summary>
    unsafe public void IsPlanPlotMode(bool value)
    {
      m_IsPlanPlotMode = value;
    }

    public void InitLayouts(string[] NETLayouts)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.InitLayouts(NETLayouts);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// No-op in this class and in the subclasses that override it here.
    /// </summary>
    public virtual void SetCurrentSection(int archSectionID,
                                          int archSectionTBNumber)
    {
      return;
    }

    public virtual void SetNavigationModeTooltip()
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetNavigationModeTooltip();
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    #region Implementation details
    /// <summary>
    /// Maps a toolbar button to a native event ID. Types 1 and 13 both give 0 and type 2 gives 44,
    /// for example; types 11, 12 and 19 to 22, and any value not listed, return -1.
    /// </summary>
    protected virtual int getEventIDFromButtonType(ToggleButton buttonType)
    {
      int eventID = -1;
      switch ((int)buttonType) {
        case 1:
        case 13:
          eventID = 0;
          break;
        case 2:
          eventID = 44;
          break;
        case 3:
          eventID = 43;
          break;
        case 4:
          eventID = 100;
          break;
        case 5:
          eventID = 191;
          break;
        case 6:
          eventID = 139;
          break;
        case 7:
          eventID = 90;
          break;
        case 8:
          eventID = 91;
          break;
        case 9:
          eventID = 30073;
          break;
        case 10:
          eventID = 30492;
          break;
        case 11:
          break;
        case 12:
          break;
        case 14:
          eventID = 77;
          break;
        case 15:
          eventID = 39;
          break;
        case 16:
          eventID = 158;
          break;
        case 17:
          eventID = 53;
          break;
        case 18:
          eventID = 40;
          break;
        case 19:
          break;
        case 20:
          break;
        case 21:
          break;
        case 22:
          break;
        case 23:
          eventID = 269;
          break;
        case 24:
          eventID = 25;
          break;
      }
      return eventID;
    }

    /// <summary>
    /// Turns the button's event ID into a window command ID through Module1; a -1 from the mapping
    /// is passed to that lookup unchanged.
    /// </summary>
    protected virtual int getWinIDFromButtonType(ToggleButton buttonType)
    {
      int ret = Module1.GetWinIDFromEventID(getEventIDFromButtonType(buttonType));
      GC.KeepAlive(this);
      return ret;
    }

    /// <summary>
    /// Factory hook called from the WpfToolbar constructor, before any derived constructor runs;
    /// subclasses may return a different control or null.
    /// </summary>
    protected virtual WpfPopupWnd CreateInnerWpfControl()
    {
      return new WpfPopupWnd();
    }

    /// <summary>
    /// Resets the combo flag before the base disposes the source, so a destroyed window never
    /// reports an open combo.
    /// </summary>
    protected override void Cleanup()
    {
      m_ComboOpened = false;
      base.Cleanup();
    }
    #endregion

  }

  /// <summary>
  /// Subscribes to StatusChanged only when the inner control exists.
  /// </summary>
  public class UniDataViewToolbar : WpfToolbar
  {
    unsafe public UniDataViewToolbar(WindowHandle * parentHwnd, ViewFrames.IVFrame * vframe,
                                     ViewFrames.IVFrameZoomStackWrapper * zoomStackWrapper)
      :base(parentHwnd, vframe, zoomStackWrapper)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        mdiToolbarView.StatusChanged += new StatusEventHandler(OnStatusChanged);
    }

    #region WpfToolbar override

    /// <summary>
    /// Ignores the caller's arguments and always shows with zero margins and a nearToEdge value of
    /// 15.
    /// </summary>
    public override void Show(int horizMargin, int vertMargin, int nearToEdge)
    {
      base.Show(0, 0, 15);
    }

    public override void SetCurrentSection(int archSectionID,
                                            int archSectionTBNumber)
    {
      return;
    }

    public override void SetNavigationModeTooltip()
    {
      return;
    }

    #endregion

    /// <summary>
    /// Turns a control event into a window command ID and posts it to the parent. Status values
    /// that only update cached state leave winID at -1, so nothing is posted for them.
    /// </summary>
    protected unsafe void OnStatusChanged(object sender, WpfCustomControls.StatusEventArgs e)
    {
      if (m_ParentHwnd == null)
        return;

      int winID = -1;
      switch ((int)e.Status) {
        case (int)ToolbarStatus.ClickNewUniDataView:
          winID = Module1.GetWinIDFromEventID(30);
          break;
        case (int)ToolbarStatus.ClickScheduleView:
          winID = Module1.GetWinIDFromEventID(33);
          break;
        case (int)ToolbarStatus.ClickBOQ:
          winID = Module1.GetWinIDFromEventID(51);
          break;
        case (int)ToolbarStatus.ClickGridManagement:
          winID = Module1.GetWinIDFromEventID(115);
          break;
        case (int)ToolbarStatus.ClickPown:
          winID = Module1.GetWinIDFromEventID(31);
          break;
        case (int)ToolbarStatus.ClickFillDown:
          winID = Module1.GetWinIDFromEventID(50);
          break;
        case (int)ToolbarStatus.ClickPreview:
          winID = Module1.GetWinIDFromEventID(57);
          break;
        case (int)ToolbarStatus.ClickPrint:
          winID = Module1.GetWinIDFromEventID(32);
          break;
        case (int)ToolbarStatus.ClickExcel:
          winID = Module1.GetWinIDFromEventID(34);
          break;
        case (int)ToolbarStatus.ProjectionsPopup:
          // For the direction popup the sender must be the Popup. Its size is multiplied by the
          // current DPI factor and truncated; for example, width 200 at scaling 1.5 stores 300.
          if (e.Type == WpfCustomControls.ToggleButton.Direction) {
            Popup popup = sender as Popup;
            double width = (double)WpfGuiHelpers.DialogFrameworkServices.Instance.GetCurrentDPIScaling() * popup.Width;
            m_ProjectionsPopupHeight = (int)(WpfGuiHelpers.DialogFrameworkServices.Instance.GetCurrentDPIScaling() * popup.Height);
            m_ProjectionsPopupWidth = (int)width;
          }
          else {
            m_ComboOpened = true;
          }
          break;
        case (int)ToolbarStatus.ProjectionsPopupClosed:
          if (e.Type == WpfCustomControls.ToggleButton.Direction) {
            m_ProjectionsPopupHeight = 0;
            m_ProjectionsPopupWidth = 0;
          }
          else {
            m_ComboOpened = false;
          }
          break;
        // Toggle changes and plain clicks both go through the button-type mapping, so unmapped
        // buttons give -1 and post nothing.
        case (int)ToolbarStatus.ToggleChecked:
          winID = getWinIDFromButtonType(e.Type);
          break;
        case (int)ToolbarStatus.ButtonClick:
          winID = getWinIDFromButtonType(e.Type);
          break;
        case (int)ToolbarStatus.ComboboxSelectionChanged:
          // Only the view-type combo is acted on; it posts a fixed command and caches the selected
          // value as the render type.
          if (e.Type == WpfCustomControls.ToggleButton.ViewType) {
            winID = Module1.GetWinIDFromEventID(30492);
            m_RenderType = (int)e.Value;
          }
          break;
        default:
          break;
      }
      // Only the low 16 bits of the command ID go into wParam; for example, 70000 becomes 4464.
      // Posting returns at once, without waiting for the parent.
      if (winID != -1)
        Module1.PostMessageW(m_ParentHwnd, WM_COMMAND,
                             (uint)(ushort)winID, 0);
      GC.KeepAlive(this);
    }
  }

  public partial class TopCoreViewToolbar : WpfToolbar
  {
    #region WpfToolbar override

    /// <summary>
    /// Does nothing when the inner control is absent. The key-shortcut callbacks are attached only
    /// on the first call, and the stored plan-plot flag is pushed to the control before the window
    /// is shown.
    /// </summary>
    public override void Show(int horizMargin, int vertMargin, int nearToEdge)
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
      {
        // Forces a full garbage collection on every Show.
        GC.Collect();
        if (mdiToolbarView.KeyShortcutCallbackForButtonType == null)
        {
          mdiToolbarView.KeyShortcutCallbackForButtonType = new WpfPopupWnd.KeyShortcutDelegateForButtonType(getKeyShortcutForButtonType);
          mdiToolbarView.KeyShortcutCallbackForButtonStatus = new WpfPopupWnd.KeyShortcutDelegateForButtonStatus(getKeyShortcutForButtonStatus);
        }
        mdiToolbarView.PlanPlotMode = m_IsPlanPlotMode;

        base.Show(horizMargin, vertMargin, nearToEdge);
      }
    }
  
    #endregion
   
    #region Layer3ControlWrapper
    /// <summary>
    /// Spin edit box for the exposure value; while it is null, exposure changes live only in
    /// m_Exposure.
    /// </summary>
    private DormerioEditBox m_ExposureSpin;
    unsafe private SectionSelection.ISectionSelection * m_pSectionSelection;
    int m_CurrentArchSectionId;
    double m_Exposure;

    #region IDisposable implementation

    [HandleProcessCorruptedStateExceptions]
    override protected void Dispose(bool __explicitDisposing)
    {
      // Explicit disposal releases the spin box first, and the finally block ensures the base
      // source is still released if that throws.
      if (__explicitDisposing) {
        try {
          ReleaseExposureSpin();
        } finally {
          base.Dispose(true);
        }
      }
      else {
        base.Dispose(false);
      }
    }

    /// <summary>
    /// Updates the stored value and the spin box only when the value differs; unlike user edits,
    /// this posts no command to the parent.
    /// </summary>
    public void SetExposureValue(double newValue)
    {
      if (m_Exposure != newValue) {
        m_Exposure = newValue;
        if ( m_ExposureSpin != null )
          m_ExposureSpin.SetDoubleValue(newValue);
        
        GC.KeepAlive(this);
      }
    }

    public double GetExposureValue()
    {
      return m_Exposure;
    }
    #endregion

    #region TopView Specific

    /// <summary>
    /// Unsubscribes all three handlers before disposing the spin box, so no further event reaches
    /// this toolbar, then clears the field; a second call does nothing.
    /// </summary>
    private void ReleaseExposureSpin()
    {
      if (m_ExposureSpin != null) {
        m_ExposureSpin.EditationHasFinishedEvent -= new EventHandler<DormerioEditBox.EditFinishEventArgs>(OnExposureEditationFinished);
        m_ExposureSpin.SpinButtonUpClickedEvent -= new EventHandler<DormerioEditBox.SpinButtonUpClickedEventArgs>(OnExposureSpinUp);
        m_ExposureSpin.SpinButtonDownClickedEvent -= new EventHandler<DormerioEditBox.SpinButtonDownClickedEventArgs>(OnExposureSpinDown);
        m_ExposureSpin.Dispose();

        m_ExposureSpin = null;
      }
    }


    public override void SetNavigationModeTooltip()
    {
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
      try
      {
        mdiToolbarView.Dispatcher.VerifyAccess();
        mdiToolbarView.SetNavigationModeTooltip();
      }
      catch (System.InvalidOperationException) { }

      GC.KeepAlive(this);
    }

    /// <summary>
    /// Virtual wrapper over the native post call, so a subclass can change how exposure
    /// notifications reach the parent.
    /// </summary>
    unsafe protected virtual int PostMessageW(WindowHandle * hWnd, uint Msg, ulong wParam, long lParam)
    {
      int ret = Module1.PostMessageW(hWnd, Msg, wParam, lParam);
      GC.KeepAlive(this);
      return ret;
    }

    /// <summary>
    /// False when the visual is missing, is not a WpfPopupWnd, or is not yet loaded.
    /// </summary>
    protected virtual bool isRootVisualLoaded()
    {
      int isLoaded;
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      isLoaded = (null != mdiToolbarView && mdiToolbarView.IsLoaded) ? 1 : 0;
      GC.KeepAlive(this);
      return (0 != isLoaded);
    }

    /// <summary>
    /// Uses SendMessageW, which waits until the parent has handled the command, unlike the posted
    /// commands elsewhere; the ID is cut to 16 bits the same way.
    /// </summary>
    unsafe private void sendClickCommandToParent(ToggleButton buttonType)
    {
      int winID = getWinIDFromButtonType(buttonType);
      Module1.SendMessageW(m_ParentHwnd, WM_COMMAND, (uint)(ushort)winID, 0);
      GC.KeepAlive(this);
    }

    unsafe private void OnExposureEditationFinished(object sender, DormerioEditBox.EditFinishEventArgs e)
    {
      // The exposure commits only when the edited content is valid; otherwise nothing happens.
      if (DormerioEditBox.ControlContentStatusEnum.Content_IsOk != m_ExposureSpin.GetControlContentStatus())
        GC.KeepAlive(this);
      else {
        ExposureChanged(false, false); // do not round, round direction does not matter
      }
    }

    /// <summary>
    /// Spin clicks round the value to a half step; the up or down direction decides how values
    /// between half steps are rounded.
    /// </summary>
    unsafe private void OnExposureSpinUp(object sender, DormerioEditBox.SpinButtonUpClickedEventArgs e)
    {
      ExposureChanged(true, true);
    }

    unsafe private void OnExposureSpinDown(object sender, DormerioEditBox.SpinButtonDownClickedEventArgs e)
    {
      ExposureChanged(true, false);
    }

    /// <summary>
    /// Reads the spin box value and returns without notifying when it differs from the stored
    /// exposure by less than 0.01. Otherwise it stores the value, rounded to a half step if
    /// requested, and posts a fixed command to the parent.
    /// </summary>
    unsafe private void ExposureChanged(bool round, bool up)
    {
      double newValue = m_ExposureSpin.GetDoubleValue();
      
      if (Math.Abs(newValue - m_Exposure) < 0.01)
        return;

      if (round) {
        // Traces: 1.3 up gives (int)2.6 = 2, so 1.0; 1.3 down gives (int)3.6 = 3, so 1.5; -1.3 up
        // gives (int)-3.6 = -3, so -1.5; -1.3 down stays at -1.0. Values already on a half step,
        // such as 2.5, are kept.
        int halfInt = (int)(newValue * 2);
        if (newValue != halfInt * 0.5) {
          if (newValue > 0) {
            if (!up) {                      
              halfInt = (int)((newValue + 0.5) * 2);
            }
          }
          else if (up) {
            halfInt = (int)((newValue - 0.5) * 2);        
          }
        }

        double newValueRounded = halfInt * 0.5;

        m_Exposure = newValueRounded;
        // Writes the rounded value back so the spin box shows what was stored.
        m_ExposureSpin.SetDoubleValue(newValueRounded);
      }
      else {
        m_Exposure = newValue;
      }

      int idWIndowEvent = Module1.GetWinIDFromEventID(38);
      PostMessageW(m_ParentHwnd, WM_COMMAND, (uint)(ushort)idWIndowEvent, 0);
    }

    #endregion
    #endregion
  }

  public partial class AssistantToolbar : WpfToolbar
  {
    unsafe public AssistantToolbar(WindowHandle * parentHwnd, ViewFrames.IVFrame * vframe,
                                   ViewFrames.IVFrameZoomStackWrapper * zoomStackWrapper)
      :base(parentHwnd, vframe, zoomStackWrapper)
    {
      bool __disposed = false;
      try {

      // m_Visual is used here without a null check, so CreateInnerWpfControl must have returned a
      // control; the listed buttons and the shortcut tooltips are hidden for this toolbar.
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      mdiToolbarView.StatusChanged += new StatusEventHandler(OnStatusChanged);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Direction, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Panel, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.PerspectiveButtonOnOff, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.DisplayScale, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Materialkatalog, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Mobiliar, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.NonMetricSnaps, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.ViewType, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.LocationMarkers, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.MaterialTextures, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.ClippingPlanes, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Sketchview, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Clouds, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.Siloett, false);
      mdiToolbarView.SetToggleButtonVisibility(ToggleButton.ViewSettings, false);
      mdiToolbarView.ShowShortcutsInTooltips = false;

        GC.KeepAlive(this);
        __disposed = true;
      }
      finally { if ( !__disposed ) base.Dispose(true); }
    }

    #region WpfToolbar override

    /// <summary>
    /// Keeps the caller's nearToEdge but forces both margins to zero.
    /// </summary>
    public override void Show(int horizMargin, int vertMargin, int nearToEdge)
    {
      base.Show(0, 0, nearToEdge);
    }

    public override void SetCurrentSection(int archSectionID,
                                            int archSectionTBNumber)
    {
      return;
    }

    public override void SetNavigationModeTooltip()
    {
      return;
    }

    #endregion

  }
  #endregion

#region Gr_dialog_framework
  public class DialogFrameworkConfig
  {
    /// <summary>
    /// Creates the single instance on the first call and returns that same object afterwards.
    /// </summary>
    public static DialogFrameworkConfig Instance()
    {
        if (DialogFrameworkConfig.m_TheOnlyInstance == null)
        {
            DialogFrameworkConfig.m_TheOnlyInstance = new DialogFrameworkConfig();
        }
        return DialogFrameworkConfig.m_TheOnlyInstance;
    }

    private static DialogFrameworkConfig m_TheOnlyInstance;

    #region ConfigPath With History
    /// <summary>
    /// Registry value names under which the two path histories are stored.
    /// </summary>
    static string sRegKeyNameAssembly = "GrResourcesPathHistory";
    static string sRegKeyNameHeader = "IconsHeaderPathHistory";

    public ConfigPathWithHistory ResourceAssemblySetting = null;
    public ConfigPathWithHistory ResourceHeaderSetting = null;

    /// <summary>
    /// Newest-first list of paths kept as one multi-string value in the current user's registry.
    /// Every read reloads it, so the in-memory list is only a working copy.
    /// </summary>
    public class ConfigPathWithHistory
    {
      static string sRegSubKeyPath = @"Software\Dormebex\Configuration\DialogFramework_DesignTime";

      string m_RegKeyName;
      List<string> m_PathsHistory;

      public ConfigPathWithHistory(string regKeyName)
      {
        m_RegKeyName = regKeyName;
        m_PathsHistory = new List<string>();
      }

      /// <summary>
      /// Returns the newest entry after reloading, or null when the stored history is empty or
      /// absent.
      /// </summary>
      public string CurrentPath
      {
        get
        {
          reReadHistory();

          string ret = null;
          if (m_PathsHistory != null && m_PathsHistory.Count > 0)
            ret = m_PathsHistory[0];

          GC.KeepAlive(this);
          return ret;
        }
        // Null or empty values are ignored. For example, a stored history of b, a, c set to a
        // becomes a, b, c, and the whole list is written back, creating the registry key if it is
        // absent.
        set
        {
          if(!String.IsNullOrEmpty(value) && m_PathsHistory != null)
          {
            // The stored history is read first, so the new path is put in front of all its entries.
            reReadHistory();
            while ( m_PathsHistory.Remove(value) ); //remove all possible duplicated
            m_PathsHistory.Insert(0, value);
            int i = 0;
            // Copies the list into an array because a multi-string registry value is written as
            // string[].
            string[] newList = new string[m_PathsHistory.Count];
            foreach (string path in m_PathsHistory)
            {
              newList[i] = path;
              ++i;
            }
            Microsoft.Win32.RegistryKey key =
              Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sRegSubKeyPath);
            if(key != null)
              key.SetValue(m_RegKeyName, newList, Microsoft.Win32.RegistryValueKind.MultiString);
            GC.KeepAlive(this);
          }
        }
      }

      /// <summary>
      /// Returns a fresh array copy of the reloaded history, newest first, or an empty array when
      /// nothing is stored.
      /// </summary>
      public string[] PathsHistory
      {
        get
        {
          reReadHistory();
          int i = 0;
          string[] ret = new string[m_PathsHistory.Count];
          foreach (string path in m_PathsHistory)
          {
            ret[i] = path;
            ++i;
          }
          GC.KeepAlive(this);
          return ret;
        }
      }

      /// <summary>
      /// Clears the list, then refills it only when the named value exists with the multi-string
      /// kind; a value of any other kind, or a missing key, leaves the list empty.
      /// </summary>
      private void reReadHistory()
      {
        if (m_PathsHistory != null)
          m_PathsHistory.Clear();

        // Opens the key with write access, although this method only reads from it.
        Microsoft.Win32.RegistryKey key =
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sRegSubKeyPath, true);

        if (key != null)
        {
          string[] kanban = null;
          string[] names = key.GetValueNames();
          for (int i = 0; i < names.Length; ++i)
          {
            string value_name = names[i];
            if (value_name.Equals(m_RegKeyName)
              && key.GetValueKind(value_name) == Microsoft.Win32.RegistryValueKind.MultiString)
            {
              kanban = key.GetValue(value_name) as string[];
              break;
            }
          }

          if (null != kanban)
          {
            for (int i = 0; i < kanban.Length; ++i)
            {
              m_PathsHistory.Add(kanban[i]);
            }
          }
        }

        GC.KeepAlive(this);
      }
    }
    #endregion

    /// <summary>
    /// Private, so instances come only from Instance(); both settings use one registry key and
    /// differ only by value name.
    /// </summary>
    private DialogFrameworkConfig()
    {
      ResourceAssemblySetting = new ConfigPathWithHistory(sRegKeyNameAssembly);
      ResourceHeaderSetting = new ConfigPathWithHistory(sRegKeyNameHeader);
    }
  }
  #endregion

}
