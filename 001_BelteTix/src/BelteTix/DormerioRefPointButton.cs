/*
 * Shows a button whose image marks one of nine reference points on a 3x3 grid. A click picks the
 * grid cell under the mouse, and a separate type property decides which cells are allowed. Both
 * values are WPF dependency properties registered in the static constructor. Changing the type may
 * move a no-longer-allowed position to a fallback, and every effective position change, whether
 * from a click or from code, raises PositionChanged and then swaps the bitmap. The mouse-down
 * handler only sets a flag, which the mouse-up handler requires before it maps the release point
 * to a cell, checks it with IsCorrectPosition and stores it.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace BelteTix
{
    public sealed class DormerioRefPointButton : System.Windows.Controls.Button, INemMaskeWpfControl
    {
        /// <summary>
        /// Ordinals matter: each value's number is both the index into m_BitmapIDs and the cell
        /// number computed on mouse-up (row times 3 plus column plus 1), so the values must stay in
        /// this order.
        /// </summary>
        public enum RefPoint_Position
        {
            None,
            TopLeft,
            TopCenter,
            TopRight,
            CenterLeft,
            CenterCenter,
            CenterRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        /// <summary>
        /// Selects which positions IsCorrectPosition accepts; only AllTenPositions also accepts
        /// None.
        /// </summary>
        public enum RefPoint_Type
        {
            AllNinePositions,
            NoCorners,
            Corners,
            CornersCenter,
            LeftRightCenter,
            TopBottomCenter,
            AllTenPositions
        }

        /// <summary>
        /// Write-only; the value is stored in a property registered as RefPoint_Type, so it must be
        /// a RefPoint_Type value, and an effective change runs OnRefPointTypeChanged.
        /// </summary>
        public System.Enum RefPointType { set { SetValue(RefPointTypeProperty, value); } }

        public RefPoint_Position RefPointPosition
        {
            get
            {
                return (RefPoint_Position)GetValue(RefPointPositionProperty);
            }

            set
            {
                SetValue(RefPointPositionProperty, value);
            }
        }

        /// <summary>
        /// Registers both dependency properties with their defaults, CenterCenter and
        /// AllTenPositions, and their change callbacks; the two static fields below are assigned
        /// only here.
        /// </summary>
        static DormerioRefPointButton()
        {
            PropertyMetadata position_metadata = new PropertyMetadata(RefPoint_Position.CenterCenter, OnRefPointPositionChanged);
            RefPointPositionProperty = DependencyProperty.Register("RefPointPosition", typeof(RefPoint_Position), typeof(DormerioRefPointButton), position_metadata);

            PropertyMetadata type_metadata = new PropertyMetadata(RefPoint_Type.AllTenPositions, OnRefPointTypeChanged);
            RefPointTypeProperty = DependencyProperty.Register("RefPointType", typeof(RefPoint_Type), typeof(DormerioRefPointButton), type_metadata);
        }

        public static DependencyProperty RefPointPositionProperty;

        public static DependencyProperty RefPointTypeProperty;

        /// <summary>
        /// Raised after every effective change of RefPointPosition, with the button as sender,
        /// before the image is refreshed.
        /// </summary>
        public event EventHandler<EventArgs> PositionChanged;

        public DormerioRefPointButton()
        {
            // The bitmap table built below has ten entries indexed by RefPoint_Position ordinal,
            // with entry 0 (None) set to 0, so casting the position to int picks the matching
            // bitmap.
            m_GdiImage = new BelteTix.DormerioImage();
            //ID_Bitmap_RefPoint_TopLeft                0x28C7
            //ID_Bitmap_RefPoint_TopCenter              0x28CF
            //ID_Bitmap_RefPoint_TopRight               0x28C5
            //ID_Bitmap_RefPoint_CenterLeft             0x28CD
            //ID_Bitmap_RefPoint_CenterCenter           0x28C9
            //ID_Bitmap_RefPoint_CenterRight            0x28D1
            //ID_Bitmap_RefPoint_BottomLeft             0x28C3
            //ID_Bitmap_RefPoint_BottomCenter           0x28CB
            //ID_Bitmap_RefPoint_BottomRight            0x28C1

            m_BitmapIDs = new int[10] {
            0,
            ResIdBitmapManager.ID_Bitmap_RefPoint_TopLeft,
            ResIdBitmapManager.ID_Bitmap_RefPoint_TopCenter,
            ResIdBitmapManager.ID_Bitmap_RefPoint_TopRight,
            ResIdBitmapManager.ID_Bitmap_RefPoint_CenterLeft,
            ResIdBitmapManager.ID_Bitmap_RefPoint_CenterCenter,
            ResIdBitmapManager.ID_Bitmap_RefPoint_CenterRight,
            ResIdBitmapManager.ID_Bitmap_RefPoint_BottomLeft,
            ResIdBitmapManager.ID_Bitmap_RefPoint_BottomCenter,
            ResIdBitmapManager.ID_Bitmap_RefPoint_BottomRight};

            m_MouseDownInside = false;
            // CenterCenter equals the registered default, so this is no effective change and the
            // callback does not run; that is why the image is set directly on the next line.
            SetCurrentValue(RefPointPositionProperty, RefPoint_Position.CenterCenter);
            m_GdiImage.NemBitmapId = m_BitmapIDs[(int)RefPointPosition];
            Content = m_GdiImage;
            // The tunneling preview events reach this control before its bubbling mouse events, so
            // this press and release pair is seen even though the Button handles the bubbling
            // ones.
            PreviewMouseDown += new MouseButtonEventHandler(MouseDown);
            PreviewMouseUp += new MouseButtonEventHandler(MouseUp);

            //Own onClick event handling
            Click += new RoutedEventHandler(CWPFWindowHelper.OnBtnClick);
        }

        public void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        /// <summary>
        /// Content is normally the image, so this returns an empty string unless Content has been
        /// replaced by a string.
        /// </summary>
        public string GetText()
        {
            return Content as string != null ? Content as string : string.Empty;
        }

        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.TYPE_BUTTON;
        }

        public bool IsCorrectPosition(RefPoint_Position position)
        {
            // None is rejected first for every type except AllTenPositions, so the cases below
            // never see None unless the type is AllTenPositions.
            if (position == RefPoint_Position.None && (RefPoint_Type)GetValue(RefPointTypeProperty) != RefPoint_Type.AllTenPositions)
            {
                return false;
            }

            switch ((RefPoint_Type)GetValue(RefPointTypeProperty))
            {
                // With None already rejected, this accepts exactly the nine grid cells.
                case RefPoint_Type.AllNinePositions:
                    return true;

                case RefPoint_Type.NoCorners:
                    switch (position)
                    {
                        case RefPoint_Position.TopLeft:
                        case RefPoint_Position.TopRight:
                        case RefPoint_Position.BottomLeft:
                        case RefPoint_Position.BottomRight:
                            return false;
                    }
                    return true;

                // Only the four corners pass; any other position, such as CenterCenter, breaks out
                // and reaches the final false.
                case RefPoint_Type.Corners:
                    switch (position)
                    {
                        case RefPoint_Position.TopLeft:
                        case RefPoint_Position.TopRight:
                        case RefPoint_Position.BottomLeft:
                        case RefPoint_Position.BottomRight:
                            return true;
                    }
                    break;

                // Rejects the four edge midpoints, leaving the corners and CenterCenter.
                case RefPoint_Type.CornersCenter:
                    switch (position)
                    {
                        case RefPoint_Position.TopCenter:
                        case RefPoint_Position.CenterLeft:
                        case RefPoint_Position.CenterRight:
                        case RefPoint_Position.BottomCenter:
                            return false;
                    }
                    return true;

                // Accepts only the middle row, as the next case accepts only the middle column;
                // other positions break out to the final false.
                case RefPoint_Type.LeftRightCenter:
                    switch (position)
                    {
                        case RefPoint_Position.CenterLeft:
                        case RefPoint_Position.CenterCenter:
                        case RefPoint_Position.CenterRight:
                            return true;
                    }
                    break;

                case RefPoint_Type.TopBottomCenter:
                    switch (position)
                    {
                        case RefPoint_Position.TopCenter:
                        case RefPoint_Position.CenterCenter:
                        case RefPoint_Position.BottomCenter:
                            return true;
                    }
                    break;

                case RefPoint_Type.AllTenPositions:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The handler is copied to a local first so that a subscriber removed between the null
        /// check and the call cannot leave a null delegate to invoke.
        /// </summary>
        protected void raise_PositionChanged(object value0, System.EventArgs value1)
        {
            System.EventHandler<System.EventArgs> handler = PositionChanged;
            if (null != handler)
            {
                handler(value0, value1);
            }
        }

        /// <summary>
        /// Only records that a press happened; MouseUp acts only when this flag is set.
        /// </summary>
        private void MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_MouseDownInside = true;
        }

        private void MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_MouseDownInside)
            {
                // Coordinates are relative to this button; negative values mean the release was
                // left of or above it.
                double mouse_x = e.GetPosition(this).X;
                double mouse_y = e.GetPosition(this).Y;

                // Check whether mouse position is in ClientArea
                if ((mouse_x >= 0) && (mouse_y >= 0))
                {
                    // Calculate x-index
                    double d1 = this.ActualWidth / 3.0;
                    int i1 = (int)(mouse_x / d1);

                    // Calculate y-index
                    double d2 = this.ActualHeight / 3.0;
                    int i2 = (int)(mouse_y / d2);

                    // A release exactly on or past the right or bottom edge yields index 3 and is
                    // ignored; in that case, and for negative coordinates, the flag stays set.
                    if ((i1 >= 0 && i1 <= 2) && (i2 >= 0 && i2 <= 2))
                    {
                        // Worked example: ActualWidth 90, ActualHeight 60 and a release at (50,
                        // 45) give d1 = 30, i1 = 1, d2 = 20, i2 = 2, so new_pos = 2 * 3 + 1 + 1 =
                        // 8, BottomCenter.
                        int new_pos = i2 * 3 + i1 + 1;// add 1 due to MFC constants. The 0 value (None) is no longer available in the UI

                        // A cell the current type does not allow leaves the position unchanged,
                        // but the flag is still cleared.
                        if (IsCorrectPosition((RefPoint_Position)new_pos))
                        {
                            // SetCurrentValue changes the value without replacing a binding on the
                            // property; a real change runs OnRefPointPositionChanged.
                            SetCurrentValue(RefPointPositionProperty, (RefPoint_Position)new_pos);
                        }
                        m_MouseDownInside = false;
                    }
                }
            }
        }

        /// <summary>
        /// If the current position is not allowed by the new type, moves it to a fallback: TopLeft
        /// for Corners, CenterCenter for the other restricted types. AllNinePositions and
        /// AllTenPositions have no case here, so a None position under AllNinePositions is left as
        /// it is.
        /// </summary>
        private static void OnRefPointTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioRefPointButton button = d as DormerioRefPointButton;

            if (null != button && !button.IsCorrectPosition(button.RefPointPosition))
            {
                switch ((RefPoint_Type)button.GetValue(RefPointTypeProperty))
                {
                    case RefPoint_Type.NoCorners:
                        button.SetCurrentValue(RefPointPositionProperty, RefPoint_Position.CenterCenter);
                        break;

                    case RefPoint_Type.Corners:
                        button.SetCurrentValue(RefPointPositionProperty, RefPoint_Position.TopLeft);
                        break;

                    case RefPoint_Type.CornersCenter:
                        button.SetCurrentValue(RefPointPositionProperty, RefPoint_Position.CenterCenter);
                        break;

                    case RefPoint_Type.LeftRightCenter:
                        button.SetCurrentValue(RefPointPositionProperty, RefPoint_Position.CenterCenter);
                        break;

                    case RefPoint_Type.TopBottomCenter:
                        button.SetCurrentValue(RefPointPositionProperty, RefPoint_Position.CenterCenter);
                        break;
                }
            }
        }

        /// <summary>
        /// Runs for every effective change, whether from a click, from OnRefPointTypeChanged or
        /// from the setter; the event goes out before the bitmap is updated.
        /// </summary>
        private static void OnRefPointPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioRefPointButton button = d as DormerioRefPointButton;

            if (null != button)
            {
                button.raise_PositionChanged(button, new EventArgs());
                button.refreshContent();
            }
        }

        /// <summary>
        /// Keeps the current bitmap when the position is not allowed under the current type, for
        /// example None under AllNinePositions.
        /// </summary>
        private void refreshContent()
        {
            if (IsCorrectPosition(RefPointPosition))
            {
                m_GdiImage.NemBitmapId = m_BitmapIDs[(int)RefPointPosition];
            }
        }

        private int[] m_BitmapIDs;
        /// <summary>
        /// Set on any preview press and cleared only after a release lands inside the grid.
        /// </summary>
        private bool m_MouseDownInside;
        /// <summary>
        /// Shown as the button's Content; its NemBitmapId selects the picture.
        /// </summary>
        private BelteTix.DormerioImage m_GdiImage;
    }
}
