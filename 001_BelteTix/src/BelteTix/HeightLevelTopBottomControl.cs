using System;
using System.Windows;

namespace BelteTix
{
	/// <summary>
	/// Height control which extends LevelHeightControl to include more functionality.
	/// </summary>
	public class HeightLevelTopBottomControl: LevelControl
	{
		#region Height dependency properties

		/// <summary>
		/// No metadata is given, so the default is 0.0, which the property summary treats as "no
		/// limit check".
		/// </summary>
		public static DependencyProperty MaxEditableHeightProperty		 = DependencyProperty.Register("MaxEditableHeight"		, typeof(double), typeof(HeightLevelTopBottomControl));
		public static DependencyProperty KniestKaminProperty			 = DependencyProperty.Register("KniestKamin"			, typeof(KniestKamin), typeof(HeightLevelTopBottomControl), new PropertyMetadata(KniestKamin.Normal));
		public static DependencyProperty IsKniestKaminVariableProperty	 = DependencyProperty.Register("IsKniestKaminVariable"	, typeof(bool), typeof(HeightLevelTopBottomControl));
		public static DependencyProperty HeightDialogIdProperty		 = DependencyProperty.Register("HeightDialogId"			, typeof(HeightDialogId), typeof(HeightLevelTopBottomControl), new PropertyMetadata(HeightDialogId.Default, OnHeightDialogIdChanged));
		/// <summary>
		/// Both the dialog id and its variable flag use the same callback, so icons and button
		/// state refresh when either one changes.
		/// </summary>
		public static DependencyProperty IsHeightDialogIdVariableProperty= DependencyProperty.Register("IsHeightDialogIdVariable", typeof(bool), typeof(HeightLevelTopBottomControl), new PropertyMetadata(OnHeightDialogIdChanged));
		public static DependencyProperty TopMeasureMethodProperty		 = DependencyProperty.Register("TopMeasureMethod"		, typeof(HeightMeasureMethodEnum), typeof(HeightLevelTopBottomControl), new PropertyMetadata(HeightMeasureMethodEnum.Parallel));
		public static DependencyProperty BottomMeasureMethodProperty	 = DependencyProperty.Register("BottomMeasureMethod"	, typeof(HeightMeasureMethodEnum), typeof(HeightLevelTopBottomControl), new PropertyMetadata(HeightMeasureMethodEnum.Parallel));


		/// <summary>
		/// Maximum height for changing. Could not set higher height.
		///	If set to 0 or less no check will be made.
		/// </summary>
		public double MaxEditableHeight
		{
			get
			{
				return (double)GetValue(MaxEditableHeightProperty);
			}
			set
			{
				SetValue(MaxEditableHeightProperty, value);
			}
		}
		/// <summary>
		/// Kniest Kamin
		/// </summary>
		public KniestKamin KniestKamin
		{
			get
			{
				return (KniestKamin)GetValue(KniestKaminProperty);
			}
			set
			{
				SetValue(KniestKaminProperty, value);
			}
		}
		/// <summary>
		/// Is Kniest Kamin parameter variable
		/// </summary>
		public bool IsKniestKaminVariable
		{
			get
			{
				return (bool)GetValue(IsKniestKaminVariableProperty);
			}
			set
			{
				SetValue(IsKniestKaminVariableProperty, value);
			}
		}
		/// <summary>
		/// Height control dialog ID
		/// </summary>
		public HeightDialogId HeightDialogId
		{
			get
			{
				return (HeightDialogId)GetValue(HeightDialogIdProperty);
			}
			set
			{
				SetValue(HeightDialogIdProperty, value);
			}
		}
		/// <summary>
		/// Is height control dialIog ID variable
		/// </summary>
		public bool IsHeightDialogIdVariable
		{
			get
			{
				return (bool)GetValue(IsHeightDialogIdVariableProperty);
			}
			set
			{
				SetValue(IsHeightDialogIdVariableProperty, value);
			}
		}
		/// <summary>
		/// Setting correct icons on button if height dialog ID changed
		/// </summary>
		/// <param name="d">Dependency object</param>
		/// <param name="e">Property changed event args</param>
		public static void OnHeightDialogIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as HeightLevelTopBottomControl).SetCorrectIconsAccordingToData();
		}
		/// <summary>
		/// Type of measure method for top level
		/// </summary>
		public HeightMeasureMethodEnum TopMeasureMethod
		{
			get
			{
				return (HeightMeasureMethodEnum)GetValue(TopMeasureMethodProperty);
			}
			set
			{
				SetValue(TopMeasureMethodProperty, value);
			}
		}
		/// <summary>
		/// Type of measure method for bottom level
		/// </summary>
		public HeightMeasureMethodEnum BottomMeasureMethod
		{
            get
            {
				return (HeightMeasureMethodEnum)GetValue(BottomMeasureMethodProperty);
            }
            set
            {
				SetValue(BottomMeasureMethodProperty, value);
			}
		}

		#endregion
		/// <summary>
		/// Public constructor
		/// </summary>
		public HeightLevelTopBottomControl()
			:base(false)
		{
		}
		/// <summary>
		/// Starting dialog to edit values in a specific height dialog
		/// </summary>
		/// <param name="sender">Sender of event</param>
		/// <param name="e">Routed event</param>
		public override void EditUsingHeightLevelDialog(object sender, RoutedEventArgs e)
		{
			// Without an init object the click does nothing and no dialog opens.
			if (m_WpfControlInitObject != null)
			{
				// set parameters
				HeightLevelTopBottomDialogWrapper dialog = new HeightLevelTopBottomDialogWrapper(m_WpfControlInitObject,
					this.IsEditableHeightEnabled,
					this.HeightDialogId,
					this.MaxEditableHeight,
					this.TopOffset,
					this.TopLevelDependency,
					this.TopMeasureMethod,
					this.TopLevelId,
					this.TopModelGuid,
					this.BottomOffset,
					this.BottomMeasureMethod,
					this.BottomLevelDependency,
					this.BottomLevelId,
					this.BottomModelGuid,
					this.KniestKamin);
				// Values are written back only when the dialog is confirmed. Cancelling leaves
				// every property as it was.
				if (dialog.ShowDialog())
				{
					// set new values
					SetCurrentValue(LevelControl.BottomOffsetProperty, dialog.BottomOffset);
					// SetCurrentValue is used rather than SetValue so existing bindings on these
					// properties stay in place and receive the new values.
					SetCurrentValue(LevelControl.BottomLevelDependencyProperty, dialog.BottomLevelDependency);
					SetCurrentValue(LevelControl.BottomLevelIdProperty, dialog.BottomLevelId);
					SetCurrentValue(LevelControl.BottomModelGuidProperty, dialog.BottomModelGuid);
					SetCurrentValue(HeightLevelTopBottomControl.BottomMeasureMethodProperty, dialog.BottomMeasureMethod);
					SetCurrentValue(LevelControl.TopOffsetProperty, dialog.TopOffset);
					SetCurrentValue(LevelControl.TopLevelDependencyProperty, dialog.TopLevelDependency);
					SetCurrentValue(LevelControl.TopLevelIdProperty, dialog.TopLevelId);
					SetCurrentValue(LevelControl.TopModelGuidProperty, dialog.TopModelGuid);
					SetCurrentValue(HeightLevelTopBottomControl.TopMeasureMethodProperty, dialog.TopMeasureMethod);
					SetCurrentValue(HeightLevelTopBottomControl.KniestKaminProperty, dialog.KniestKamin);
					SetCurrentValue(HeightLevelTopBottomControl.MaxEditableHeightProperty, dialog.MaxEditableHeight);
				}
			}
		}

		/// <summary>
		/// Bitmap id of the start dialog button for the current data
		/// </summary>
		protected override int GetStartDialogButtonBitmapId()
		{
			// Any one of the eight variable flags selects 19617, and only when all eight are fixed
			// is 19615 used. The dialog id and KniestKamin variable flags are not considered here.
			return (IsBottomLevelDependencyVariable || IsTopLevelDependencyVariable || this.IsBottomOffsetVariable || IsTopOffsetVariable || 
				IsBottomLevelIdVariable || IsTopLevelIdVariable || 
				IsTopModelGuidVariable || IsBottomModelGuidVariable) ? 19617 : 19615;
		}
		/// <summary>
		/// Set icon for height dialog id
		/// </summary>
		protected override void SetCorrectIconsAccordingToData()
		{
			// The base runs first, so the two settings below are applied after it and take
			// precedence for these elements.
			base.SetCorrectIconsAccordingToData();

			// The dialog button is disabled while the dialog id is marked variable. Only
			// Dialog_1_28_MT_Skeleton_Horizontal hides the top level dependency icon; every other
			// id, including Default, shows it.
			m_ButtonHeightDialog.IsEnabled = !IsHeightDialogIdVariable;

			// top level dependency visibility
			m_IconTopLevelDependency.Visibility = this.HeightDialogId == HeightDialogId.Dialog_1_28_MT_Skeleton_Horizontal ? Visibility.Collapsed : Visibility.Visible;
		}
	}
}
