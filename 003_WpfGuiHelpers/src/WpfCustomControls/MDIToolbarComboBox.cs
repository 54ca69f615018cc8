using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WpfCustomControls
{
	/// <summary>
	/// Toolbar drop-down that ignores typing and can cap the height of its open list.
	/// </summary>
	internal class MDIToolbarComboBox : ComboBox
	{
		/// <summary>
		/// Space kept free below the list in addition to the box's own height.
		/// </summary>
		private static readonly int m_AdditionalHeightConstraintGap = 30;

		#region Dependency Properties

		public static readonly DependencyProperty HeightConstraintProperty = DependencyProperty.Register("HeightConstraint", typeof(int), typeof(MDIToolbarComboBox), new UIPropertyMetadata(0));

		#endregion

		#region constructor

		public MDIToolbarComboBox()
		{
			DropDownOpened += new System.EventHandler(MDIToolbarComboBox_DropDownOpened);
		}

		void MDIToolbarComboBox_DropDownOpened(object sender, System.EventArgs e)
		{
			// The popup is looked up on each opening because the template can change between
			// openings.
			Popup popup = this.Template.FindName("PART_Popup", this) as Popup;
			popup.PlacementTarget = this;
			// Zero, the default, means no cap. Example: a constraint of 300 with a box 22 high
			// gives a list height of at most 248. A constraint smaller than the box height plus 30
			// gives a maximum of zero.
			if (HeightConstraint > 0)
				popup.MaxHeight = System.Math.Max(0.0, HeightConstraint - ActualHeight - m_AdditionalHeightConstraintGap);
		}
		
		#endregion

		#region Properties
		
		public int HeightConstraint
		{
			get { return (int)GetValue(HeightConstraintProperty); }
			set { SetValue(HeightConstraintProperty, value); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Every key is marked handled here, so none reaches the combo box and its selection cannot
		/// change from the keyboard.
		/// </summary>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			//no processing of key inputs allowed, since we don't want to allow
			//user inputs in the combobox.
			e.Handled = true;
		}
		
		public void SetCaret(int position)
		{
			// The part exists only in an editable template; without it these calls do nothing.
			TextBox textBox = this.GetTemplateChild("PART_EditableTextBox") as TextBox;
			if (textBox == null) return;
			// An InvalidOperationException from setting the selection is ignored, which leaves the
			// caret where it was.
			try
			{
				textBox.SelectionStart = position;
				textBox.SelectionLength = 0;
			}
			catch (System.InvalidOperationException )
			{

			}
		}

		public void SelectText()
		{
			TextBox textBox = this.GetTemplateChild("PART_EditableTextBox") as TextBox;
			if (textBox == null) return;
			textBox.SelectAll();
		}

		#endregion
	}
}
