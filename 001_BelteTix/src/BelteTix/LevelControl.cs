/*
 * Builds a compact WPF row for editing a height value, with one or two level-dependency icons and
 * a button that opens a level dialog. The abstract LevelControl creates its child controls in its
 * constructor and binds the numeric edit box to its own dependency properties once initialized.
 * Static property-changed callbacks then keep the icons and bindings current. Edits reach
 * EditableHeight through the two-way binding and HeightEditationFinished, and dialog results come
 * back through SetCurrentValue in the derived class. HeightLevelControl is the bottom-only variant
 * and supplies the dialog handler, which does nothing until OnInitObjectChanged has delivered an
 * init object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Automation;

using WpfGuiHelpers;



namespace BelteTix {
	[RequiresResources(4)]
	public abstract class LevelControl : ContentControl, IWpfControlInitObjectConsumer {
		#region members

		/// <summary>
		/// Wired to the dialog button's Click event in CreateButtonHeightDialog, so each concrete
		/// subclass decides what the button opens.
		/// </summary>
		public abstract void EditUsingHeightLevelDialog(object sender, System.Windows.RoutedEventArgs e);

		/// <summary>
		/// Each property below is paired with an Is...Variable flag. All are registered in the
		/// static constructor, and only the dependency and editable-height groups have change
		/// callbacks.
		/// </summary>
		public static  System.Windows.DependencyProperty BottomLevelDependencyProperty;
		public static  System.Windows.DependencyProperty IsBottomLevelDependencyVariableProperty;
		public static  System.Windows.DependencyProperty TopLevelDependencyProperty;
		public static  System.Windows.DependencyProperty IsTopLevelDependencyVariableProperty;
		public static  System.Windows.DependencyProperty EditableHeightProperty;
		public static  System.Windows.DependencyProperty IsEditableHeightVariableProperty;
		public static  System.Windows.DependencyProperty IsEditableHeightEnabledProperty;
		public static  System.Windows.DependencyProperty IsEditableHeightInvalidProperty;
		public static  System.Windows.DependencyProperty BottomOffsetProperty;
		public static  System.Windows.DependencyProperty IsBottomOffsetVariableProperty;
		public static  System.Windows.DependencyProperty TopOffsetProperty;
		public static  System.Windows.DependencyProperty IsTopOffsetVariableProperty;
		public static  System.Windows.DependencyProperty BottomLevelIdProperty;
		public static  System.Windows.DependencyProperty IsBottomLevelIdVariableProperty;
		public static  System.Windows.DependencyProperty BottomModelGuidProperty;
		public static  System.Windows.DependencyProperty IsBottomModelGuidVariableProperty;
		public static  System.Windows.DependencyProperty TopLevelIdProperty;
		public static  System.Windows.DependencyProperty IsTopLevelIdVariableProperty;
		public static  System.Windows.DependencyProperty TopModelGuidProperty;
		public static  System.Windows.DependencyProperty IsTopModelGuidVariableProperty;

		/// <summary>
		/// Stays null until OnInitObjectChanged runs; HeightLevelControl skips its dialog while
		/// this is null.
		/// </summary>
		protected WpfControlInitObject   m_WpfControlInitObject;
		/// <summary>
		/// True gives a single dependency icon with no top icon and lets the edit box accept
		/// negative heights; it is read by InitControls and CreateDoubleEditBoxHeight during
		/// construction.
		/// </summary>
		protected bool  m_OnlyBottomLevel;
		protected DormerioEditBox   m_DoubleEditBoxHeight;
		
		protected DormerioImage   m_IconBottomLevelDependency;
		protected DormerioImage   m_IconTopLevelDependency;
		protected DormerioButton   m_ButtonHeightDialog;
		#endregion


		/// <summary>
		/// The flag is stored before InitControls because building the children reads it. The
		/// children are created here in the base constructor, before any subclass constructor body
		/// runs.
		/// </summary>
		public LevelControl( bool onlyBottomLevel) {
			m_WpfControlInitObject = null;
			m_OnlyBottomLevel = onlyBottomLevel;
			m_DoubleEditBoxHeight = null;
			m_IconBottomLevelDependency = null;
			m_IconTopLevelDependency = null;
			m_ButtonHeightDialog = null;
			
			InitControls();
		}
 


		#region notification methods

		/// <summary>
		/// Only records the new init object; the old value is ignored.
		/// </summary>
		public virtual void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue) {
			m_WpfControlInitObject = pNewValue;
		}

		/// <summary>
		/// Re-applies all four edit-box bindings each time any editable-height property changes;
		/// the null check skips the call when the edit box has not been created yet.
		/// </summary>
		public void SetEditableHeight() {
		  if(m_DoubleEditBoxHeight != null)
			  SetEditableHeightBindings();
		  }


		/// <summary>
		/// Recomputes the bottom icon from the current dependency and variable flag; does nothing
		/// to the icon when it was not created.
		/// </summary>
		public void SetBottomLevelDependencyIcon() {
		  if(m_IconBottomLevelDependency != null)
			  m_IconBottomLevelDependency.NemBitmapId = GetBottomLevelDependencyBitmapId();
			  GC.KeepAlive(this);
		}
		
		/// <summary>
		/// In the bottom-only variant the top icon is never created, so this leaves every icon as
		/// it is.
		/// </summary>
		public void SetTopLevelDependencyIcon() {
		  if(m_IconTopLevelDependency != null)
			  m_IconTopLevelDependency.NemBitmapId = GetTopLevelDependencyBitmapId();
			  GC.KeepAlive(this);
		}

		#endregion

		#region dependency property methods
		/// <summary>
		/// These CLR wrappers only forward to GetValue and SetValue. Bindings and SetCurrentValue
		/// go straight to the dependency property, so any reaction to a change must live in the
		/// registered callbacks, not in these setters.
		/// </summary>
		public  LevelDependencyEnum   BottomLevelDependency      {
			get { return (LevelDependencyEnum) GetValue(BottomLevelDependencyProperty); }
			set {
				SetValue(BottomLevelDependencyProperty, value);
			}
		}
		public bool  IsBottomLevelDependencyVariable      {
			get { return (bool) GetValue(IsBottomLevelDependencyVariableProperty); }
			set {
				SetValue(IsBottomLevelDependencyVariableProperty, value);
			}
		}
		public  LevelDependencyEnum   TopLevelDependency      {
			get { return (LevelDependencyEnum) GetValue(TopLevelDependencyProperty); }
			set {
				SetValue(TopLevelDependencyProperty, value);
			}
		}
		public bool  IsTopLevelDependencyVariable      {
			get { return (bool) GetValue(IsTopLevelDependencyVariableProperty); }
			set {
				SetValue(IsTopLevelDependencyVariableProperty, value);
			}
		}
		public double EditableHeight      {
			get { return (double) GetValue(EditableHeightProperty); }
			set {
				SetValue(EditableHeightProperty, value);
			}
		}
		public bool  IsEditableHeightVariable      {
			get { return (bool) GetValue(IsEditableHeightVariableProperty); }
			set {
				SetValue(IsEditableHeightVariableProperty, value);
			}
		}
		public bool  IsEditableHeightEnabled      {
			get { return (bool) GetValue(IsEditableHeightEnabledProperty); }
			set {
				SetValue(IsEditableHeightEnabledProperty, value);
			}
		}
		public bool IsEditableHeightInvalid      {
			get { return (bool) GetValue(IsEditableHeightInvalidProperty); }
			set {
				SetValue(IsEditableHeightInvalidProperty, value);
			}
		}
		public double BottomOffset      {
			get { return (double) GetValue(BottomOffsetProperty); }
			set {
				SetValue(BottomOffsetProperty, value);
			}
		}
		public bool  IsBottomOffsetVariable      {
			get { return (bool) GetValue(IsBottomOffsetVariableProperty); }
			set {
				SetValue(IsBottomOffsetVariableProperty, value);
			}
		}
		public double TopOffset      {
			get { return (double) GetValue(TopOffsetProperty); }
			set {
				SetValue(TopOffsetProperty, value);
			}
		}
		public bool  IsTopOffsetVariable      {
			get { return (bool) GetValue(IsTopOffsetVariableProperty); }
			set {
				SetValue(IsTopOffsetVariableProperty, value);
			}
		}
		public  int BottomLevelId      {
			get { return (int) GetValue(BottomLevelIdProperty); }
			set {
				SetValue(BottomLevelIdProperty, value);
			}
		}
		public bool  IsBottomLevelIdVariable      {
			get { return (bool) GetValue(IsBottomLevelIdVariableProperty); }
			set {
				SetValue(IsBottomLevelIdVariableProperty, value);
			}
		}
		public  System.Guid  BottomModelGuid      {
			get { return (System.Guid) GetValue(BottomModelGuidProperty); }
			set {
				SetValue(BottomModelGuidProperty, value);
			}
		}
		public bool  IsBottomModelGuidVariable      {
			get { return (bool) GetValue(IsBottomModelGuidVariableProperty); }
			set {
				SetValue(IsBottomModelGuidVariableProperty, value);
			}
		}
		public  int TopLevelId      {
			get { return (int) GetValue(TopLevelIdProperty); }
			set {
				SetValue(TopLevelIdProperty, value);
			}
		}
		public bool  IsTopLevelIdVariable      {
			get { return (bool) GetValue(IsTopLevelIdVariableProperty); }
			set {
				SetValue(IsTopLevelIdVariableProperty, value);
			}
		}
		public  System.Guid TopModelGuid      {
			get { return (System.Guid) GetValue(TopModelGuidProperty); }
			set {
				SetValue(TopModelGuidProperty, value);
			}
		}
		public bool  IsTopModelGuidVariable      {
			get { return (bool) GetValue(IsTopModelGuidVariableProperty); }
			set {
				SetValue(IsTopModelGuidVariableProperty, value);
			}
		}
		#endregion

		#region callback methods
		/// <summary>
		/// Shared by EditableHeight and its three flag properties, so a change to any of them
		/// rebinds the edit box. A null new value raises ArgumentException before the control is
		/// touched.
		/// </summary>
		public static void OnEditableHeightChanged	(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
			LevelControl	thisControl = d as LevelControl;

			if (e.NewValue == null)
				throw new System.ArgumentException("LevelControl.OnEditableHeightChanged, NewValue = " + "nullptr");

			thisControl.SetEditableHeight();
		}
		/// <summary>
		/// Also registered for IsBottomLevelDependencyVariable, so toggling the flag refreshes the
		/// bottom icon just as a new dependency does.
		/// </summary>
		public static void OnBottomLevelDependencyChanged   (DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
			LevelControl	thisControl = d as LevelControl;

			if (e.NewValue == null)
				throw new System.ArgumentException("HeightLevelControl.OnBottomLevelDependencyChanged, NewValue = " + "nullptr");

			thisControl.SetBottomLevelDependencyIcon();
		}
		/// <summary>
		/// Also registered for IsTopLevelDependencyVariable; it refreshes only the top icon.
		/// </summary>
		public static void OnTopLevelDependencyChanged      (DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
			LevelControl	thisControl = d as LevelControl;

			if (e.NewValue == null)
				throw new System.ArgumentException("HeightLevelControl.OnTopLevelDependencyChanged, NewValue = " + "nullptr");

			thisControl.SetTopLevelDependencyIcon();
		}
		#endregion

		/// <summary>
		/// Defaults are Fixed for both dependencies, 1000.0 for the height and both offsets, and
		/// true for IsEditableHeightEnabled. Properties registered with empty metadata get their
		/// type's default, such as false, 0 or an empty Guid. Offsets, level ids and model guids
		/// have no callback, so changing them updates no visuals.
		/// </summary>
		static LevelControl()  {
		BottomLevelDependencyProperty = System.Windows.DependencyProperty.Register("BottomLevelDependency", typeof(LevelDependencyEnum), typeof(LevelControl), new PropertyMetadata(LevelDependencyEnum.Fixed, OnBottomLevelDependencyChanged));
		IsBottomLevelDependencyVariableProperty = System.Windows.DependencyProperty.Register("IsBottomLevelDependencyVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata(OnBottomLevelDependencyChanged));
		TopLevelDependencyProperty = System.Windows.DependencyProperty.Register("TopLevelDependency", typeof(LevelDependencyEnum), typeof(LevelControl), new PropertyMetadata(LevelDependencyEnum.Fixed, OnTopLevelDependencyChanged));
		IsTopLevelDependencyVariableProperty = System.Windows.DependencyProperty.Register("IsTopLevelDependencyVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata(OnTopLevelDependencyChanged));
		EditableHeightProperty = System.Windows.DependencyProperty.Register("EditableHeight", typeof(double), typeof(LevelControl), new PropertyMetadata(1000.0, OnEditableHeightChanged));
		IsEditableHeightVariableProperty = System.Windows.DependencyProperty.Register("IsEditableHeightVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata(OnEditableHeightChanged));
		IsEditableHeightEnabledProperty = System.Windows.DependencyProperty.Register("IsEditableHeightEnabled", typeof(bool), typeof(LevelControl), new PropertyMetadata(true, OnEditableHeightChanged));
		IsEditableHeightInvalidProperty = System.Windows.DependencyProperty.Register("IsEditableHeightInvalid", typeof(bool), typeof(LevelControl), new PropertyMetadata(OnEditableHeightChanged));
		BottomOffsetProperty = System.Windows.DependencyProperty.Register("BottomOffset", typeof(double), typeof(LevelControl), new PropertyMetadata(1000.0));
		IsBottomOffsetVariableProperty = System.Windows.DependencyProperty.Register("IsBottomOffsetVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata());
		TopOffsetProperty = System.Windows.DependencyProperty.Register("TopOffset", typeof(double), typeof(LevelControl), new PropertyMetadata(1000.0));
		IsTopOffsetVariableProperty = System.Windows.DependencyProperty.Register("IsTopOffsetVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata());
		BottomLevelIdProperty = System.Windows.DependencyProperty.Register("BottomLevelId", typeof(int), typeof(LevelControl), new PropertyMetadata());
		IsBottomLevelIdVariableProperty = System.Windows.DependencyProperty.Register("IsBottomLevelIdVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata());
		BottomModelGuidProperty = System.Windows.DependencyProperty.Register("BottomModelGuid", typeof(System.Guid), typeof(LevelControl), new PropertyMetadata());
		IsBottomModelGuidVariableProperty = System.Windows.DependencyProperty.Register("IsBottomModelGuidVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata());
		TopLevelIdProperty = System.Windows.DependencyProperty.Register("TopLevelId", typeof(int), typeof(LevelControl), new PropertyMetadata());
		IsTopLevelIdVariableProperty = System.Windows.DependencyProperty.Register("IsTopLevelIdVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata());
		TopModelGuidProperty = System.Windows.DependencyProperty.Register("TopModelGuid", typeof(System.Guid), typeof(LevelControl), new PropertyMetadata());
		IsTopModelGuidVariableProperty = System.Windows.DependencyProperty.Register("IsTopModelGuidVariable", typeof(bool), typeof(LevelControl), new PropertyMetadata());
		}	

		#region Event handlers
		/// <summary>
		/// Bindings and icons are set up here, after construction has assigned every child field.
		/// Both methods dereference the edit box and the button without null checks.
		/// </summary>
		protected override void OnInitialized(System.EventArgs e) {
			base.OnInitialized(e);
			SetEditableHeightBindings();
			SetCorrectIconsAccordingToData();
		}

		/// <summary>
		/// Derives child automation ids from this control's own id; for example an id of "Roof"
		/// gives "Height_Roof" for the edit box and "HeightDialog_Roof" for the button.
		/// </summary>
		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer() {
		   string automationId = AutomationProperties.GetAutomationId(this);
		   m_DoubleEditBoxHeight.SetValue(System.Windows.Automation.AutomationProperties.AutomationIdProperty, "Height_" + automationId);
		   m_ButtonHeightDialog.SetValue(System.Windows.Automation.AutomationProperties.AutomationIdProperty, "HeightDialog_" + automationId);
		   GC.KeepAlive(this);
		   return base.OnCreateAutomationPeer();
		}
		#endregion

		/// <summary>
		/// Binds the edit box to this control as its source. Enabled state, variable styling and
		/// invalid styling flow one way from the control, while the value is two-way so typing
		/// updates EditableHeight. Calling this again replaces the earlier bindings on the same
		/// target properties.
		/// </summary>
		protected virtual  void SetEditableHeightBindings() {
			var		isEnabledBinding = new System.Windows.Data.Binding("IsEditableHeightEnabled");

			isEnabledBinding.Source = this;
			isEnabledBinding.Mode   = BindingMode.OneWay;

			m_DoubleEditBoxHeight.SetBinding(UIElement.IsEnabledProperty, isEnabledBinding);
			
			var valueBinding = new System.Windows.Data.Binding("EditableHeight");
			valueBinding.Source = this;
			valueBinding.Mode   = BindingMode.TwoWay;

			m_DoubleEditBoxHeight.SetBinding(DormerioEditBox.ObjectForBindingProperty, valueBinding);

			var isVariableBinding = new System.Windows.Data.Binding("IsEditableHeightVariable");
			
			isVariableBinding.Source = this;
			isVariableBinding.Mode   = BindingMode.OneWay;

			m_DoubleEditBoxHeight.SetBinding(DormerioStyles.HasVariableValueProperty, isVariableBinding);

			var isInvalidBinding = new System.Windows.Data.Binding("IsEditableHeightInvalid");
			
			isInvalidBinding.Source = this;
			isInvalidBinding.Mode   = BindingMode.OneWay;

			m_DoubleEditBoxHeight.SetBinding(DormerioStyles.HasInvalidValueProperty, isInvalidBinding);
 
			GC.KeepAlive(this);
		}
 

		/// <summary>
		/// Runs from OnInitialized; afterwards the icons are refreshed by the dependency callbacks,
		/// but the button image is not refreshed, because the id and guid flags it reads have no
		/// change callback.
		/// </summary>
		protected virtual void SetCorrectIconsAccordingToData() {
			if (m_IconBottomLevelDependency != null)
				m_IconBottomLevelDependency.NemBitmapId = GetBottomLevelDependencyBitmapId();

			if (m_IconTopLevelDependency != null)
				m_IconTopLevelDependency.NemBitmapId = GetTopLevelDependencyBitmapId();

			m_ButtonHeightDialog.BitmapId = GetStartDialogButtonBitmapId();
			
			GC.KeepAlive(this);
		}



		/// <summary>
		/// Writes back only when the box value differs from EditableHeight or Enter was pressed.
		/// For example, with EditableHeight 1000 and the box at 1200, the height becomes 1200 and
		/// the variable flag is cleared; with the box at 1000 and Enter pressed, only the flag
		/// change can have an effect. SetCurrentValue leaves any existing binding on these
		/// properties in place.
		/// </summary>
		protected void HeightEditationFinished(object sender, DormerioEditBox.EditFinishEventArgs e) {
			if (sender == m_DoubleEditBoxHeight) {
				if ((EditableHeight != m_DoubleEditBoxHeight.GetDoubleValue()) || (e.EnterPressed)) {
					SetCurrentValue(EditableHeightProperty, m_DoubleEditBoxHeight.GetDoubleValue());
	
					SetCurrentValue(IsEditableHeightVariableProperty, false);
				}
			}
		}


		/// <summary>
		/// The variable flag takes precedence over the dependency value. A value outside the listed
		/// cases falls to the default id.
		/// </summary>
		protected int GetBottomLevelDependencyBitmapId() {
			if (IsBottomLevelDependencyVariable)
				return 19613;

			 switch (BottomLevelDependency) {
				case LevelDependencyEnum.Fixed:
				  return 19601;

				case LevelDependencyEnum.BottomReference:
					return 19603;

				case LevelDependencyEnum.TopReference:
					return 19605;

				case LevelDependencyEnum.CustomBottom:
					return 19723;

				case LevelDependencyEnum.CustomTop:
					return 19725;

				case LevelDependencyEnum.Height:
					return 19727;

				default:
					return 139;
			 }
		}
			
		/// <summary>
		/// Same scheme as the bottom lookup: the first three cases use ids specific to the top
		/// side, while the custom and height cases share their ids with the bottom side.
		/// </summary>
		protected int GetTopLevelDependencyBitmapId() {
			if (IsTopLevelDependencyVariable)
				return 19613;

			 switch (TopLevelDependency) {
				case LevelDependencyEnum.Fixed:
					return 19607;

				case LevelDependencyEnum.BottomReference:
					return 19609;

				case LevelDependencyEnum.TopReference:
					return 19611;

				case LevelDependencyEnum.CustomBottom:
					return 19723;

				case LevelDependencyEnum.CustomTop:
					return 19725;

				case LevelDependencyEnum.Height:
					return 19727;

				default:
					return 139;
			 }
		}

		/// <summary>
		/// Returns one image when any of the four id or guid flags is set and another image only
		/// when none is.
		/// </summary>
		protected virtual int GetStartDialogButtonBitmapId() {

			if (IsBottomLevelIdVariable || IsTopLevelIdVariable || IsTopModelGuidVariable || IsBottomModelGuidVariable)
				return 19617;
			else
				return 19615;
		}


		/// <summary>
		/// Children docked Right stack from the right edge in the order added, so the button sits
		/// at the far right with the icon or icons to its left. The edit box is added last without
		/// a dock, so the DockPanel's default last-child fill gives it the remaining width.
		/// </summary>
		private  void InitControls() {
			Name = "HeightLevelControl";
			var		mainDockPanel = new DockPanel();
			m_ButtonHeightDialog = CreateButtonHeightDialog();
			DockPanel.SetDock(m_ButtonHeightDialog, Dock.Right);
			mainDockPanel.Children.Add(m_ButtonHeightDialog);

			// The bottom-only variant names its single icon without the bottom prefix.
			m_IconBottomLevelDependency = CreateIconLevelDependency(m_OnlyBottomLevel ? "iconLevelDependency" : "iconBottomLevelDependency");
			DockPanel.SetDock(m_IconBottomLevelDependency, Dock.Right);
			mainDockPanel.Children.Add(m_IconBottomLevelDependency);

			if (m_OnlyBottomLevel == false) {
				m_IconTopLevelDependency = CreateIconLevelDependency("iconTopLevelDependency");
				DockPanel.SetDock(m_IconTopLevelDependency, Dock.Right);
				mainDockPanel.Children.Add(m_IconTopLevelDependency);
			}
			m_DoubleEditBoxHeight = CreateDoubleEditBoxHeight();
			mainDockPanel.Children.Add(m_DoubleEditBoxHeight);
			Content = mainDockPanel;
		}

		/// <summary>
		/// The Click handler is the virtual override, so the subclass method runs even though the
		/// button is created during the base constructor.
		/// </summary>
		DormerioButton CreateButtonHeightDialog() {
			var		button = new DormerioButton();
			button.Name = "buttonHeightDialog";
			button.VerticalAlignment   = System.Windows.VerticalAlignment.Center;
			button.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			button.IsEnabled = true;
			button.TooltipTextId = 401270;
			button.Margin = new Thickness(5, 0, 1, 0);
			button.Click += EditUsingHeightLevelDialog;
			GC.KeepAlive(this);
			return button;
		}


		DormerioImage CreateIconLevelDependency(string name) {
			var		icon = new DormerioImage();
			icon.Name = name;
			icon.VerticalAlignment   = System.Windows.VerticalAlignment.Center;
			icon.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			icon.IsEnabled = true;
			icon.Margin = new Thickness(5, 0, 0, 0);
			GC.KeepAlive(this);
			return icon;
		}



		/// <summary>
		/// The range is -99999999 to 99999999 for the bottom-only variant and 0 to 99999999
		/// otherwise.
		/// </summary>
		DormerioEditBox CreateDoubleEditBoxHeight() {
			var		dormerioEditBox = new DormerioEditBox();
			dormerioEditBox.IsAutomaticUnitConversionRequired = true;
			dormerioEditBox.IsPaletteKeyDownBehavior = true;
			dormerioEditBox.Name = "doubleEditBoxHeight";
			dormerioEditBox.SetEditBoxType((int)DormerioEditBox.EditBoxTypeEnum.DoubleVal);
			dormerioEditBox.MinValue = m_OnlyBottomLevel ? -99999999.0 : 0.0;
			dormerioEditBox.MaxValue = 99999999.0;
			dormerioEditBox.IsDynamicPrecisionOn = true;
			dormerioEditBox.IsDimensionFactorOn  = true;
			dormerioEditBox.DimensionFactorType  = DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Length;
			dormerioEditBox.Precision = 4;
			// Input precision is copied from display precision, so both are 4.
			dormerioEditBox.InputPrecision = dormerioEditBox.Precision;
			dormerioEditBox.IsEnabled = true;
			// Reads EditableHeight during construction, when it still holds its registered default
			// of 1000.0 unless something has already set it.
			dormerioEditBox.DefaultValue = EditableHeight;
			// The two-level variant gets an extended tooltip, while the bottom-only variant resets
			// to its own base tooltip instead.
			dormerioEditBox.IsTooltipExtensionRequired = (m_OnlyBottomLevel == false);
			if( m_OnlyBottomLevel ) {
			  dormerioEditBox.ResetBaseToolTip(401248);
			}
			dormerioEditBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			dormerioEditBox.EditationHasFinishedEvent += HeightEditationFinished;
			GC.KeepAlive(this);
		return dormerioEditBox;

		}

	}


	public class HeightLevelControl : LevelControl {
		/// <summary>
		/// Passing true builds the bottom-only layout: one dependency icon, no top icon and a
		/// height range that allows negative values.
		/// </summary>
		public HeightLevelControl() : base(true) {
		}

		/// <summary>
		/// Opens the default height dialog with this control's levels; only a confirmed dialog
		/// writes the levels back.
		/// </summary>
		public override void EditUsingHeightLevelDialog(object sender, System.Windows.RoutedEventArgs e) {
			// Without an init object the click has no effect.
			if (m_WpfControlInitObject != null) {
				HeightLevelTopBottomDialogWrapper dialog = new HeightLevelTopBottomDialogWrapper(m_WpfControlInitObject,
					this.IsEditableHeightEnabled, HeightDialogId.Default, 0.0,
					this.TopOffset, this.TopLevelDependency, HeightMeasureMethodEnum.Parallel, this.TopLevelId, this.TopModelGuid,
					this.BottomOffset, HeightMeasureMethodEnum.Parallel, this.BottomLevelDependency, this.BottomLevelId, this.BottomModelGuid,
					KniestKamin.Normal);
				// On confirmation all eight level values are replaced. The dependency writes also
				// run the icon callbacks: the bottom icon is refreshed, and the top refresh does
				// nothing because this variant has no top icon.
				if (dialog.ShowDialog()) {
					SetCurrentValue(LevelControl.BottomOffsetProperty, dialog.BottomOffset);
					SetCurrentValue(LevelControl.BottomLevelDependencyProperty, dialog.BottomLevelDependency);
					SetCurrentValue(LevelControl.BottomLevelIdProperty, dialog.BottomLevelId);
					SetCurrentValue(LevelControl.BottomModelGuidProperty, dialog.BottomModelGuid);
					SetCurrentValue(LevelControl.TopOffsetProperty, dialog.TopOffset);
					SetCurrentValue(LevelControl.TopLevelDependencyProperty, dialog.TopLevelDependency);
					SetCurrentValue(LevelControl.TopLevelIdProperty, dialog.TopLevelId);
					SetCurrentValue(LevelControl.TopModelGuidProperty, dialog.TopModelGuid);
				}
			}
		}
	}
}
