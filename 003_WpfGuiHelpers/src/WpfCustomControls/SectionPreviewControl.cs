/*
 * A WPF user control that shows a section preview and keeps two dependency properties,
 * IsSectionBodyOn and ArchSectionType, in two-way sync with a private view model. The constructor
 * creates that view model and makes it the DataContext of the element named root. A change to
 * either dependency property goes through a static callback into the matching view-model property.
 * The view model's PropertyChanged events for SectionType and IsSectionBodyOn are copied back with
 * SetCurrentValue. The nested VisualStateNames class holds the state names that the view model's
 * visual-state properties return, and the control supplies its own automation peer.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using AttachedCommandBehavior;
using UnifiedViewsAndSections;
using WpfCustomControls;
using WpfGuiHelpers;
using WpfCustomControls.UIAutomation;
using System.Windows.Automation.Peers;

namespace WpfCustomControls
{
    public partial class SectionPreviewControl : UserControl
    {
        #region DependencyProperties

        /// <summary>
        /// Defaults to false, which matches the view model's own initial m_IsSectionBodyOn, so
        /// nothing has to be pushed at construction. If either default changed, the two would
        /// disagree until the first change.
        /// </summary>
        public static readonly DependencyProperty IsSectionBodyOnProperty =
            DependencyProperty.Register(
                "IsSectionBodyOn",
                typeof(bool),
                typeof(SectionPreviewControl),
                new FrameworkPropertyMetadata(
                    false,
                    IsSectionBodyOnChangedHandler)
            );

        public bool IsSectionBodyOn
        {
            get
            {
                return (bool)GetValue(IsSectionBodyOnProperty);
            }
            set
            {
                SetValue(IsSectionBodyOnProperty, value);
            }
        }

        /// <summary>
        /// WPF calls this static callback for any instance, so it checks the type and forwards to
        /// the instance method.
        /// </summary>
        static void IsSectionBodyOnChangedHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionPreviewControl)
                (d as SectionPreviewControl).onIsSectionBodyOnChanged((bool)e.OldValue, (bool)e.NewValue);
        }
        /// <summary>
        /// The value is forwarded only when it differs. The view model's setter also ignores equal
        /// values, so the echo from onViewModelPropertyChanged does not start another round.
        /// </summary>
        private void onIsSectionBodyOnChanged(bool oldValue, bool newValue)
        {
            if (oldValue != newValue)
                m_ViewModel.IsSectionBodyOn = newValue;
        }

        /// <summary>
        /// Defaults to VerticalSection, the same as the view model's initial m_SectionType, so the
        /// control and the view model start out in agreement.
        /// </summary>
        public static readonly DependencyProperty ArchSectionTypeProperty =
            DependencyProperty.Register(
                "ArchSectionType",
                typeof(ArchSectionType),
                typeof(SectionPreviewControl),
                new FrameworkPropertyMetadata(
                    ArchSectionType.VerticalSection,
                    ArchSectionTypeChangedHandler)
            );

        public ArchSectionType ArchSectionType
        {
            get
            {
                return (ArchSectionType)GetValue(ArchSectionTypeProperty);
            }
            set
            {
                SetValue(ArchSectionTypeProperty, value);
            }
        }

        static void ArchSectionTypeChangedHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SectionPreviewControl)
                (d as SectionPreviewControl).onArchSectionTypeChanged((ArchSectionType)e.OldValue, (ArchSectionType)e.NewValue);
        }

        /// <summary>
        /// Assigning the view model's SectionType resets its highlight flags and refreshes every
        /// visual state. The SectionType setter then raises PropertyChanged, which comes back here
        /// through SetCurrentValue with an equal value and stops.
        /// </summary>
        private void onArchSectionTypeChanged(ArchSectionType oldValue, ArchSectionType newValue)
        {
            if (oldValue != newValue)
                m_ViewModel.SectionType = newValue;
        }
        #endregion DependencyProperties

        #region Constructor

        public SectionPreviewControl()
        {
            InitializeComponent();
            
            m_ViewModel = new SectionPreviewControl_ViewModel();
            // This subscription carries changes made by the view model's commands (clicks on the
            // preview) back out to the dependency properties.
            m_ViewModel.PropertyChanged += new PropertyChangedEventHandler(onViewModelPropertyChanged);

            this.root.DataContext = this.m_ViewModel;
        }

        /// <summary>
        /// SetCurrentValue changes the effective value without replacing a binding or local value
        /// set on the property, so outside bindings keep working. Only these two property names are
        /// mirrored; the many VisualState notifications are ignored here.
        /// </summary>
        private void onViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SectionType")
                this.SetCurrentValue(ArchSectionTypeProperty, m_ViewModel.SectionType);
            else if (e.PropertyName == "IsSectionBodyOn")
                this.SetCurrentValue(IsSectionBodyOnProperty, m_ViewModel.IsSectionBodyOn);

        }
        #endregion Constructor

        #region Properties

        private SectionPreviewControl_ViewModel m_ViewModel;

        /// <summary>
        /// Returns the single instance created in the constructor, so callers share state with the
        /// bound view.
        /// </summary>
        internal SectionPreviewControl_ViewModel GetViewModel()
        {
            return m_ViewModel;
        }
        #endregion Properties

        #region Public Static Classes

        /// <summary>
        /// Public static string fields, not constants, grouped by preview element. Each element has
        /// checked, unchecked and hilited variants; bodies also have hidden and combined
        /// checked-or-unchecked-hilited forms; level markers only have shown and hidden.
        /// </summary>
        public static class VisualStateNames
        {
            // TOP ARROW 
            static public string TopArrowChecked = "TopArrowChecked";
            static public string TopArrowUnchecked = "TopArrowUnchecked";
            static public string TopArrowHilited = "TopArrowHilited";

            // BOTTOM ARROW 
            static public string BottomArrowChecked = "BottomArrowChecked";
            static public string BottomArrowHilited = "BottomArrowHilited";
            static public string BottomArrowUnchecked = "BottomArrowUnchecked";

            // HORIZONTAL PLANE 
            static public string HorizPlaneChecked = "HorizPlaneChecked";
            static public string HorizPlaneUnchecked = "HorizPlaneUnchecked";
            static public string HorizPlaneHilited = "HorizPlaneHilited";

            // VERTICAL PLANE 
            static public string VertPlaneChecked = "VertPlaneChecked";
            static public string VertPlaneUnchecked = "VertPlaneUnchecked";
            static public string VertPlaneHilited = "VertPlaneHilited";

            // HORIZONTAL TOP BODY 
            static public string HorizTopBodyChecked = "HorizTopBodyChecked";
            static public string HorizTopBodyUnchecked = "HorizTopBodyUnchecked";
            static public string HorizTopBodyCheckedHilited = "HorizTopBodyCheckedHilited";
            static public string HorizTopBodyUncheckedHilited = "HorizTopBodyUncheckedHilited";
            static public string HorizTopBodyHidden = "HorizTopBodyHidden";

            // HORIZONTAL BOTTOM BODY 
            static public string HorizBottomBodyChecked = "HorizBottomBodyChecked";
            static public string HorizBottomBodyUnchecked = "HorizBottomBodyUnchecked";
            static public string HorizBottomBodyCheckedHilited = "HorizBottomBodyCheckedHilited";
            static public string HorizBottomBodyUncheckedHilited = "HorizBottomBodyUncheckedHilited";
            static public string HorizBottomBodyHidden = "HorizBottomBodyHidden";

            // VERTICAL BODY 
            static public string VertBodyChecked = "VertBodyChecked";
            static public string VertBodyUnchecked = "VertBodyUnchecked";
            static public string VertBodyCheckedHilited = "VertBodyCheckedHilited";
            static public string VertBodyUncheckedHilited = "VertBodyUncheckedHilited";
            static public string VertBodyHidden = "VertBodyHidden";

            /// <summary>
            /// These level-marker pairs depend only on which section type is selected.
            /// </summary>
            static public string VertBodyLevelsHidden = "VertBodyLevelsHidden";
            static public string VertBodyLevelsShown = "VertBodyLevelsShown";

            static public string HorizTopBodyLevelsHidden = "HorizTopBodyLevelsHidden";
            static public string HorizTopBodyLevelsShown = "HorizTopBodyLevelsShown";

            static public string HorizBottomBodyLevelsHidden = "HorizBottomBodyLevelsHidden";
            static public string HorizBottomBodyLevelsShown = "HorizBottomBodyLevelsShown";
        }

        #endregion Public Static Classes

        /// <summary>
        /// Supplies a control-specific peer so UI Automation clients see this control through
        /// SectionPreviewControlAutomationPeer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new SectionPreviewControlAutomationPeer(this);
        }

    }

}
