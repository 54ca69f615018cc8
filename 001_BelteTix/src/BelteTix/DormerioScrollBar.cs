using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using System.Windows.Controls.Primitives;

namespace BelteTix
{
	/// <summary>
	/// Scrollbar with buddy texbox, buddy textbox will be set automatically
	/// </summary>
    public sealed class DormerioScrollBar : System.Windows.Controls.Primitives.ScrollBar, INemMaskeWpfControl
	{
		/// <summary>
		/// Adding of an additional event handler
		/// </summary>
		public DormerioScrollBar()
			: base()
		{
			// Stays null until OnApplyTemplate finds a DormerioEditBox named PART_TextBox.
			m_pBuddyTextBox = null;
			// Add additional event handler
			Scroll += OnScrollHandler;
		}
		/// <summary>
		/// Property to force textbox of scrollbar to be initially shown. (Must be here because of xaml code)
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
		public AllWIN_TypeItem GetDormerioType() { return AllWIN_TypeItem.AllWIN_TypeItem_SCROLLBAR; }

		/// <summary>
		/// Things to be done after applying of template defined below
		/// </summary>
		public override sealed void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Template is normally set in OnInitialized; without it there are no parts to wire.
			if (Template != null)
			{
				System.Windows.Controls.Primitives.ScrollBar scrollBar;
				ControlProperty cProp;
				DormerioEditBox buddyTextBox;
				object scrollBarTemplate, buddyTextBoxTemplate;
				string strScrollBarName, strBuddyTextBoxName;

				// Must match the name used in the embedded template resource.
				strBuddyTextBoxName = "PART_TextBox";
				buddyTextBoxTemplate = Template.FindName(strBuddyTextBoxName, this);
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
						// The settings must be fetched only after the handlers are attached, so
						// the buddy is configured for this control.
						m_pBuddyTextBox.EditationHasFinishedEvent += OnEditationHasFinished;

						cProp = CNemMaskeWpfWindow.GetSettingsOfControl(this);
						m_pBuddyTextBox.InitDormerioEditBoxByControlProperty(cProp, false, true, true);
					}
				}
				strScrollBarName = "PART_ScrollBar";
				scrollBarTemplate = Template.FindName(strScrollBarName, this);
				if (null != scrollBarTemplate)
				{
					scrollBar = scrollBarTemplate as System.Windows.Controls.Primitives.ScrollBar;
					if (null != scrollBar)
					{
						// A vertical bar keeps its width at the left; a horizontal bar stretches
						// across.
						scrollBar.HorizontalAlignment =
							((Orientation == System.Windows.Controls.Orientation.Vertical) ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Stretch);
					}
				}
			}
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Initialisation of the "Template" of the DormerioScrollBar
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
		static DormerioScrollBar()
		{
			// Registered before the template is loaded so XAML in the template can bind to
			// IsTextBoxShown.
			IsTextBoxShownProperty = DependencyProperty.Register("IsTextBoxShown", typeof(bool), typeof(DormerioScrollBar));

			// Get controltemplate from embedded ressource
			System.IO.Stream ms = Assembly.GetExecutingAssembly().GetManifestResourceStream("res.DormerioScrollBarControlTemplate.xaml");

			// Set controltemplate for wpf scrollbar
			m_pControlTemplate = (System.Windows.Controls.ControlTemplate)XamlReader.Load(ms);
		}

		// Event handler for "Scroll"
		private void OnScrollHandler(object sender, ScrollEventArgs e)
		{
			CWPFWindowHelper.OnScrollChanged(this, e);
		}

		/// <summary>
		/// Applies the typed value only when the edit box reports its content as Content_IsOk; other
		/// content is left unapplied.
		/// </summary>
		private void OnLostKeyboardFocusHandler(object sender, KeyboardFocusChangedEventArgs e)
		{
			DormerioEditBox pTextBox = m_pBuddyTextBox;
			if (null != pTextBox)
			{
				if (DormerioEditBox.ControlContentStatusEnum.Content_IsOk == pTextBox.GetControlContentStatus())
				{
					// Set Value to scrollbar
					switch (pTextBox.EditBoxType)
					{
						case DormerioEditBox.EditBoxTypeEnum.IntVal:
							// Integer input is widened to double to fit Value.
							Value = (double)pTextBox.GetIntValue();
							break;
						case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
							Value = pTextBox.GetDoubleValue();
							break;
						default:
							// Any other edit box type throws here, during the focus change.
							throw new System.ArgumentException("DormerioScrollBar.BuddyTextBox must be type of IntVal or DoubleVal");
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

		// Buddy textbox for scrollbar
		private DormerioEditBox m_pBuddyTextBox;
	}
}
