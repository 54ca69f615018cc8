using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System;
using BelteTix;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Data;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Adorner for DormerioEditBox class which displays spin control on right side
    /// </summary>
    public partial class TextBoxSpinControlBehavior : Adorner
    {
        /// <summary>
        /// Width for both adorner groups
        /// </summary>
        private static readonly double AdornerSize = 22;

        /// <summary>
        /// Attached property is tested in styles. Was made because it's not easy to attach adorner to DormerioEditBox within style.Setter 
        /// So, we looped through the all attached styles implicitly - in the TextBoxSpinControlBehavior.OnAdornedTextBoxLoaded method
        /// </summary>
        public static DependencyProperty IsTextBoxAttachedProperty;

        /// <summary>
        /// Attached property for IncrementalStep.
        /// </summary>
        public static DependencyProperty IncrementalStepAttachedProperty;

        /// <summary>
        /// Attached marker for forbidding of notification and validation while increment and decrement operations
        /// </summary>
        public static DependencyProperty IsValidationAndNotificationOnProperty;

        /// <summary>
        /// Specifies whether invalidation and notification are turned on (both for spin control and for whole property pages (from DialogServices)
        /// </summary>
        /// <param name="obj">Dependency object</param>
        /// <returns>true - turned on</returns>
        public static bool GetIsValidationAndNotificationOn(DependencyObject obj)
        {
            // Defaults to false, as registered in the static constructor.
            return (bool)obj.GetValue(IsValidationAndNotificationOnProperty);
        }

        /// <summary>
        /// Specifies whether invalidation and notification are turned on (both for spin control and for whole property pages (from DialogServices)
        /// </summary>
        /// <param name="obj">Dependency object</param>
        /// <param name="value">true - turned on</param>
        public static void SetIsValidationAndNotificationOn(DependencyObject obj, bool value)
        {
            obj.SetValue(IsValidationAndNotificationOnProperty, value);
        }

        /// <summary>
        /// Since we cannot attach Adorner to it's containment element with xaml, we need to do it implicitly
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool GetIsTextBoxAttached(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsTextBoxAttachedProperty);
        }

        /// <summary>
        /// Since we cannot attach Adorner to it's containment element with xaml, we need to do it implicitly
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static void SetIsTextBoxAttached(DependencyObject obj, bool value)
        {
            obj.SetValue(IsTextBoxAttachedProperty, value);
        }

        /// <summary>
        /// Designer's IncrementalStep property.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static double GetIncrementalStepAttached(DependencyObject obj)
        {
            return (double)obj.GetValue(IncrementalStepAttachedProperty);
        }

        /// <summary>
        /// Designer's IncrementalStep property.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetIncrementalStepAttached(DependencyObject obj, double value)
        {
            obj.SetValue(IncrementalStepAttachedProperty, value);
        }

        /// <summary>
        /// Call it in the code-behind static ctor to define attached dependency properties
        /// </summary>
        static TextBoxSpinControlBehavior()
        {
            // IsTextBoxAttached defaults to false, so the callback fires when it is first set to
            // true, and again on every later change, including back to false.
            UIPropertyMetadata pUIPropertyMetadataOnIsTextBoxAttachedChanged = new UIPropertyMetadata(OnIsTextBoxAttachedChanged);
            IsTextBoxAttachedProperty = DependencyProperty.RegisterAttached("IsTextBoxAttached", typeof(bool), typeof(TextBoxSpinControlBehavior), pUIPropertyMetadataOnIsTextBoxAttachedChanged);
            // The increment step defaults to 1.
            UIPropertyMetadata pUIPropertyMetadataIncrementStep = new UIPropertyMetadata(1d, new PropertyChangedCallback(IncrementalStepAttachedChanged));
            IncrementalStepAttachedProperty = DependencyProperty.RegisterAttached("IncrementalStepAttached", typeof(double), typeof(TextBoxSpinControlBehavior), pUIPropertyMetadataIncrementStep);
            // Validation and notification are off by default; callers must opt in.
            UIPropertyMetadata pInvalidationAndNotificationOn = new UIPropertyMetadata(false);
            IsValidationAndNotificationOnProperty = DependencyProperty.RegisterAttached("IsValidationAndNotificationOn", typeof(bool), typeof(TextBoxSpinControlBehavior), pInvalidationAndNotificationOn);
        }

        /// <summary>
        /// Button up - provides increment value to step step IncStep operation
        /// </summary>
        protected RepeatButton m_buttonUp;

        /// <summary>
        /// Button down - provides decrement value to step step IncStep operation
        /// </summary>
        protected RepeatButton m_buttonDown;

        /// <summary>
        /// Stack panel for buttons - for the adorned control height containment
        /// </summary>
        protected StackPanel m_stackPanel;

        /// <summary>
        /// Adorned AlplanEditBox reference
        /// </summary>
        protected DormerioEditBox m_AdornedTextBox;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adornedElement"></param>
        public TextBoxSpinControlBehavior(UIElement adornedElement) : base(adornedElement)
        {
            // Both buttons are created even for a non-DormerioEditBox host, but the stack panel is
            // not, so VisualChildrenCount stays 0 in that case.
            m_buttonUp = new DormerioSpinControl();
            m_buttonDown = new DormerioSpinControl();

            // Only the lower button is flipped; the upper one keeps the default arrow direction.
            DormerioStyles.SetSpinArrowDirection(m_buttonDown, DormerioStyles.eSpinArrowDirection.eDown);


            if ((adornedElement as DormerioEditBox) != null)
            {
                m_AdornedTextBox = (DormerioEditBox)adornedElement;
                // Right padding equal to the button width keeps typed text from running under the
                // spin buttons. This replaces any padding set before.
                m_AdornedTextBox.Padding = new Thickness(0, 0, AdornerSize, 0);

                m_buttonUp.Width = AdornerSize;
                m_buttonDown.Width = AdornerSize;

                m_stackPanel = new StackPanel();

                m_buttonUp.Click += OnButtonUp_Click;
                m_buttonDown.Click += OnButtonDown_Click;

                // Automation ids let UI tests find the two buttons.
                System.Windows.Automation.AutomationProperties.SetAutomationId(m_buttonUp, "AllplanSpinControl_ButtonUp");
                System.Windows.Automation.AutomationProperties.SetAutomationId(m_buttonDown, "AllplanSpinControl_ButtonDown");

                m_stackPanel.Children.Add(m_buttonUp);
                m_stackPanel.Children.Add(m_buttonDown);
                m_stackPanel.Background = Brushes.Transparent;
                // The panel must be registered as a visual child so GetVisualChild and
                // VisualChildrenCount can expose it for rendering and hit testing.
                AddVisualChild(m_stackPanel);
            }

            if (m_AdornedTextBox != null)
            {
                m_AdornedTextBox.IsVisibleChanged += On_VisibilityChanged;
            }

            // Called once at construction so the adorner starts hidden when the host is not yet
            // visible.
            UpdateVisibility();
        }

        /// <summary>
        /// Raises the value of the adorned box by its IncrementalStepAttached and tells the box's spin handlers.
        /// </summary>
        protected void OnButtonUp_Click(object sender, RoutedEventArgs e)
        {
            stepAdornedValue(1.0);
            m_AdornedTextBox.Send_SpinButtonUpClickedEvent();
        }

        /// <summary>
        /// Lowers the value of the adorned box by its IncrementalStepAttached and tells the box's spin handlers.
        /// </summary>
        protected void OnButtonDown_Click(object sender, RoutedEventArgs e)
        {
            stepAdornedValue(-1.0);
            m_AdornedTextBox.Send_SpinButtonDownClickedEvent();
        }

        // An int box steps by the rounded step, any other box by the step in base units.
        private void stepAdornedValue(double direction)
        {
            double step = direction * GetIncrementalStepAttached(m_AdornedTextBox);
            if (m_AdornedTextBox.EditBoxType == DormerioEditBox.EditBoxTypeEnum.IntVal)
                m_AdornedTextBox.SetIntValue(m_AdornedTextBox.GetIntValue() + (int)Math.Round(step));
            else
                m_AdornedTextBox.SetDoubleValue(m_AdornedTextBox.GetDoubleValue() + step);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Attaches spinedit's adorn container on containment DormerioEditBox UIElement.Loaded event.
        /// </summary>
        /// <param name="sender">Calling object</param>
        /// <param name="e">Event argg</param>
        private static void OnAdornedTextBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is DormerioEditBox)
            {
                // Get the adorner layer of the TextBox that gets value of GetIsTextBoxAttached property marked as true in style
                DormerioEditBox pTarget = sender as DormerioEditBox;
                // GetAdornerLayer returns null when no AdornerDecorator is above the box; then no
                // spin buttons are added.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(pTarget);
                if (pTarget != null && (layer != null))
                {
                    Adorner[] existing = layer.GetAdorners(pTarget);
                    if (existing != null && Array.Exists(existing, a => a is TextBoxSpinControlBehavior))
                    {
                        return;
                    }
                    // Associate the spin edit functionality with the TextBox by adding a new TextBoxSpinControlBehavior to the adorner
                    TextBoxSpinControlBehavior adorner = new TextBoxSpinControlBehavior(pTarget);
                    // A new adorner is added only when the box has none in this layer yet, so a box
                    // that is unloaded and loaded again keeps its existing one.
                    layer.Add(adorner);

                    // Stop the empty behavior - add adorner have to be within the Adorners collection for normal behavior
                    adorner.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled") { Source = pTarget });
                }
            }
        }

        /// <summary>
        /// Attaches the Loaded handler of the DormerioEditBox, which adds the spin adorner
        /// </summary>
        /// <param name="d">The DormerioEditBox</param>
        /// <param name="e">event</param>
        private static void OnIsTextBoxAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioEditBox textBox = d as DormerioEditBox;
            if (textBox == null)
            {
                throw new ArgumentException("TextBoxSpinControlBehavior.IsTextBoxAttached supports on " +
                    "DormerioEditBox based controls only");
            }

            // The handler is added on every property change and never removed, so each change adds
            // one more adorner per load.
            textBox.Loaded += OnAdornedTextBoxLoaded;
        }


        /// <summary>
        /// Sets new value for increment step.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void IncrementalStepAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Callback for the visibility changing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void On_VisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisibility();
        }

        /// <summary>
        /// Set's the adorner visibility
        /// </summary>
        protected void UpdateVisibility()
        {
            var textBox = m_AdornedTextBox;

            if (textBox != null)
            {
                // Collapse adorned controls when the host is not visible.
                Visibility visibility = textBox.IsVisible ? Visibility.Visible : Visibility.Collapsed;
                // Collapsed rather than Hidden, so the adorner takes no space and gets no clicks
                // while its host is invisible.
                Visibility = visibility;
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Return's visibility condition (AdornedElement.ActualWidth) for new control positioning - down side the end of it.
        /// </summary>
        /// <returns>Utputs adorened DormerioEditBox width</returns>
        protected virtual double getTextBoxActualWidth()
        {
            return m_AdornedTextBox.ActualWidth;
        }

        /// <summary>
        /// Return's visibility condition (AdornedElement.ActualHeight) for new control positioning - down side the end of it.
        /// </summary>
        /// <returns>Adorned DormerioEditBox height</returns>
        protected virtual double getTextBoxActualHeight()
        {
            return m_AdornedTextBox.ActualHeight;
        }

        /// <summary>
        /// Checks for dependency object desendants layouting
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Point pos = new Point();
            // Worked example: a 120 wide box with 22 wide buttons puts the buttons at X = 98,
            // flush with the right edge.
            pos.X = getTextBoxActualWidth() - m_buttonDown.Width;
            // Each button gets half the box height, e.g. 11 each for a 22 high box, so together
            // they fill the height.
            double heightHalf = getTextBoxActualHeight()*0.5;
            m_buttonDown.Height = heightHalf;
            m_buttonUp.Height = heightHalf;
            pos.Y = 0;
            
            if (m_AdornedTextBox != null)
            {
                // The panel is arranged over the full box height at the right edge, inside the
                // padding reserved in the constructor.
                m_stackPanel.Arrange(new Rect(pos.X, pos.Y, m_buttonDown.Width, getTextBoxActualHeight()));
            }

            GC.KeepAlive(this);

            return finalSize;
        }

        /// <summary>
        /// Overrides DependencyObject.GetVisualChildren
        /// </summary>
        /// <param name="index">Children extractor's iterator</param>
        /// <returns>Adorner's children element</returns>
        protected override Visual GetVisualChild(int index)
        {
            if (index == 0)
            {
                // Index 0 is the only child; any other index falls through to the base class.
                if (m_stackPanel != null)
                {
                    return m_stackPanel;
                }
            }

            return base.GetVisualChild(index);
        }

        /// <summary>
        /// Check's for children exist: have to be one
        /// </summary>
        protected override int VisualChildrenCount
        {
            get 
            {
                // Must agree with GetVisualChild: the panel exists only when the host is an
                // DormerioEditBox.
                return (m_buttonUp != null && m_buttonDown != null && m_stackPanel != null) ? 1 : 0;
            }
        }
    }
}
