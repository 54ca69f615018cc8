/*
 * Dialog-based toolbar that loads its style from a XAML resource dictionary embedded in the
 * assembly, then wires the close and pin buttons it finds by name in its control template.
 * IsPinned and the pin toggle stay in step in both directions. A click copies the toggle's state
 * into IsPinned and raises PinButtonClick. A change to IsPinned made from code sets the toggle's
 * IsChecked through the property-changed callback, and OnApplyTemplate also pushes the current
 * value into the toggle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;

using Dormerio.Wpf.DialogService;
using System.Reflection;
using System.Windows.Controls.Primitives;



namespace BelteTix
{
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
    public class DormerioToolbar : DormerioDialog
    {
        public static DependencyProperty IsCloseButtonShownProperty;
        public static DependencyProperty IsPinButtonShownProperty;
        public event EventHandler PinButtonClick;
        public static DependencyProperty IsPinnedProperty;
        public static DependencyProperty ToolbarTitleProperty;

        private ToggleButton m_PinButton;
        static DormerioToolbar()
        {
            // Defaults are: close button shown true, pin button shown false, IsPinned false,
            // ToolbarTitle null. This class stores the two Shown flags and the title but never
            // reads them itself, and only IsPinned has a change callback.
            IsCloseButtonShownProperty  = DependencyProperty.Register("IsCloseButtonShown", typeof(bool), typeof(DormerioToolbar), new PropertyMetadata(true));
            IsPinButtonShownProperty    = DependencyProperty.Register("IsPinButtonShown",   typeof(bool), typeof(DormerioToolbar), new PropertyMetadata(false));
            IsPinnedProperty            = DependencyProperty.Register("IsPinned", typeof(bool), typeof(DormerioToolbar), new FrameworkPropertyMetadata(false, OnIsPinnedChanged));
            ToolbarTitleProperty        = DependencyProperty.Register("ToolbarTitle", typeof(string), typeof(DormerioToolbar));
        }
        public DormerioToolbar()
        {
            using (System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("res.DormerioToolbarResDict.xaml"))
            {
                var resDictionary = XamlReader.Load(s) as ResourceDictionary;
                

                // A missing key, or a value that is not a Style, leaves the control's style
                // unchanged.
                var style = resDictionary["dormerioToolbarStyle"] as Style;

                if (style != null)
                {
                    this.Style = style;
                }
            }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var closeButton = this.findNameInControlTemplate(Template, "PART_CloseButton") as Button;
            if (closeButton != null)
            {
                closeButton.Click += onCloseClicked;
            }

            var pinButton = findNameInControlTemplate(Template, "PART_PinButton") as ToggleButton;
            if(pinButton != null)
            {
                pinButton.Click += onPinClicked;
                m_PinButton = pinButton;
                // Copies into the toggle any IsPinned value set before this template part existed,
                // since the change callback then had no button to update. The handler reads only
                // the new value.
                onIsPinnedChangedHandler(false, IsPinned);
            }
        }

        public bool IsCloseButtonShown
        {
            get { return (bool)GetValue(IsCloseButtonShownProperty); }
            set { SetValue(IsCloseButtonShownProperty, value); }
        }

        public bool IsPinButtonShown
        {
            get { return (bool)GetValue(IsPinButtonShownProperty); }
            set { SetValue(IsPinButtonShownProperty, value); }
        }

        public bool IsPinned
        {
            get { return(bool)GetValue(IsPinnedProperty); }
            set { SetValue(IsPinnedProperty, value); }
        }
        public string ToolbarTitle
        {
            get { return (string)GetValue(ToolbarTitleProperty); }
            set { SetValue(ToolbarTitleProperty, value); }
        }

        protected virtual object findNameInControlTemplate(ControlTemplate controlTemplate, string partName)
        {
            // FindName searches this control's template elements and returns null when no element
            // has the name. OnApplyTemplate treats that null as an absent part and leaves that
            // button unwired.
            return controlTemplate.FindName(partName, this);
        }
        protected virtual void onCloseClicked(object sender, RoutedEventArgs e)
        {
            base.Close();
        }


        private void onPinClicked(object sender, RoutedEventArgs e)
        {
            var button = m_PinButton;
            if(button != null)
            {
                // The ToggleButton has already flipped IsChecked by the time Click fires, and an
                // indeterminate null counts as unpinned. Setting IsPinned runs the change
                // callback, which writes the same value back to IsChecked, so nothing further
                // changes.
                IsPinned = button.IsChecked ?? false;
            }

            // The event is raised after IsPinned is updated, so handlers read the new state. The
            // local copy means a handler removed between the check and the call cannot leave a
            // null to invoke.
            var pinEvent = PinButtonClick;
            if (pinEvent != null)
            {
                pinEvent(this, new EventArgs());
            }
        }

        private static void OnIsPinnedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toolbar = d as DormerioToolbar;

            if (toolbar != null)
            {
                bool oldValue = false, newValue = false;

                // The boxed values come from the bool property, and a null counts as false.
                if (e.OldValue != null)
                    oldValue = Convert.ToBoolean(e.OldValue);

                if (e.NewValue != null)
                    newValue = Convert.ToBoolean(e.NewValue);

                toolbar.onIsPinnedChangedHandler(oldValue, newValue);
            }
        }

        private void onIsPinnedChangedHandler(bool oldValue, bool newValue)
        {
            if(m_PinButton != null)
            {
                m_PinButton.IsChecked = newValue;
            }
        }

    }
}
