/*
 * Picks how input is parsed for this edit box and checks values against its limits.
 * DetectRoyalFormatIsOn sets the m_IsRoyalFormatOn flag from the dimension factor, the unit
 * conversion and unit types, and the forwarder's feet setting. DetectInputModeForParser,
 * GetFractionPrecision and DetectFractionUpFractionType read that flag, so it should be current
 * before they run. IsValueInAllowedRange tests a value against MinValue and MaxValue by
 * EditBoxType and BoundaryRestrictionType: it checks integers and dates itself, and it passes
 * doubles to IsUpperBoundaryExceed and IsLowerBoundaryExceed.
 */
using System;
using System.Linq;

using Dormerio.Formatter;

using CTLPRP   = BelteTix.ControlProperty;

namespace BelteTix {
    public partial class DormerioEditBox {
        #region DetectInputModeForParser

        /// <summary>
        /// DetectInputModeForParser detects the input mode for the input parser
        /// </summary>
        private eInputMode DetectInputModeForParser() {
            // Starts at the enum's zero value, which is returned unchanged when the dimension
            // factor is off or the conversion type is neither user-defined kind, for example
            // UCT_Default.
            eInputMode editBoxInputMode = default(eInputMode);

            if (IsDimensionFactorOn) {
                if ((UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined) || (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)) {
                    // Any defined factor type other than area or volume is parsed as a plain
                    // decimal number, whatever the royal settings are.
                    if ((DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_Undefined) &&
                        (DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_Area) &&
                        (DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_Volume)) {
                        editBoxInputMode = eInputMode.DECIMAL;
                    }
                    else {
                        // When both a royal and a metrical unit are set, the royal mode applies
                        // only if DetectRoyalFormatIsOn has found it on; with the flag off the
                        // mode stays at the zero value.
                        if ((RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined) && (MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)) {
                            if (m_IsRoyalFormatOn == true) {
                                // Inches and feet-and-inches both give FEET_MP_INCH, feet alone
                                // gives FEET, RUT_Default keeps the zero value, and any other
                                // royal type gives DECIMAL.
                                switch(RoyalUnitType) {
                                    case Royal_UnitTypeEnum.RUT_Default:
                                    editBoxInputMode = default(eInputMode);
                                    break;

                                    case Royal_UnitTypeEnum.RUT_Inches:
                                    case Royal_UnitTypeEnum.RUT_FeetsAndInches:
                                    editBoxInputMode = eInputMode.FEET_MP_INCH;
                                    break;

                                    case Royal_UnitTypeEnum.RUT_Feets:
                                    editBoxInputMode = eInputMode.FEET;
                                    break;


                                    default:
                                    editBoxInputMode = eInputMode.DECIMAL;
                                    break;
                                }
                            }
                        }
                        else {
                            // This runs when the royal and metrical units are not both set, so the
                            // royal flag is not checked and the royal unit type alone picks the
                            // mode.
                            switch(RoyalUnitType) {
                                case Royal_UnitTypeEnum.RUT_Default:
                                editBoxInputMode = default(eInputMode);
                                break;

                                case Royal_UnitTypeEnum.RUT_Inches:
                                case Royal_UnitTypeEnum.RUT_FeetsAndInches:
                                editBoxInputMode = eInputMode.FEET_MP_INCH;
                                break;

                                case Royal_UnitTypeEnum.RUT_Feets:
                                editBoxInputMode = eInputMode.FEET;
                                break;


                                default:
                                editBoxInputMode = eInputMode.DECIMAL;
                                break;
                            }
                        }
                    }
                }
            }

            return editBoxInputMode;
        }
        #endregion

        #region GetFractionPrecision
        /// <summary>
        /// Maps the forwarder's fraction denominator to a parser precision, but only when the
        /// dimension factor and the royal format are both on; otherwise it returns IGNORE.
        /// </summary>
        FractionPrecision GetFractionPrecision() {
            FractionPrecision fractPrecision = FractionPrecision.IGNORE;

            if (IsDimensionFactorOn && m_IsRoyalFormatOn) {
                if ((UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined) || (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)) {
                    // Only powers of two up to 128 are mapped, so 16 gives INCH_BIT8 and 128 gives
                    // INCH_BIT64, while 0, 3 or 256 all give IGNORE.
                    switch (m_pControlPropertyForwarder.GetFraction()) {
                        case 0:
                        break;

                        case 1:
                        fractPrecision = FractionPrecision.BIT;
                        break;

                        case 2:
                        fractPrecision = FractionPrecision.INCH;
                        break;

                        case 4:
                        fractPrecision = FractionPrecision.INCH_BIT2;
                        break;

                        case 8:
                        fractPrecision = FractionPrecision.INCH_BIT4;
                        break;

                        case 16:
                        fractPrecision = FractionPrecision.INCH_BIT8;
                        break;

                        case 32:
                        fractPrecision = FractionPrecision.INCH_BIT16;
                        break;

                        case 64:
                        fractPrecision = FractionPrecision.INCH_BIT32;
                        break;

                        case 128:
                        fractPrecision = FractionPrecision.INCH_BIT64;
                        break;

                        default:
                        fractPrecision = FractionPrecision.IGNORE;
                        break;
                    }
                }
                else if (this.UnitConversionType == UnitConversionTypeEnum.UCT_Default) {
                    // With the default conversion type the raw fraction value goes to
                    // ConvertToFractionPrecision instead of the switch above.
                    fractPrecision = ConvertToFractionPrecision(m_pControlPropertyForwarder.GetFraction(), true);
                }
            }

            // Keeps this instance reachable until the result is returned.
            GC.KeepAlive(this);
            return fractPrecision;
        }
        #endregion

        #region GetUnitSuffix
        /// <summary>
        /// Only UnitSuffix_eFromDimensionUnits asks the parser for a suffix; every other displayed
        /// unit type, UnitSuffix_eNone included, gives SUFFIX_NO.
        /// </summary>
        UnitSuffix GetUnitSuffix() {
            if (DisplayedUnitType == DisplayedUnitTypeEnum.UnitSuffix_eNone)
                return UnitSuffix.SUFFIX_NO;

            else if (DisplayedUnitType == DisplayedUnitTypeEnum.UnitSuffix_eFromDimensionUnits)
                return UnitSuffix.SUFFIX_YES;

            return UnitSuffix.SUFFIX_NO;
        }
        #endregion

        #region DetectRoyalFormatIsOn
        /// <summary>
        /// DetectRoyalFormatIsOn
        /// </summary>
        bool DetectRoyalFormatIsOn() {
            // Resetting first means any path that matches no rule below returns false, not a value
            // left from an earlier call.
            m_IsRoyalFormatOn = false;

            if (IsDimensionFactorOn) {
                if ((UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined) || (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)) {
                    // For user-defined conversion only these non-length factor types can turn the
                    // royal format on, and only when the forwarder's feet value is non-zero.
                    if ((DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Undefined) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Area) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Volume) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Weight) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_LengthArea) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Load) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Density)) {
                        if (m_pControlPropertyForwarder.GetFeetD() != 0) {
                            m_IsRoyalFormatOn = true;
                        }
                    }
                }
                else if (UnitConversionType == UnitConversionTypeEnum.UCT_Default) {
                    // The default conversion type also accepts CountPerLength. Here the royal and
                    // metrical unit settings decide the result; the feet value is checked only
                    // when both are set.
                    if ((DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Undefined   ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Area        ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Volume      ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Weight      ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_LengthArea  ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Load        ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Density     ) ||
                        (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_CountPerLength)) {
                        if ((RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined) && (MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)) {
                            if (m_pControlPropertyForwarder.GetFeetD() != 0) {
                                m_IsRoyalFormatOn = true;
                            }
                            else {
                                m_IsRoyalFormatOn = false;
                            }
                        }
                        else if ((RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined) && (MetricalUnitType == Metrical_UnitTypeEnum.MUT_Undefined)) {
                            // A royal unit with no metrical unit always turns the royal format on,
                            // without checking the feet value.
                            m_IsRoyalFormatOn = true;
                        }
                        else if ((RoyalUnitType == Royal_UnitTypeEnum.RUT_Undefined) && (MetricalUnitType != Metrical_UnitTypeEnum.MUT_Undefined)) {
                            // A metrical unit alone keeps it off; when neither unit is set, no
                            // branch matches and the reset value false remains.
                            m_IsRoyalFormatOn = false;
                        }
                    }
                }
            }

            return m_IsRoyalFormatOn;
        }
        #endregion

        #region DetectFractionUpFractionType
        /// <summary>
        /// DetectFractionUpFractionType
        /// </summary>
        int DetectFractionUpFractionType() {
            // Returns the fraction denominator as a plain number, or 0 when the dimension factor
            // or the royal format is off.
            int fractionUpFractioType = 0;

            if (IsDimensionFactorOn && m_IsRoyalFormatOn) {
                if ((UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined) || (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)) {
                    // Unlike GetFractionPrecision, 256 is accepted here: a fraction of 256 returns
                    // 256, while a value such as 3 returns 0.
                    switch (m_pControlPropertyForwarder.GetFraction()) {
                        case 0:
                        break;

                        case 1:
                        fractionUpFractioType = 1;
                        break;

                        case 2:
                        fractionUpFractioType = 2;
                        break;

                        case 4:
                        fractionUpFractioType = 4;
                        break;

                        case 8:
                        fractionUpFractioType = 8;
                        break;

                        case 16:
                        fractionUpFractioType = 16;
                        break;

                        case 32:
                        fractionUpFractioType = 32;
                        break;

                        case 64:
                        fractionUpFractioType = 64;
                        break;

                        case 128:
                        fractionUpFractioType = 128;
                        break;

                        case 256:
                        fractionUpFractioType = 256;
                        break;

                        default:
                        fractionUpFractioType = 0;
                        break;
                    }
                }
                else if (UnitConversionType == UnitConversionTypeEnum.UCT_Default) {
                    // With the default conversion type the forwarder's value is returned as is, so
                    // 3 would come back as 3.
                    fractionUpFractioType = m_pControlPropertyForwarder.GetFraction();
                }
            }

            return fractionUpFractioType;
        }
        #endregion

        #region IsUpperBoundaryExceed
        /// <summary>
        /// IsUpperBoundaryExceed
        /// </summary>
        bool IsUpperBoundaryExceed(double converted_double_value)
        {
            bool etWarning = false;

            // Returns true when the value lies above the upper limit for the current restriction
            // type; restriction types with no case here, such as BRT_GreatThanZero, never warn.
            switch (BoundaryRestrictionType) {
                case BoundaryRestrictionTypeEnum.BRT_Default: {
                    // A non-zero MaxValue is a real limit: with MaxValue 10, a value of 12.5 gives
                    // 2.5 > 0 and warns. A MaxValue of 0 means any positive value warns.
                    if (Math.Abs(System.Convert.ToDouble(MaxValue)) > 0.0) {
                        if ((converted_double_value - System.Convert.ToDouble(MaxValue)) > 0.0){
                            etWarning = true;
                        }
                    }
                    else if (converted_double_value > 0.0) {
                        etWarning = true;
                    }

                    // For the user-input check types, the entry is also compared with the value
                    // from GetOriginalValue, scaled by the larger of the two magnitudes.
                    if (etWarning && ((InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInput) || ((InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInputStrict) && (m_bKeyboardAccessed == false)))) {
                        double parameterOrginalValue = System.Convert.ToDouble(GetOriginalValue());
                        double aktDoubleValue = Math.Abs(converted_double_value);
                        double parameterOrginalValue_ABS = Math.Abs(parameterOrginalValue);
                        double fMaxChangeValue = Math.Max(aktDoubleValue, parameterOrginalValue_ABS);

                        if (fMaxChangeValue > 0.0) {
                            if ((Math.Abs(converted_double_value - parameterOrginalValue) / fMaxChangeValue) < 0.0) {
                                etWarning = false;
                            }
                        }
                        else if (Math.Abs(converted_double_value - parameterOrginalValue) < 0.0) {
                            etWarning = false;
                        }
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_LessThanZero: {
                    // Here -0.0 compares equal to 0.0, so any positive value warns and a value of
                    // exactly 0 does not.
                    if (converted_double_value > -0.0) {
                        etWarning = true;
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_ZeroAndNegatives: {
                    if (converted_double_value > 0.0) {
                        etWarning = true;
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_EqualMinMax: {
                    // Equal min/max uses the default upper check unchanged.
                    goto case BoundaryRestrictionTypeEnum.BRT_Default;
                }

                case BoundaryRestrictionTypeEnum.BRT_AbsDefault: {
                    // Only the magnitude is checked, so -12 against MaxValue 10 becomes 12 and
                    // warns.
                    converted_double_value = Math.Abs(converted_double_value);
                    goto case BoundaryRestrictionTypeEnum.BRT_Default;
                }

                case BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen:
                // For these types the upper limit is open, so a value equal to MaxValue already
                // warns.
                case BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen: {
                    if (converted_double_value >= System.Convert.ToDouble(MaxValue)) {
                        etWarning = true;
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed: {
                    // The upper limit is closed for this type, so the default check applies and a
                    // value equal to MaxValue is accepted.
                    goto case BoundaryRestrictionTypeEnum.BRT_Default;
                }
            }

            GC.KeepAlive(this);
            return etWarning;
        }
        #endregion

        #region IsLowerBoundaryExceed
        /// <summary>
        /// IsLowerBoundaryExceed
        /// </summary>
        bool IsLowerBoundaryExceed(double converted_double_value)
        {
            // Stays 0.0 unless BRT_Default sets it from MinValue, so when BRT_GreatThanZero is
            // entered directly its limit is zero.
            double minValue = 0.0;
            bool etWarning = false;

            switch (BoundaryRestrictionType) {
                case BoundaryRestrictionTypeEnum.BRT_Default: {
                    // BRT_EqualMinMax, BRT_AbsDefault and BRT_ClosedOpen all come here, so they
                    // share MinValue as their limit.
                    minValue = System.Convert.ToDouble(MinValue);
                    goto case BoundaryRestrictionTypeEnum.BRT_GreatThanZero;
                }

                case BoundaryRestrictionTypeEnum.BRT_GreatThanZero: {
                    // A non-zero minimum is a real limit; a zero minimum means the value only has
                    // to be at least zero, or above zero for BRT_GreatThanZero.
                    if (Math.Abs(minValue) > 0.0) {
                        // With MinValue 5 a value of 3 gives 5 - 3 = 2 > 0 and warns, while a
                        // value of exactly 5 does not.
                        if ((minValue - converted_double_value) > 0.0) {
                            etWarning = true;
                        }
                    }
                    else if (-0.0 > converted_double_value) {
                        // With a zero limit only negative values warn, so under BRT_Default with
                        // MinValue 0 the value -1 warns and 0 does not.
                        etWarning = true;
                    }
                    else if ((BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_GreatThanZero) && (converted_double_value <= 0.0))
                    {
                        // BRT_GreatThanZero also rejects zero itself, so 0 warns here.
                        etWarning = true;
                    }

                    // This comparison with the original value is made only for the user-input
                    // check types and only for the default, equal min/max and absolute restriction
                    // types.
                    if (etWarning && ((InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInput) || ((InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInputStrict) && (m_bKeyboardAccessed == false)))
                            && ((BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_Default        ) ||
                                (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_EqualMinMax    ) ||
                                (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_AbsDefault     ))) {

                        double parameterOrginalValue = System.Convert.ToDouble(GetOriginalValue());
                        double aktDoubleValue = Math.Abs(converted_double_value);
                        double parameterOrginalValue_ABS = Math.Abs(parameterOrginalValue);
                        double fMaxChangeValue = Math.Max(aktDoubleValue, parameterOrginalValue_ABS);

                        if (fMaxChangeValue > 0.0) {
                            if ((Math.Abs(converted_double_value - parameterOrginalValue) / fMaxChangeValue) < 0.0) {
                                etWarning = false;
                            }
                        }
                        else if (Math.Abs(converted_double_value - parameterOrginalValue) < 0.0) {
                            etWarning = false;
                        }
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_ZeroAndPositives: {
                    // Zero is allowed here; only negative values warn.
                    if (converted_double_value < 0.0) {
                        etWarning = true;
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_EqualMinMax: {
                    goto case BoundaryRestrictionTypeEnum.BRT_Default;
                }

                case BoundaryRestrictionTypeEnum.BRT_AbsDefault: {
                    // Only the magnitude is checked, so -3 against MinValue 5 becomes 3 and warns.
                    converted_double_value = Math.Abs(converted_double_value);
                    goto case BoundaryRestrictionTypeEnum.BRT_Default;
                }

                case BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen:
                // For these types the lower limit is open, so a value equal to MinValue already
                // warns.
                case BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed: {
                    if (converted_double_value <= System.Convert.ToDouble(MinValue)) {
                        etWarning = true;
                    }
                }
                break;

                case BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen: {
                    // The lower limit is closed for this type, so the default check applies and a
                    // value equal to MinValue is accepted.
                    goto case BoundaryRestrictionTypeEnum.BRT_Default;
                }
            }

            GC.KeepAlive(this);
            return etWarning;
        }
        #endregion

        #region IsValueInAllowedRange
        /// <summary>
        /// IsValideValueInRange
        /// </summary>
        bool IsValueInAllowedRange(object valueObject, ref bool isLowerBoundaryOutOfRange, ref bool isUpperBoundaryOutOfRange)
        {
            // Both flags are cleared first, so a caller always sees a result from this call alone.
            isLowerBoundaryOutOfRange = false;
            isUpperBoundaryOutOfRange = false;

            // If either limit is null no check is made: the method returns true and both flags
            // stay false.
            if ((MinValue != null) && (MaxValue != null))
            {
                switch (EditBoxType)	{
                    case EditBoxTypeEnum.IntVal:
                    case EditBoxTypeEnum.TimeVal_HMS: {
                    // Convert.ToInt32 rounds a fractional value to the nearest integer before the
                    // compare, with halves going to the even neighbour.
                    int intValue =  System.Convert.ToInt32(valueObject);

                    switch (BoundaryRestrictionType) {
                        case BoundaryRestrictionTypeEnum.BRT_Default:
                        case BoundaryRestrictionTypeEnum.BRT_EqualMinMax:
                        case BoundaryRestrictionTypeEnum.BRT_AbsDefault: {
                            double aktFloatValue = 0.0;
                            double orginalValue = 0.0;
                            double doubleValue = 0.0;
                            int convertedInt_MinValue = System.Convert.ToInt32(MinValue);

                            // Both limits are inclusive: with MaxValue 100, 100 passes and 101
                            // sets the upper flag.
                            if (intValue > System.Convert.ToInt32(MaxValue)) {
                                 isUpperBoundaryOutOfRange = true;
                            }

                            if (intValue < convertedInt_MinValue) {
                                isLowerBoundaryOutOfRange = true;
                            }

                            // For the user-input check types a change that is small compared with
                            // the original value is let through: MaxValue 100, value 105 and
                            // original 100 give 5 / 105 ≈ 0.048 < 0.1, so both flags are cleared.
                            if ((InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInput) ||
                                    ((InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInputStrict) && (m_bKeyboardAccessed == false))) {
                                orginalValue = System.Convert.ToInt32(GetOriginalValue());
                                double orginalFloatValue = Math.Abs(orginalValue);
                                aktFloatValue = Math.Max(Math.Abs(intValue), orginalFloatValue);
                                doubleValue = Math.Abs(intValue - orginalValue);
                                // If the value and the original are both 0, the divisor is 0 and
                                // the division is skipped; the difference stays 0, which is below
                                // 0.1, so both flags are cleared.
                                if (aktFloatValue != 0) {
                                    doubleValue = (doubleValue / aktFloatValue);
                                }

                                if (doubleValue < 0.1) {
                                    isUpperBoundaryOutOfRange = false;
                                    isLowerBoundaryOutOfRange = false;
                                    // This break leaves only the inner restriction switch; the
                                    // flags are already false, so the method returns true.
                                    break;
                                }
                            }
                        }
                        break;

                        case BoundaryRestrictionTypeEnum.BRT_GreatThanZero : {
                            if (intValue <= 0) {
                                isLowerBoundaryOutOfRange = true;
                                // Returns at once, so MaxValue is not checked for
                                // BRT_GreatThanZero; 0 or -4 fails.
                                return false;
                            }
                        }
                        break;

                        case BoundaryRestrictionTypeEnum.BRT_ZeroAndPositives: {
                            if (intValue < 0) {
                                isLowerBoundaryOutOfRange = true;
                                return false;
                            }
                        }
                        break;

                        case BoundaryRestrictionTypeEnum.BRT_LessThanZero: {
                            // Zero counts as out of range here, and only the upper flag is set.
                            if (intValue >= 0) {
                                isUpperBoundaryOutOfRange = true;
                            }
                        }
                        break;

                        case BoundaryRestrictionTypeEnum.BRT_ZeroAndNegatives: {
                            if (intValue > 0) {
                                isUpperBoundaryOutOfRange = true;
                            }
                        }
                        break;
                        }
                    }
                    break;

                    case EditBoxTypeEnum.DoubleVal: {
                        // Double values go to the two boundary helpers, so they follow the open,
                        // closed and absolute rules there rather than the integer rules above.
                        double doubleValue = System.Convert.ToDouble(valueObject);
                        isUpperBoundaryOutOfRange = IsUpperBoundaryExceed(doubleValue);
                        isLowerBoundaryOutOfRange = IsLowerBoundaryExceed(doubleValue);
                    }
                    break;

                    case EditBoxTypeEnum.DateAs_IntVal: {
                        // Dates are compared as integers against both limits inclusively, with no
                        // restriction type or original-value check.
                        int intDateDiffValue = System.Convert.ToInt32(valueObject);
                        int convertedInt_MinValue = System.Convert.ToInt32(MinValue);
                        if (intDateDiffValue > System.Convert.ToInt32(MaxValue)) {
                            isUpperBoundaryOutOfRange = true;
                        }

                        if (intDateDiffValue < convertedInt_MinValue) {
                            isLowerBoundaryOutOfRange = true;
                        }
                    }
                    break;
                }

                // Any EditBoxType without a case here, such as StringVal or FileName, leaves both
                // flags false and is treated as in range.
                if (isLowerBoundaryOutOfRange || isUpperBoundaryOutOfRange) {
                    return false;
                }
                else {
                    return true;
                }
            }
            else {
                return true;
            }
        }
        #endregion
    }
}
