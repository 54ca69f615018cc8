/*
 * Shows a 16x16 plus icon at the right edge of an element as an adorner. Setting the attached
 * IsElementAttached on a FrameworkElement adds a Loaded handler, which puts one adorner per
 * element into its AdornerLayer and copies ItemAdditionToolTip to the adorner as its tooltip. A
 * mouse-up on the adorner executes the element's ClickCommand with a null parameter. The adorner
 * is shown only while the element is visible, has IsElementAttached true and is at least 40 wide,
 * and it is re-evaluated on visibility and size changes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfGuiHelpers.Behaviors
{
    /// <summary>
    /// ItemAdditionBehavior has been created to view adorner with item addition button over UI element, which is use for item addition,
    /// e.g. search history.
    /// </summary>
    public sealed class ItemAdditionBehavior : Adorner
    {
        #region public static DependencyProperty fields

        /// <summary>
        /// The callback runs on every change of the value, false included, and each run adds
        /// another Loaded handler; the duplicate check in OnAdornedElementLoaded keeps one adorner
        /// per element.
        /// </summary>
        public static DependencyProperty IsElementAttachedProperty =
            DependencyProperty.RegisterAttached(
                "IsElementAttached",
                typeof(bool),
                typeof(ItemAdditionBehavior),
                new UIPropertyMetadata(OnIsElementAttachedChanged)
            );

        // Using a DependencyProperty as the backing store for ItemAdditionToolTip.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ItemAdditionToolTipProperty = DependencyProperty.RegisterAttached(
            "ItemAdditionToolTip", typeof(string), typeof(ItemAdditionBehavior), new PropertyMetadata(null));

        // Using a DependencyProperty as the backing store for ClickCommand.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ClickCommandProperty =
            DependencyProperty.RegisterAttached("ClickCommand", typeof(ICommand), typeof(ItemAdditionBehavior), new PropertyMetadata(null));

        #endregion

        /// <summary>
        /// Builds the icon child and, for a FrameworkElement, keeps visibility in step with it; for
        /// any other UIElement m_AdornedElement stays null.
        /// </summary>
        public ItemAdditionBehavior(UIElement adornedElement) : base(adornedElement)
        {
            MouseUp += OnAdorner_MouseUp;
            var iconId = GrResources.ELSATRA_IDB_BTNBAR_SNOWWHITE_ADD;
            this.m_PlusIconImage = DialogFrameworkServices.Instance.GetDormerioIcon(iconId);
            // Gives UI Automation a stable id to find the button by.
            AutomationProperties.SetAutomationId(this.m_PlusIconImage, "ItemAdditionButton");
            this.m_PlusIconImage.Width = ICON_WIDTH;
            this.m_PlusIconImage.Height = ICON_HEIGHT;
            // Registering the image as a visual child is what lets it render and take input;
            // GetVisualChild and VisualChildrenCount expose it.
            this.AddVisualChild(this.m_PlusIconImage);

            if (adornedElement is FrameworkElement)
            {
                this.m_AdornedElement = adornedElement as FrameworkElement;
                this.m_AdornedElement.IsVisibleChanged += OnAdornedElement_IsVisibleChanged;
                this.m_AdornedElement.SizeChanged += this.OnAdornedElement_SizeChanged;
                // Sets the starting visibility, since no change event has fired yet.
                this.updateVisibility();
            }
        }

        #region public static get/set methods

        public static bool GetIsElementAttached(DependencyObject obj) => (bool) obj.GetValue(IsElementAttachedProperty);

        public static void SetIsElementAttached(DependencyObject obj, bool value) =>
            obj.SetValue(IsElementAttachedProperty, value);

        public static string GetItemAdditionToolTip(DependencyObject obj) =>
            (string) obj.GetValue(ItemAdditionToolTipProperty);

        public static void SetItemAdditionToolTip(DependencyObject obj, string value) =>
            obj.SetValue(ItemAdditionToolTipProperty, value);

        public static ICommand GetClickCommand(DependencyObject obj) => (ICommand) obj.GetValue(ClickCommandProperty);

        public static void SetClickCommand(DependencyObject obj, ICommand value) =>
            obj.SetValue(ClickCommandProperty, value);
        
        #endregion

        #region private static event handlers

        /// <summary>
        /// Throws for anything that is not a FrameworkElement; the adorner itself is only created
        /// once the element loads.
        /// </summary>
        private static void OnIsElementAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement)) throw new ArgumentException("ItemAdditionBehavior.IsElementAttached supports FrameworkElement instances only");
            (d as FrameworkElement)?.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnAdornedElementLoaded));
        }

        private static void OnAdornedElementLoaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is FrameworkElement)) return;
            var adornedElement = sender as FrameworkElement;

            if (adornedElement == null)
                return;

            // Nothing is added when the element is shown in a designer.
            if (DesignerProperties.GetIsInDesignMode(adornedElement))
                return;

            // GetAdornerLayer returns null when no adorner layer sits above the element; then
            // nothing is added on this load.
            var layer = AdornerLayer.GetAdornerLayer(adornedElement);
            if (layer != null)
            {
                var alreadyAdorned = false;
                var existingAdorners = layer.GetAdorners(adornedElement);
                if (existingAdorners != null)
                {
                    // Loaded can fire more than once, e.g. after the element is reattached, so an
                    // existing adorner of this type blocks a second one.
                    var additionButtons = existingAdorners.Where(adorner => adorner is ItemAdditionBehavior);
                    if (additionButtons != null && additionButtons.Count() != 0)
                        alreadyAdorned = true;
                }
                if (!alreadyAdorned)
                {
                    var buttonAdorner = new ItemAdditionBehavior(adornedElement);
                    layer.Add(buttonAdorner);
                    // The tooltip is read once, when the adorner is created.
                    buttonAdorner.SetCurrentValue(FrameworkElement.ToolTipProperty, GetItemAdditionToolTip(adornedElement));
                }
            }
        }

        #endregion

        #region private instance methods
        
        private void OnAdornedElement_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) => this.updateVisibility();

        private void OnAdornedElement_SizeChanged(object sender, SizeChangedEventArgs e) => this.updateVisibility();

        private void updateVisibility()
        {
            var newVisibility = Visibility.Collapsed;
            // Example: an element that is visible and attached but only 30 wide still ends
            // collapsed, because 30 is below MIN_MEANINGFUL_CONTROL_WIDTH.
            if (this.m_AdornedElement.IsVisible && GetIsElementAttached(this.m_AdornedElement))
                newVisibility = Visibility.Visible;
            if (this.m_AdornedElement != null && m_AdornedElement.ActualWidth < MIN_MEANINGFUL_CONTROL_WIDTH)
                newVisibility = Visibility.Collapsed;
            this.Visibility = newVisibility;
        }

        private void OnAdorner_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Reads the command from the adorned element, not the adorner; with none set, the
            // click does nothing.
            var cmd = GetClickCommand(m_AdornedElement);
            if (cmd == null) return;
            cmd.Execute(null);
        }

        #endregion

        #region protected instance methods

        /// <summary>
        /// finalSize is the adorned element's area. Example: 200 by 30 places the icon at X
        /// 200-24-16=160 and Y 0.5+(30-16)/2=7.5, vertically centred with the half-pixel offset.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var rectLocation = new Point(0, 0);
            var rightOffsetToUse = DefaultRightOffset;
            rectLocation.X = finalSize.Width - rightOffsetToUse - this.m_PlusIconImage.Width;
            rectLocation.Y = 0.5 + ((finalSize.Height - this.m_PlusIconImage.Height) / 2);

            double newWidth = m_PlusIconImage.Width;
            double newHeight = m_PlusIconImage.Height;

            var openingRect = new Rect(rectLocation, new Size(newWidth, newHeight));
            this.m_PlusIconImage.Arrange(openingRect);

            return finalSize;
        }

        /// <summary>
        /// index is ignored, which holds because VisualChildrenCount is 1.
        /// </summary>
        protected override Visual GetVisualChild(int index) => this.m_PlusIconImage;

        /// <summary>
        /// Always just 1, the item addition button
        /// </summary>
        protected override int VisualChildrenCount => 1;

        #endregion

        #region private fields

        private static readonly int ICON_WIDTH = 16;
        private static readonly int ICON_HEIGHT = 16;
        /// <summary>
        /// Elements narrower than this get no visible button.
        /// </summary>
        private static readonly int MIN_MEANINGFUL_CONTROL_WIDTH = 40;
        private FrameworkElement m_AdornedElement;
        private Image m_PlusIconImage;
        /// <summary>
        /// Gap in device-independent pixels between the icon's right edge and the element's right
        /// edge.
        /// </summary>
        private static readonly double DefaultRightOffset = 24;

        #endregion
    }
}
