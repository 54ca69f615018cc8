/*
 * Declares the configuration surface of the edit box: nested enums for value kind, dimension,
 * units, fractions, boundary rules, check modes and content status, a few shared numeric
 * constants, three small event-argument classes, and a static constructor that registers every
 * dependency property with its default value and any change or coerce callback. The CLR wrappers
 * only pass through GetValue and SetValue, so a value from XAML, a binding, a style or code lands
 * in the same property store and reaches the same registered callback. The static constructor
 * assigns every readonly DependencyProperty field, and the CLR runs it before any instance or
 * static member is used, so each field is set before a wrapper reads it. DormerioTextBox builds on
 * this base; its constructor, key handler and focus handlers read several of these properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

using ObvoNia_WPFControls;

namespace BelteTix
{
    #pragma warning disable CL0007,CL0020
    #pragma warning disable SA1402 // File may only contain a single type
    #pragma warning disable SA1649 // File name must match first type name
    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, IDisposable
    #pragma warning restore SA1649 // File name must match first type name
    #pragma warning restore SA1402 // File may only contain a single type
    {
        #region EditBoxTypes
        //========================================================================================================
        // EditBoxTypes
        //========================================================================================================
        public enum EditBoxTypeEnum
        {
            /// <summary>
            /// The values are explicit, so reordering the members keeps each number; changing a
            /// number changes the meaning of any value already stored as an integer.
            /// </summary>
            Undefined = -1,
            /// <summary>
            /// StringVal is the registered default of EditBoxType, so a new box edits plain text
            /// until another type is set.
            /// </summary>
            StringVal = 0,
            IntVal = 1,
            DoubleVal = 2,
            DateAs_IntVal = 3,
            FileName = 4,
            FilePath = 5,
            TimeVal = 6,
            TimeVal_HMS = 7,
            /// <summary>
            /// The members run without gaps from -1 to 8, so any integer in that range casts to a
            /// named member.
            /// </summary>
            VectorVal = 8
        }

        //  ============================================================================
        [XmlType(TypeName = "DormerioEditBoxDimensionFactorTypeEnum")]
        public enum DimensionFactorTypeEnum
        {
            /// <summary>
            /// The XmlType attribute gives this nested enum its own type name for XmlSerializer.
            /// Undefined is the registered default of DimensionFactorType, so setting any real
            /// factor, even Length at 0, counts as a change and runs the change callback.
            /// </summary>
            DimensionFactorType_Undefined = -1,
            DimensionFactorType_Length = 0,
            DimensionFactorType_Area = 1,
            DimensionFactorType_Volume = 2,
            /// <summary>
            /// The numbers skip 3: Volume is 2 and Angle is 4, so casting 3 to this enum gives a
            /// value with no name, and Enum.IsDefined returns false for it.
            /// </summary>
            DimensionFactorType_Angle = 4,
            DimensionFactorType_Currency = 5,
            DimensionFactorType_Weight = 6,
            DimensionFactorType_LengthArea = 7,
            DimensionFactorType_Load = 8,
            DimensionFactorType_Density = 9,
            DimensionFactorType_CountPerLength = 10,
            DimensionFactorType_CurrencyForCash = 11,
            DimensionFactorType_Value = 12,
            DimensionFactorType_LengthByCoord = 13,
        }

        //  ============================================================================
        public enum DisplayFormatTypeEnum
        {
            /// <summary>
            /// DisplayFormatType is registered without metadata, so an unset box reads the zero
            /// member, Default, not Undefined.
            /// </summary>
            Undefined = -1,
            Default = 0,
            General = 1,
            Exponentional = 2
        }

        //  ============================================================================
        public enum DisplayedUnitTypeEnum
        {
            /// <summary>
            /// UnitType_Undefined is the registered default of DisplayedUnitType, so setting any
            /// unit runs its change callback.
            /// </summary>
            UnitType_Undefined = -1,

            /// <summary>
            /// The members after this one carry no explicit number and count up by one: cm is 1, dm
            /// is 2, m is 3, Dm is 4, hm is 5, km is 6, and the area group starts with mm2 at 7.
            /// </summary>
            UnitType_mm = 0,
            UnitType_cm,
            UnitType_dm,
            UnitType_m,
            /// <summary>
            /// UnitType_Dm and UnitType_dm differ only in case and are separate members, 4 and 2;
            /// C# names are case sensitive.
            /// </summary>
            UnitType_Dm,
            UnitType_hm,
            UnitType_km,

            UnitType_mm2,
            UnitType_cm2,
            UnitType_dm2,
            UnitType_m2,
            UnitType_Dm2,
            UnitType_hm2,
            UnitType_km2,

            /// <summary>
            /// Counting on from mm2 at 7, km2 is 13, so inch2 is 14 and foot2 is 15.
            /// </summary>
            UnitType_inch2,
            UnitType_foot2,

            /// <summary>
            /// The volume group continues the count: mm3 is 16 through km3 at 22, then inch3 at 23
            /// and foot3 at 24.
            /// </summary>
            UnitType_mm3,
            UnitType_cm3,
            UnitType_dm3,
            UnitType_m3,
            UnitType_Dm3,
            UnitType_hm3,
            UnitType_km3,

            UnitType_inch3,
            UnitType_foot3,

            /// <summary>
            /// The angle group starts at 25, so Deg is 25, Rad is 26 and Gon is 27; these numbers
            /// are unrelated to Angle_UnitTypeEnum, where AUT_Radian is 0.
            /// </summary>
            UnitType_Deg,
            UnitType_Rad,
            UnitType_Gon,

            UnitType_cm2m,
            UnitType_in2ft,

            UnitType_kNm2,
            UnitType_lbft2,

            UnitType_kgm3,
            UnitType_lbft3,

            UnitType_Stkm,
            UnitType_PcsFt,

            /// <summary>
            /// This currency group runs from 36 to 42 and UnitType_UserDefined follows at 43.
            /// </summary>
            UnitType_CurrencyFromDormerio,
            UnitType_Euro,
            UnitType_Turkey_Lira,
            UnitType_British_Pound,
            UnitType_Swiss_Franc,
            UnitType_US_Dollar,
            UnitType_UserDefinedCurrency,

            /// <summary>
            /// With this member at 43, the two suffix entries below are 44 and 45.
            /// </summary>
            UnitType_UserDefined,

            /// <summary>
            /// These two entries give a choice of suffix rather than a unit. They follow the units, so
            /// adding a unit earlier in the list changes their numbers.
            /// </summary>
            UnitSuffix_eNone,
            UnitSuffix_eFromDimensionUnits,

            /// <summary>
            /// These two currency members come after the suffix entries, so they are 46 and 47 and
            /// not next to the other currency members.
            /// </summary>
            UnitType_ActualCurrency,
            UnitType_DefaultCurrency,
        }

        //  ============================================================================
        public enum UnitConversionTypeEnum
        {
            /// <summary>
            /// UnitConversionType is registered without metadata, so an unset box reads
            /// UCT_Default, the zero member.
            /// </summary>
            UCT_Undefined = -1,
            UCT_Default,
            UCT_UserDefined,
            UCT_UserDefinedExternal
        }

        //  ============================================================================
        public enum Metrical_UnitTypeEnum
        {
            MUT_Undefined = -1,
            /// <summary>
            /// MUT_Default is 0, so the unset MetricalUnitType reads it; the prefixes follow as
            /// Mili 1 up to Kilo 7.
            /// </summary>
            MUT_Default = 0,

            MUT_Mili,
            MUT_Centi,
            MUT_Deci,
            MUT_Base,
            MUT_Deka,
            MUT_Hecto,
            MUT_Kilo
        }

        //  ============================================================================
        public enum Royal_UnitTypeEnum
        {
            RUT_Undefined = -1,
            /// <summary>
            /// RUT_Default is 1 here, not 0, so the next members count from 2: Inches 2, Feets 3,
            /// FeetsAndInches 4, USTon 5, Pound 6, Inch2Ft 7.
            /// </summary>
            RUT_Default = 1,

            RUT_Inches,
            RUT_Feets,
            RUT_FeetsAndInches,
            RUT_USTon,
            RUT_Pound,
            RUT_Inch2Ft
        }

        //  ============================================================================
        public enum Royal_FractionTypeEnum
        {
            RFT_Undefined = -1,
            /// <summary>
            /// RFT_Default is 0 and is what the unset RoyalFractionType reads.
            /// </summary>
            RFT_Default = 0,

            /// <summary>
            /// The number is not the one in the name: RFT_1 is 1, RFT_2 is 2, RFT_4 is 3, and in
            /// general the name's n gives log2(n) + 1, so RFT_16 is 5 and RFT_256 is 9.
            /// </summary>
            RFT_1,
            RFT_2,
            RFT_4,
            RFT_8,
            RFT_16,
            RFT_32,
            RFT_64,
            RFT_128,
            RFT_256
        }

        //  ============================================================================
        public enum Angle_UnitTypeEnum
        {
            AUT_Undefined = -1,

            /// <summary>
            /// Radian is set to 0, so an unset AngleUnitType reads radians.
            /// </summary>
            AUT_Radian = 0,
            AUT_Degree,
            AUT_Goniometric
        }

        //  ============================================================================
        public enum Weight_UnitTypeEnum
        {
            WUT_Undefined = -1,

            /// <summary>
            /// A member after one valued -1 gets 0, so WUT_Gram is 0 and is what the unset
            /// WeightUnitType reads; WUT_UserDefined ends at 5.
            /// </summary>
            WUT_Gram,
            WUT_KiloGram,
            WUT_Ton,
            WUT_Pound,
            WUT_US_Ton,

            WUT_UserDefined
        }

        //  ============================================================================
        public enum Currency_UnitTypeEnum
        {
            CUT_Undefined = -1,

            /// <summary>
            /// CUT_Euro is 0 here while UnitType_Euro is 37 in DisplayedUnitTypeEnum, so casting a
            /// currency value between the two enums by number does not keep the currency;
            /// (DisplayedUnitTypeEnum)CUT_Euro is UnitType_mm.
            /// </summary>
            CUT_Euro,
            CUT_Turkey_Lira,
            CUT_British_Pound,
            CUT_Swiss_Franc,
            CUT_US_Dollar,

            CUT_UserDefined
        }

        //  ============================================================================
        public enum BoundaryRestrictionTypeEnum
        {
            BRT_Undefined = -1,
            /// <summary>
            /// BRT_Default is the registered default of BoundaryRestrictionType, so setting any
            /// other rule runs the change callback.
            /// </summary>
            BRT_Default = 0,
            BRT_GreatThanZero = 1,
            /// <summary>
            /// After GreatThanZero at 1 the members count up: ZeroAndPositives 2, LessThanZero 3,
            /// ZeroAndNegatives 4, EqualMinMax 5, AbsDefault 6.
            /// </summary>
            BRT_ZeroAndPositives,
            BRT_LessThanZero,
            BRT_ZeroAndNegatives,
            BRT_EqualMinMax,
            BRT_AbsDefault,
            /// <summary>
            /// The Default group holds 7 to 9 and the Abs group that follows holds 10 to 16, ending
            /// with AbsMinNotInc.
            /// </summary>
            BRT_DefaultOpenOpen,
            BRT_DefaultOpenClosed,
            BRT_DefaultClosedOpen,
            BRT_AbsClosedOpen,
            BRT_AbsOpenOpen,
            BRT_AbsOpenClosed,
            BRT_AbsClosedClosed,
            BRT_AbsAllOpen,
            BRT_AbsMaxNotInc,
            BRT_AbsMinNotInc,
        }

        //  ============================================================================
        public enum InputCheckTypeEnum
        {
            InputCheck_Undefined = -1,
            /// <summary>
            /// InputCheck_General is 0, so an InputCheckType that was never set reads it.
            /// </summary>
            InputCheck_General,
            InputCheck_OnlyUserInput,
            InputCheck_OnlyUserInputStrict,
        }

        //  ============================================================================
        public enum ControlBkColorStatusEnum
        {
            /// <summary>
            /// BackgroundColor_Default is 0 and also the registered default of
            /// ControlBkColorStatus, which has no change callback.
            /// </summary>
            BackgroundColor_Default,

            BackgroundColor_LenghtValue,
            BackgroundColor_AngleValue,
            BackgroundColor_NumberValue,
        }

        //  ============================================================================
        public enum ControlContentStatusEnum
        {
            /// <summary>
            /// Content_IsOk is 0 and the registered default, so a new box counts as valid until a
            /// check sets another status. Focus loss and FireEventToDormerio act only while the
            /// status is Content_IsOk.
            /// </summary>
            Content_IsOk,
            /// <summary>
            /// Each of these three statuses is non-zero, so a check that sets any of them stops the
            /// focus-loss report in DormerioTextBox until the status returns to Content_IsOk.
            /// </summary>
            Content_OutOfRange,
            Content_IncorrectValue,
            Content_NoInput,
        }

        //  ============================================================================
        public enum ExternalValidationTypeEnum
        {
            /// <summary>
            /// NoExternalValidation is 0, so an unset ExternalValidationType reads it.
            /// </summary>
            NoExternalValidation,
            AccordingToTheAblaufNumber,
            AccordingToTheConverterGuid,
            BasicExternal,
            ComplexWithDependencies
        }
        #endregion  // EditBoxTypes [end]

        #region TextBoxConstants
        //========================================================================================================
        // TextBox-Constants
        //========================================================================================================
        protected static double             m_DETECT_FEET                                  = 304; //304.80
        /// <summary>
        /// These fields are static but neither readonly nor const, so one assignment anywhere
        /// changes the value for every box. The stored values are the whole-number part of the
        /// figures in their trailing comments.
        /// </summary>
        protected static double             m_DETECT_INCH                                  = 25;   //25.4
        /// <summary>
        /// 1.0e-3 is one thousandth.
        /// </summary>
        protected static double             m_TBOX_RELATIVE_ERROR                          = 1.0e-3;
        /// <summary>
        /// Shared by all instances; this is separate from the per-box InputPrecision property,
        /// whose changes go through its own callback.
        /// </summary>
        protected static int                m_MAXIMAL_INPUTPRECISION                       = 12;
        #endregion  // TextBoxConstants [end]

        #region Structuren
        //========================================================================================================
        // Structures
        //========================================================================================================
        public class EditFinishEventArgs : EventArgs
        {
            /// <summary>
            /// A public field rather than a property, so a handler can change it on the args object
            /// it receives.
            /// </summary>
            public bool EnterPressed;

            /// <summary>
            /// A new bool field is already false, so this constructor matches the default and keeps
            /// the Enter case explicit.
            /// </summary>
            public EditFinishEventArgs()
            {
                this.EnterPressed = false;
            }
            /// <summary>
            /// Lets the raiser say whether the edit ended with the Enter key.
            /// </summary>
            public EditFinishEventArgs(bool enterPressed)
            {
                this.EnterPressed = enterPressed;
            }
        }
        /// <summary>
        /// Carries no data; the args type alone tells an up click from a down click.
        /// </summary>
        public class SpinButtonUpClickedEventArgs : EventArgs
        {
            public SpinButtonUpClickedEventArgs()
            {
            }
        }
        /// <summary>
        /// Like the up variant, only the type carries the meaning.
        /// </summary>
        public class SpinButtonDownClickedEventArgs : EventArgs
        {
            public SpinButtonDownClickedEventArgs()
            {
            }
        }
        #endregion  //  Structures [end]

        #region UserControlProperties
        //========================================================================================================
        // UserControlProperties
        //========================================================================================================
        static DormerioEditBox()
        {
            // WPF seals metadata once it is registered and rejects a second registration with the
            // same instance, so this object serves only IsAutomaticFocusOn. Its false default is
            // replaced by the local value true that the DormerioTextBox constructor sets.
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata(false);

            #region Data-Initialisation_Properties
            //========================================================================================================
            // DormerioEditBox -- Data-Initialisation_Properties
            //========================================================================================================
            IsUndefinedValueProperty                      = DependencyProperty.Register("IsUndefinedValue",                      typeof( bool ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnIsUndefinedValueRequiredChanged)));

            // The change callback runs whenever a check moves the status, for instance from
            // Content_IsOk to Content_OutOfRange and back.
            ControlContentStatusProperty                  = DependencyProperty.Register("ControlContentStatus",                  typeof( ControlContentStatusEnum  ), typeof( DormerioEditBox ), new PropertyMetadata( ControlContentStatusEnum.Content_IsOk, new PropertyChangedCallback(OnControlContentStatusChanged)));
            ControlBkColorStatusProperty                  = DependencyProperty.Register("ControlBkColorStatus",                  typeof( ControlBkColorStatusEnum  ), typeof( DormerioEditBox ), new PropertyMetadata( ControlBkColorStatusEnum.BackgroundColor_Default ));

            // Changing the value kind goes through OnEditBoxTypeChanged, so switching StringVal to
            // DoubleVal runs code at once rather than waiting for the next edit.
            EditBoxTypeProperty                           = DependencyProperty.Register("EditBoxType",                           typeof( EditBoxTypeEnum ), typeof( DormerioEditBox ), new PropertyMetadata( EditBoxTypeEnum.StringVal, new PropertyChangedCallback(OnEditBoxTypeChanged )));
            // The default format is the literal "%s", so an unset FormatString is never null.
            FormatStringProperty                          = DependencyProperty.Register("FormatString",                          typeof( string ), typeof( DormerioEditBox ), new PropertyMetadata("%s", new PropertyChangedCallback(OnFormatStringChanged)));

            // Typed as object, so WPF accepts a value of any type here, and the default is null.
            // MinValue and MaxValue have separate callbacks, so setting both runs each once.
            MinValueProperty                              = DependencyProperty.Register("MinValue",                              typeof( object ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnMinValueChanged)));
            MaxValueProperty                              = DependencyProperty.Register("MaxValue",                              typeof( object ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnMaxValueChanged)));
            // Also object with a null default; its callback runs when a new object is bound.
            ObjectForBindingProperty                      = DependencyProperty.Register("ObjectForBinding",                      typeof( object ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnObjectForBindingChanged)));

            // Unlike most flags here this one defaults to true, so a new box has the dimension
            // factor on until it is cleared.
            IsDimensionFactorOnProperty                   = DependencyProperty.Register("IsDimensionFactorOn",                   typeof( bool ), typeof( DormerioEditBox ), new PropertyMetadata( true, new PropertyChangedCallback(OnDimensionFactorStatusChanged)));
            // No metadata, so false by default; the DormerioTextBox constructor still sets false,
            // which makes it a local value.
            IsAutomaticUnitConversionRequiredProperty     = DependencyProperty.Register("IsAutomaticUnitConversionRequired",     typeof( bool ), typeof( DormerioEditBox ));
            // Both limits default to 0 and each has its own change callback.
            MaxStringLengthProperty                       = DependencyProperty.Register("MaxStringLength",                       typeof( int  ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnMaxStringLengthChanged)));
            MinStringLengthProperty                       = DependencyProperty.Register("MinStringLength",                       typeof( int  ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnMinStringLengthChanged)));

            // Registered without metadata, so changing DisplayFormatType or IsSelectionOn runs no
            // code here; any code that needs them reads the current value.
            DisplayFormatTypeProperty                     = DependencyProperty.Register("DisplayFormatType",                     typeof( DisplayFormatTypeEnum ), typeof( DormerioEditBox ));
            IsSelectionOnProperty                         = DependencyProperty.Register("IsSelectionOn",                         typeof( bool ), typeof( DormerioEditBox ));
            // Precision and ImperialPrecision share OnPrecisionChanged, so that method runs for
            // either; the args' Property member tells which one changed.
            PrecisionProperty                             = DependencyProperty.Register("Precision",                             typeof( int  ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnPrecisionChanged)));
            ImperialPrecisionProperty                     = DependencyProperty.Register("ImperialPrecision",                     typeof( int  ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnPrecisionChanged)));

            // InputPrecision has its own callback, while IsDynamicPrecisionOn, registered next,
            // has none.
            InputPrecisionProperty                        = DependencyProperty.Register("InputPrecision",                        typeof( int  ), typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnInputPrecisionChanged)));
            IsDynamicPrecisionOnProperty                  = DependencyProperty.Register("IsDynamicPrecisionOn",                  typeof( bool ), typeof( DormerioEditBox ));

            // Object with no metadata, so DefaultValue is null until set.
            DefaultValueProperty                          = DependencyProperty.Register("DefaultValue",                          typeof( object ), typeof( DormerioEditBox ));
            IsDefaultValueDisplayedAsEmptyProperty        = DependencyProperty.Register("IsDefaultValueDisplayedAsEmpty",        typeof( bool ),   typeof( DormerioEditBox ), new PropertyMetadata(new PropertyChangedCallback(OnIsDefaultValueDisplayedAsEmptyChanged)));
            // String properties without metadata default to null, not to an empty string, so
            // readers of FrontTextSequence, EndTextSequence and TailText meet null on a fresh box.
            FrontTextSequenceProperty                     = DependencyProperty.Register("FrontTextSequence",                     typeof( string ), typeof( DormerioEditBox ));
            EndTextSequenceProperty                       = DependencyProperty.Register("EndTextSequence",                       typeof( string ), typeof( DormerioEditBox ));
            TailTextProperty                              = DependencyProperty.Register("TailText",                              typeof( string ), typeof( DormerioEditBox ));

            // An int without metadata, so BoundedAttribute reads 0 until set.
            BoundedAttributeProperty                      = DependencyProperty.Register("BoundedAttribute",                      typeof( int ), typeof( DormerioEditBox ));

            DimensionFactorTypeProperty                   = DependencyProperty.Register("DimensionFactorType",                   typeof( DimensionFactorTypeEnum ), typeof( DormerioEditBox ), new PropertyMetadata(DimensionFactorTypeEnum.DimensionFactorType_Undefined, new PropertyChangedCallback(OnDimensionFactorTypeChanged)));

            // Values set in a constructor are local values, which rank above style setters, so a
            // Style cannot change IsAutomaticFocusOn on a DormerioTextBox; XAML attributes and
            // bindings still can.
            IsAutomaticFocusOnProperty                    = DependencyProperty.Register("IsAutomaticFocusOn",                    typeof( bool ), typeof( DormerioEditBox ), metadata);
            // A new metadata object of its own, because the shared one above is already bound to
            // IsAutomaticFocusOn.
            IsPaletteKeyDownBehaviorProperty              = DependencyProperty.Register("IsPaletteKeyDownBehavior",              typeof( bool ), typeof( DormerioEditBox ), new FrameworkPropertyMetadata(false));
            // Convert.ToBoolean of a bool returns it unchanged, so the default is plain false.
            IsUnitDisplayedOnProperty                     = DependencyProperty.Register("IsUnitDisplayedOn", typeof( bool ), typeof( DormerioEditBox ), new PropertyMetadata( Convert.ToBoolean(false), new PropertyChangedCallback(OnIsUnitDisplayedChanged)));

            // Defaults to UnitType_Undefined, so choosing any unit runs
            // OnDisplayedUnitTypeChanged.
            DisplayedUnitTypeProperty                     = DependencyProperty.Register("DisplayedUnitType",                     typeof( DisplayedUnitTypeEnum ),     typeof( DormerioEditBox ), new PropertyMetadata(DisplayedUnitTypeEnum.UnitType_Undefined, new PropertyChangedCallback(OnDisplayedUnitTypeChanged)));
            UnitConversionTypeProperty                    = DependencyProperty.Register("UnitConversionType",                    typeof( UnitConversionTypeEnum ),    typeof( DormerioEditBox ));

            // These unit-type properties have no metadata and no callback, so setting them runs no
            // code at once, and each unset one reads its enum's zero member: MUT_Default,
            // RFT_Default, AUT_Radian, WUT_Gram and CUT_Euro.
            MetricalUnitTypeProperty                      = DependencyProperty.Register("MetricalUnitType",                      typeof( Metrical_UnitTypeEnum ),     typeof( DormerioEditBox ));
            RoyalUnitTypeProperty                         = DependencyProperty.Register("RoyalUnitType",                         typeof( Royal_UnitTypeEnum ),        typeof( DormerioEditBox ));
            RoyalFractionTypeProperty                     = DependencyProperty.Register("RoyalFractionType",                     typeof( Royal_FractionTypeEnum ),    typeof( DormerioEditBox ));
            AngleUnitTypeProperty                         = DependencyProperty.Register("AngleUnitType",                         typeof( Angle_UnitTypeEnum ),        typeof( DormerioEditBox ));
            WeightUnitTypeProperty                        = DependencyProperty.Register("WeightUnitType",                        typeof( Weight_UnitTypeEnum ),       typeof( DormerioEditBox ));
            CurrencyUnitTypeProperty                      = DependencyProperty.Register("CurrencyUnitType",                      typeof( Currency_UnitTypeEnum ),     typeof( DormerioEditBox ));

            // Starts at BRT_Default; each change of rule goes through
            // OnBoundaryRestrictionTypeChanged.
            BoundaryRestrictionTypeProperty               = DependencyProperty.Register("BoundaryRestrictionType",               typeof( BoundaryRestrictionTypeEnum ),     typeof( DormerioEditBox ), new PropertyMetadata(BoundaryRestrictionTypeEnum.BRT_Default, new PropertyChangedCallback(OnBoundaryRestrictionTypeChanged)));
            InputCheckTypeProperty                        = DependencyProperty.Register("InputCheckType",                        typeof( InputCheckTypeEnum ),              typeof( DormerioEditBox ));

            #endregion  // Data-Initialisation_Properties [end]

            // Defaults to true; DormerioTextBox.OnInitialized passes the current value into the
            // settings-based setup.
            IsTooltipExtensionRequiredProperty            = DependencyProperty.Register("IsTooltipExtensionRequired",            typeof( bool ), typeof( DormerioEditBox ), new PropertyMetadata(true, new PropertyChangedCallback(OnTooltipExtensionRequirementChanged)));
            // WPF runs the coerce callback first, on every set and on each CoerceValue call, and
            // the change callback sees only the coerced value and runs only when that value
            // differs from the previous one.
            IsConfigReinitialisationRequiredProperty      = DependencyProperty.Register("IsConfigReinitialisationRequired",      typeof( bool ), typeof( DormerioEditBox ), new PropertyMetadata(false, new PropertyChangedCallback(OnIsConfigReinitialisationRequiredChanged), new CoerceValueCallback(OnIsConfigReinitialisationRequiredCoerced)));
            // The DormerioTextBox key handler reads this on Enter: when true it raises the exit
            // flag through the control's settings instead of moving focus.
            IsExitFlagOnEnterProperty                     = DependencyProperty.Register("IsExitFlagOnEnter",                     typeof( bool ), typeof( DormerioEditBox ));
            IsPreserveEmptySpacesOnProperty               = DependencyProperty.Register("IsPreserveEmptySpacesOn",               typeof( bool ), typeof( DormerioEditBox ));
            // Both flags default to false and have no callbacks; the DormerioTextBox key handler
            // reads IsForcedEventByEnterOn on Enter.
            IsForcedEventByEnterOnProperty                = DependencyProperty.Register("IsForcedEventByEnterOn",                typeof( bool ), typeof( DormerioEditBox ));
            AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocusProperty    = DependencyProperty.Register("AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocus",    typeof( bool ), typeof( DormerioEditBox ));

            // A change of IsFakedEditBoxOn runs its callback; the default false is built the same
            // way as for IsUnitDisplayedOn.
            IsFakedEditBoxOnProperty                      = DependencyProperty.Register("IsFakedEditBoxOn",                      typeof( bool ), typeof( DormerioEditBox ), new PropertyMetadata(Convert.ToBoolean(false), new PropertyChangedCallback(OnFakedEditboxStatusChanged)));
            // The flags from here to IsDormerioMessageFormatTypeOn are plain bools with no
            // metadata, so each starts false and changing it runs no code here.
            IsRemoveEndingZeroOnProperty                  = DependencyProperty.Register("IsRemoveEndingZeroOn",                  typeof( bool ), typeof( DormerioEditBox ));       
            SetTextIntoToolTipProperty                    = DependencyProperty.Register("SetTextIntoToolTip",                    typeof( bool ), typeof( DormerioEditBox ));       
            
            IsAvoidIllegalFileNameCharsProperty           = DependencyProperty.Register("IsAvoidIllegalFileNameChars",           typeof( bool ), typeof( DormerioEditBox ));       

            SuppressMsgNotificationProperty               = DependencyProperty.Register("SuppressMsgNotification",               typeof( bool ), typeof( DormerioEditBox ));
            
            IsDormerioMessageFormatTypeOnProperty          = DependencyProperty.Register("IsDormerioMessageFormatTypeOn",          typeof( bool ), typeof( DormerioEditBox ));

            // Typed as the interface, so SetValue with an object that does not implement it throws
            // ArgumentException; the default is null.
            EditBoxValidatorProperty                      = DependencyProperty.Register("EditBoxValidator",                      typeof( IEditBoxValidator ), typeof( DormerioEditBox ));
            // Guid is a struct, so reading either unset property never returns null.
            ConverterGuidProperty                         = DependencyProperty.Register("ConverterGuid",                         typeof( Guid ), typeof( DormerioEditBox ));
            PropertyItemIdentificatorProperty             = DependencyProperty.Register("PropertyItemIdentificator",             typeof( Guid ), typeof( DormerioEditBox ));
            // No metadata, so an unset box reads NoExternalValidation.
            ExternalValidationTypeProperty                = DependencyProperty.Register("ExternalValidationType",                typeof( ExternalValidationTypeEnum ), typeof( DormerioEditBox ));
            ContentIsVariableProperty                     = DependencyProperty.Register("ContentIsVariable",                     typeof( bool ), typeof( DormerioEditBox ));
            // A string with no metadata, so null until set.
            IllegalCharactersProperty                     = DependencyProperty.Register("IllegalCharacters",                     typeof( string ), typeof( DormerioEditBox ));
        }
        #region dependency properties
        //========================================================================================================
        // dependency properties
        //========================================================================================================
        public static readonly DependencyProperty IsUndefinedValueProperty;

        /// <summary>
        /// FireEventToDormerio in DormerioTextBox reads this status and reports only while it is
        /// Content_IsOk.
        /// </summary>
        public static readonly DependencyProperty ControlContentStatusProperty;
        public static readonly DependencyProperty ControlBkColorStatusProperty;

        public static readonly DependencyProperty EditBoxTypeProperty;
        public static readonly DependencyProperty FormatStringProperty;

        public static readonly DependencyProperty MinValueProperty;
        public static readonly DependencyProperty MaxValueProperty;

        /// <summary>
        /// Registered with a change callback, like MinValue and MaxValue above.
        /// </summary>
        public static readonly DependencyProperty ObjectForBindingProperty;

        /// <summary>
        /// IsDimensionFactorOnProperty
        /// </summary>
        public bool IsDimensionFactorOn
        {
            get
            {
                // The unboxing cast cannot fail, because WPF stores only values of the registered
                // type bool.
                return (bool) this.GetValue( IsDimensionFactorOnProperty);
            }
            set
            {
                // XAML and bindings call SetValue directly and skip this wrapper, so logic meant
                // for every change belongs in the registered callback, not here.
                this.SetValue( IsDimensionFactorOnProperty, value);
            }
        }
        public static readonly DependencyProperty IsDimensionFactorOnProperty;

        /// <summary>
        /// IsAutomaticUnitConversionRequired
        /// </summary>
        public bool IsAutomaticUnitConversionRequired
        {
            get
            {
                // DormerioTextBox.OnInitialized reads this getter and passes the result on through
                // Convert.ToBoolean.
                return (bool) this.GetValue( IsAutomaticUnitConversionRequiredProperty);
            }
            set
            {
                // The DormerioTextBox constructor uses this setter to store false as a local
                // value.
                this.SetValue( IsAutomaticUnitConversionRequiredProperty, value);
            }
        }
        public static readonly DependencyProperty IsAutomaticUnitConversionRequiredProperty;

        /// <summary>
        ///  MaxStringLength
        /// </summary>
        public int MaxStringLength
        {
            get
            {
                // Reads 0 until set, as registered.
                return (int) this.GetValue( MaxStringLengthProperty);
            }
            set
            {
                this.SetValue( MaxStringLengthProperty, value);
            }
        }
        public static readonly DependencyProperty MaxStringLengthProperty;

        /// <summary>
        ///  MinStringLength
        /// </summary>
        public int MinStringLength
        {
            get
            {
                // Setting this runs OnMinStringLengthChanged.
                return (int) this.GetValue( MinStringLengthProperty);
            }
            set
            {
                this.SetValue( MinStringLengthProperty, value);
            }
        }
        public static readonly DependencyProperty MinStringLengthProperty;

        /// <summary>
        /// DisplayFormatType
        /// </summary>
        public DisplayFormatTypeEnum DisplayFormatType
        {
            get
            {
                // Reads DisplayFormatTypeEnum.Default when never set.
                return (DisplayFormatTypeEnum) this.GetValue( DisplayFormatTypeProperty);
            }
            set
            {
                this.SetValue( DisplayFormatTypeProperty, value);
            }
        }
        public static readonly DependencyProperty DisplayFormatTypeProperty;

        /// <summary>
        /// IsSelectionOn
        /// </summary>
        public bool IsSelectionOn
        {
            get
            {
                // No callback, so this getter is the only way a change here is seen.
                return (bool) this.GetValue( IsSelectionOnProperty);
            }
            set
            {
                this.SetValue( IsSelectionOnProperty, value);
            }
        }
        public static readonly DependencyProperty IsSelectionOnProperty;

        /// <summary>
        /// Precision
        /// </summary>
        public int Precision
        {
            get
            {
                // Setting Precision runs the same callback as setting ImperialPrecision.
                return (int) this.GetValue( PrecisionProperty);
            }
            set
            {
                this.SetValue( PrecisionProperty, value);
            }
        }
        public static readonly DependencyProperty PrecisionProperty;

        /// <summary>
        /// ImperialPrecision
        /// </summary>
        public int ImperialPrecision
        {
            get
            {
                // Goes through OnPrecisionChanged, the callback shared with Precision.
                return (int) this.GetValue( ImperialPrecisionProperty);
            }
            set
            {
                this.SetValue( ImperialPrecisionProperty, value);
            }
        }
        public static readonly DependencyProperty ImperialPrecisionProperty;

        /// <summary>
        /// InputPrecision
        /// </summary>
        public int InputPrecision
        {
            get
            {
                // Setting this runs OnInputPrecisionChanged.
                return (int) this.GetValue( InputPrecisionProperty);
            }
            set
            {
                this.SetValue( InputPrecisionProperty, value);
            }
        }
        public static readonly DependencyProperty InputPrecisionProperty;

        /// <summary>
        /// IsDynamicPrecisionOn
        /// </summary>
        public bool IsDynamicPrecisionOn
        {
            get
            {
                // Registered without metadata, so false until set.
                return (bool) this.GetValue( IsDynamicPrecisionOnProperty);
            }
            set
            {
                this.SetValue( IsDynamicPrecisionOnProperty, value);
            }
        }
        public static readonly DependencyProperty IsDynamicPrecisionOnProperty;

        /// <summary>
        /// DefaultValue
        /// </summary>
        public object DefaultValue
        {
            get
            {
                // Returns object with no cast, so callers get null or whatever type was stored.
                return this.GetValue( DefaultValueProperty);
            }
            set
            {
                this.SetValue( DefaultValueProperty, value);
            }
        }
        public static readonly DependencyProperty DefaultValueProperty;

        /// <summary>
        /// IsDefaultValueDisplayedAsEmpty
        /// </summary>
        public bool IsDefaultValueDisplayedAsEmpty
        {
            get
            {
                // Setting this runs OnIsDefaultValueDisplayedAsEmptyChanged.
                return (bool)this.GetValue(IsDefaultValueDisplayedAsEmptyProperty);
            }
            set
            {
                this.SetValue(IsDefaultValueDisplayedAsEmptyProperty, value);
            }
        }
        public static readonly DependencyProperty IsDefaultValueDisplayedAsEmptyProperty;

        /// <summary>
        /// FrontSequence
        /// </summary>
        public string FrontTextSequence
        {
            get
            {
                // A null stored value casts to null, so this returns null on a fresh box.
                return (string) this.GetValue( FrontTextSequenceProperty);
            }
            set
            {
                this.SetValue( FrontTextSequenceProperty, value);
            }
        }
        public static readonly DependencyProperty FrontTextSequenceProperty;

        /// <summary>
        /// EndTextSequence
        /// </summary>
        public string EndTextSequence
        {
            get
            {
                // Null until set, like FrontTextSequence.
                return (string) this.GetValue( EndTextSequenceProperty);
            }
            set
            {
                this.SetValue( EndTextSequenceProperty, value);
            }
        }
        public static readonly DependencyProperty EndTextSequenceProperty;

        /// <summary>
        /// TailText
        /// </summary>
        public string TailText
        {
            get
            {
                // Null until set; no callback runs on change.
                return (string) this.GetValue( TailTextProperty);
            }
            set
            {
                this.SetValue( TailTextProperty, value);
            }
        }
        public static readonly DependencyProperty TailTextProperty;

        /// <summary>
        /// BoundedAttribute
        /// </summary>
        public int BoundedAttribute
        {
            get
            {
                // Reads 0 until set.
                return (int) this.GetValue( BoundedAttributeProperty);
            }
            set
            {
                this.SetValue( BoundedAttributeProperty, value);
            }
        }
        public static readonly DependencyProperty BoundedAttributeProperty;

        /// <summary>
        /// DimensionFactorType
        /// </summary>
        public DimensionFactorTypeEnum DimensionFactorType
        {
            get
            {
                // Reads DimensionFactorType_Undefined until set.
                return (DimensionFactorTypeEnum) this.GetValue( DimensionFactorTypeProperty);
            }
            set
            {
                this.SetValue( DimensionFactorTypeProperty, value);
            }
        }
        public static readonly DependencyProperty DimensionFactorTypeProperty;

        /// <summary>
        /// IsAutomaticFocusOn
        /// </summary>
        public bool IsAutomaticFocusOn
        {
            get
            {
                // The DormerioTextBox key handler reads this on Return and on Escape to decide
                // whether to move focus after the edit.
                return (bool) this.GetValue( IsAutomaticFocusOnProperty);
            }
            set
            {
                this.SetValue( IsAutomaticFocusOnProperty, value);
            }
        }
        public static readonly DependencyProperty IsAutomaticFocusOnProperty;

        /// <summary>
        /// IsPaletteKeyDownBehaviour
        /// </summary>
        public bool IsPaletteKeyDownBehavior
        {
            get
            {
                // Its own FrameworkPropertyMetadata gives false by default.
                return (bool) this.GetValue( IsPaletteKeyDownBehaviorProperty);
            }
            set
            {
                this.SetValue( IsPaletteKeyDownBehaviorProperty, value);
            }
        }
        public static readonly DependencyProperty IsPaletteKeyDownBehaviorProperty;

        /// <summary>
        /// IsUnitDisplayedOn
        /// </summary>
        public bool IsUnitDisplayedOn
        {
            get
            {
                // Setting this runs OnIsUnitDisplayedChanged.
                return (bool) this.GetValue( IsUnitDisplayedOnProperty);
            }
            set
            {
                this.SetValue( IsUnitDisplayedOnProperty, value);
            }
        }
        public static readonly DependencyProperty IsUnitDisplayedOnProperty;

        /// <summary>
        /// DisplayedUnitType
        /// </summary>
        public DisplayedUnitTypeEnum DisplayedUnitType
        {
            get
            {
                // Reads UnitType_Undefined until set.
                return (DisplayedUnitTypeEnum) this.GetValue( DisplayedUnitTypeProperty);
            }
            set
            {
                this.SetValue( DisplayedUnitTypeProperty, value);
            }
        }
        public static readonly DependencyProperty DisplayedUnitTypeProperty;

        /// <summary>
        /// UnitConversionType
        /// </summary>
        public UnitConversionTypeEnum UnitConversionType
        {
            get
            {
                // Reads UCT_Default until set.
                return (UnitConversionTypeEnum) this.GetValue( UnitConversionTypeProperty);
            }
            set
            {
                this.SetValue( UnitConversionTypeProperty, value);
            }
        }
        public static readonly DependencyProperty UnitConversionTypeProperty;

        /// <summary>
        /// MetricalUnitType
        /// </summary>
        public Metrical_UnitTypeEnum MetricalUnitType
        {
            get
            {
                // Reads MUT_Default until set; no callback.
                return (Metrical_UnitTypeEnum) this.GetValue( MetricalUnitTypeProperty);
            }
            set
            {
                this.SetValue( MetricalUnitTypeProperty, value);
            }
        }
        public static readonly DependencyProperty MetricalUnitTypeProperty;

        /// <summary>
        /// RoyalUnitType
        /// </summary>
        public Royal_UnitTypeEnum RoyalUnitType
        {
            get
            {
                return (Royal_UnitTypeEnum) this.GetValue( RoyalUnitTypeProperty);
            }
            set
            {
                this.SetValue( RoyalUnitTypeProperty, value);
            }
        }
        public static readonly DependencyProperty RoyalUnitTypeProperty;

        /// <summary>
        /// RoyalFractionType
        /// </summary>
        public Royal_FractionTypeEnum RoyalFractionType
        {
            get
            {
                // Reads RFT_Default until set; no callback.
                return (Royal_FractionTypeEnum) this.GetValue( RoyalFractionTypeProperty);
            }
            set
            {
                this.SetValue( RoyalFractionTypeProperty, value);
            }
        }
        public static readonly DependencyProperty RoyalFractionTypeProperty;

        /// <summary>
        /// AngleUnitType
        /// </summary>
        public Angle_UnitTypeEnum AngleUnitType
        {
            get
            {
                // Reads AUT_Radian until set.
                return (Angle_UnitTypeEnum) this.GetValue( AngleUnitTypeProperty);
            }
            set
            {
                this.SetValue( AngleUnitTypeProperty, value);
            }
        }
        public static readonly DependencyProperty AngleUnitTypeProperty;

        /// <summary>
        /// WeightUnitType
        /// </summary>
        public Weight_UnitTypeEnum WeightUnitType
        {
            get
            {
                // Reads WUT_Gram until set.
                return (Weight_UnitTypeEnum) this.GetValue( WeightUnitTypeProperty);
            }
            set
            {
                this.SetValue( WeightUnitTypeProperty, value);
            }
        }
        public static readonly DependencyProperty WeightUnitTypeProperty;

        /// <summary>
        /// CurrencyUnitType
        /// </summary>
        public Currency_UnitTypeEnum CurrencyUnitType
        {
            get
            {
                // Reads CUT_Euro until set.
                return (Currency_UnitTypeEnum) this.GetValue( CurrencyUnitTypeProperty);
            }
            set
            {
                this.SetValue( CurrencyUnitTypeProperty, value);
            }
        }
        public static readonly DependencyProperty CurrencyUnitTypeProperty;

        /// <summary>
        /// BoundaryRestrictionType
        /// </summary>
        public BoundaryRestrictionTypeEnum BoundaryRestrictionType
        {
            get
            {
                // Reads BRT_Default until set; setting it runs OnBoundaryRestrictionTypeChanged.
                return (BoundaryRestrictionTypeEnum) this.GetValue( BoundaryRestrictionTypeProperty);
            }
            set
            {
                this.SetValue( BoundaryRestrictionTypeProperty, value);
            }
        }
        public static readonly DependencyProperty BoundaryRestrictionTypeProperty;

        /// <summary>
        /// InputCheckType
        /// </summary>
        public InputCheckTypeEnum InputCheckType
        {
            get
            {
                // Reads InputCheck_General until set.
                return (InputCheckTypeEnum) this.GetValue( InputCheckTypeProperty);
            }
            set
            {
                this.SetValue( InputCheckTypeProperty, value);
            }
        }
        public static readonly DependencyProperty InputCheckTypeProperty;

        /// <summary>
        /// IsTooltipExtensionRequired
        /// </summary>
        public bool IsTooltipExtensionRequired
        {
            get
            {
                // DormerioTextBox.OnInitialized reads this to pass the tooltip choice into the
                // settings-based setup.
                return (bool) this.GetValue( IsTooltipExtensionRequiredProperty);
            }
            set
            {
                this.SetValue( IsTooltipExtensionRequiredProperty, value);
            }
        }
        public static readonly DependencyProperty IsTooltipExtensionRequiredProperty;

        /// <summary>
        /// IsConfigReinitialisationRequired
        /// </summary>
        public bool IsConfigReinitialisationRequired
        {
            get
            {
                // Returns the coerced value, which may differ from the one last passed to the
                // setter.
                return (bool) this.GetValue( IsConfigReinitialisationRequiredProperty);
            }
            set
            {
                // The value passes through OnIsConfigReinitialisationRequiredCoerced before it is
                // stored.
                this.SetValue( IsConfigReinitialisationRequiredProperty, value);
            }
        }
        public static readonly DependencyProperty IsConfigReinitialisationRequiredProperty;

        /// <summary>
        /// IsExitFlagOnEnterOn
        /// </summary>
        public bool IsExitFlagOnEnter
        {
            get
            {
                // The DormerioTextBox key handler compares this with true on the Enter key.
                return (bool) this.GetValue( IsExitFlagOnEnterProperty);
            }
            set
            {
                this.SetValue( IsExitFlagOnEnterProperty, value);
            }
        }
        public static readonly DependencyProperty IsExitFlagOnEnterProperty;

        /// <summary>
        /// Registered in the static constructor with no metadata, so it defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsPreserveEmptySpacesOnProperty;

        public static readonly DependencyProperty IsForcedEventByEnterOnProperty;

        public static readonly DependencyProperty AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocusProperty;

        /// <summary>
        /// Changes run OnFakedEditboxStatusChanged.
        /// </summary>
        public static readonly DependencyProperty IsFakedEditBoxOnProperty;

        public static readonly DependencyProperty IsRemoveEndingZeroOnProperty;

        public static readonly DependencyProperty SetTextIntoToolTipProperty;


        public static readonly DependencyProperty IsAvoidIllegalFileNameCharsProperty;

        public static readonly DependencyProperty SuppressMsgNotificationProperty;

        public static readonly DependencyProperty IsDormerioMessageFormatTypeOnProperty;

        /// <summary>
        /// Holds the validator object typed as IEditBoxValidator.
        /// </summary>
        public static readonly DependencyProperty EditBoxValidatorProperty;

        public static readonly DependencyProperty ConverterGuidProperty;

        public static readonly DependencyProperty PropertyItemIdentificatorProperty;

        public static readonly DependencyProperty ExternalValidationTypeProperty;

        public static readonly DependencyProperty ContentIsVariableProperty;


        /// <summary>
        /// A string property, null until set.
        /// </summary>
        public static readonly DependencyProperty IllegalCharactersProperty;

        #endregion  // dependency properties [end]
        #endregion  // UserControlProperties [end]
    }
}
