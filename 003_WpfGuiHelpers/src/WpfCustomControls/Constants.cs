namespace WpfCustomControls
{
    /// <summary>
    /// Imported with "using static" by the toolbar files. The toolbar's enums and its status event
    /// stand beside it at namespace level, where the host's toolbars name them
    /// (WpfCustomControls.ToggleButton).
    /// </summary>
    public static class Constants
    {
    }

    /// <summary>
    /// The toolbar's buttons and combo boxes. The members after DeleteViewType belong to the larger
    /// toolbars the host also drives; this toolbar ignores them.
    /// </summary>
    public enum ToggleButton
    {
        Direction,
        Center,
        Zoom,
        Refresh,
        NavigationMode,
        FlyMode,
        PreviousView,
        NextView,
        DisplayScale,
        ViewType,
        FreeProjectionType,
        PerspectiveButtonOnOff,
        SelectElementView,
        ViewList,
        Section,
        AlwaysOnTop,
        Rotate,
        LayoutGroup,
        PreviousLayout,
        NextLayout,
        RightCustomPanel,
        DocumentFilter,
        Popup,
        EditViewType,
        DeleteViewType,
        Panel,
        Materialkatalog,
        Mobiliar,
        NonMetricSnaps,
        LocationMarkers,
        MaterialTextures,
        ClippingPlanes,
        Sketchview,
        Clouds,
        Siloett,
        ViewSettings,
        eRotateLeft,
        eRotateUp,
        eRotateDown,
        eRotateRight,
        eRotateCircleClockwise,
        eOrbit,
        eOrbit2,
        eOrbit3,
        eCombo2,
        eCombo3,
        eCombo4,
        eCombo6,
        eCombo8,
        eExplode,
        eAxono
    }

    /// <summary>
    /// What happened to a toolbar button. The projections double as the values of
    /// WpfPopupWnd.Projection, where 0 is the free view.
    /// </summary>
    public enum ButtonStatus
    {
        PROJ_FREE_VIEW,
        IPROJ_GROUND_PLAN,
        IPROJ_NORTH_VIEW,
        IPROJ_SOUTH_VIEW,
        IPROJ_EAST_VIEW,
        IPROJ_WEST_VIEW,
        IPROJ_NORTH_EAST_VIEW,
        IPROJ_NORTH_WEST_VIEW,
        IPROJ_SOUTH_WEST_VIEW,
        IPROJ_SOUTH_EAST_VIEW,
        TOGGLE_ON,
        TOGGLE_OFF,
        POPUP_ON,
        POPUP_OFF,
        SELECTION,
        FREE_PROJECTION_PALETTE,
        PREVIEWMOUSEDOWN,
        MOUSEDOWN
    }

    public delegate void StatusEventHandler(object sender, StatusEventArgs e);
}
