/*
 * Lists eight named popup placements plus an unset value.
 */
namespace WpfGuiHelpers.Behaviors {
    public enum PopupPosition {
        /// <summary>
        /// Zero, so default and unassigned fields read as this.
        /// </summary>
        Unspecified,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom
    }
}
