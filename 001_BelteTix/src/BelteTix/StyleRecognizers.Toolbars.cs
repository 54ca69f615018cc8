using System;
using System.Windows;
using System.Windows.Interop;

using WpfCustomControls;

using ToggleButton = WpfCustomControls.ToggleButton;


namespace BelteTix
{
  /// <summary>
  /// The statuses the view toolbars read from WpfPopupWnd.StatusChanged. Those that the toolbar raises
  /// are its ButtonStatus values: TOGGLE_ON for a pushed button or a toggle switched on, TOGGLE_OFF
  /// for a toggle switched off (both post the button's command), POPUP_ON/OFF for the direction popup
  /// and the combo drop-downs, SELECTION for a combo choice. The schedule clicks come from schedule
  /// toolbar buttons that WpfPopupWnd has not; they are numbered after ButtonStatus.
  /// </summary>
  public enum ToolbarStatus
  {
    ToggleChecked = ButtonStatus.TOGGLE_ON,
    ButtonClick = ButtonStatus.TOGGLE_OFF,
    ProjectionsPopup = ButtonStatus.POPUP_ON,
    ProjectionsPopupClosed = ButtonStatus.POPUP_OFF,
    ComboboxSelectionChanged = ButtonStatus.SELECTION,
    ClickNewUniDataView = ButtonStatus.MOUSEDOWN + 1,
    ClickScheduleView,
    ClickBOQ,
    ClickGridManagement,
    ClickPown,
    ClickFillDown,
    ClickPreview,
    ClickPrint,
    ClickExcel,
  }

  public abstract partial class MDIToolbar
  {
    protected const uint WS_CHILD = 0x40000000;
    protected const uint WS_CLIPSIBLINGS = 0x04000000;

    /// <summary>
    /// The toolbar window is a child of the view window, hidden until Show, sized to the toolbar.
    /// </summary>
    unsafe protected virtual void createHwndSource(IHwndSourceWrapper hwndSource, WindowHandle * parentHwnd,
                                                   int horizMargin, int vertMargin, int nearToEdge)
    {
      HwndSourceWrapper wrapper = hwndSource as HwndSourceWrapper;
      if (wrapper != null) {
        HwndSourceParameters parameters = new HwndSourceParameters("MDIToolbar");
        parameters.ParentWindow = new IntPtr(parentHwnd);
        parameters.WindowStyle = unchecked((int)(WS_CHILD | WS_CLIPSIBLINGS));
        HwndSource source = wrapper.Create(parameters);
        source.AddHook(new HwndSourceHook(MDIToolbarMessageHook));
        source.SizeToContent = SizeToContent.WidthAndHeight;
        source.RootVisual = m_Visual;
      }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Places the toolbar in the bottom left corner of the view: nearToEdge pixels from the edges,
    /// plus the margins.
    /// </summary>
    unsafe protected virtual void Reposition(int horizMargin, int vertMargin, int nearToEdge)
    {
      WindowHandle * hwnd = m_HwndSource.GetHwnd();
      Module1.RECT parentRect, toolbarRect;
      if (hwnd != null && 0 != Module1.GetClientRect(m_ParentHwnd, out parentRect)
          && 0 != Module1.GetWindowRect(hwnd, out toolbarRect)) {
        int width = toolbarRect.right - toolbarRect.left;
        int height = toolbarRect.bottom - toolbarRect.top;
        Module1.MoveWindow(hwnd, nearToEdge + horizMargin,
                           parentRect.bottom - height - nearToEdge - vertMargin, width, height, 1);
      }
      GC.KeepAlive(this);
    }
  }

  public partial class TopCoreViewToolbar
  {
    unsafe public TopCoreViewToolbar(WindowHandle * parentHwnd, ViewFrames.IVFrame * vframe,
                                     ViewFrames.IVFrameZoomStackWrapper * zoomStackWrapper,
                                     SectionSelection.ISectionSelection * sectionSelection)
      : base(parentHwnd, vframe, zoomStackWrapper)
    {
      bool __disposed = false;
      try {
        m_pSectionSelection = sectionSelection;
        m_CurrentArchSectionId = -1;
        WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
        mdiToolbarView.StatusChanged += new StatusEventHandler(OnStatusChanged);

        // The exposure spin sits in the toolbar's right custom panel.
        m_ExposureSpin = new DormerioEditBox();
        m_ExposureSpin.SetEditBoxType((int)DormerioEditBox.EditBoxTypeEnum.DoubleVal);
        m_ExposureSpin.SetDoubleValue(m_Exposure);
        m_ExposureSpin.EditationHasFinishedEvent += new EventHandler<DormerioEditBox.EditFinishEventArgs>(OnExposureEditationFinished);
        m_ExposureSpin.SpinButtonUpClickedEvent += new EventHandler<DormerioEditBox.SpinButtonUpClickedEventArgs>(OnExposureSpinUp);
        m_ExposureSpin.SpinButtonDownClickedEvent += new EventHandler<DormerioEditBox.SpinButtonDownClickedEventArgs>(OnExposureSpinDown);
        if (m_RightCustomPanel != null)
          m_RightCustomPanel.Children.Add(m_ExposureSpin);
        mdiToolbarView.SetToggleButtonVisibility(ToggleButton.RightCustomPanel, true);
        __disposed = true;
      }
      finally { if ( !__disposed ) base.Dispose(true); }
    }

    public override void SetCurrentSection(int archSectionID, int archSectionTBNumber)
    {
      m_CurrentArchSectionId = archSectionID;
      WpfPopupWnd mdiToolbarView = m_Visual as WpfPopupWnd;
      if (mdiToolbarView != null)
        try
        {
          mdiToolbarView.Dispatcher.VerifyAccess();
          mdiToolbarView.SetCurrentSection(archSectionID, archSectionTBNumber);
        }
        catch (System.InvalidOperationException) { }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Button commands are sent to the view at once; the popups only update the open-combo flag.
    /// </summary>
    private void OnStatusChanged(object sender, StatusEventArgs e)
    {
      switch ((int)e.Status) {
        case (int)ToolbarStatus.ToggleChecked:
        case (int)ToolbarStatus.ButtonClick:
          sendClickCommandToParent(e.Type);
          break;
        case (int)ToolbarStatus.ProjectionsPopup:
          m_ComboOpened = true;
          break;
        case (int)ToolbarStatus.ProjectionsPopupClosed:
          m_ComboOpened = false;
          break;
      }
      GC.KeepAlive(this);
    }

    // The shortcut texts for the tooltips come from the host's key assignments.
    unsafe private string getKeyShortcutForButtonType(ToggleButton buttonType)
    {
      string ret = Module1.GetKeyShortcutText(m_pKeyShortcutCallback, getWinIDFromButtonType(buttonType));
      GC.KeepAlive(this);
      return ret;
    }

    unsafe private string getKeyShortcutForButtonStatus(ButtonStatus buttonStatus)
    {
      string ret = Module1.GetKeyShortcutTextForStatus(m_pKeyShortcutCallback, (int)buttonStatus);
      GC.KeepAlive(this);
      return ret;
    }
  }

  public partial class AssistantToolbar
  {
    /// <summary>
    /// Button commands are posted to the view; the popups only update the open-combo flag.
    /// </summary>
    protected unsafe void OnStatusChanged(object sender, StatusEventArgs e)
    {
      if (m_ParentHwnd == null)
        return;

      int winID = -1;
      switch ((int)e.Status) {
        case (int)ToolbarStatus.ToggleChecked:
        case (int)ToolbarStatus.ButtonClick:
          winID = getWinIDFromButtonType(e.Type);
          break;
        case (int)ToolbarStatus.ProjectionsPopup:
          m_ComboOpened = true;
          break;
        case (int)ToolbarStatus.ProjectionsPopupClosed:
          m_ComboOpened = false;
          break;
      }
      if (winID != -1)
        Module1.PostMessageW(m_ParentHwnd, WM_COMMAND, (uint)(ushort)winID, 0);
      GC.KeepAlive(this);
    }
  }
}
