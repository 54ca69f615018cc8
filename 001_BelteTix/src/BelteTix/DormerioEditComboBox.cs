/*
 * Keeps a numeric or text edit box and a drop-down list in step, both in the settings applied to
 * the box and in the value shown. OnInitialized sets the item template selector and subscribes
 * onLoaded; OnApplyTemplate finds PART_EditableTextBox and pushes this control's settings into it;
 * onLoaded then builds the shared entry list m_EditableComboItemsList and makes it the
 * ItemsSource. After that, typed text committed by Return or by losing focus or the mouse flows
 * into the list through AddNewItem, and a picked entry flows back into the edit part through
 * changeSelectionThroughData and SetSelectionAccordingTheData. The m_FreezesUpdate flag is shared
 * state: while it is set, property callbacks and selection changes are ignored so that a batch
 * copy does not trigger itself.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObvoNia.MVVM;
using WpfGuiHelpers;

namespace BelteTix
{
	/// <summary>
	/// Editable drop-down that forwards its number, unit, precision and format settings to a
	/// DormerioEditBox template part. On load it turns plain ComboBoxItem entries into a list of
	/// fixed entries. Entries typed by the user are then kept right after the fixed ones, up to
	/// UserAddedItemsCount of them.
	/// </summary>
	public class DormerioEditComboBox : WPFInPlaceList
	{
		/// <summary>
		/// Stays null until OnApplyTemplate or OnSelectionChanged finds the template part; every
		/// forwarding and value write checks it first, so before the template is applied those
		/// steps do nothing.
		/// </summary>
		public DormerioEditBox ComboEditPart;
		/// <summary>
		/// Forwarded to the edit part's IsPaletteKeyDownBehavior, where it decides whether Return
		/// is marked handled in EditPart_KeyDown; the constructor sets
		/// DormerioComboBox.IsPaletteKeyDownBehaviorProperty on this control separately.
		/// </summary>
		public static DependencyProperty IsEditBoxPaletteKeyDownBehaviorProperty = DependencyProperty.Register ("IsEditBoxPaletteKeyDownBehavior", typeof (bool), typeof (DormerioEditComboBox), new FrameworkPropertyMetadata (false));
		public static DependencyProperty ControlContentStatusProperty = DependencyProperty.Register ("ControlContentStatus", typeof (DormerioEditBox.ControlContentStatusEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty EditBoxTypeProperty = DependencyProperty.Register ("EditBoxType", typeof (DormerioEditBox.EditBoxTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty FormatStringProperty = DependencyProperty.Register ("FormatString", typeof (string), typeof (DormerioEditComboBox));
		/// <summary>
		/// Typed as object so that XAML can supply the limit as text; the getter passes the stored
		/// value through CorrectObject before it reaches the edit part.
		/// </summary>
		public static DependencyProperty MinValueProperty = DependencyProperty.Register ("MinValue", typeof (object), typeof (DormerioEditComboBox));
		public static DependencyProperty MaxValueProperty = DependencyProperty.Register ("MaxValue", typeof (object), typeof (DormerioEditComboBox));
		/// <summary>
		/// This property, IsTooltipExtensionRequired and IsConfigReinitialisationRequired are the
		/// only ones with OnPropertyChanged; changes to any other setting after the template is
		/// applied reach the edit part only on the next CopyPropertiesToEditPart run.
		/// </summary>
		public static DependencyProperty IsDimensionFactorOnProperty = DependencyProperty.Register ("IsDimensionFactorOn", typeof (bool), typeof (DormerioEditComboBox), new PropertyMetadata (false, new PropertyChangedCallback (OnPropertyChanged)));
		public static DependencyProperty IsAutomaticUnitConversionRequiredProperty = DependencyProperty.Register ("IsAutomaticUnitConversionRequired", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty MinStringLengthProperty = DependencyProperty.Register ("MinStringLength", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty MaxStringLengthProperty = DependencyProperty.Register ("MaxStringLength", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty DisplayFormatTypeProperty = DependencyProperty.Register ("DisplayFormatType", typeof (DormerioEditBox.DisplayFormatTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty IsSelectionOnProperty = DependencyProperty.Register ("IsSelectionOn", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty PrecisionProperty = DependencyProperty.Register ("Precision", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty ImperialPrecisionProperty = DependencyProperty.Register ("ImperialPrecision", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty InputPrecisionProperty = DependencyProperty.Register ("InputPrecision", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty IsDynamicPrecisionOnProperty = DependencyProperty.Register ("IsDynamicPrecisionOn", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty FrontTextSequenceProperty = DependencyProperty.Register ("FrontTextSequence", typeof (string), typeof (DormerioEditComboBox));
		public static DependencyProperty EndTextSequenceProperty = DependencyProperty.Register ("EndTextSequence", typeof (string), typeof (DormerioEditComboBox));
		public static DependencyProperty TailTextProperty = DependencyProperty.Register ("TailText", typeof (string), typeof (DormerioEditComboBox));
		public static DependencyProperty IllegalCharactersProperty = DependencyProperty.Register ("IllegalCharacters", typeof (string), typeof (DormerioEditComboBox));
		public static DependencyProperty BoundedAttributeProperty = DependencyProperty.Register ("BoundedAttribute", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty DimensionFactorTypeProperty = DependencyProperty.Register ("DimensionFactorType", typeof (DormerioEditBox.DimensionFactorTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty IsAutomaticFocusOnProperty = DependencyProperty.Register ("IsAutomaticFocusOn", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty IsUnitDisplayedOnProperty = DependencyProperty.Register ("IsUnitDisplayedOn", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty DisplayedUnitTypeProperty = DependencyProperty.Register ("DisplayedUnitType", typeof (DormerioEditBox.DisplayedUnitTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty UnitConversionTypeProperty = DependencyProperty.Register ("UnitConversionType", typeof (DormerioEditBox.UnitConversionTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty MetricalUnitTypeProperty = DependencyProperty.Register ("MetricalUnitType", typeof (DormerioEditBox.Metrical_UnitTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty RoyalUnitTypeProperty = DependencyProperty.Register ("RoyalUnitType", typeof (DormerioEditBox.Royal_UnitTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty RoyalFractionTypeProperty = DependencyProperty.Register ("RoyalFractionType", typeof (DormerioEditBox.Royal_FractionTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty AngleUnitTypeProperty = DependencyProperty.Register ("AngleUnitType", typeof (DormerioEditBox.Angle_UnitTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty CurrencyUnitTypeProperty = DependencyProperty.Register ("CurrencyUnitType", typeof (DormerioEditBox.Currency_UnitTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty BoundaryRestrictionTypeProperty = DependencyProperty.Register ("BoundaryRestrictionType", typeof (DormerioEditBox.BoundaryRestrictionTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty InputCheckTypeProperty = DependencyProperty.Register ("InputCheckType", typeof (DormerioEditBox.InputCheckTypeEnum), typeof (DormerioEditComboBox));
		/// <summary>
		/// Defaults to true, unlike the other two callback-backed flags, which default to false.
		/// </summary>
		public static DependencyProperty IsTooltipExtensionRequiredProperty = DependencyProperty.Register ("IsTooltipExtensionRequired", typeof (bool), typeof (DormerioEditComboBox), new PropertyMetadata (true, new PropertyChangedCallback (OnPropertyChanged)));
		public static DependencyProperty IsConfigReinitialisationRequiredProperty = DependencyProperty.Register ("IsConfigReinitialisationRequired", typeof (bool), typeof (DormerioEditComboBox), new PropertyMetadata (false, new PropertyChangedCallback (OnPropertyChanged)));
		public static DependencyProperty IsExitFlagOnEnterProperty = DependencyProperty.Register ("IsExitFlagOnEnter", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty IsPreserveEmptySpacesOnProperty = DependencyProperty.Register ("IsPreserveEmptySpacesOn", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty ConverterGuidProperty = DependencyProperty.Register ("ConverterGuid", typeof (Guid), typeof (DormerioEditComboBox));
		public static DependencyProperty PropertyItemIdentificatorProperty = DependencyProperty.Register ("PropertyItemIdentificator", typeof (Guid), typeof (DormerioEditComboBox));
		public static DependencyProperty EditBoxValidatorProperty = DependencyProperty.Register ("EditBoxValidator", typeof (IEditBoxValidator), typeof (DormerioEditComboBox));
		public static DependencyProperty ExternalValidationTypeProperty = DependencyProperty.Register ("ExternalValidationType", typeof (DormerioEditBox.ExternalValidationTypeEnum), typeof (DormerioEditComboBox));
		public static DependencyProperty ContentIsVariableProperty = DependencyProperty.Register ("ContentIsVariable", typeof (bool), typeof (DormerioEditComboBox));
		public static DependencyProperty EditableTextAlignmentProperty = DependencyProperty.Register ("EditableTextAlignment", typeof (TextAlignment), typeof (DormerioEditComboBox));
		/// <summary>
		/// Holds the selected value typed after the edit part's EditBoxType: an int for IntVal, a
		/// double for DoubleVal and a string otherwise, as set by changeSelectionThroughData and
		/// onLoaded.
		/// </summary>
		public static DependencyProperty SelectedItemDataProperty = DependencyProperty.Register ("SelectedItemData", typeof (object), typeof (DormerioEditComboBox));
		public static DependencyProperty ShowSymbolOffProperty = DependencyProperty.Register ("ShowSymbolOff", typeof (bool), typeof (DormerioEditComboBox));
		/// <summary>
		/// Number of leading entries that came from XAML ComboBoxItems; onLoaded sets it and
		/// AddNewItem inserts user entries at this index.
		/// </summary>
		public static DependencyProperty FixedItemsCountProperty = DependencyProperty.Register ("FixedItemsCount", typeof (int), typeof (DormerioEditComboBox));
		/// <summary>
		/// Upper bound on entries kept after the fixed ones; zero turns adding off in AddNewItem,
		/// and onLoaded forces zero when CanAddNewItem is false.
		/// </summary>
		public static DependencyProperty UserAddedItemsCountProperty = DependencyProperty.Register ("UserAddedItemsCount", typeof (int), typeof (DormerioEditComboBox));
		public static DependencyProperty CanAddNewItemProperty = DependencyProperty.Register ("CanAddNewItem", typeof (bool), typeof (DormerioEditComboBox));
		/// <summary>
		/// Handed to each deletable entry created by AddNewItem; when it is null those entries get
		/// BuiltInDeleteItemCommand instead.
		/// </summary>
		public static DependencyProperty DeleteItemCommandProperty = DependencyProperty.Register ("DeleteItemCommand", typeof (ICommand), typeof (DormerioEditComboBox), new PropertyMetadata (new PropertyChangedCallback (OnDeleteEditableTextItemFromList)));

		/// <summary>
		/// Either the ItemsSource itself, when it has this collection type, or a list built from
		/// Items in onLoaded; after onLoaded it is the same object as ItemsSource, so inserts and
		/// removals show in the drop-down at once.
		/// </summary>
		public ObservableCollection <DormerioItemsControlEditableTextItem> m_EditableComboItemsList;

		/// <summary>
		/// Set only for the length of CopyPropertiesToEditPart, so that OnPropertyChanged and
		/// OnSelectionChanged ignore the changes made during the copy.
		/// </summary>
		protected bool m_FreezesUpdate;

		/// <summary>
		/// Raised by changeSelectionThroughData only after a picked entry has been converted and
		/// written into the edit part.
		/// </summary>
		public event EventHandler <EventArgs> SelectionUpdated;

		public bool IsEditBoxPaletteKeyDownBehavior
		{
			get
			{
				return ((bool) GetValue (IsEditBoxPaletteKeyDownBehaviorProperty));
			}

			set
			{
				SetValue (IsEditBoxPaletteKeyDownBehaviorProperty, value);
			}
		}

		public DormerioEditBox.ControlContentStatusEnum ControlContentStatus
		{
			get
			{
				return (DormerioEditBox.ControlContentStatusEnum) GetValue (ControlContentStatusProperty);
			}

			set
			{
				SetValue (ControlContentStatusProperty, value);
			}
		}

		public DormerioEditBox.EditBoxTypeEnum EditBoxType
		{
			get
			{
				return (DormerioEditBox.EditBoxTypeEnum) GetValue (EditBoxTypeProperty);
			}

			set
			{
				SetValue (EditBoxTypeProperty, value);
			}
		}

		public string FormatString
		{
			get
			{
				return ((string) GetValue (FormatStringProperty));
			}

			set
			{
				SetValue (FormatStringProperty, value);
			}
		}

		public object MinValue
		{
			get
			{
				// Example: a XAML value of "2.5" comes back as the double 2.5 whatever the current
				// culture, and the constructor default comes back as -2147483648.0.
				return (CorrectObject (GetValue (MinValueProperty)));
			}

			set
			{
				SetValue (MinValueProperty, value);
			}
		}

		public object MaxValue
		{
			get
			{
				// Read the same way as MinValue, so both limits reach the edit part as doubles or
				// unchanged null or empty values.
				return (CorrectObject (GetValue (MaxValueProperty)));
			}

			set
			{
				SetValue (MaxValueProperty, value);
			}
		}

		public bool IsDimensionFactorOn
		{
			get
			{
				return ((bool) GetValue (IsDimensionFactorOnProperty));
			}

			set
			{
				SetValue (IsDimensionFactorOnProperty, value);
			}
		}

		public bool IsAutomaticUnitConversionRequired
		{
			get
			{
				return ((bool) GetValue (IsAutomaticUnitConversionRequiredProperty));
			}

			set
			{
				SetValue (IsAutomaticUnitConversionRequiredProperty, value);
			}
		}

		public int MinStringLength
		{
			get
			{
				return ((int) GetValue (MinStringLengthProperty));
			}

			set
			{
				SetValue (MinStringLengthProperty, value);
			}
		}

		public int MaxStringLength
		{
			get
			{
				return ((int) GetValue (MaxStringLengthProperty));
			}

			set
			{
				SetValue (MaxStringLengthProperty, value);
			}
		}

		public DormerioEditBox.DisplayFormatTypeEnum DisplayFormatType
		{
			get
			{
				return (DormerioEditBox.DisplayFormatTypeEnum) GetValue (DisplayFormatTypeProperty);
			}

			set
			{
				SetValue (DisplayFormatTypeProperty, value);
			}
		}

		public bool IsSelectionOn
		{
			get
			{
				return ((bool) GetValue (IsSelectionOnProperty));
			}

			set
			{
				SetValue (IsSelectionOnProperty, value);
			}
		}

		public int Precision
		{
			get
			{
				return ((int) GetValue (PrecisionProperty));
			}

			set
			{
				SetValue (PrecisionProperty, value);
			}
		}

		public int ImperialPrecision
		{
			get
			{
				return ((int) GetValue (ImperialPrecisionProperty));
			}

			set
			{
				SetValue (ImperialPrecisionProperty, value);
			}
		}

		public int InputPrecision
		{
			get
			{
				return ((int) GetValue (InputPrecisionProperty));
			}

			set
			{
				SetValue (InputPrecisionProperty, value);
			}
		}

		public bool IsDynamicPrecisionOn
		{
			get
			{
				return ((bool) GetValue (IsDynamicPrecisionOnProperty));
			}

			set
			{
				SetValue (IsDynamicPrecisionOnProperty, value);
			}
		}

		public string FrontTextSequence
		{
			get
			{
				return ((string) GetValue (FrontTextSequenceProperty));
			}

			set
			{
				SetValue (FrontTextSequenceProperty, value);
			}
		}

		public string EndTextSequence
		{
			get
			{
				return ((string) GetValue (EndTextSequenceProperty));
			}

			set
			{
				SetValue (EndTextSequenceProperty, value);
			}
		}

		public string TailText
		{
			get
			{
				return ((string) GetValue (TailTextProperty));
			}

			set
			{
				SetValue (TailTextProperty, value);
			}
		}

		public string IllegalCharacters
		{
			get
			{
				return ((string) GetValue (IllegalCharactersProperty));
			}

			set
			{
				SetValue (IllegalCharactersProperty, value);
			}
		}

		public int BoundedAttribute
		{
			get
			{
				return ((int) GetValue (BoundedAttributeProperty));
			}

			set
			{
				SetValue (BoundedAttributeProperty, value);
			}
		}

		public DormerioEditBox.DimensionFactorTypeEnum DimensionFactorType
		{
			get
			{
				return (DormerioEditBox.DimensionFactorTypeEnum) GetValue (DimensionFactorTypeProperty);
			}

			set
			{
				SetValue (DimensionFactorTypeProperty, value);
			}
		}

		public bool IsAutomaticFocusOn
		{
			get
			{
				return ((bool) GetValue (IsAutomaticFocusOnProperty));
			}

			set
			{
				SetValue (IsAutomaticFocusOnProperty, value);
			}
		}

		public bool IsUnitDisplayedOn
		{
			get
			{
				return ((bool) GetValue (IsUnitDisplayedOnProperty));
			}

			set
			{
				SetValue (IsUnitDisplayedOnProperty, value);
			}
		}

		public DormerioEditBox.DisplayedUnitTypeEnum DisplayedUnitType
		{
			get
			{
				return (DormerioEditBox.DisplayedUnitTypeEnum) GetValue (DisplayedUnitTypeProperty);
			}

			set
			{
				SetValue (DisplayedUnitTypeProperty, value);
			}
		}

		public DormerioEditBox.UnitConversionTypeEnum UnitConversionType
		{
			get
			{
				return (DormerioEditBox.UnitConversionTypeEnum) GetValue (UnitConversionTypeProperty);
			}

			set
			{
				SetValue (UnitConversionTypeProperty, value);
			}
		}

		public DormerioEditBox.Metrical_UnitTypeEnum MetricalUnitType
		{
			get
			{
				return (DormerioEditBox.Metrical_UnitTypeEnum) GetValue (MetricalUnitTypeProperty);
			}

			set
			{
				SetValue (MetricalUnitTypeProperty, value);
			}
		}

		public DormerioEditBox.Royal_UnitTypeEnum RoyalUnitType
		{
			get
			{
				return (DormerioEditBox.Royal_UnitTypeEnum) GetValue (RoyalUnitTypeProperty);
			}

			set
			{
				SetValue (RoyalUnitTypeProperty, value);
			}
		}

		public DormerioEditBox.Royal_FractionTypeEnum RoyalFractionType
		{
			get
			{
				return (DormerioEditBox.Royal_FractionTypeEnum) GetValue (RoyalFractionTypeProperty);
			}

			set
			{
				SetValue (RoyalFractionTypeProperty, value);
			}
		}

		public DormerioEditBox.Angle_UnitTypeEnum AngleUnitType
		{
			get
			{
				return (DormerioEditBox.Angle_UnitTypeEnum) GetValue (AngleUnitTypeProperty);
			}

			set
			{
				SetValue (AngleUnitTypeProperty, value);
			}
		}

		public DormerioEditBox.Currency_UnitTypeEnum CurrencyUnitType
		{
			get
			{
				return (DormerioEditBox.Currency_UnitTypeEnum) GetValue (CurrencyUnitTypeProperty);
			}

			set
			{
				SetValue (CurrencyUnitTypeProperty, value);
			}
		}

		public DormerioEditBox.BoundaryRestrictionTypeEnum BoundaryRestrictionType
		{
			get
			{
				return (DormerioEditBox.BoundaryRestrictionTypeEnum) GetValue (BoundaryRestrictionTypeProperty);
			}

			set
			{
				SetValue (BoundaryRestrictionTypeProperty, value);
			}
		}

		public DormerioEditBox.InputCheckTypeEnum InputCheckType
		{
			get
			{
				return (DormerioEditBox.InputCheckTypeEnum) GetValue (InputCheckTypeProperty);
			}

			set
			{
				SetValue (InputCheckTypeProperty, value);
			}
		}

		public bool IsTooltipExtensionRequired
		{
			get
			{
				return ((bool) GetValue (IsTooltipExtensionRequiredProperty));
			}

			set
			{
				SetValue (IsTooltipExtensionRequiredProperty, value);
			}
		}

		public bool IsConfigReinitialisationRequired
		{
			get
			{
				return ((bool) GetValue (IsConfigReinitialisationRequiredProperty));
			}

			set
			{
				SetValue (IsConfigReinitialisationRequiredProperty, value);
			}
		}

		public bool IsExitFlagOnEnter
		{
			get
			{
				return ((bool) GetValue (IsExitFlagOnEnterProperty));
			}

			set
			{
				SetValue (IsExitFlagOnEnterProperty, value);
			}
		}

		public bool IsPreserveEmptySpacesOn
		{
			get
			{
				return ((bool) GetValue (IsPreserveEmptySpacesOnProperty));
			}

			set
			{
				SetValue (IsPreserveEmptySpacesOnProperty, value);
			}
		}

		public Guid ConverterGuid
		{
			get
			{
				return ((Guid) GetValue (ConverterGuidProperty));
			}

			set
			{
				SetValue (ConverterGuidProperty, value);
			}
		}

		public Guid PropertyItemIdentificator
		{
			get
			{
				return ((Guid) GetValue (PropertyItemIdentificatorProperty));
			}

			set
			{
				SetValue (PropertyItemIdentificatorProperty, value);
			}
		}

		public IEditBoxValidator EditBoxValidator
		{
			get
			{
				return ((IEditBoxValidator) GetValue (EditBoxValidatorProperty));
			}

			set
			{
				SetValue (EditBoxValidatorProperty, value);
			}
		}

		public DormerioEditBox.ExternalValidationTypeEnum ExternalValidationType
		{
			get
			{
				return (DormerioEditBox.ExternalValidationTypeEnum) GetValue (ExternalValidationTypeProperty);
			}

			set
			{
				SetValue (ExternalValidationTypeProperty, value);
			}
		}

		public bool ContentIsVariable
		{
			get
			{
				return ((bool) GetValue (ContentIsVariableProperty));
			}

			set
			{
				SetValue (ContentIsVariableProperty, value);
			}
		}

		public TextAlignment EditableTextAlignment
		{
			get
			{
				return (TextAlignment) GetValue (EditableTextAlignmentProperty);
			}

			set
			{
				SetValue (EditableTextAlignmentProperty, value);
			}
		}

		public object SelectedItemData
		{
			get
			{
				return (GetValue (SelectedItemDataProperty));
			}

			set
			{
				SetValue (SelectedItemDataProperty, value);
			}
		}

		public bool ShowSymbolOff
		{
			get
			{
				return ((bool) GetValue (ShowSymbolOffProperty));
			}

			set
			{
				SetValue (ShowSymbolOffProperty, value);
			}
		}

		public int FixedItemsCount
		{
			get
			{
				return ((int) GetValue (FixedItemsCountProperty));
			}

			set
			{
				SetValue (FixedItemsCountProperty, value);
			}
		}

		public int UserAddedItemsCount
		{
			get
			{
				return ((int) GetValue (UserAddedItemsCountProperty));
			}

			set
			{
				SetValue (UserAddedItemsCountProperty, value);
			}
		}


		public bool CanAddNewItem
		{
			get
			{
				return ((bool) GetValue (CanAddNewItemProperty));
			}

			set
			{
				SetValue (CanAddNewItemProperty, value);
			}
		}

		public ICommand DeleteItemCommand
		{
			get
			{
				return ((ICommand) GetValue (DeleteItemCommandProperty));
			}
			set
			{
				SetValue (DeleteItemCommandProperty, value);
			}
		}

		/// <summary>
		/// Uses SetCurrentValue for every default so that a value later given by a binding or by
		/// XAML still wins over it; if any step throws, the finally block calls Dispose(true)
		/// before the exception leaves.
		/// </summary>
		public DormerioEditComboBox ()
		{
			ComboEditPart = null;

			m_EditableComboItemsList = null;

			bool bReady = false;

			try
			{
				ComboEditPart = null;

				m_FreezesUpdate = false;

				// Both counts start at zero, so no typed entry is kept until UserAddedItemsCount
				// is given a positive value.
				SetCurrentValue (UserAddedItemsCountProperty, 0);
				SetCurrentValue (FixedItemsCountProperty, 0);

				SetCurrentValue (CanAddNewItemProperty, true);

				SetCurrentValue (EditableTextAlignmentProperty, TextAlignment.Center);

				// The default range spans the whole int range as doubles, from -2147483648.0 to
				// 2147483647.0.
				SetCurrentValue (MinValueProperty, Convert.ToDouble (Int32.MinValue));
				SetCurrentValue (MaxValueProperty, Convert.ToDouble (Int32.MaxValue));

				SetCurrentValue (BoundedAttributeProperty, -1);

				SetCurrentValue (IsAutomaticUnitConversionRequiredProperty, false);

				SetCurrentValue (IsSelectionOnProperty, true);

				SetCurrentValue (DimensionFactorTypeProperty, DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Undefined);

				SetCurrentValue (DisplayFormatTypeProperty, DormerioEditBox.DisplayFormatTypeEnum.Default);

				SetCurrentValue (UnitConversionTypeProperty, DormerioEditBox.UnitConversionTypeEnum.UCT_Undefined);

				SetCurrentValue (MetricalUnitTypeProperty, DormerioEditBox.Metrical_UnitTypeEnum.MUT_Undefined);

				SetCurrentValue (RoyalUnitTypeProperty, DormerioEditBox.Royal_UnitTypeEnum.RUT_Undefined);

				SetCurrentValue (RoyalFractionTypeProperty, DormerioEditBox.Royal_FractionTypeEnum.RFT_Undefined);

				SetCurrentValue (AngleUnitTypeProperty, DormerioEditBox.Angle_UnitTypeEnum.AUT_Undefined);

				SetCurrentValue (CurrencyUnitTypeProperty, DormerioEditBox.Currency_UnitTypeEnum.CUT_Undefined);

				SetCurrentValue (BoundaryRestrictionTypeProperty, DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_Default);

				SetCurrentValue (InputCheckTypeProperty, DormerioEditBox.InputCheckTypeEnum.InputCheck_General);

				SetCurrentValue (DisplayedUnitTypeProperty, DormerioEditBox.DisplayedUnitTypeEnum.UnitType_Undefined);

				SetCurrentValue (EditBoxValidatorProperty, null);

				SetCurrentValue (IsAutomaticFocusOnProperty, false);

				SetCurrentValue (IsUnitDisplayedOnProperty, false);

				SetCurrentValue (ConverterGuidProperty, Guid.Empty);

				SetCurrentValue (PropertyItemIdentificatorProperty, Guid.Empty);

				SetCurrentValue (ExternalValidationTypeProperty, DormerioEditBox.ExternalValidationTypeEnum.NoExternalValidation);

				SetCurrentValue (FormatStringProperty, "%s");

				SetCurrentValue (ControlContentStatusProperty, DormerioEditBox.ControlContentStatusEnum.Content_IsOk);

				SetCurrentValue (IsDynamicPrecisionOnProperty, false);

				// Sets the DormerioComboBox property on this control itself, apart from
				// IsEditBoxPaletteKeyDownBehavior, which goes to the edit part.
				SetCurrentValue (DormerioComboBox.IsPaletteKeyDownBehaviorProperty, false);

				SetCurrentValue (IsExitFlagOnEnterProperty, false);

				SetCurrentValue (IsPreserveEmptySpacesOnProperty, false);

				SetCurrentValue (PrecisionProperty, 0);

				SetCurrentValue (ImperialPrecisionProperty, -1);

				SetCurrentValue (InputPrecisionProperty, 0);

				SetCurrentValue (MinStringLengthProperty, 0);

				// The default text length range is 0 to 1023 characters.
				SetCurrentValue (MaxStringLengthProperty, 1023);

				SetCurrentValue (ContentIsVariableProperty, false);

				bReady = true;
			}
			finally
			{
				if (! bReady)
					Dispose (true);
			}
		}

		/// <summary>
		/// Read by OnPropertyChanged and OnSelectionChanged to skip work while a batch copy runs.
		/// </summary>
		public bool IsUpdateFrozen ()
		{
			return (m_FreezesUpdate);
		}

		public void FreezesUpdate (bool freeze)
		{
			m_FreezesUpdate = freeze;
		}

		/// <summary>
		/// Returns null when no template is applied yet, or when the named part is missing or is
		/// not a DormerioEditBox.
		/// </summary>
		public DormerioEditBox GetComboEditPart ()
		{
			if (Template != null)
			{
				object editPartObject = Template.FindName ("PART_EditableTextBox", this);
				if (editPartObject != null)
					return (editPartObject as DormerioEditBox);
			}
			return null;
		}

		public override void OnApplyTemplate ()
		{
			// The base template handling runs only while no edit part has been found yet; once
			// ComboEditPart is set, later calls skip it.
			if (ComboEditPart == null)
				base.OnApplyTemplate ();

			if (Template != null)
			{
				object editPartObject = Template.FindName ("PART_EditableTextBox", this);

				// The first DormerioEditBox found is kept. A later template lookup does not replace
				// it.
				if ((editPartObject != null) && (ComboEditPart == null))
					ComboEditPart = editPartObject as DormerioEditBox;
			}

			// Runs on every template application, so the edit part gets the current settings even
			// if they changed after the previous copy.
			CopyPropertiesToEditPart ();

			// Listens on the whole control, so Return is caught wherever the key event bubbles
			// from inside the combo.
			this.KeyDown += new KeyEventHandler (EditPart_KeyDown);
		}				

		/// <summary>
		/// The edit part's own change callbacks are switched off and this control is frozen for the
		/// whole copy, so that each assignment does not reconfigure the box or call back into this
		/// method; the box is configured once, with ConfigureEditBoxUpToProperties, after all
		/// values are in.
		/// </summary>
		public virtual void CopyPropertiesToEditPart ()
		{
			DormerioEditBox editBoxPart = ComboEditPart;

			if (editBoxPart != null)
			{
				// The earlier callback state is saved and restored afterwards rather than forced
				// on, so a caller that had it off keeps it off.
				bool isActivatePropertyChangedCallbackActive = editBoxPart.GetActivatePropertyChangedCallbackState ();

				ComboEditPart.SetActivatePropertyChangedCallbackState (false);

				FreezesUpdate (true);

				ComboEditPart.EditBoxType = EditBoxType;

				ComboEditPart.IsAutomaticUnitConversionRequired = IsAutomaticUnitConversionRequired;

				ComboEditPart.ControlContentStatus = ControlContentStatus;

				ComboEditPart.DisplayFormatType = DisplayFormatType;

				ComboEditPart.DimensionFactorType = DimensionFactorType;

				ComboEditPart.IsAutomaticFocusOn = IsAutomaticFocusOn;

				ComboEditPart.IsUnitDisplayedOn = IsUnitDisplayedOn;

				ComboEditPart.DisplayedUnitType = DisplayedUnitType;

				ComboEditPart.IsDimensionFactorOn = IsDimensionFactorOn;

				ComboEditPart.UnitConversionType = UnitConversionType;

				ComboEditPart.MetricalUnitType = MetricalUnitType;

				ComboEditPart.RoyalUnitType = RoyalUnitType;

				ComboEditPart.RoyalFractionType = RoyalFractionType;

				ComboEditPart.AngleUnitType = AngleUnitType;

				ComboEditPart.CurrencyUnitType = CurrencyUnitType;

				ComboEditPart.BoundaryRestrictionType = BoundaryRestrictionType;

				// String settings are copied only when set on this control; a null leaves whatever
				// the edit part already holds.
				if (FormatString != null)
				{
					ComboEditPart.FormatString = FormatString;
				}

				// Both limits go through the CorrectObject getters, so a text limit arrives as a
				// double.
				ComboEditPart.MinValue = MinValue;

				ComboEditPart.MaxValue = MaxValue;

				ComboEditPart.MinStringLength = MinStringLength;

				ComboEditPart.MaxStringLength = MaxStringLength;

				ComboEditPart.DisplayFormatType = DisplayFormatType;

				ComboEditPart.IsSelectionOn = IsSelectionOn;

				ComboEditPart.Precision = Precision;

				ComboEditPart.ImperialPrecision = ImperialPrecision;

				ComboEditPart.InputPrecision = InputPrecision;

				ComboEditPart.IsDynamicPrecisionOn = IsDynamicPrecisionOn;

				if (FrontTextSequence != null)
				{
					ComboEditPart.FrontTextSequence = FrontTextSequence;
				}

				if (EndTextSequence != null)
				{
					ComboEditPart.EndTextSequence = EndTextSequence;
				}

				if (TailText != null)
				{
					ComboEditPart.TailText = TailText;
				}

				if (IllegalCharacters != null)
				{
					ComboEditPart.IllegalCharacters = IllegalCharacters;
				}

				ComboEditPart.BoundedAttribute = BoundedAttribute;

				ComboEditPart.InputCheckType = InputCheckType;

				ComboEditPart.IsTooltipExtensionRequired = IsTooltipExtensionRequired;

				ComboEditPart.IsConfigReinitialisationRequired = IsConfigReinitialisationRequired;

				ComboEditPart.IsExitFlagOnEnter = IsExitFlagOnEnter;

				ComboEditPart.IsPreserveEmptySpacesOn = IsPreserveEmptySpacesOn;

				// The edit part's IsPaletteKeyDownBehavior takes its value from
				// IsEditBoxPaletteKeyDownBehavior, not from the DormerioComboBox property set in
				// the constructor.
				ComboEditPart.IsPaletteKeyDownBehavior = IsEditBoxPaletteKeyDownBehavior;

				ComboEditPart.ExternalValidationType = ExternalValidationType;

				ComboEditPart.ConverterGuid = ConverterGuid;

				ComboEditPart.PropertyItemIdentificator = PropertyItemIdentificator;

				ComboEditPart.EditBoxValidator = EditBoxValidator;

				// ContentIsVariable on the edit part comes from the DormerioStyles attached value
				// on this control, not from this control's own ContentIsVariable property.
				ComboEditPart.ContentIsVariable = DormerioStyles.GetHasVariableValue (this);

				ComboEditPart.TextAlignment = EditableTextAlignment;

				// Unfreezing and restoring callbacks come before the final configuration so that
				// the configuration call itself runs with the normal callback state.
				FreezesUpdate (false);

				ComboEditPart.SetActivatePropertyChangedCallbackState (isActivatePropertyChangedCallbackActive);

				ComboEditPart.ConfigureEditBoxUpToProperties (true);
			}

			// Runs even when there is no edit part; subclasses use this hook to add their own
			// validation after each copy.
			ConfigureSpecialValidationForCombobox ();
		}

		/// <summary>
		/// Does nothing in the designer or while a copy is in progress; otherwise it repeats the
		/// full copy for any change to the three properties that use it.
		/// </summary>
		public static void OnPropertyChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (! DesignerProperties.GetIsInDesignMode (d))
			{
				DormerioEditComboBox self = d as DormerioEditComboBox;
				if ((self != null) && (! self.IsUpdateFrozen ()))
					self.CopyPropertiesToEditPart ();
			}
		}

		public static void OnDeleteEditableTextItemFromList (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Picks the item template name from ShowSymbolOff: one name when it is true, the other for
		/// every other case.
		/// </summary>
		public override string GetSpecialUpperTemplateName ()
		{
			if (ShowSymbolOff == true)
                return "dormerioEditableTextItemDataTemplate_ComboUpperDataTemplate";

			return "dormerioEditableTextItemDataTemplate";
		}

		/// <summary>
		/// Commits the typed text as a user entry and selects it before the base handler runs; when
		/// IsReadOnly is true the base handler is not called at all.
		/// </summary>
		protected override void OnLostKeyboardFocus (KeyboardFocusChangedEventArgs e)
		{
			if (IsReadOnly != true)
			{
				if (CanAddNewItem)
				{
					AddNewItem (Text, true, false);

					// GetNewItemPosition gives -1 when the text is empty or was not kept, for
					// example with UserAddedItemsCount at zero, which clears the selection.
					SelectedIndex = GetNewItemPosition (Text);
				}

				base.OnLostKeyboardFocus (e);
			}
		}

		/// <summary>
		/// Here the base handler runs first and the commit follows, the reverse of the two focus
		/// handlers.
		/// </summary>
		protected override void OnMouseLeave (MouseEventArgs e)
		{
			if (IsReadOnly != true)
			{
				base.OnMouseLeave (e);

				if (CanAddNewItem)
				{
					AddNewItem (Text, true, false);

					SelectedIndex = GetNewItemPosition (Text);
				}
			}
		}

		protected override void OnLostFocus (RoutedEventArgs e)
		{
			if (IsReadOnly != true)
			{
				if (CanAddNewItem)
				{
					AddNewItem (Text, true, false);

					SelectedIndex = GetNewItemPosition (Text);
				}

				base.OnLostFocus (e);
			}
		}
		/// <summary>
		/// With text search off, any key in an editable combo closes the drop-down; Return
		/// additionally commits the typed text.
		/// </summary>
		protected void EditPart_KeyDown (object sender, KeyEventArgs e)
		{
			if (IsReadOnly != true)
			{
				if (this.IsTextSearchEnabled == false)
					IsDropDownOpen = false;
				
				if ((e.Key == Key.Return) && (CanAddNewItem))
				{
					AddNewItem (Text, true, false);

					SelectedIndex = GetNewItemPosition (Text);

					// Return is marked handled only when the edit part uses the palette key
					// behavior, so in other cases it keeps travelling to parent elements.
					if ((ComboEditPart != null) && (ComboEditPart.IsPaletteKeyDownBehavior == true))
					{
						e.Handled = true;
					}
				}
			}
		}

		/// <summary>
		/// Compares with string.Equals, so the match is exact, ordinal and case-sensitive, and the
		/// first match wins; with entries "10", "20", "15" the text "15" gives 2 and "15.0" gives
		/// -1.
		/// </summary>
		protected int GetNewItemPosition (string @string)
		{
			if (String.IsNullOrEmpty (@string))
				return -1;

			ObservableCollection <DormerioItemsControlEditableTextItem> localEditableComboItemsList = m_EditableComboItemsList;
			if (localEditableComboItemsList == null)
				return -1;

			int n;
			for (n = 0; n < localEditableComboItemsList.Count; n++)
			{
				if (@string.Equals (m_EditableComboItemsList [n].Text))
					return (n);
			}

			return (-1);
		}

		/// <summary>
		/// Adds nothing for null or empty text, with no list, when the combo is not editable, when
		/// UserAddedItemsCount is zero, when the same text already appears anywhere in the list, or
		/// when IsValueAlreadyOnItemsList says so.
		/// </summary>
		protected virtual void AddNewItem (string @string, bool isModifiableItem, bool isFixedItem)
		{
			if (String.IsNullOrEmpty (@string))
				return;

			if ((m_EditableComboItemsList != null) && (IsEditable) && (UserAddedItemsCount != 0))
			{
				for (int n = 0; n < m_EditableComboItemsList.Count; n++)
					if (@string.Equals (m_EditableComboItemsList [n].Text))
						return;

				if (! IsValueAlreadyOnItemsList (@string))
				{
					DormerioItemsControlEditableTextItem newItem = new DormerioItemsControlEditableTextItem ();
					newItem.Text = @string;
					newItem.IsModifiableItem = isModifiableItem;
					newItem.IsFixedItem = isFixedItem;
					// Fixed entries that cannot be changed get no delete command; every other
					// entry gets DeleteItemCommand when one is set, or the built-in delete
					// otherwise.
					if ((newItem.IsFixedItem == true) && (newItem.IsModifiableItem != true))
					{
						newItem.DeleteItemCommand = null;
					}
					else
					{
						if (DeleteItemCommand != null)
							newItem.DeleteItemCommand = DeleteItemCommand;
						else if (newItem.DeleteItemCommand == null)
							newItem.DeleteItemCommand = new RelayCommand <object> (BuiltInDeleteItemCommand);
					}
					// Inserting at FixedItemsCount puts the newest user entry first after the
					// fixed ones and keeps the fixed block in front.
					int nPos = FixedItemsCount;
					m_EditableComboItemsList.Insert (nPos, newItem);

					// Only the entry at maxItemCount, the oldest user entry, is dropped. Example:
					// 3 fixed, limit 2, list fixed×3 then "a","b"; adding "c" gives
					// fixed×3,"c","a","b", a count of 6, so RemoveAt(5) drops "b".
					int maxItemCount = FixedItemsCount + UserAddedItemsCount;

					if (m_EditableComboItemsList.Count > maxItemCount)
						m_EditableComboItemsList.RemoveAt (maxItemCount);
				}
			}
		}

		/// <summary>
		/// The command parameter is turned into text and matched exactly against entry texts; only
		/// the first deletable match is removed, and fixed entries that cannot be changed are
		/// skipped even when their text matches.
		/// </summary>
		protected virtual void BuiltInDeleteItemCommand (object sender)
		{
			string commandContent = Convert.ToString (sender);

			for (int n = 0; n < m_EditableComboItemsList.Count; n++)
			{
				if ((m_EditableComboItemsList [n].IsFixedItem != true) || (m_EditableComboItemsList [n].IsModifiableItem == true))
				{
					if (commandContent.Equals (m_EditableComboItemsList [n].Text))
					{
						m_EditableComboItemsList.RemoveAt (n);
						break;
					}
				}
			}
		}

		/// <summary>
		/// The template selector is set here, before loading, and onLoaded is subscribed only
		/// outside the designer, so the list is never rebuilt at design time.
		/// </summary>
		protected override void OnInitialized (EventArgs e)
		{
			base.OnInitialized (e);

			ItemTemplateSelector = new DormerioItemTemplateSelector ();
    
			if (! DesignerProperties.GetIsInDesignMode (this))
                Loaded += new RoutedEventHandler (onLoaded);
		}

		/// <summary>
		/// Empty here; called at the end of each CopyPropertiesToEditPart run, so an override sees
		/// the edit part already configured.
		/// </summary>
		protected virtual void ConfigureSpecialValidationForCombobox ()
		{
		}

		// Update the selection with the data content
		protected override void OnSelectionChanged (SelectionChangedEventArgs e)
		{
			// Nothing below runs while a copy is frozen, so selection changes made by the copy do
			// not write values back.
			base.OnSelectionChanged (e);

			if (! IsUpdateFrozen ())
			{
				// An editable combo with no selection means the user is typing free text, so the
				// edit part is looked up if still unknown and given focus.
				if ((IsReadOnly != true) && (SelectedIndex == -1))
				{
					if ((ComboEditPart == null) && (Template != null))
					{
						object editPartObject = Template.FindName ("PART_EditableTextBox", this);
						if (editPartObject != null)
						{
							DormerioEditBox abe = editPartObject as DormerioEditBox;

							ComboEditPart = abe;

							if (abe != null)
								abe.Focus ();
						}
					}
				}
				else
				{
					if (m_EditableComboItemsList != null)
					{
						// Only the first added item is used; an entry that is not a
						// DormerioItemsControlEditableTextItem is ignored.
						if ((m_EditableComboItemsList.Count > 0) && (e.AddedItems != null) && (e.AddedItems.Count > 0))
						{
							DormerioItemsControlEditableTextItem item = e.AddedItems [0] as DormerioItemsControlEditableTextItem;

							if (item != null)
							{
								// The event is marked handled only when the text converted and was
								// written into the edit part.
								if (changeSelectionThroughData (item))
									e.Handled = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Hook for subclasses to refuse a new entry in AddNewItem; returning false here never
		/// blocks one.
		/// </summary>
		protected virtual bool IsValueAlreadyOnItemsList (string utf8_String)
		{
			return (false);
		}

		protected virtual void onLoaded (object sender, RoutedEventArgs e)
		{
			// Unsubscribes first so that the list is built only on the first load, even if the
			// control is loaded again later.
			this.Loaded -= new RoutedEventHandler (onLoaded);

			DormerioEditBox editPart = ComboEditPart;
            if (editPart != null)
            {
                editPart.GetRestrictExternalValidationState ();

                // External validation stays restricted while the list and initial value are set
                // up, and is released at the end of this method.
                ComboEditPart.SetRestrictExternalValidationState (true);
            }

			// Setting the cap to zero makes AddNewItem refuse every typed entry from now on.
			if (! CanAddNewItem)
				UserAddedItemsCount = 0;

			if (ItemsSource != null)
			{
				try
				{
					// Only a collection of exactly this type is adopted; with any other
					// ItemsSource the list stays null, so typed entries are not kept and picking
					// does not update SelectedItemData.
					m_EditableComboItemsList = ItemsSource as ObservableCollection <DormerioItemsControlEditableTextItem>;
				}
				catch(Exception e1)
				{
					System.Windows.MessageBox.Show (e1.Message);
				}
				
				if (m_EditableComboItemsList != null)
				{
					// The index is found from the data first, then the data is written into the
					// edit part, so a value that matches no entry still shows as text.
					SetSelectionIndexThroughData ();
					SetSelectionAccordingTheData ();
				}
			}
			else if ((Items != null) && (Items.Count > 0))
			{
				ObservableCollection <DormerioItemsControlEditableTextItem> localItemsList = m_EditableComboItemsList;
				if (localItemsList != null)
					localItemsList.Clear ();
				else
					m_EditableComboItemsList = new ObservableCollection <DormerioItemsControlEditableTextItem> ();

				if (m_EditableComboItemsList != null)
				{
					if (Items != null)
					{
						int nItem = 0;
            
						// Each entry in Items must be a ComboBoxItem, because the foreach casts
						// each one; its Content becomes the entry text.
						foreach (ComboBoxItem item in Items)
						{
							DormerioItemsControlEditableTextItem newItem = new DormerioItemsControlEditableTextItem ();
							newItem.Text = Convert.ToString (item.Content);
							newItem.IsModifiableItem = false;
							newItem.IsFixedItem = true;
							newItem.DeleteItemCommand = null;
							// The list was emptied above, so inserting at nItem appends in the
							// XAML order.
							m_EditableComboItemsList.Insert (nItem, newItem);

							// The entry at the XAML SelectedIndex seeds SelectedItemData, typed
							// after the edit part: Content "12" becomes the int 12 for IntVal or
							// the double 12.0 for DoubleVal; other box types leave the data
							// unchanged.
							if (nItem == SelectedIndex)
							{
                                editPart = ComboEditPart;
                                if (editPart != null)
                                {
                                    switch (editPart.EditBoxType)
                                    {
                                        case DormerioEditBox.EditBoxTypeEnum.StringVal:
                                        {
                                            SelectedItemData = Convert.ToString (item.Content);

                                            break;
                                        }
                                        case DormerioEditBox.EditBoxTypeEnum.IntVal:
                                        {
                                            int value = Convert.ToInt32 (item.Content);

                                            SelectedItemData = value;

                                            break;
                                        }
                                        case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
                                        {
                                            double value = Convert.ToDouble (item.Content);

                                            SelectedItemData = value;

                                            break;	
                                        }
                                    }
                                }
							}

							nItem++;
						}

						// Example: four XAML items make FixedItemsCount 4, so typed entries go in
						// from index 4.
						FixedItemsCount = Items.Count;
					}

					// The index is saved before clearing because emptying Items and switching to
					// ItemsSource resets it.
					int nValue = SelectedIndex;

					// Items must be empty before ItemsSource is assigned, since WPF refuses an
					// ItemsSource while Items holds entries.
					Items.Clear();

					ItemsSource = m_EditableComboItemsList;

					// Fix SelectedIndex set when ItemsSource is set
					if (DormerioStyles.GetHasVariableValue (this))
						SelectedIndex = -1;
					else
						SelectedIndex = nValue;
				}

				// Pushes the SelectedItemData seeded from the XAML selection into the edit part.
				SetSelectionAccordingTheData ();
			}

			DormerioEditBox tb = ComboEditPart;
			if (tb != null)
				tb.SetRestrictExternalValidationState (false);
		}

		/// <summary>
		/// Limits set in XAML arrive as text; they are read as numbers with '.' as the decimal
		/// separator. A missing or empty limit stays as it is, which the edit part takes as no limit.
		/// </summary>
		protected object CorrectObject (object value)
		{
			if ((value == null) || (value as string == string.Empty))
				return (value);

			return (Convert.ToDouble (value, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Selects the entry whose text is SelectedItemData; with no such entry the selection is
		/// cleared and the edit part shows the data as free text.
		/// </summary>
		protected void SetSelectionIndexThroughData ()
		{
			// With no data the current selection is left as it is.
			if (SelectedItemData != null)
				SelectedIndex = GetNewItemPosition (Convert.ToString (SelectedItemData));
		}

		/// <summary>
		/// A picked entry becomes SelectedItemData, typed like the edit part, and goes into the edit
		/// part. Returns false when there is no edit part or the text is no value of its type.
		/// </summary>
		protected bool changeSelectionThroughData (DormerioItemsControlEditableTextItem item)
		{
			DormerioEditBox editPart = ComboEditPart;
			if (editPart == null)
				return (false);

			try
			{
				// Converts with the current culture, unlike CorrectObject, which uses the
				// invariant culture.
				switch (editPart.EditBoxType)
				{
					case DormerioEditBox.EditBoxTypeEnum.IntVal:
						SelectedItemData = Convert.ToInt32 (item.Text);
						break;
					case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
						SelectedItemData = Convert.ToDouble (item.Text);
						break;
					default:
						SelectedItemData = item.Text;
						break;
				}
			}
			catch(Exception e1)
			{
				System.Windows.MessageBox.Show (e1.Message);
				return (false);
			}

			SetSelectionAccordingTheData ();

			if (SelectionUpdated != null)
				SelectionUpdated (this, EventArgs.Empty);

			return (true);
		}

		/// <summary>
		/// Writes SelectedItemData into the edit part as both the current value and DefaultValue,
		/// converted after the box type; with no edit part or null data nothing changes, and a
		/// failed conversion only shows a message box.
		/// </summary>
		protected void SetSelectionAccordingTheData ()
		{
			try
			{
				if (ComboEditPart != null)
				{
					if (SelectedItemData != null)
					{
						switch (ComboEditPart.EditBoxType)
						{	
							case DormerioEditBox.EditBoxTypeEnum.IntVal:
							{
								// Example: data "8" becomes the int 8, which is set as both the
								// shown value and the default of the edit part.
								int nValue = Convert.ToInt32 (SelectedItemData);

								ComboEditPart.SetIntValue (nValue);
								ComboEditPart.DefaultValue = nValue;
								
								break;
							}
							case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
							{
								double dValue = Convert.ToDouble (SelectedItemData);

								ComboEditPart.SetDoubleValue (dValue);
								ComboEditPart.DefaultValue = dValue;

								break;
							}
							default:
							{
								// Every box type other than IntVal and DoubleVal takes the data as
								// text.
								ComboEditPart.SetStringValue (Convert.ToString (SelectedItemData));
								ComboEditPart.DefaultValue = Convert.ToString (SelectedItemData);

								break;
							}
						}
					}
				}
			}
			catch(Exception e1)
			{
				System.Windows.MessageBox.Show (e1.Message);
			}
		}
	}
}
