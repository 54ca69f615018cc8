/// <summary>
/// For determining the position number reference point
/// User sees a 3x3 matrix, selecting a matrix field changes button appearance
/// </summary>

namespace BelteTix
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;


    public sealed class PositionNumberRefPointButton : System.Windows.Controls.Button, INemMaskeWpfControl
    {
        public enum PositionNumberRefPoint_Position
        {
            None         = 0,
            TopLeft      = 1,
            TopCenter    = 2,
            TopRight     = 3,
            MiddleLeft   = 4,
            MiddleCenter = 5,
            MiddleRight  = 6,
            BottomLeft   = 7,
            BottomCenter = 8,
            BottomRight  = 9
        }

        /// <summary>
        /// The registered name differs from the field name but matches the CLR wrapper, which is
        /// the name XAML and bindings use. The default is MiddleCenter.
        /// </summary>
        public static readonly DependencyProperty RefPointPositionProperty   = DependencyProperty.Register("PositionNumberRefPointPosition", typeof(PositionNumberRefPoint_Position), typeof(PositionNumberRefPointButton), new UIPropertyMetadata(PositionNumberRefPoint_Position.MiddleCenter, OnRefPointPositionChanged));

        private int[]                                  m_BitmapIDs; 
        private bool                                  m_MouseDownInside; 
        private DormerioImage                          m_GdiImage;
        private Dictionary<int, PositionNumberRefPoint_Position> m_textRefPoints; 

        /// <summary>
        /// Event emitted when the reference point position changes.
        /// </summary>
        public event EventHandler<EventArgs> PositionChanged; 

        /// <summary>
        /// typesafe obtain/set refpoint position
        /// dependency property is not typesafe, being an object 
        /// </summary>
        public PositionNumberRefPoint_Position PositionNumberRefPointPosition
        {
            get {return (PositionNumberRefPoint_Position) GetValue(RefPointPositionProperty);}
            set {SetValue(RefPointPositionProperty, value);}
        }


        public PositionNumberRefPointButton() 
        {
            m_textRefPoints =  new Dictionary<int, PositionNumberRefPoint_Position>();
            m_GdiImage      =  new DormerioImage();
            InitializeBitMapIDs();
            InitializeTextRefPoints();
            m_MouseDownInside  = false;

            // This equals the registered default, so no change callback runs. The image is
            // therefore set explicitly on the next line.
            SetCurrentValue(PositionNumberRefPointButton.RefPointPositionProperty, PositionNumberRefPoint_Position.MiddleCenter);
            m_GdiImage.NemBitmapId = m_BitmapIDs[(int) PositionNumberRefPointPosition];
            this.Content  =  m_GdiImage; // display rendered vector icon within button
            this.Padding = new System.Windows.Thickness(0, 0, 0, 0);  // suppress white border that surrounds an image

            // Preview events are used so the press and release are seen before Button handles them
            // for Click.
            this.PreviewMouseDown += MouseDown;
            this.PreviewMouseUp   += MouseUp;
            this.Click            += CWPFWindowHelper.OnBtnClick; // this method is located in: WPFWindowHelper.cs
        }

        /// <summary>
        /// acceptor, visitor pattern
        /// see also WPFWindowHelper
        /// </summary>
        /// <param name="pVisitor"></param>
        public void accept(INemMaskeWpfVisitor pVisitor) 
        {
          pVisitor.visit(this);
        }

        /// <summary>
        /// Because control has no text (only an image), it returns a dummy text
        /// </summary>
        /// <returns>the button's text - ignored</returns>
        public string GetText()
        {
            // Content is the image, never a string, so this returns the empty string.
            return (null != (this.Content as string)) ? (this.Content as string) : string.Empty;
        }

        /// <summary>
        /// Returns the dialog control's type.
        /// </summary>
        /// <returns>The dialog control's Dormerio type.</returns>
        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.ALLWIN_LABEL;
        }

        /// <summary>
        /// Raises the PositionChanged event.
        /// </summary>
        private void RaisePositionChanged(object sender, EventArgs args)
        {
            // Copying to a local keeps the null check and the call on the same delegate instance.
            EventHandler<EventArgs> handler = PositionChanged;
            if (null != handler)
            {
                handler(sender, args);
            }
        }

        private void InitializeBitMapIDs()
        {
            // Indexed directly by the enum's integer value, so the array needs at least ten
            // entries. None (0) reads the first slot and BottomRight (9) the tenth; for example,
            // MiddleCenter (5) reads the sixth. Reordering entries changes which image each
            // position shows.
            m_BitmapIDs = new int[] {
              20199 ,   		        // 5, leave alias of middle center for now
              20195 ,   		// 1
              20203 ,   		// 2
              20189 ,   		// 3
              20201 ,   		// 4
              20193 ,   		// 5
              20205 ,   		// 6
              20191 ,   		// 7
              20197 ,   		// 8
              20187 ,   		// 9

            };
        }

        private void InitializeTextRefPoints()
        {
            m_textRefPoints.Add( 0  , PositionNumberRefPoint_Position.None);
            m_textRefPoints.Add( 1  , PositionNumberRefPoint_Position.TopLeft);
            m_textRefPoints.Add( 2  , PositionNumberRefPoint_Position.TopCenter);
            m_textRefPoints.Add( 3  , PositionNumberRefPoint_Position.TopRight);
            m_textRefPoints.Add( 4  , PositionNumberRefPoint_Position.MiddleLeft);
            m_textRefPoints.Add( 5  , PositionNumberRefPoint_Position.MiddleCenter);
            m_textRefPoints.Add( 6  , PositionNumberRefPoint_Position.MiddleRight);
            m_textRefPoints.Add( 7  , PositionNumberRefPoint_Position.BottomLeft);
            m_textRefPoints.Add( 8  , PositionNumberRefPoint_Position.BottomCenter);
            m_textRefPoints.Add( 9  , PositionNumberRefPoint_Position.BottomRight);

        }

        private void MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) 
        {
          m_MouseDownInside  = true;

        }


        /// <summary>
        /// Upon mouse click, make button's appearance change to newly selected matrix cell
        /// </summary>
        /// <param name="sender">Ignore</param>
        /// <param name="e">Ignore</param>
        private void MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only a release that follows a press on this button counts. A press elsewhere and a
            // release here does nothing.
            if (! m_MouseDownInside)
            {
                return;
            }
            int row, col;
            int n;
            Double gridWidth, gridHeight;
            Double x;
            Double y;

            Point p = e.GetPosition(this);
            x = p.X;

            p = e.GetPosition(this);
            y = p.Y;


            // Negative coordinates mean the mouse was released outside the button, so the
            // selection stays unchanged.
            if ((x < 0) || (y < 0))
            {
                return;
            }


            // The grid is inset by one sixth of the width on each side. Example: ActualWidth 60
            // gives radius 10, a 40-wide grid and cells 13.33 wide. A click at x=35 gives col
            // (35-10)/13.33 = 1.
            Double radius = this.ActualWidth/6;
            Double ignoreRadius = (ActualWidth - (radius * 2) );
            // Both cell sizes come from ActualWidth, so the grid is treated as square whatever the
            // height is.
            Double textMinorDimension = ignoreRadius; 
            // find row and column of mouse click in matrix 
            gridHeight = textMinorDimension/3;
            gridWidth  = textMinorDimension/3;

            // The int cast truncates toward zero, so offsets between -cellsize and 0 still give
            // column or row 0. A click slightly left of or above the grid therefore selects an
            // edge cell.
            col = (int) ((x - radius) / gridWidth);
            row = (int) ((y - radius)/ gridHeight);
            if ((col > 2) || (row > 2) || (col < 0) || (row < 0))
            {
                return;
            }


            // calculate position in matrix
            n = (row * 3) + col + 1; // n in [1, 9]
            if ((n >= 1) && (n <= 9))
            {
                // Keys 1 to 9 map to the enum member with the same number, so n selects row-major
                // from TopLeft.
                PositionNumberRefPoint_Position pos = m_textRefPoints[ n];
                // SetCurrentValue keeps any binding on the property. The change callback runs only
                // when the value differs, so clicking the current cell raises no PositionChanged.
                SetCurrentValue(PositionNumberRefPointButton.RefPointPositionProperty, pos);
            }
            // Only reached after a hit inside the grid; the earlier returns leave the press flag
            // set.
            m_MouseDownInside = false;


        }


        /// <summary>
        /// If property changes, redraw button appearance
        /// </summary>
        /// <param name="d">the button</param>
        /// <param name="e">unsued</param>
        private static void OnRefPointPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PositionNumberRefPointButton b;

            b       = d as PositionNumberRefPointButton;
            if (null != b)
            {
                // Handlers run before the image is updated. They already read the new position,
                // but the button still shows the old cell.
                b.RaisePositionChanged(b, new EventArgs());
                b.refreshContent();
            }
            
        }

        /// <summary>
        /// After button's content or content parameters change, redraw button's appearance
        /// </summary>
        private void refreshContent()
        {

            m_GdiImage.NemBitmapId = m_BitmapIDs[(int) PositionNumberRefPointPosition];
        }
    }
}
