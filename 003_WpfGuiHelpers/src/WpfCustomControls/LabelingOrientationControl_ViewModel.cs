/*
 * Holds the state behind the rotation knob: its angle in degrees, any drag in progress, hover
 * hiliting, the label-flip tolerance and the auto-rotation mode. It raises PropertyChanged for
 * every value derived from that state. A drag runs as start, any number of moves, then end: start
 * records the pointer and knob angles and captures the mouse, each move sets the knob to its start
 * angle plus the pointer's angular change, and end releases capture. Commands are created on first
 * read and then reused, and capture and hit testing go through members the owning control
 * replaces.
 */
using System;
using System.Windows.Input;
using System.Windows;

using WpfGuiHelpers ;

namespace WpfCustomControls
{
    /// <summary>
    /// Acts as ViewModel and also as the component's DataContext. 
    /// </summary>
    internal class LabelingOrientationControl_ViewModel : ObservableBase
    {
        public delegate bool IsMouseOverDelegate() ;

        /// <summary>
        /// The constructor's no-op defaults let drags run when no control has supplied real capture
        /// handling.
        /// </summary>
        public ICommand CaptureMouseCommand ;
        
        public ICommand ReleaseMouseCaptureCommand ;

        public IsMouseOverDelegate IsMouseOver ;

        public LabelingOrientationControl_ViewModel()
        {
            CaptureMouseCommand     = new AttachedCommandBehavior.SimpleCommand((arg) => { }) ;
            ReleaseMouseCaptureCommand = new AttachedCommandBehavior.SimpleCommand((arg) => { }) ;
            IsMouseOver             = () => { return false ; };
        }

        public string RotationKnobVisualState
        {
            get { return m_RotationKnobHilited ? LabelingOrientationControl.VisualStateNames.RotationKnobHilited : LabelingOrientationControl.VisualStateNames.RotationKnobDefault ; }
        }

        private ICommand m_RotationKnobHiliteCommand = null ;
        public ICommand RotationKnobHiliteCommand
        {
            get
            {
                if(m_RotationKnobHiliteCommand == null)
                    m_RotationKnobHiliteCommand = new AttachedCommandBehavior.SimpleCommand((param) => onRotationKnobHiliteChangeCommand(true)) ;
                return m_RotationKnobHiliteCommand ;
            }
        }

        private ICommand m_RotationKnobUnhiliteCommand = null ;
        public ICommand RotationKnobUnhiliteCommand
        {
            get
            {
                if(m_RotationKnobUnhiliteCommand == null)
                    m_RotationKnobUnhiliteCommand = new AttachedCommandBehavior.SimpleCommand((param) => onRotationKnobHiliteChangeCommand(false)) ;
                return m_RotationKnobUnhiliteCommand ;
            }
        }

        /// <summary>
        /// Ignoring changes mid-drag keeps the knob hilited while the pointer wanders off it; the
        /// end-drag command settles the state afterwards.
        /// </summary>
        private void onRotationKnobHiliteChangeCommand(bool hilited)
        {
            if(m_IsRotationKnobBeingDragged)
                return ; // Ignore hilite change when we're in a dragging state

            m_RotationKnobHilited = hilited ;
            NotifyPropertyChanged("RotationKnobVisualState") ;
        }

        private bool m_RotationKnobHilited ;

        private bool m_IsRotationKnobBeingDragged = false ;

        private double m_RotationKnobDegrees = 0.0 ;
        public double RotationKnobDegrees
        {
            get { return m_RotationKnobDegrees ; }
            set 
            {
                // The comparison uses the raw value before wrapping, and it is what stops the
                // round trip with the control's RotationDegrees.
                if(m_RotationKnobDegrees == value) return ;

                m_RotationKnobDegrees = value ;
                // A single wrap by 360 maps any value in [-540, 540] into [-180, 180]. For
                // example, 270 becomes -90 and -200 becomes 160, while 180 and -180 stay as they
                // are.
                if(m_RotationKnobDegrees > 180.0)   m_RotationKnobDegrees -= 360.0 ;
                else if(m_RotationKnobDegrees < -180.0) m_RotationKnobDegrees += 360.0 ;

                NotifyPropertyChanged("RotationKnobDegrees") ;
                
                // Every property computed from the angle is announced too, so bindings on them
                // refresh.
                NotifyPropertyChanged("IsHorizontalRotation") ;
                NotifyPropertyChanged("IsVerticalRotation") ;
                
                NotifyPropertyChanged("LabelTextScalingX") ;
                NotifyPropertyChanged("LabelTextScalingY") ;
            }
        }

        private ICommand m_RotationKnobStartDragCommand = null ;
        public ICommand RotationKnobStartDragCommand
        {
            get
            {
                // The parameter must be a Point; anything else, null included, makes the cast
                // throw. The moving command has the same rule.
                if(m_RotationKnobStartDragCommand == null)
                    m_RotationKnobStartDragCommand = new AttachedCommandBehavior.SimpleCommand((startOffset) => onRotationKnobStartDragCommand((Point)startOffset)) ;
                return m_RotationKnobStartDragCommand ;
            }
        }

        private double m_MousePositionStartDragRadians = 0.0 ;

        private double m_RotationKnobStartDragRadians = 0.0 ;

        /// <summary>
        /// Both angles are kept in radians, so each move can add the pointer's angular change
        /// directly.
        /// </summary>
        private void onRotationKnobStartDragCommand(Point mouseStartOffsetFromCenter)
        {
            m_IsRotationKnobBeingDragged = true ;

            m_MousePositionStartDragRadians = radiansFromMousePosition(mouseStartOffsetFromCenter) ; 
            m_RotationKnobStartDragRadians = RotationKnobDegrees * Math.PI / 180.0 ;

            CaptureMouseCommand.Execute(null) ;
        }

        private ICommand m_RotationKnobMovingCommand = null ;
        public ICommand RotationKnobMovingCommand
        {
            get
            {
                if(m_RotationKnobMovingCommand == null)
                    m_RotationKnobMovingCommand = new AttachedCommandBehavior.SimpleCommand((offset) => onRotationKnobMovingCommand((Point)offset)) ;
                return m_RotationKnobMovingCommand ;
            }
        }

        /// <summary>
        /// Gives the offset's direction in (-π, π], counter-clockwise from the positive x axis, the
        /// same angle Math.Atan2(y, x) returns. When x is 0 the double division gives infinity, so
        /// (0, 5) yields π/2 and (0, -5) yields -π/2.
        /// </summary>
        private double radiansFromMousePosition(Point mouseOffsetFromCenter)
        {
            double radians = 0.0 ;

            if(mouseOffsetFromCenter.X == 0 && mouseOffsetFromCenter.Y == 0)
                return radians ; // No direction at the exact center

            if(mouseOffsetFromCenter.X >= 0)
                radians =  Math.Atan(Convert.ToDouble(mouseOffsetFromCenter.Y) / mouseOffsetFromCenter.X) ;
            
            else
            { // x < 0
                // For x < 0 the angle is mirrored from the right half. For example, (-10, 10)
                // gives π - π/4 = 3π/4, and (-10, -10) gives -π + π/4 = -3π/4.
                if(mouseOffsetFromCenter.Y >= 0)
                    radians = Math.PI - Math.Atan(Convert.ToDouble(mouseOffsetFromCenter.Y) / -mouseOffsetFromCenter.X) ;
                else // y < 0
                    radians = -Math.PI - Math.Atan(Convert.ToDouble(mouseOffsetFromCenter.Y) / -mouseOffsetFromCenter.X) ;
            }

            return radians ;
        }
        
        private void onRotationKnobMovingCommand(Point mouseOffsetFromCenter)
        {
            if(!m_IsRotationKnobBeingDragged) return ;

            // Crossing the negative x axis makes this delta jump by nearly a full turn, which the
            // setter's wrap undoes. For example, with the knob at 0 and the pointer moving from
            // (-10, 1) to (-10, -1), the delta is about -3.042 - 3.042 = -6.084 radians, or -348.6
            // degrees, stored as 11.4. The start angle lies in [-180, 180] and the delta is under
            // a full turn, so the sum always stays within the setter's range.
            double mouseDeltaRadians = radiansFromMousePosition(mouseOffsetFromCenter) - m_MousePositionStartDragRadians ;

            RotationKnobDegrees = (m_RotationKnobStartDragRadians + mouseDeltaRadians) * 180.0 / Math.PI ; 
        }

        private ICommand m_RotationKnobEndDragCommand = null ;
        public ICommand RotationKnobEndDragCommand
        {
            get
            {
                if(m_RotationKnobEndDragCommand == null)
                    m_RotationKnobEndDragCommand = new AttachedCommandBehavior.SimpleCommand((param) => onRotationKnobEndDragCommand()) ;
                return m_RotationKnobEndDragCommand ;
            }
        }

        private void onRotationKnobEndDragCommand()
        {
            m_IsRotationKnobBeingDragged = false ;
            ReleaseMouseCaptureCommand.Execute(null) ;

            // Hilite changes were ignored during the drag, so a pointer that left mid-drag would
            // otherwise leave the knob hilited.
            if(!IsMouseOver())
                RotationKnobUnhiliteCommand.Execute(null) ; // Simulate exit of mouse now that we've finished manipulating the knob.
        }

        private ICommand m_VerticalNotchClickedCommand = null ;
        public ICommand VerticalNotchClickedCommand
        {
            get
            {
                if(m_VerticalNotchClickedCommand == null)
                    m_VerticalNotchClickedCommand = new AttachedCommandBehavior.SimpleCommand((param) => onVerticalNotchClicked()) ;
                return m_VerticalNotchClickedCommand ;
            }
        }

        private void onVerticalNotchClicked()
        {
            RotationKnobDegrees = VerticalPosDegrees ;
        }

        private ICommand m_HorizontalNotchClickedCommand = null ;
        public ICommand HorizontalNotchClickedCommand
        {
            get
            {
                if(m_HorizontalNotchClickedCommand == null)
                    m_HorizontalNotchClickedCommand = new AttachedCommandBehavior.SimpleCommand((param) => onHorizontalNotchClicked()) ;
                return m_HorizontalNotchClickedCommand ;
            }
        }

        private void onHorizontalNotchClicked()
        {
            RotationKnobDegrees = HorizontalPosDegrees ;
        }

        /// <summary>
        /// Within half a degree of 90: 89.6 counts as vertical, 89.5 does not.
        /// </summary>
        public bool IsVerticalRotation
        {
            get { return Math.Abs(RotationKnobDegrees - VerticalPosDegrees) < NotchProximityTolerance ; }
        }

        public bool IsHorizontalRotation
        {
            get { return Math.Abs(RotationKnobDegrees - HorizontalPosDegrees) < NotchProximityTolerance ; }
        }

        private static readonly double HorizontalPosDegrees = 0.0 ;
        private static readonly double VerticalPosDegrees = 90.0 ;

        private static readonly Double NotchProximityTolerance = 0.5 ;

        /// <summary>
        /// At 360 the flip thresholds become 450 and -450, beyond any wrapped angle, so labels
        /// never flip until the control sets a smaller value.
        /// </summary>
        private int m_LabelTextTippingTolerance = 360 ;
        public int LabelTextTippingTolerance
        {
            get { return m_LabelTextTippingTolerance ; }
            set 
            {
                if(m_LabelTextTippingTolerance == value)
                    return ;

                m_LabelTextTippingTolerance = value ;

                NotifyPropertyChanged("LabelTextTippingTolerance") ;
                NotifyPropertyChanged("LabelTextScalingX") ;
                NotifyPropertyChanged("LabelTextScalingY") ;
                NotifyPropertyChanged("AutoRotateTextScaling") ;
            }
        }
        
        /// <summary>
        /// The two scalings always have opposite signs: no flip gives X -1 and Y 1, and a flip
        /// gives X 1 and Y -1.
        /// </summary>
        public double LabelTextScalingX
        {
            get 
            {
                return isLabelTextFlipNeeded(RotationKnobDegrees) ? 1.0 : -1.0 ; 
            }
        }

        public double LabelTextScalingY
        {
            get 
            {
                return isLabelTextFlipNeeded(RotationKnobDegrees) ? -1.0 : 1.0 ; 
            }
        }

        /// <summary>
        /// With tolerance 3 the label flips at 93 degrees and above and at -93 and below; angles
        /// between them, such as 92 or -92.5, stay unflipped.
        /// </summary>
        private bool isLabelTextFlipNeeded(double rotationDegrees)
        {
            if(rotationDegrees >= VerticalPosDegrees + LabelTextTippingTolerance)
                return true ; // First and second quadrants
            else if(rotationDegrees <= -VerticalPosDegrees - LabelTextTippingTolerance)
                return true ; // Third and fourth quadrants

            return false ;
        }

        private bool m_IsAutoRotationOn ;
        public bool IsAutoRotationOn
        {
            get { return m_IsAutoRotationOn ; }
            set 
            {
                if(m_IsAutoRotationOn == value)
                    return ;

                m_IsAutoRotationOn = value ;

                // Announcing this lets the control copy the value back into its own
                // IsAutoRotationOn, and the root visual state follows the same flag.
                NotifyPropertyChanged("IsAutoRotationOn") ;
                NotifyPropertyChanged("RootVisualState") ;
            }
        }

        /// <summary>
        /// Returns -1 for any tolerance below 360, such as the control's default of 3, and 1
        /// otherwise.
        /// </summary>
        public double AutoRotateTextScaling
        {
            get
            {
                return LabelTextTippingTolerance < 360 ? -1.0 : 1.0  ;
            }
        }

        public string RootVisualState
        {
            get { return IsAutoRotationOn ? LabelingOrientationControl.VisualStateNames.RootInAutoMode : LabelingOrientationControl.VisualStateNames.RootInManualMode ; }
        }
        
        private ICommand m_RootDoubleClickCommand = null ;
        /// <summary>
        /// Toggles the mode; the setter's notifications carry the new value out to the control.
        /// </summary>
        public ICommand RootDoubleClickCommand
        {
            get
            {
                if(m_RootDoubleClickCommand == null)
                    m_RootDoubleClickCommand = new AttachedCommandBehavior.SimpleCommand((param) => { IsAutoRotationOn = ! IsAutoRotationOn ; }) ;
                return m_RootDoubleClickCommand ;
            }
        }

    }
}
