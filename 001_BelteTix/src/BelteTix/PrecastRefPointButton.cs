/*
 * Shows a button whose image marks one of 25 precast reference points, picked by clicking a cell
 * of a 5x5 grid. The constructor builds two tables before setting the initial position:
 * m_textRefPoints turns a clicked cell number into a position, and m_BitmapIDs turns a position's
 * ordinal into the bitmap shown. The position is a WPF dependency property, and every effective
 * change raises PositionChanged and then updates the image. There is no type property here, so
 * every cell the mouse can hit is accepted.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace BelteTix
{
    public sealed class PrecastRefPointButton : System.Windows.Controls.Button, INemMaskeWpfControl
    {
        /// <summary>
        /// Ordinals are used as indexes into m_BitmapIDs, so the 26 values must stay in this order;
        /// they are not in grid order, which is why clicks go through m_textRefPoints.
        /// </summary>
        public enum PrecastRefPoint_Position
        {
            Undefined,
            Inside_MiddleMiddle,
            Inside_RightMiddle,
            Inside_RightBelow,
            Inside_MiddleBelow,
            Inside_LeftBelow,
            Inside_LeftMiddle,
            Inside_LeftTop,
            Inside_MiddleTop,
            Inside_RightTop,
            Outside_TopRight,
            Outside_RightHalfTop,
            Outside_RightMiddle,
            Outside_RightHalfBelow,
            Outside_RightBelow,
            Outside_BelowHalfRight,
            Outside_BelowMiddle,
            Outside_BelowHalfLeft,
            Outside_BelowLeft,
            Outside_LeftHalfBelow,
            Outside_LeftMiddle,
            Outside_LeftHalfTop,
            Outside_LeftTop,
            Outside_TopHalfLeft,
            Outside_TopMiddle,
            Outside_TopHalfRight
        }

        public PrecastRefPointButton() : base()
        {
            // Both tables are filled before SetCurrentValue below, because a position change calls
            // refreshContent, which reads m_BitmapIDs and m_GdiImage.
            m_textRefPoints = new Dictionary<int, PrecastRefPoint_Position>();
            m_GdiImage = new BelteTix.DormerioImage();

            InitializeBitMapIDs();
            InitializeTextRefPoints();

            m_MouseDownInside = false;

            // Inside_MiddleMiddle is the registered default, so this is no effective change and
            // the callback does not run; the image is therefore set directly on the next line.
            SetCurrentValue(RefPointPositionProperty, PrecastRefPoint_Position.Inside_MiddleMiddle);
            m_GdiImage.NemBitmapId = m_BitmapIDs[(int)PrecastRefPointPosition];
            Content = m_GdiImage;
            //The padding no longer exists for the User Ui
            Thickness thickness = new Thickness(0, 0, 0, 0);
            // Padding is cleared so the image is not inset inside the button.
            Padding = thickness;

            PreviewMouseDown += new MouseButtonEventHandler(MouseDown);
            PreviewMouseUp += new MouseButtonEventHandler(MouseUp);

            //Own onClick event handling
            Click += new RoutedEventHandler(CWPFWindowHelper.OnBtnClick);
        }

        /// <summary>
        /// Registers the position property under the name PrecastRefPointPosition, matching the
        /// wrapper below, with default Inside_MiddleMiddle and the change callback.
        /// </summary>
        static PrecastRefPointButton()
        {
            PropertyMetadata position_metadata = new PropertyMetadata(PrecastRefPoint_Position.Inside_MiddleMiddle, OnRefPointPositionChanged);
            RefPointPositionProperty = DependencyProperty.Register("PrecastRefPointPosition", typeof(PrecastRefPoint_Position), typeof(PrecastRefPointButton), position_metadata);
        }

        /// <summary>
        /// Gets or sets the ref point position value.
        /// </summary>
        public PrecastRefPoint_Position PrecastRefPointPosition
        {
            get
            {
                return (PrecastRefPoint_Position)GetValue(RefPointPositionProperty);
            }

            set
            {
                SetValue(RefPointPositionProperty, value);
            }
        }

        public static DependencyProperty RefPointPositionProperty;

        /// <summary>
        /// Raised after each effective position change, with the button as sender.
        /// </summary>
        public event EventHandler<EventArgs> PositionChanged;

        public void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        public string GetText()
        {
            return Content as string != null ? Content as string : string.Empty;
        }

        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.TYPE_BUTTON;
        }

        /// <summary>
        /// The handler is copied to a local before the null check so that an unsubscribe in between
        /// cannot leave a null delegate to call.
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
        /// One entry per enum value, 26 in all, read by ordinal: entry 0 belongs to Undefined,
        /// entry 1 to Inside_MiddleMiddle, and so on in enum order.
        /// </summary>
        private void InitializeBitMapIDs()
        {
            m_BitmapIDs = new int[26] {
            20021,
            20023,
            20025,
            20027,
            20029,
            20031,
            20033,
            20035,
            20037,
            20039,

            20041,
            20043,
            20045,
            20047,
            20049,

            20051,
            20053,
            20055,
            20057,
            20059,
            20061,
            20063,
            20065,
            20067,
            20069,
            20071
            };
        }
        /// <summary>
        /// Keys 1 to 25 number the 5x5 grid row by row from the top left. The outer ring maps to
        /// Outside positions and the inner 3x3 block to Inside positions; for example, key 13, the
        /// centre cell, maps to Inside_MiddleMiddle. Undefined has no key, so a click never selects
        /// it, and Add throws on a duplicate key, so this runs once per instance.
        /// </summary>
        private void InitializeTextRefPoints()
        {
            m_textRefPoints.Add(1, PrecastRefPoint_Position.Outside_LeftTop);
            m_textRefPoints.Add(2, PrecastRefPoint_Position.Outside_TopHalfLeft);
            m_textRefPoints.Add(3, PrecastRefPoint_Position.Outside_TopMiddle);
            m_textRefPoints.Add(4, PrecastRefPoint_Position.Outside_TopHalfRight);
            m_textRefPoints.Add(5, PrecastRefPoint_Position.Outside_TopRight);
            m_textRefPoints.Add(6, PrecastRefPoint_Position.Outside_LeftHalfTop);
            m_textRefPoints.Add(7, PrecastRefPoint_Position.Inside_LeftTop);
            m_textRefPoints.Add(8, PrecastRefPoint_Position.Inside_MiddleTop);
            m_textRefPoints.Add(9, PrecastRefPoint_Position.Inside_RightTop);
            m_textRefPoints.Add(10, PrecastRefPoint_Position.Outside_RightHalfTop);
            m_textRefPoints.Add(11, PrecastRefPoint_Position.Outside_LeftMiddle);
            m_textRefPoints.Add(12, PrecastRefPoint_Position.Inside_LeftMiddle);
            m_textRefPoints.Add(13, PrecastRefPoint_Position.Inside_MiddleMiddle);
            m_textRefPoints.Add(14, PrecastRefPoint_Position.Inside_RightMiddle);
            m_textRefPoints.Add(15, PrecastRefPoint_Position.Outside_RightMiddle);
            m_textRefPoints.Add(16, PrecastRefPoint_Position.Outside_LeftHalfBelow);
            m_textRefPoints.Add(17, PrecastRefPoint_Position.Inside_LeftBelow);
            m_textRefPoints.Add(18, PrecastRefPoint_Position.Inside_MiddleBelow);
            m_textRefPoints.Add(19, PrecastRefPoint_Position.Inside_RightBelow);
            m_textRefPoints.Add(20, PrecastRefPoint_Position.Outside_RightHalfBelow);
            m_textRefPoints.Add(21, PrecastRefPoint_Position.Outside_BelowLeft);
            m_textRefPoints.Add(22, PrecastRefPoint_Position.Outside_BelowHalfLeft);
            m_textRefPoints.Add(23, PrecastRefPoint_Position.Outside_BelowMiddle);
            m_textRefPoints.Add(24, PrecastRefPoint_Position.Outside_BelowHalfRight);
            m_textRefPoints.Add(25, PrecastRefPoint_Position.Outside_RightBelow);
        }

        private void MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_MouseDownInside = true;
        }

        private void MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseDownInside)
            {
                double mouse_x = e.GetPosition(this).X;
                double mouse_y = e.GetPosition(this).Y;

                // Check whether mouse position is in ClientArea
                if ((mouse_x >= 0) && (mouse_y >= 0))
                {
                    // Calculate x-index
                    double d1 = this.ActualWidth / 5.0;
                    int i1 = (int)(mouse_x / d1);

                    // Calculate y-index
                    double d2 = this.ActualHeight / 5.0;
                    int i2 = (int)(mouse_y / d2);

                    // Indexes 0 to 4 give keys 1 to 25, all present in m_textRefPoints, so the
                    // lookup below cannot miss; a release on or past the right or bottom edge
                    // gives index 5 and is ignored, with the flag left set.
                    if ((i1 >= 0 && i1 <= 4) && (i2 >= 0 && i2 <= 4))
                    {
                        // Worked example: a 100 by 100 button released at (30, 70) gives a cell
                        // size of 20, i1 = 1 and i2 = 3, so new_pos = 3 * 5 + 1 + 1 = 17, which
                        // the table maps to Inside_LeftBelow.
                        int new_pos = i2 * 5 + i1 + 1;// add 1 due to MFC constants. The 0 value (Undefined) is no longer available in the UI
                        // Every cell is accepted; a real change runs OnRefPointPositionChanged,
                        // while clicking the current cell changes nothing and raises no event.
                        SetCurrentValue(PrecastRefPointButton.RefPointPositionProperty, m_textRefPoints[new_pos]);
                        m_MouseDownInside = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raises PositionChanged before updating the image, for clicks and for values set from
        /// code alike.
        /// </summary>
        private static void OnRefPointPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrecastRefPointButton button = d as PrecastRefPointButton;

            if (null != button)
            {
                button.raise_PositionChanged(button, new EventArgs());
                button.refreshContent();
            }
        }

        /// <summary>
        /// No validity check here: any enum value from 0 to 25 indexes m_BitmapIDs directly.
        /// </summary>
        private void refreshContent()
        {
            m_GdiImage.NemBitmapId = m_BitmapIDs[(int)PrecastRefPointPosition];
        }

        private int[] m_BitmapIDs;
        private bool m_MouseDownInside;
        private BelteTix.DormerioImage m_GdiImage;
        /// <summary>
        /// Maps grid cell numbers 1 to 25 to positions; filled once in the constructor.
        /// </summary>
        private Dictionary<int, PrecastRefPoint_Position> m_textRefPoints;
    }
}
