/*
 * Wraps a rotation knob as a WPF control whose three dependency properties mirror values held by a
 * private view model, which also serves as the data context of the root element. Each property
 * change callback copies the new value into the view model. The view model's PropertyChanged
 * events are copied back with SetCurrentValue, and the view model's equality checks end that round
 * trip. Left-button and move events become drag commands that carry the pointer's offset from the
 * control's centre with y pointing up. The view model drives mouse capture through commands the
 * constructor injects.
 */
using System;
using System.Windows;
using System.Windows.Input ;
using System.Windows.Controls;
using System.Windows.Controls.Primitives ;
using System.ComponentModel;

namespace WpfCustomControls
{
    /// <summary>
    /// Interaction logic for LabelingOrientationControl.xaml
    /// </summary>
    public partial class LabelingOrientationControl : UserControl
    {
        /// <summary>
        /// Holds the rotation, drag and hilite state; every change callback and mouse handler below
        /// works through it.
        /// </summary>
        private LabelingOrientationControl_ViewModel m_ViewModel ;
 
        /// <summary>
        /// Names the view model returns from its RotationKnobVisualState and RootVisualState
        /// properties.
        /// </summary>
        public static class VisualStateNames
        {
            public static string RotationKnobHilited = "RotationKnobHilited" ;
            public static string RotationKnobDefault = "RotationKnobDefault" ;

            public static string RootInManualMode = "RootInManualMode" ;
            public static string RootInAutoMode = "RootInAutoMode" ;
        }

        /// <summary>
        /// Setting this pushes the value into the view model, which wraps it into [-180, 180]. For
        /// example, 270 becomes -90 there, the view model reports the change, and this property is
        /// set back to -90. The repeated -90 then equals the view model's value, so nothing further
        /// is raised.
        /// </summary>
        public static readonly DependencyProperty RotationDegreesProperty = DependencyProperty.Register("RotationDegrees",
                                                                                        typeof(double),
                                                                                        typeof(LabelingOrientationControl),
                                                                                        new FrameworkPropertyMetadata(0d, onRotationDegreesChanged)) ;
        public double RotationDegrees
        {
            get { return (double)GetValue(RotationDegreesProperty) ; }
            set { SetValue(RotationDegreesProperty, value) ; }
        }
        private static void onRotationDegreesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {           
            (d as LabelingOrientationControl).onRotationDegreesChanged(e) ;
        }
        protected virtual void onRotationDegreesChanged(DependencyPropertyChangedEventArgs e)
        {
            m_ViewModel.RotationKnobDegrees = RotationDegrees ;
        }

        /// <summary>
        /// The view model starts at 360, not at this value. A default raises no change callback, so
        /// the constructor hands this value to the view model.
        /// </summary>
        private static readonly int DefaultLabelTextTippingTolerance = 3 ;

        public static readonly DependencyProperty LabelTextTippingToleranceProperty = DependencyProperty.Register("LabelTextTippingTolerance",
                                                                                                                typeof(int),
                                                                                                                typeof(LabelingOrientationControl),
                                                                                                                new FrameworkPropertyMetadata(DefaultLabelTextTippingTolerance, onLabelTextTippingToleranceChanged)) ;
        public int LabelTextTippingTolerance
        {
            get { return (int)GetValue(LabelTextTippingToleranceProperty) ; }
            set { SetValue(LabelTextTippingToleranceProperty, value) ; }
        }
        private static void onLabelTextTippingToleranceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {           
            (d as LabelingOrientationControl).onLabelTextTippingToleranceChanged(e) ;
        }
        protected virtual void onLabelTextTippingToleranceChanged(DependencyPropertyChangedEventArgs e)
        {
            m_ViewModel.LabelTextTippingTolerance = LabelTextTippingTolerance ;
        }

        public static readonly DependencyProperty IsAutoRotationOnProperty = DependencyProperty.Register("IsAutoRotationOn",
                                                                                                        typeof(bool),
                                                                                                        typeof(LabelingOrientationControl),
                                                                                                        new FrameworkPropertyMetadata(false, onIsAutoRotationChanged)) ;
        public bool IsAutoRotationOn
        {
            get { return (bool)GetValue(IsAutoRotationOnProperty) ; }
            set { SetValue(IsAutoRotationOnProperty, value) ; }
        }
        private static void onIsAutoRotationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {           
            (d as LabelingOrientationControl).onIsAutoRotationChanged(e) ;
        }
        protected virtual void onIsAutoRotationChanged(DependencyPropertyChangedEventArgs e)
        {
            m_ViewModel.IsAutoRotationOn = IsAutoRotationOn ;
        }

        public LabelingOrientationControl()
        {
            this.InitializeComponent();

            m_ViewModel = new LabelingOrientationControl_ViewModel() ;
            m_ViewModel.LabelTextTippingTolerance = LabelTextTippingTolerance ;
            // This subscription is what carries knob drags, notch clicks and double-click toggles
            // back out to the public dependency properties.
            m_ViewModel.PropertyChanged += onViewModelPropertyChanged;

            // These replace the view model's no-op defaults, so drag start and end reach this
            // element's real mouse capture and hit testing.
            m_ViewModel.CaptureMouseCommand = new AttachedCommandBehavior.SimpleCommand(param => CaptureMouse()) ;
            m_ViewModel.ReleaseMouseCaptureCommand = new AttachedCommandBehavior.SimpleCommand(param => ReleaseMouseCapture()) ;
            m_ViewModel.IsMouseOver = delegate () { return IsMouseOver ; } ;

            MouseLeftButtonDown += LabelingOrientationControl_MouseLeftButtonDown ;
            MouseMove += LabelingOrientationControl_MouseMove ;
            MouseLeftButtonUp += LabelingOrientationControl_MouseLeftButtonUp ;

            // Bindings inside the root element resolve against the view model rather than against
            // this control.
            root.DataContext = m_ViewModel ;
        }

        private void LabelingOrientationControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The start offset lets the view model turn the knob by the pointer's change in angle,
            // so the knob does not jump to the pointer.
            Point offset = getMouseOffsetFromControlCenter() ;
            m_ViewModel.RotationKnobStartDragCommand.Execute(offset) ;
        }

        private void LabelingOrientationControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Sent on every move, and the view model ignores it unless a drag is in progress. The
            // capture taken at drag start keeps these events arriving after the pointer leaves the
            // control.
            Point offset = getMouseOffsetFromControlCenter() ;
            m_ViewModel.RotationKnobMovingCommand.Execute(offset) ;
        }

        private void LabelingOrientationControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_ViewModel.RotationKnobEndDragCommand.Execute(null) ;
        }

        /// <summary>
        /// Ends the drag however capture is lost. Releasing capture inside the end-drag command
        /// also lands here, so that command can run twice for one drag.
        /// </summary>
        protected override void OnLostMouseCapture(System.Windows.Input.MouseEventArgs e)
        {
            m_ViewModel.RotationKnobEndDragCommand.Execute(null) ;
        }

        /// <summary>
        /// Rounds to whole units and flips y to point up. For example, a 200 x 100 control with the
        /// pointer at (150, 20) has its centre at (100, 50), giving a screen offset of (50, -30)
        /// and a result of (50, 30), up and to the right.
        /// </summary>
        private Point getMouseOffsetFromControlCenter()
        {
            Point mousePosition = Mouse.GetPosition(this) ;
            Point centerPoint = new Point(ActualWidth / 2.0, ActualHeight / 2.0) ;

            int screenX = Convert.ToInt32(mousePosition.X - centerPoint.X) ;
            int screenY = Convert.ToInt32(mousePosition.Y - centerPoint.Y) ;
            int offsetY = -1 * screenY ; // Screen Y values are positive in the opposite direction of y coords, so we invert them.

            return new Point(screenX, offsetY) ;
        }

        /// <summary>
        /// SetCurrentValue keeps any binding on these properties in place while the view model
        /// changes them; other property names are ignored.
        /// </summary>
        private void onViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "RotationKnobDegrees" : 
                    this.SetCurrentValue(RotationDegreesProperty, m_ViewModel.RotationKnobDegrees) ;
                    break;
                
                case "IsAutoRotationOn" :
                    this.SetCurrentValue(IsAutoRotationOnProperty, m_ViewModel.IsAutoRotationOn) ;
                    break ;
            }
        }

        internal LabelingOrientationControl_ViewModel GetViewModel()
        {
            return m_ViewModel ;
        }

    }
}
