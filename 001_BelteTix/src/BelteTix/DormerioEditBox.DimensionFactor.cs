/*
 * Converts control values between display units and base units, reads and writes typed values
 * (double, int, vector) through the control's text, runs an external validator, and fills
 * formatter dimension settings for the chosen units. AccessActualDimensionFactor works out
 * m_DimensionFactor from the unit properties and the property forwarder, and the two Convert
 * methods multiply or divide by it. The _Set*Value methods format a value with SetObjectToString,
 * write it with SetTextToEditBox, and on success record it with SetOriginalValue and
 * m_IsOrigValueInitialized. _GetDoubleValue compares the parsed text against that recorded
 * original, and CallExternalIEditBoxValidator updates the same original value when validation
 * passes. m_BoundaryRestrictionIsOn is true around each setter and is switched off only for one
 * assignment, when input checks apply solely to user input.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel.Design;
using Dormerio.Formatter;
using WpfGuiHelpers;

namespace BelteTix
{
    /// <summary>
    /// This class is the base class for all value inputs in all Dormerio applications
    /// 
    /// </summary>
    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, IDisposable
    {
        /// <summary>
        /// Calls the external validator of the control.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean CallExternalIEditBoxValidator([MarshalAs(UnmanagedType.U1)] Boolean bUpdateOriginalValue, ref Boolean out_of_range, ref Boolean isValueValid)
        {
            // The return value tells the caller whether the text still needs updating. It stays
            // true when there is no validator, when the validation type matches neither branch, or
            // when validation passes but the original value is kept. It turns false once
            // SetOriginalValue has run or when the value failed.
            Boolean bUpdateTB = true;    // normally the Textblock must be updated after validation
            // Set before the early exit, so a restricted control reports a valid value.
            // out_of_range is never cleared anywhere in this method, so callers must pass it in as
            // false to read a meaningful result.
            isValueValid = true;
            object box;

            // EditBoxValidator == null -> bUpdateTB = true

            // staff which should not be validated
            if (m_RestrictExternalValidation)
            {
                // With external validation restricted, the method returns true with isValueValid
                // true. No validator is called and the original value is left as it was.
                return true;
            }

            // start validation
            if (ExternalValidationType == ExternalValidationTypeEnum.BasicExternal)   // external validation: no dependencies
            {
                // Without a validator this branch does nothing, and the method returns true with
                // isValueValid true.
                if (EditBoxValidator != null)		// else do nothing -> update textblock
                {

                    // set origValue
                    box = _getContentForBinding();       // could be null
                    // When _getContentForBinding yields null, the content is taken from
                    // _getContentForVisualParent instead. That call's undefined flag is collected
                    // in a local and then discarded.
                    if (box == null)
                    {
                        Boolean bIsUndefined = false;
                        box = _getContentForVisualParent(this, true, ref bIsUndefined);
                    }

                    // Convert.ToBoolean accepts the validator's result whatever its boxed type.
                    // The byte is only ever tested against zero, so any true result counts as
                    // valid.
                    Byte bValid = (Convert.ToBoolean(EditBoxValidator.Validate(box)) ? (Byte)1 : (Byte)0);
                    isValueValid = (bValid > 0);
                    if (bValid > 0)		// check sucessfull
                    {
                        // The original value is replaced either on request or the first time,
                        // while m_IsOrigValueInitialized is still false. A passing check with an
                        // initialized original and bUpdateOriginalValue false leaves bUpdateTB
                        // true, so the caller still refreshes the text.
                        if (bUpdateOriginalValue || !m_IsOrigValueInitialized)
                        {
                            // After this the caller is told not to update the text, because the
                            // validated content itself now serves as the original value.
                            SetOriginalValue(box);
                            bUpdateTB = false;
                        }
                    }
                    else
                    {
                        // A failed basic check only clears bUpdateTB and isValueValid. Unlike the
                        // dependency branch, it leaves out_of_range untouched.
                        bUpdateTB = false;
                    }

                } // EditBoxValidator != null

            }
            else if (ExternalValidationType == ExternalValidationTypeEnum.ComplexWithDependencies)   // external validation: with dependencies
            {
                if (EditBoxValidator != null)   // else do nothing -> update textblock
                {
                    Guid res = new Guid();
                    // Dependency validation runs only when PropertyItemIdentificator differs from
                    // a default-constructed Guid. Otherwise nothing is validated, and the method
                    // returns true with isValueValid still true.
                    if (PropertyItemIdentificator != res)
                    {
                        // set origValue
                        box = _getContentForBinding();       // could be null
                        if (box == null)
                        {
                            Boolean bIsUndefined = false;
                            box = _getContentForVisualParent(this, true, ref bIsUndefined);
                        }

                        // Same steps as the basic branch, except that ValidateItem also receives
                        // PropertyItemIdentificator along with the content.
                        Byte bValid = (Convert.ToBoolean(EditBoxValidator.ValidateItem(box, PropertyItemIdentificator)) ? (Byte)1 : (Byte)0);
                        isValueValid = (bValid > 0);
                        if (bValid > 0)    // check successful
                        {
                            if (bUpdateOriginalValue || !m_IsOrigValueInitialized)
                            {
                                SetOriginalValue(box);
                                bUpdateTB = false;
                            }
                        }
                        else
                        {
                            bUpdateTB = false;
                            // Only this branch reports a failure through out_of_range as well as
                            // isValueValid.
                            out_of_range = true;
                        }
                    }
                }  // EditBoxValidator != null
            }
            return bUpdateTB;
        }

        /// <summary>
        /// Returns the activation flag for the PropertyChangedCallback.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean GetActivatePropertyChangedCallbackState()
		{
			// Reports m_ActivatePropertyChangedCallback unchanged. Its setter below stores the
			// flag as given, without any further action.
			return m_ActivatePropertyChangedCallback;
		}

        /// <summary>
        /// Sets the activation flag for the PropertyChangedCallback.
        /// </summary>
        public void SetActivatePropertyChangedCallbackState([MarshalAs(UnmanagedType.U1)] Boolean activatePropertyChangedCallback)
		{
			m_ActivatePropertyChangedCallback = activatePropertyChangedCallback;
		}

        /// <summary>
        /// Returns the flag for no external validation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean GetRestrictExternalValidationState()
        {
            return m_RestrictExternalValidation;
        }

        /// <summary>
        /// Sets the flag for no external validation.
        /// </summary>
        public void SetRestrictExternalValidationState([MarshalAs(UnmanagedType.U1)] Boolean restrictExternalValidation)
        {
            // When this is set to true, CallExternalIEditBoxValidator returns at once without
            // calling any validator.
            m_RestrictExternalValidation = restrictExternalValidation;
        }

        /// This function detects the unit type of the actual control.
        protected void AccessActualDimensionFactor()
        {
            // Access UnitConverter values from the dormerio.
            m_DimensionFactor = 1.0;
            // m_DimensionFactor has just been reset to 1.0, and that value stays when
            // IsDimensionFactorOn is false or UnitConversionType matches neither branch.
            // DetectRoyalFormatIsOn runs before the switches; the user-defined branch reads
            // m_IsRoyalFormatOn to choose between royal and metrical units.
            DetectRoyalFormatIsOn();

            if (IsDimensionFactorOn)
            {
                // decompose UnitConversionType
                if (UnitConversionType == UnitConversionTypeEnum.UCT_Default)    // default: use dormerio unitConverter functions
                {
                     // In the default conversion each dimension takes its factor from
                     // m_pControlPropertyForwarder. LengthByCoord is not listed here, so it
                     // reaches the default case and throws NotSupportedException.
                     switch (DimensionFactorType)    // default use length conversion orientation - not so important
                    {
                        case DimensionFactorTypeEnum.DimensionFactorType_Length:
                        case DimensionFactorTypeEnum.DimensionFactorType_CountPerLength:
                        case DimensionFactorTypeEnum.DimensionFactorType_Area:
                        case DimensionFactorTypeEnum.DimensionFactorType_Volume:
                            // Count-per-length, area and volume all start from the length
                            // converter. Area and volume then raise it to a power; a length factor
                            // of 10 gives 100 for area and 1000 for volume.
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                            if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Area)
                            {
                                m_DimensionFactor = Math.Pow(m_DimensionFactor, 2);
                            }
                            else if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Volume)
                            {
                                m_DimensionFactor = Math.Pow(m_DimensionFactor, 3);
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Angle:
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForAngle();
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Currency:
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForCurrency();
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Weight:
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForWeight();
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_LengthArea:
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForLengthArea();
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Load:
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForLoad();
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Density:
                            m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForDensity();
                            break;

                        default:
                            throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                    }

                }
                else if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)    // special control can have own units - different from dormerio unitConverter
                {

                    // User-defined units give a fixed factor per unit type. MUT_Default or
                    // RUT_Default still defer to the forwarder for length.
                    switch (DimensionFactorType)
                    {
                        case DimensionFactorTypeEnum.DimensionFactorType_Length:
                        case DimensionFactorTypeEnum.DimensionFactorType_CountPerLength:
                        case DimensionFactorTypeEnum.DimensionFactorType_Area:
                        case DimensionFactorTypeEnum.DimensionFactorType_Volume:

                            // For length-like dimensions the royal or metrical unit is picked
                            // first. Area and volume are then squared or cubed after the switch,
                            // for both unit systems.
                            if (m_IsRoyalFormatOn)
                            {
                                switch (RoyalUnitType)
                                {
                                    case Royal_UnitTypeEnum.RUT_Default:
                                        m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                                        break;

                                    case Royal_UnitTypeEnum.RUT_Inches:
                                    case Royal_UnitTypeEnum.RUT_FeetsAndInches:
                                        // 25.4 is millimetres per inch, matching the metrical
                                        // scale below where MUT_Mili is 1.0. RUT_FeetsAndInches
                                        // shares the inch factor.
                                        m_DimensionFactor = 25.4;
                                        break;

                                    case Royal_UnitTypeEnum.RUT_Feets:
                                        // Feet take their factor from
                                        // UnitConverter.GetInchesDefaultValue rather than from a
                                        // constant here.
                                        m_DimensionFactor = UnitConverter.GetInchesDefaultValue();
                                        break;

                                    default:
                                        // Debug builds stop on the assertion for an unexpected
                                        // royal unit. Release builds fall back to 1.0 instead of
                                        // throwing.
                                        System.Diagnostics.Debug.Assert(false); // debug
                                        m_DimensionFactor = 1.0;
                                        break;
                                }
                            }
                            else     // metrical format
                            {
                                // Metrical factors are powers of ten relative to MUT_Mili at 1.0.
                                // For example, MUT_Centi is 10, MUT_Base is 1000 and MUT_Kilo is
                                // 1,000,000, while MUT_Default defers to the forwarder's length
                                // converter.
                                switch (MetricalUnitType)
                                {
                                    case Metrical_UnitTypeEnum.MUT_Default:
                                        m_DimensionFactor = m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Mili:
                                        m_DimensionFactor = 1.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Centi:
                                        m_DimensionFactor = 10.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Deci:
                                        m_DimensionFactor = 100.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Base:
                                        m_DimensionFactor = 1000.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Deka:
                                        m_DimensionFactor = 10000.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Hecto:
                                        m_DimensionFactor = 100000.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Kilo:
                                        m_DimensionFactor = 1000000.0;
                                        break;

                                    default:
                                        // As in the royal switch, an unexpected metrical unit
                                        // asserts in debug builds and otherwise keeps the neutral
                                        // 1.0.
                                        System.Diagnostics.Debug.Assert(false); // debug
                                        m_DimensionFactor = 1.0;
                                        break;
                                }
                            }

                            // The power is applied to the unit factor just chosen. A centi area
                            // control gets 10² = 100, and a deci volume control gets 100³ =
                            // 1,000,000.
                            if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Area)
                            {
                                m_DimensionFactor = Math.Pow(m_DimensionFactor, 2);
                            }
                            else if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Volume)
                            {
                                m_DimensionFactor = Math.Pow(m_DimensionFactor, 3);
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Angle:
                            // Angle factors count display units per radian: 360 / (2π) ≈ 57.2958
                            // for degrees and 200 / π ≈ 63.662 for goniometric values. Radians and
                            // any other angle unit use 1.0 and never throw.
                            switch (AngleUnitType)
                            {
                                case Angle_UnitTypeEnum.AUT_Radian:
                                    m_DimensionFactor = 1.0;
                                    break;

                                case Angle_UnitTypeEnum.AUT_Degree:
                                    // fix angle in degrees
                                    m_DimensionFactor = 360 / (2 * Math.PI);
                                    break;

                                case Angle_UnitTypeEnum.AUT_Goniometric:
                                    // fix angle in goniometric values
                                    m_DimensionFactor = 200 / Math.PI;
                                    break;

                                default:
                                    m_DimensionFactor = 1.0;
                                    break;
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Currency:
                            // Each currency passes its own fixed number to
                            // GetUnitConverterForCurrency. An unlisted currency falls back to 1.0
                            // instead of throwing.
                            switch (CurrencyUnitType)
                            {
                                case Currency_UnitTypeEnum.CUT_Euro:
                                    m_DimensionFactor = m_pControlPropertyForwarder.GetUnitConverterForCurrency(1);
                                    break;

                                case Currency_UnitTypeEnum.CUT_Turkey_Lira:
                                    m_DimensionFactor = m_pControlPropertyForwarder.GetUnitConverterForCurrency(16);
                                    break;

                                case Currency_UnitTypeEnum.CUT_British_Pound:
                                    m_DimensionFactor = m_pControlPropertyForwarder.GetUnitConverterForCurrency(17);
                                    break;

                                case Currency_UnitTypeEnum.CUT_Swiss_Franc:
                                    m_DimensionFactor = m_pControlPropertyForwarder.GetUnitConverterForCurrency(18);
                                    break;

                                case Currency_UnitTypeEnum.CUT_US_Dollar:
                                    m_DimensionFactor = m_pControlPropertyForwarder.GetUnitConverterForCurrency(19);
                                    break;

                                case Currency_UnitTypeEnum.CUT_UserDefined:
                                    m_DimensionFactor = m_pControlPropertyForwarder.GetUnitConverterForCurrency(20);
                                    break;

                                default:
                                    m_DimensionFactor = 1.0;
                                    break;
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Weight:
                            // Unlike angle and currency, weight and the dimensions after it throw
                            // NotSupportedException for any royal or metrical unit they do not
                            // list.
                            if (m_IsRoyalFormatOn)
                            {
                                switch (RoyalUnitType)
                                {
                                    case Royal_UnitTypeEnum.RUT_Default:    // per definition 
                                        // RUT_Default and RUT_Pound share 0.453592, the kilograms
                                        // in a pound, measured against MUT_Base at 1.0. 907.18474
                                        // is the kilograms in a US ton of 2000 pounds.
                                        m_DimensionFactor = 0.453592;
                                        break;

                                    case Royal_UnitTypeEnum.RUT_USTon:
                                        m_DimensionFactor = 907.18474;
                                        break;

                                    case Royal_UnitTypeEnum.RUT_Pound:
                                        m_DimensionFactor = 0.453592;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            else     // metrical format
                            {
                                switch (MetricalUnitType)
                                {
                                    case Metrical_UnitTypeEnum.MUT_Default:   // per definition
                                    case Metrical_UnitTypeEnum.MUT_Base:
                                        m_DimensionFactor = 1.0;
                                        break;

                                    case Metrical_UnitTypeEnum.MUT_Kilo:
                                        // MUT_Kilo is 1000 times the base weight unit; the same
                                        // mapping appears in GetControlWeightDimensionSettings as
                                        // tons over kilograms.
                                        m_DimensionFactor = 1000.0;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_LengthArea:
                            // Length-area accepts only RUT_Default on the royal side and only
                            // MUT_Default or MUT_Base on the metrical side. Every other unit
                            // throws.
                            if (m_IsRoyalFormatOn)
                            {
                                switch (RoyalUnitType)
                                {
                                    case Royal_UnitTypeEnum.RUT_Default:      // per definition
                                        m_DimensionFactor = 21.1666667;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            else     // metrical format
                            {
                                switch (MetricalUnitType)
                                {
                                    case Metrical_UnitTypeEnum.MUT_Default:        // per definition
                                    case Metrical_UnitTypeEnum.MUT_Base:
                                        m_DimensionFactor = 1.0;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Load:
                            // Load follows the same pattern: one royal factor for RUT_Default, and
                            // 1.0 for the metrical default or base unit.
                            if (m_IsRoyalFormatOn)
                            {
                                switch (RoyalUnitType)
                                {
                                    case Royal_UnitTypeEnum.RUT_Default:    // per definition 
                                        m_DimensionFactor = 0.04788025889;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            else     // metrical format
                            {
                                switch (MetricalUnitType)
                                {
                                    case Metrical_UnitTypeEnum.MUT_Default:   // per definition
                                    case Metrical_UnitTypeEnum.MUT_Base:
                                        m_DimensionFactor = 1.0;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            break;

                        case DimensionFactorTypeEnum.DimensionFactorType_Density:
                            // Density follows the same pattern: a single royal factor for
                            // RUT_Default, and 1.0 for the metrical default or base unit.
                            if (m_IsRoyalFormatOn)
                            {
                                switch (RoyalUnitType)
                                {
                                    case Royal_UnitTypeEnum.RUT_Default:    // per definition 
                                        m_DimensionFactor = 16.0184633777646;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            else     // metrical format
                            {
                                switch (MetricalUnitType)
                                {
                                    case Metrical_UnitTypeEnum.MUT_Default:   // per definition
                                    case Metrical_UnitTypeEnum.MUT_Base:
                                        m_DimensionFactor = 1.0;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            break;

                        // LengthByCoord exists only in this user-defined branch. Its royal factor
                        // is the inches default value divided by 1000, and metrical units use 1.0.
                        case DimensionFactorTypeEnum.DimensionFactorType_LengthByCoord:
                            if (m_IsRoyalFormatOn)
                            {
                                switch (RoyalUnitType)
                                {
                                    case Royal_UnitTypeEnum.RUT_Default:    // per definition 
                                        m_DimensionFactor = UnitConverter.GetInchesDefaultValue() / 1000;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            else     // metrical format
                            {
                                switch (MetricalUnitType)
                                {
                                    case Metrical_UnitTypeEnum.MUT_Default:   // per definition
                                    case Metrical_UnitTypeEnum.MUT_Base:
                                        m_DimensionFactor = 1.0;
                                        break;

                                    default:
                                        throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                                }
                            }
                            break;

                        default:
                            throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                    }
                }

            }
        }

        /// <summary>
        /// Sets a double value to the edit box.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected Boolean _SetDoubleValue(EditBoxTypeEnum requiredEditBoxType, double new_value)
        {
            // Here bUpdateTB is only read as the constant true in the undefined-value test below.
            Boolean bUpdateTB = true;    // normally the Textblock must be updated after validation

            // Inside the designer nothing is written and false is returned. This is the only path
            // on which the method does not return true.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return false;
            }

            // When IsUndefinedValue is true, the method returns true without changing the text,
            // the original value or m_BoundaryRestrictionIsOn.
            if (IsUndefinedValue == bUpdateTB)
            {
                return true;
            }

            m_BoundaryRestrictionIsOn = true;

            // A mismatched requiredEditBoxType throws ArgumentException before any text changes.
            // The assignment after the check writes back the value that already matched.
            if (EditBoxType != requiredEditBoxType)
            {
                throw new ArgumentException("DormerioEditBox.EditBoxTypeEnum must be type of EditBoxTypeEnum::DoubleVal, please configure it!!");
            }

            EditBoxType = requiredEditBoxType;

            // NaN and infinity skip all range checks and display a localized placeholder text
            // instead. In that case the original value and m_IsOrigValueInitialized stay
            // unchanged.
            if (!(double.IsNaN(new_value) || double.IsInfinity(new_value)))	// no boundary checks with NaN
            {
                // validate and correct <min, max> only for DoubleVal EditBoxType
                CorrectDoubleValueAccordingToMinMax(ref new_value);

                // EditBoxType == DoubleVal
                object box = new object();
                box = new_value;

                // check boundary restriction
                Boolean isSmaller = false;
                Boolean isBigger = false;
                // The range check sees the value as already adjusted by
                // CorrectDoubleValueAccordingToMinMax. IsValueInAllowedRange reports which bound
                // was crossed through the two flags.
                IsValueInAllowedRange(box, ref isSmaller, ref isBigger);

                // Only these three boundary restriction types clamp. For any other type the value
                // passes through unchanged, and m_BoundaryRestrictionIsOn stays true.
                if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_Undefined || BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_EqualMinMax ||
                        BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_AbsDefault)
                {
                    if (InputCheckType != InputCheckTypeEnum.InputCheck_OnlyUserInput &&
                            InputCheckType != InputCheckTypeEnum.InputCheck_OnlyUserInputStrict)    // modify value
                    {
                        // For example, when isBigger is reported, box becomes MaxValue. That
                        // bound, not the requested number, is then shown and recorded as the
                        // original value.
                        if (isSmaller)
                        {
                            box = MinValue;
                        }
                        else if (isBigger)
                        {
                            box = MaxValue;
                        }
                    }
                    else
                    {
                        // When checks apply only to user input, the value is kept as given.
                        // m_BoundaryRestrictionIsOn is then off for the SetTextToEditBox call that
                        // follows.
                        m_BoundaryRestrictionIsOn = false;
                    }
                }    // no BoundaryCheck, if necessary define BoundaryRegex to avoid additional checks

                int actPrecision = Precision;
                DisplayFormatTypeEnum dformatType = DisplayFormatType;

                // The value is formatted with the current Precision and DisplayFormatType.
                // SetTextToEditBox's result decides whether the shown value also becomes the
                // original.
                Boolean update_orig = SetTextToEditBox(SetObjectToString(box, dformatType, actPrecision, true), false);
                if (update_orig)
                {
                    // Storing box rather than the formatted text keeps full precision, which
                    // _GetDoubleValue relies on when the displayed text is unchanged.
                    SetOriginalValue(box);                       // after every successfull value assignment the orig value must be updated
                                                                 // normally this occours via CallExternalIEditBoxValidator()                
                    m_IsOrigValueInitialized = true;
                }

            }
            else    // new_value == NaN or infinity
            {
                WpfGuiHelpers.LocalizeExtension resValue = new WpfGuiHelpers.LocalizeExtension();
                resValue.Id = "2600095";
                // The placeholder text is a localized resource looked up by id, with a null
                // service provider.
                string buffer = resValue.ProvideValue(null).ToString();

                // The second argument is false, and SetTextToEditBox's result is ignored on this
                // path.
                SetTextToEditBox(buffer, false);    // don't update original value
            }

            // Restores the flag turned off in the user-input case, so later calls start with
            // restrictions on.
            m_BoundaryRestrictionIsOn = true;

            return true;
        }


        /// <summary>
        /// Sets a vector value to the edit box.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected Boolean _SetVectorValue(EditBoxTypeEnum requiredEditBoxType, string new_value)
        {
            Boolean bUpdateTB = true;    // normally the Textblock must be updated after validation

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return false;
            }

            // Same undefined-value shortcut as the double setter: the method returns true and
            // leaves everything unchanged.
            if (IsUndefinedValue == bUpdateTB)
            {
                return true;
            }

            m_BoundaryRestrictionIsOn = true;

            // A mismatched type throws before the text is touched.
            if (EditBoxType != requiredEditBoxType)
            {
                throw new ArgumentException("DormerioEditBox.EditBoxTypeEnum must be type of EditBoxTypeEnum::VectorVal, please configure it!!");
            }

            EditBoxType = requiredEditBoxType;

            // EditBoxType == VectorVal
            object box = new object();
            // The vector string is formatted as given; no min/max or boundary check applies to
            // vectors.
            box = new_value;       // string input

            int actPrecision = Precision;
            DisplayFormatTypeEnum dformatType = DisplayFormatType;

            Boolean update_orig = SetTextToEditBox(SetObjectToString(box, dformatType, actPrecision, true), false);
            if (update_orig)
            {
                // The raw input string, not the formatted text, is stored as the original value.
                SetOriginalValue(new_value);                       // after every successfull value assignment the orig value must be updated
                                                                   // normally this occours via CallExternalIEditBoxValidator()
                m_IsOrigValueInitialized = true;
            }

            // No path here turns the flag off, so this only confirms the true state set at the
            // start.
            m_BoundaryRestrictionIsOn = true;

            return true;
        }


        /// <summary>
        /// Returns the double value of the edit box.
        /// </summary>
        protected double _GetDoubleValue(EditBoxTypeEnum requiredEditBoxType)
        {
            double value = 0.0;

            // requested EditBoxType check                
            if (EditBoxType != requiredEditBoxType)
            {
                // A type mismatch returns 0.0 rather than throwing, unlike the setters.
                return value;
            }

            // The visible text is parsed back to an object. If parsing yields null, the method
            // returns 0.0.
            object box = GetObjectFromString(GetTextFromEditBox());
            if (box != null)
            {
                // The parsed value is adjusted to the min/max range before it is compared, so an
                // out-of-range entry is compared in its adjusted form.
                value = Convert.ToDouble(box);

                // check internally for min, max
                CorrectDoubleValueAccordingToMinMax(ref value);

                // compare visible tbox value with original value (use rounded compare here)
                double origValue;
                double absDiff;
                double absVal_orig;
                double absVal_act;

                object origBox = GetOriginalValue();
                int actPrecision = Precision;
                DisplayFormatTypeEnum dformatType = DisplayFormatType;
                // The original value is formatted at the current precision and parsed again, so
                // both sides of the comparison are taken as displayed.
                origValue = Convert.ToDouble(GetObjectFromString(SetObjectToString(origBox, dformatType, actPrecision, false)));

                absVal_act = Math.Abs(value);
                absVal_orig = Math.Abs(origValue);

                // Dividing by the larger magnitude makes the difference relative. When both values
                // are zero this block is skipped and the parsed 0 is returned.
                double largestAbsV = Math.Max(absVal_orig, absVal_act);

                if (largestAbsV > 0)
                {
                    absDiff = Math.Abs(origValue - value) / largestAbsV;
                    // If the difference exceeds m_TBOX_RELATIVE_ERROR, the text has been edited
                    // and the parsed value wins. For example, if an original of 1.23456 formats as
                    // 1.23 and the text still reads 1.23, the difference is 0, so the unrounded
                    // 1.23456 is returned.
                    if (absDiff > m_TBOX_RELATIVE_ERROR)
                    {
                        // GC.KeepAlive keeps this instance reachable up to this point of the
                        // method.
                        GC.KeepAlive(this);

                        return value;   // value from edit box
                    }
                    else
                    {
                        // Unchanged text returns the full-precision original, so repeated reads do
                        // not lose the digits that the display rounded away.
                        value = Convert.ToDouble(GetOriginalValue());    // value from orig data
                    }
                }
            }

            GC.KeepAlive(this);

            return value;
        }


        /// <summary>
        /// Returns the vector value of the edit box.
        /// </summary>
        protected Point3D _GetVectorValue(EditBoxTypeEnum requiredEditBoxType)
        {
            // The origin vector is returned when the type does not match or the text parses to
            // null.
            Point3D vector = new Point3D(0.0, 0.0, 0.0);

            // requested EditBoxType check                
            if (EditBoxType != requiredEditBoxType)
            {
                return vector;
            }

            object box = GetObjectFromString(GetTextFromEditBox());
            if (box != null)
            {
                // Parsing of the components is left entirely to ConvertToVector, which receives
                // the parsed object as a string.
                vector = ConvertToVector(Convert.ToString(box));
            }

            return vector;
        }


        /// <summary>
        /// Sets an int value to the edit box.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected Boolean _SetIntValue(EditBoxTypeEnum requiredEditBoxType, int new_value)
        {
            // Unlike the double and vector setters, this one does not test IsUndefinedValue. It
            // also has no NaN branch and no CorrectDoubleValueAccordingToMinMax step.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return false;
            }

            m_BoundaryRestrictionIsOn = true;

            // A mismatched type throws ArgumentException before any state beyond
            // m_BoundaryRestrictionIsOn changes.
            if (EditBoxType != requiredEditBoxType)
            {
                throw new ArgumentException("DormerioEditBox.EditBoxTypeEnum must be type of EditBoxTypeEnum::IntVal, please configure it!!");
            }

            EditBoxType = requiredEditBoxType;
            object box = new object();
            box = new_value;

            // check boundary restriction
            Boolean isSmaller = false;
            Boolean isBigger = false;
            IsValueInAllowedRange(box, ref isSmaller, ref isBigger);

            // Clamping follows the double setter exactly: only these three boundary types clamp,
            // and only when input checks are not limited to user input.
            if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_Undefined || BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_EqualMinMax ||
                        BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_AbsDefault)
            {
                // Programmatic values are replaced by MinValue or MaxValue here. User-only input
                // checks keep the given integer instead.
                if (InputCheckType != InputCheckTypeEnum.InputCheck_OnlyUserInput &&
                        InputCheckType != InputCheckTypeEnum.InputCheck_OnlyUserInputStrict)    // modify value
                {
                    if (isSmaller)
                    {
                        box = MinValue;
                    }
                    else if (isBigger)
                    {
                        box = MaxValue;
                    }
                }
                else
                {
                    m_BoundaryRestrictionIsOn = false;
                }
            }    // no BoundaryCheck, if necessary define BoundaryRegex to avoid additional checks

            int actPrecision = Precision;
            DisplayFormatTypeEnum dformatType = DisplayFormatType;

            // Integers are formatted with the same Precision and DisplayFormatType as doubles. The
            // original value is updated only when SetTextToEditBox reports success.
            Boolean update_orig = SetTextToEditBox(SetObjectToString(box, dformatType, actPrecision, true), false);
            if (update_orig)
            {
                SetOriginalValue(box);                          // after every successfull value assignment the orig value must be updated
                                                                // normally this occours via CallExternalIEditBoxValidator()                
                m_IsOrigValueInitialized = true;
            }

            m_BoundaryRestrictionIsOn = true;

            return true;
        }


        /// <summary>
        /// Returns the int value of the edit box.
        /// </summary>
        protected int _GetIntValue(EditBoxTypeEnum requiredEditBoxType)
        {
            // requested EditBoxType check                
            if (EditBoxType != requiredEditBoxType)
            {
                // A type mismatch returns 0 silently, so 0 alone cannot tell a mismatch from a
                // real zero.
                return 0;
            }

            object box = GetObjectFromString(GetTextFromEditBox());
            if (box != null)
            {
                // Convert.ToInt32 converts whatever object parsing produced. A double box is
                // rounded to the nearest integer with ties to even, so 2.5 gives 2.
                int value = Convert.ToInt32(box);
                GC.KeepAlive(this);
                return value;
            }

            GC.KeepAlive(this);

            return 0;
        }

        // ***** START of Unit- and Dimensionmanagement  *********

        /// <summary>
        /// Returns the weight dimension settings of the control.
        /// </summary>
        unsafe protected virtual Dormerio.Formatter.DimensionSettings* GetControlWeightDimensionSettings(Dormerio.Formatter.DimensionSettings* a)
        {
            // Module1.aplk is applied to the settings before any unit choice, and the same pointer
            // is returned afterwards. Nothing below runs unless IsDimensionFactorOn is set and the
            // conversion type is user-defined.
            Module1.aplk(a);
            
            if (IsDimensionFactorOn)
            {
                if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
                {
                    // The outer test accepts length, area, volume and weight, but the switches
                    // only name weight units. Other unit values leave the settings with just the
                    // first call applied.
                    if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Length || DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Area ||
                        DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Volume || DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Weight)
                    {
                        // 1st find out human readable name (Measure and Number)
                        if (m_IsRoyalFormatOn && RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined)
                        {
                            // Royal units are used only when RoyalUnitType is defined. RUT_Default
                            // is not listed here, so it adds nothing to the settings.
                            switch (RoyalUnitType)
                            {
                                case Royal_UnitTypeEnum.RUT_USTon:
                                    Module1.apkp(a, Dormerio.Formatter.WeightUnits.USTON);
                                    break;

                                case Royal_UnitTypeEnum.RUT_Pound:
                                    Module1.apkp(a, Dormerio.Formatter.WeightUnits.POUND);
                                    break;

                                default:
                                    break;
                            }
                        }
                        else if (!m_IsRoyalFormatOn && MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)
                        {
                            // MUT_Base maps to kilograms and MUT_Kilo to tons, matching the 1.0
                            // and 1000 weight factors in AccessActualDimensionFactor.
                            switch (MetricalUnitType)
                            {
                                case Metrical_UnitTypeEnum.MUT_Base:
                                    Module1.apkp(a, Dormerio.Formatter.WeightUnits.KG);
                                    break;

                                case Metrical_UnitTypeEnum.MUT_Kilo:
                                    Module1.apkp(a, Dormerio.Formatter.WeightUnits.TON);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            // Keeps this instance reachable until the settings have been filled.
            GC.KeepAlive(this);

            return a;
        }

        /// <summary>
        /// Returns the length area dimension settings of the control.
        /// </summary>
        unsafe protected virtual Dormerio.Formatter.DimensionSettings* GetControlLengthAreaDimensionSettings(Dormerio.Formatter.DimensionSettings* a)
        {
            // Same structure as the weight settings. Only RUT_Inch2Ft on the royal side and
            // MUT_Base on the metrical side add a unit.
            Module1.aplj(a);

            if (IsDimensionFactorOn)
            {
                if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
                {
                    // As with weight, the outer test lets length, area and volume through, even
                    // though only length-area units are mapped.
                    if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Length || DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Area ||
                        DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Volume || DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_LengthArea)
                    {
                        // 1st find out human readable name (Measure and Number)
                        if (m_IsRoyalFormatOn && RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined)
                        {
                            switch (RoyalUnitType)
                            {
                                case Royal_UnitTypeEnum.RUT_Inch2Ft:
                                    Module1.apkn(a, Dormerio.Formatter.LengthAreatUnits.INCH2FT);
                                    break;

                                default:
                                    break;
                            }
                        }
                        else if (!m_IsRoyalFormatOn && MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)
                        {
                            switch (MetricalUnitType)
                            {
                                case Metrical_UnitTypeEnum.MUT_Base:
                                    Module1.apkn(a, Dormerio.Formatter.LengthAreatUnits.MM_2);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            GC.KeepAlive(this);

            return a;
        }

        /// <summary>
        /// Returns the load dimension settings of the control.
        /// </summary>
        unsafe protected virtual Dormerio.Formatter.DimensionSettings* GetControlLoadDimensionSettings(Dormerio.Formatter.DimensionSettings* a)
        {
            // Load settings are refined only for DimensionFactorType_Load. RUT_Default and
            // MUT_Default or MUT_Base are the units mapped, the same ones
            // AccessActualDimensionFactor accepts for load.
            Module1.apli(a);

            if (IsDimensionFactorOn)
            {
                if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
                {
                    if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Load)
                    {
                        // 1st find out human readable name (Measure and Number)
                        if (m_IsRoyalFormatOn && RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined)
                        {
                            switch (RoyalUnitType)
                            {
                                case Royal_UnitTypeEnum.RUT_Default:
                                    Module1.apkr(a, Dormerio.Formatter.LoadUnits.LB_IN);
                                    break;

                                default:
                                    break;
                            }
                        }
                        else if (!m_IsRoyalFormatOn && MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)
                        {
                            switch (MetricalUnitType)
                            {
                                case Metrical_UnitTypeEnum.MUT_Default:
                                case Metrical_UnitTypeEnum.MUT_Base:
                                    Module1.apkr(a, Dormerio.Formatter.LoadUnits.MM);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            GC.KeepAlive(this);

            return a;
        }

        /// <summary>
        /// Returns the density dimension settings of the control.
        /// </summary>
        unsafe protected virtual Dormerio.Formatter.DimensionSettings* GetControlDensityDimensionSettings(Dormerio.Formatter.DimensionSettings* a)
        {
            // Density settings mirror the load settings. Only RUT_Default and MUT_Default or
            // MUT_Base add a unit, matching the density factors accepted above.
            Module1.aplh(a);

            if (IsDimensionFactorOn)
            {
                if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
                {
                    if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Density)
                    {
                        // 1st find out human readable name (Measure and Number)
                        if (m_IsRoyalFormatOn && RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined)
                        {
                            switch (RoyalUnitType)
                            {
                                case Royal_UnitTypeEnum.RUT_Default:
                                    Module1.apkk(a, Dormerio.Formatter.DensityUnits.LB_FT3);
                                    break;

                                default:
                                    break;
                            }
                        }
                        else if (!m_IsRoyalFormatOn && MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)
                        {
                            switch (MetricalUnitType)
                            {
                                case Metrical_UnitTypeEnum.MUT_Default:
                                case Metrical_UnitTypeEnum.MUT_Base:
                                    Module1.apkk(a, Dormerio.Formatter.DensityUnits.KG_M3);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }


            GC.KeepAlive(this);

            return a;
        }


        /// <summary>
        /// Returns the count per length dimension settings of the control.
        /// </summary>
        unsafe protected virtual Dormerio.Formatter.DimensionSettings* GetControlCountPerLengthDimensionSettings(Dormerio.Formatter.DimensionSettings* a)
        {
            // After the first call, the MM count-per-length unit is always set, so MM stays unless
            // the royal branch below replaces it with FT.
            Module1.aple(a);

            Module1.apkt(a, Dormerio.Formatter.CountPerLengthUnits.MM);

            // This method does not test IsDimensionFactorOn. Only the royal side is examined, so
            // metrical units always keep MM.
            if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
            {
                if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_CountPerLength)
                {
                    // 1st find out human readable name (Measure and Number)
                    if (m_IsRoyalFormatOn && RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined)
                    {
                        switch (RoyalUnitType)
                        {
                            case Royal_UnitTypeEnum.RUT_Default:
                            case Royal_UnitTypeEnum.RUT_Inch2Ft:
                                Module1.apkt(a, Dormerio.Formatter.CountPerLengthUnits.FT);
                                break;

                            default:
                                break;
                        }
                    }
                }
            }

            GC.KeepAlive(this);

            return a;
        }

        // ***** END of Unit- and Dimensionmanagement  *********

        /// <summary>
        /// Converts a value from the actual control unit to the base unit.
        /// </summary>
        protected double ConvertFromActualControlUnitToBaseUnit(double value)
		{
			// Only DoubleVal controls convert, and only when IsDimensionFactorOn is set and
			// IsAutomaticUnitConversionRequired is false. Every other case returns the value
			// unchanged.
			if (EditBoxType == EditBoxTypeEnum.DoubleVal)
			{
				// conversion required because the dimensionFactor is not neutral in results to the requested (global Unit change)
				if (IsDimensionFactorOn && IsAutomaticUnitConversionRequired == false)
				{
					// Uses m_DimensionFactor as last computed by AccessActualDimensionFactor. With
					// a centi length factor of 10, a displayed 5 becomes 50 in base units.
					value *= m_DimensionFactor;
				}
			}

			return value;
		}
		
		
		/// <summary>
		/// Converts a value from the base unit to the actual control unit.
		/// </summary>
		protected double ConvertFromBaseUnitToActualControlUnit(double value)
		{
			if (EditBoxType == EditBoxTypeEnum.DoubleVal)
			{
				// conversion required because the dimensionFactor is not neutral in results to the requested (global Unit change)
				if (IsDimensionFactorOn && IsAutomaticUnitConversionRequired == false)
				{
					// This is the exact inverse of ConvertFromActualControlUnitToBaseUnit. With a
					// factor of 10, a base value of 50 is displayed as 5.
					value /= m_DimensionFactor;
				}
			}

			return value;
		}

        /// <summary>
        /// Saved state is released through DisposeSavedState only when disposing is true. The false
        /// path does nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            if (disposing)
            {
                DisposeSavedState();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize tells the runtime that no finalizer needs to run for this instance
            // once cleanup has happened.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
