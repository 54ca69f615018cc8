using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Reflection;

namespace BelteTix
{
	/// <summary>
	///  Slider with buddy texbox, buddy textbox will be set automatically
	/// </summary>
    public sealed class DormerioSlider : Slider, INemMaskeWpfControl
    {
		/// <summary>
		/// Initialisation of slider; Adding of an additional event handler
		/// </summary>
        public DormerioSlider()
			: base()
		{
            m_pBuddyTextBox = null;
			// true means changes come from the user and are forwarded; code that sets Value can
			// clear it to avoid echoing back to the host.
			m_bInputFromGui = true;
			ValueChanged += OnValueChanged;
        }
		/// <summary>
		/// Property to force textbox of slider to be initially shown. (Must be here because of xaml code)
		/// </summary>
        public static DependencyProperty IsTextBoxShownProperty;

        public bool IsTextBoxShown
        {
            get { return (bool)GetValue(IsTextBoxShownProperty); }
            set { SetValue(IsTextBoxShownProperty, value); }
        }
        
		public void accept(INemMaskeWpfVisitor pVisitor) { pVisitor.visit(this); }

		public string GetText() { return ""; }

		/// <summary>
		/// Type information for Dormerio
		/// </summary>
		public AllWIN_TypeItem GetDormerioType() { return AllWIN_TypeItem.AllWIN_TypeItem_SLIDER; }

		/// <summary>
		/// Things to be done after applying of template defined below
		/// </summary>
        public override sealed void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.Template != null)
            {
                System.Windows.Controls.Slider slider;
				ControlProperty cProp;
				DormerioEditBox buddyTextBox;
				object sliderTemplate, buddyTextBoxTemplate;
                string strSliderName, strBuddyTextBoxName;
                
                // Must match the name used in the embedded template resource.
                strBuddyTextBoxName = "PART_TextBox";
                buddyTextBoxTemplate = this.Template.FindName(strBuddyTextBoxName, this);
                if (null != buddyTextBoxTemplate)
                {
                    buddyTextBox = buddyTextBoxTemplate as DormerioEditBox;
                    // Stored even when the cast fails, so a part of another type leaves the buddy
                    // null and the focus handler does nothing.
                    m_pBuddyTextBox = buddyTextBox;
                    if (null != buddyTextBox)
                    {
                        // Add additional event handler
						buddyTextBox.LostKeyboardFocus += OnLostKeyboardFocusHandler;
						m_pBuddyTextBox.EditationHasFinishedEvent += OnEditationHasFinished;

						cProp = CNemMaskeWpfWindow.GetSettingsOfControl(this);
						m_pBuddyTextBox.InitDormerioEditBoxByControlProperty(cProp, false, true, true);
                    }
                }
                strSliderName = "PART_Slider";
                sliderTemplate = this.Template.FindName(strSliderName, this);
                if (null != sliderTemplate)
                {
                    slider = sliderTemplate as System.Windows.Controls.Slider;
                    if (null != slider)
                    {
						// A vertical slider keeps its width at the left; a horizontal slider
						// stretches across.
						slider.HorizontalAlignment =
							((Orientation == System.Windows.Controls.Orientation.Vertical) ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Stretch);
                    }
                }
            }
			System.GC.KeepAlive(this);
        }
		/// <summary>
		/// Initialisation of the "Template" of the DormerioSlider
		/// </summary>
		protected override sealed void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);
			// Every instance shares the one template loaded in the static constructor, replacing
			// any template given in XAML.
			Template = m_pControlTemplate;
		}
		/// <summary>
		/// Avoiding the serialisation of the template
		/// </summary>
		protected override sealed bool ShouldSerializeProperty(DependencyProperty dp)
		{
			// The template comes from the resource, so writing it out would duplicate it in
			// serialized XAML.
			if (dp.Name == "Template")
				return false;
			else
				return base.ShouldSerializeProperty(dp);
		}
		// Control template
		private static System.Windows.Controls.ControlTemplate m_pControlTemplate;

		/// <summary>
		/// Static constructor
		/// </summary>
		static DormerioSlider()
		{
			// Registered before the template is loaded so XAML in the template can bind to
			// IsTextBoxShown.
			IsTextBoxShownProperty = DependencyProperty.Register("IsTextBoxShown",	typeof (bool),	typeof (DormerioSlider));

			// Get controltemplate from embedded ressource
			System.IO.Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("res.DormerioSliderControlTemplate.xaml");

			// Set controltemplate for wpf slider
			m_pControlTemplate = (System.Windows.Controls.ControlTemplate)XamlReader.Load(ms);
		}

        /// <summary>
		/// Event handler "ValueChanged" of the DormerioSlider
        /// </summary>
        private void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
			// Event handler is invoked! Do not indirectly repeat this call to OnValueChanged!
			if (true == m_bInputFromGui)
				CWPFWindowHelper.OnScrollChanged(this, e);
			// Marked handled in all cases so the routed change does not reach outer handlers.
			e.Handled = true;
			System.GC.KeepAlive(this);
		}
		// Value by input in textbox
        private void OnLostKeyboardFocusHandler(object sender, KeyboardFocusChangedEventArgs e)
        {
            DormerioEditBox pTextBox = m_pBuddyTextBox;
            if (null != pTextBox)
            {
                // Applies the typed value only when the edit box reports its content as
                // Content_IsOk.
                if (DormerioEditBox.ControlContentStatusEnum.Content_IsOk == pTextBox.GetControlContentStatus())
                {
					// Set Value to slider
					switch (pTextBox.EditBoxType)
					{
						case DormerioEditBox.EditBoxTypeEnum.IntVal:
							// Setting Value also raises ValueChanged, so the host is notified
							// there too when m_bInputFromGui is true.
							Value = (double)pTextBox.GetIntValue();
							break;
						case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
							Value = pTextBox.GetDoubleValue();
							break;
						default:
							// Any other edit box type throws here, during the focus change.
							throw new System.ArgumentException("DormerioSlider.BuddyTextBox must be type of IntVal or DoubleVal");
					}
					// Send change command to dormerio
					CWPFWindowHelper.OnScrollChanged(this, e);
				}
            }
        }

		// Automatic focus
		private void OnEditationHasFinished(object sender, DormerioEditBox.EditFinishEventArgs e)
		{
			// Moves focus on once the buddy box finishes editing.
			DormerioDialog.SetAutomaticFocusAfterTextBoxEditing();
			System.GC.KeepAlive(this);
		}

		// Buddy textbox for slider
		private DormerioEditBox m_pBuddyTextBox;
		// Flag, wether slider input is done by gui or by code
		public bool m_bInputFromGui;
	}
}
