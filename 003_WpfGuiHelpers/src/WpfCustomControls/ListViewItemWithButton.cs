using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControls
{
    /// <summary>
    /// A list entry whose template supplies a button named "button". Clicking it raises the
    /// bubbling ContextButtonPress event, so handlers on the containing list see presses from every
    /// item.
    /// </summary>
    public class ListViewItemWithButton : ListViewItem
    {
        #region Properties
        public static readonly DependencyProperty IsIndentedProperty =
            DependencyProperty.Register(
                name: "IsIndented",
                propertyType: typeof(bool),
                ownerType: typeof(ListViewItemWithButton));

        /// <summary>
        /// Defaults to true, so the context button shows unless a template binding or setter turns
        /// it off.
        /// </summary>
        public static readonly DependencyProperty IsContextButtonVisibleProperty =
            DependencyProperty.Register(
                name: "IsContextButtonVisible",
                propertyType: typeof(bool),
                ownerType: typeof(ListViewItemWithButton),
                typeMetadata: new FrameworkPropertyMetadata(defaultValue: true));

        public bool IsIndented
        {
            get => (bool)GetValue(IsIndentedProperty);
            set { SetValue(IsIndentedProperty, value); }
        }

        public bool IsContextButtonVisible
        {
            get => (bool)GetValue(IsContextButtonVisibleProperty);
            set { SetValue(IsContextButtonVisibleProperty, value); }
        }
        #endregion

        #region RoutedEvents

        public static readonly RoutedEvent ContextButtonPressEvent = EventManager.RegisterRoutedEvent(
            name: "ContextButtonPress", 
            routingStrategy: RoutingStrategy.Bubble, 
            handlerType: typeof(RoutedEventHandler), 
            ownerType: typeof(ListViewItemWithButton));

        /// <summary>
        /// Occurs when the context button within the list view item with button selects.
        /// </summary>
        public event RoutedEventHandler ContextButtonPress
        {
            add { AddHandler(ContextButtonPressEvent, value); }
            remove { RemoveHandler(ContextButtonPressEvent, value); }
        }
        #endregion

        static ListViewItemWithButton()
        {
            //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
            //This style is defined in themes\generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ListViewItemWithButton), new FrameworkPropertyMetadata(typeof(ListViewItemWithButton)));
        }

        /// <summary>
        /// Called when the Template's tree   
        /// has been generated  
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call must run first so the template parts exist before GetTemplateChild
            // looks them up.
            base.OnApplyTemplate();

            //This is the part of the control where we hook up or 
            //local event handlers to the template parts.
            if (GetTemplateChild("button") is Button button)
            {
                // When the template is re-applied, the handler goes onto the new button; a
                // template without a Button named "button" raises no event.
                button.Click += ContextButton_Click;
            }
        }

        private void RaiseContextButtonPressEvent()
        {
            var newEventArgs = new RoutedEventArgs(ContextButtonPressEvent);
            RaiseEvent(newEventArgs);
        }

        private void ContextButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseContextButtonPressEvent();
        }
    }
}
