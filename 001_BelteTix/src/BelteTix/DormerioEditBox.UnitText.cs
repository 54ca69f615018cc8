/*
 * Works out the unit suffix (TailText) shown after the number in the DormerioEditBox, and checks
 * that the unit settings on the control fit together. SetUnitStrgUpToDimensionType first picks a
 * DisplayedUnitType, and then turns that type into text. Under default conversion it takes the
 * unit from the live converters of m_pControlPropertyForwarder; under user-defined conversion it
 * takes it from the unit enums set on the control. CheckUnitConversionConsistency turns an
 * undefined conversion type into UCT_Default and throws when a user-defined setup lacks the unit
 * enum its factor type needs. HasEditBoxDefaultValue and SetDefaultValueDisplayedAsEmpty share one
 * rule: an empty text box stands for DefaultValue.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using ObvoNia_UtilityCSharpWrapper;
using ObvoNia_WPFControls;
using WpfControlsInterfaces;

namespace BelteTix
{
    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown
    {
        /// <summary>
        /// Sets DisplayedUnitType when IsDimensionFactorOn, then sets TailText from it. A lookup
        /// that finds no matching case keeps the previous DisplayedUnitType, so the suffix is built
        /// from whatever type was set before. The angle and currency defaults return from the
        /// method at once and also leave TailText untouched. Factor types or displayed types with
        /// no case throw NotSupportedException.
        /// </summary>
        void SetUnitStrgUpToDimensionType()
        {
            // A suffix is only built when unit display is on and the suffix kind is neither none
            // nor FromDimensionUnits. Every other combination falls to the else branch at the end,
            // which clears TailText.
            if (IsUnitDisplayedOn == true &&
                DisplayedUnitType != DisplayedUnitTypeEnum.UnitSuffix_eNone &&
                DisplayedUnitType != DisplayedUnitTypeEnum.UnitSuffix_eFromDimensionUnits)
            {
                // With IsDimensionFactorOn false the mapping is skipped, and the DisplayedUnitType
                // already set on the control is turned into text as it stands.
                if (IsDimensionFactorOn == true)
                {
                    // Only UCT_Default and the two user-defined types pick a unit here. Any other
                    // conversion type, such as UCT_Undefined, skips the mapping entirely.
                    // CheckUnitConversionConsistency turns UCT_Undefined into UCT_Default, which
                    // routes such a control into this branch.
                    if (UnitConversionType == UnitConversionTypeEnum.UCT_Default) // unit from WPF dialog
                    {
                        switch (DimensionFactorType)
                        {
                            // Weight shares the length branch, so it reads the length converter
                            // and gets length units such as mm or m.
                            case DimensionFactorTypeEnum.DimensionFactorType_Length:
                            case DimensionFactorTypeEnum.DimensionFactorType_Weight:
                                {
                                    // In royal format, length and weight show no suffix at all,
                                    // because UnitType_Undefined later yields empty text.
                                    if (m_IsRoyalFormatOn == true)
                                    {
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Undefined;
                                    }
                                    else
                                    {
                                        // The converter is a double cast to int, which truncates.
                                        // 1000.0 maps to m, but a value such as 2.5 becomes 2,
                                        // matches no case and leaves DisplayedUnitType as it was.
                                        int iUnit = (int)m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                                        // The cases map 1 to mm, 10 to cm, 100 to dm, 1000 to m,
                                        // 10000 to Dm, 100000 to hm and 1000000 to km.
                                        switch (iUnit)
                                        {
                                            case 1000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_m;
                                                break;
                                            case 1:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_mm;
                                                break;
                                            case 10:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_cm;
                                                break;
                                            case 100:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_dm;
                                                break;
                                            case 10000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Dm;
                                                break;
                                            case 100000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_hm;
                                                break;
                                            case 1000000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_km;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            // Area takes its unit from the length converter and squares it.
                            // Example: a converter value of 10 gives UnitType_cm2, and the text
                            // switch below then shows "cm²".
                            case DimensionFactorTypeEnum.DimensionFactorType_Area:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                    {
                                        // Royal area compares the converter with the thresholds
                                        // m_DETECT_INCH and m_DETECT_FEET. A value strictly
                                        // between them gives inch², and a value above the feet
                                        // threshold gives foot². A value equal to either
                                        // threshold, or at or below the inch threshold, sets
                                        // nothing and keeps the previous type.
                                        double dUnitDim = m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                                        if (dUnitDim > DormerioEditBox.m_DETECT_INCH && dUnitDim < DormerioEditBox.m_DETECT_FEET)
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_inch2;
                                        else if (dUnitDim > DormerioEditBox.m_DETECT_FEET)
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_foot2;
                                    }
                                    else
                                    {
                                        // This is the same truncating lookup as for length, giving
                                        // the squared metric units.
                                        int iUnit = (int)m_pControlPropertyForwarder.GetActualUnitConverterForLength();

                                        switch (iUnit)
                                        {
                                            case 1000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_m2;
                                                break;
                                            case 1:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_mm2;
                                                break;
                                            case 10:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_cm2;
                                                break;
                                            case 100:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_dm2;
                                                break;
                                            case 10000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Dm2;
                                                break;
                                            case 100000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_hm2;
                                                break;
                                            case 1000000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_km2;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            // Volume repeats the area logic with cubed units. It uses the same
                            // strict threshold tests in royal format and the same truncating
                            // lookup in metric.
                            case DimensionFactorTypeEnum.DimensionFactorType_Volume:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                    {
                                        double dUnitDim = m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                                        if (dUnitDim > DormerioEditBox.m_DETECT_INCH && dUnitDim < DormerioEditBox.m_DETECT_FEET)
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_inch3;
                                        else if (dUnitDim > DormerioEditBox.m_DETECT_FEET)
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_foot3;
                                    }
                                    else
                                    {
                                        // Example: a converter value of 1000.0 truncates to 1000
                                        // and gives UnitType_m3, which shows as "m³".
                                        int iUnit = (int)m_pControlPropertyForwarder.GetActualUnitConverterForLength();

                                        switch (iUnit)
                                        {
                                            case 1000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_m3;
                                                break;
                                            case 1:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_mm3;
                                                break;
                                            case 10:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_cm3;
                                                break;
                                            case 100:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_dm3;
                                                break;
                                            case 10000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Dm3;
                                                break;
                                            case 100000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_hm3;
                                                break;
                                            case 1000000:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_km3;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case DimensionFactorTypeEnum.DimensionFactorType_Angle:
                                {
                                    // GetActualAngleType returns an int code, and 1, 2 and 3 map
                                    // to degrees, radians and gon. Any other code returns from the
                                    // method at once, so TailText keeps its old text instead of
                                    // being cleared.
                                    int iAngle = m_pControlPropertyForwarder.GetActualAngleType();
                                    switch (iAngle)
                                    {
                                        case 1:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Deg;
                                            break;
                                        case 2:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Rad;
                                            break;
                                        case 3:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Gon;
                                            break;
                                        default:
                                            return;
                                    }
                                    break;
                                }
                            // Both currency factor types in default mode show the same localized
                            // currency label, not a currency code.
                            case DimensionFactorTypeEnum.DimensionFactorType_Currency:
                                {
                                    DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_CurrencyFromDormerio;
                                    break;
                                }
                            // In default mode, cash currency is handled exactly like cost
                            // currency.
                            case DimensionFactorTypeEnum.DimensionFactorType_CurrencyForCash:
                                {
                                    DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_CurrencyFromDormerio;
                                    break;
                                }
                            // Plain values and undefined factor types show no suffix, because
                            // UnitType_Undefined later produces an empty TailText.
                            case DimensionFactorTypeEnum.DimensionFactorType_Undefined:
                            case DimensionFactorTypeEnum.DimensionFactorType_Value:
                                {
                                    DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Undefined;
                                    break;
                                }
                            // Density needs no converter; the royal format flag alone chooses
                            // between the imperial and the metric unit.
                            case DimensionFactorTypeEnum.DimensionFactorType_Density:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_lbft3;
                                    else
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_kgm3;
                                    break;
                                }
                            // Count per length is chosen by the royal format flag alone, like
                            // density.
                            case DimensionFactorTypeEnum.DimensionFactorType_CountPerLength:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_PcsFt;
                                    else
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Stkm;
                                    break;
                                }
                            // A factor type without a case here, such as LengthArea or Load,
                            // throws in default mode.
                            default: throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                        }
                    }
                    else if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined || // unit from WPF macro
                        UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
                    {
                        // User-defined mode reads the unit enums set on the control
                        // (MetricalUnitType, RoyalUnitType, AngleUnitType, CurrencyUnitType)
                        // instead of the forwarder's live converters.
                        switch (DimensionFactorType)
                        {
                            case DimensionFactorTypeEnum.DimensionFactorType_Length:
                            case DimensionFactorTypeEnum.DimensionFactorType_Weight:
                                {
                                    // Royal length and weight show no suffix here too, the same as
                                    // in default mode.
                                    if (m_IsRoyalFormatOn == true) // metric = false
                                    {
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Undefined;
                                    }
                                    else
                                    {
                                        // MUT_Undefined, or any value not listed, has no case, so
                                        // DisplayedUnitType keeps its earlier value.
                                        switch (MetricalUnitType)
                                        {
                                            case Metrical_UnitTypeEnum.MUT_Mili:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_mm;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Centi:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_cm;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Deci:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_dm;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Base:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_m;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Deka:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Dm;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Hecto:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_hm;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Kilo:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_km;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            // Unlike default mode, royal area uses no thresholds; RoyalUnitType
                            // decides directly.
                            case DimensionFactorTypeEnum.DimensionFactorType_Area:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                    {
                                        // Inches and feet-and-inches both show square inches.
                                        // RUT_Undefined matches nothing and keeps the earlier
                                        // type.
                                        switch (RoyalUnitType)
                                        {
                                            case Royal_UnitTypeEnum.RUT_Inches:
                                            case Royal_UnitTypeEnum.RUT_FeetsAndInches:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_inch2;
                                                break;
                                            case Royal_UnitTypeEnum.RUT_Feets:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_foot2;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The metric prefixes map one to one onto squared units,
                                        // for example MUT_Base gives m².
                                        switch (MetricalUnitType)
                                        {
                                            case Metrical_UnitTypeEnum.MUT_Mili:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_mm2;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Centi:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_cm2;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Deci:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_dm2;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Base:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_m2;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Deka:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Dm2;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Hecto:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_hm2;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Kilo:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_km2;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            // Volume mirrors area with cubed units: inch³ for inches or
                            // feet-and-inches, foot³ for feet, and the cubed metric units
                            // otherwise.
                            case DimensionFactorTypeEnum.DimensionFactorType_Volume:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                    {
                                        // Example: RUT_FeetsAndInches gives UnitType_inch3, whose
                                        // text comes from the localized resource.
                                        switch (RoyalUnitType)
                                        {
                                            case Royal_UnitTypeEnum.RUT_Inches:
                                            case Royal_UnitTypeEnum.RUT_FeetsAndInches:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_inch3;
                                                break;
                                            case Royal_UnitTypeEnum.RUT_Feets:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_foot3;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (MetricalUnitType)
                                        {
                                            case Metrical_UnitTypeEnum.MUT_Mili:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_mm3;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Centi:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_cm3;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Deci:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_dm3;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Base:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_m3;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Deka:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Dm3;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Hecto:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_hm3;
                                                break;
                                            case Metrical_UnitTypeEnum.MUT_Kilo:
                                                DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_km3;
                                                break;
                                        }
                                    }
                                    break;
                                }
                            case DimensionFactorTypeEnum.DimensionFactorType_Angle:
                                {
                                    // An undefined angle unit returns at once and leaves TailText
                                    // as it was. CheckUnitConversionConsistency throws for
                                    // AUT_Undefined when it is run.
                                    switch (AngleUnitType)
                                    {
                                        case Angle_UnitTypeEnum.AUT_Radian:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Rad;
                                            break;
                                        case Angle_UnitTypeEnum.AUT_Degree:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Deg;
                                            break;
                                        case Angle_UnitTypeEnum.AUT_Goniometric:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Gon;
                                            break;
                                        default:
                                            return;
                                    }
                                    break;
                                }
                            // Only cost currency looks at CurrencyUnitType. Cash currency shows
                            // the application currency, as in default mode.
                            case DimensionFactorTypeEnum.DimensionFactorType_Currency:
                                {
                                    // CUT_Undefined, or a value not listed, returns without
                                    // touching TailText. The fixed currencies map to their own
                                    // displayed types, and their codes are read later from the
                                    // forwarder.
                                    switch (CurrencyUnitType)
                                    {
                                        case Currency_UnitTypeEnum.CUT_Euro:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Euro;
                                            break;
                                        case Currency_UnitTypeEnum.CUT_Turkey_Lira:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Turkey_Lira;
                                            break;
                                        case Currency_UnitTypeEnum.CUT_British_Pound:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_British_Pound;
                                            break;
                                        case Currency_UnitTypeEnum.CUT_Swiss_Franc:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Swiss_Franc;
                                            break;
                                        case Currency_UnitTypeEnum.CUT_US_Dollar:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_US_Dollar;
                                            break;
                                        case Currency_UnitTypeEnum.CUT_UserDefined:
                                            DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_UserDefinedCurrency;
                                            break;
                                        default:
                                            return;
                                    }
                                    break;
                                }
                            // Density and count per length behave as in default mode, because
                            // neither reads a unit enum.
                            case DimensionFactorTypeEnum.DimensionFactorType_Density:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_lbft3;
                                    else
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_kgm3;
                                    break;
                                }
                            case DimensionFactorTypeEnum.DimensionFactorType_CountPerLength:
                                {
                                    if (m_IsRoyalFormatOn == true)
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_PcsFt;
                                    else
                                        DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Stkm;
                                    break;
                                }
                            // Cash currency ignores CurrencyUnitType and shows the same localized
                            // label as in default mode.
                            case DimensionFactorTypeEnum.DimensionFactorType_CurrencyForCash:
                                {
                                    DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_CurrencyFromDormerio;
                                    break;
                                }
                            // Undefined and plain value factor types show no suffix in
                            // user-defined mode as well.
                            case DimensionFactorTypeEnum.DimensionFactorType_Undefined:
                            case DimensionFactorTypeEnum.DimensionFactorType_Value:
                                {
                                    DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_Undefined;
                                    break;
                                }
                            // Any factor type without a case above throws in user-defined mode.
                            default: throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                        }
                    }
                }
                // Turns the chosen type into text. Metric, angle and density units use fixed
                // strings. Inch and foot units, the application currency label and the
                // user-defined currency label come from LocalizeExtension by resource Id. The
                // other currencies ask m_pControlPropertyForwarder for a code.
                switch (DisplayedUnitType)
                {
                    // Undefined clears the suffix, so royal length and weight, plain values and
                    // undefined factor types show a bare number.
                    case DisplayedUnitTypeEnum.UnitType_Undefined:
                        TailText = string.Empty;
                        break;
                    case DisplayedUnitTypeEnum.UnitType_mm:
                        TailText = "mm";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_cm:
                        TailText = "cm";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_dm:
                        TailText = "dm";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_m:
                        TailText = "m";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_Dm:
                        TailText = "Dm";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_hm:
                        TailText = "hm";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_km:
                        TailText = "km";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_mm2:
                        TailText = "mm²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_cm2:
                        TailText = "cm²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_dm2:
                        TailText = "dm²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_m2:
                        TailText = "m²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_Dm2:
                        TailText = "Dm²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_hm2:
                        TailText = "hm²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_km2:
                        TailText = "km²";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_inch2:
                        {
                            // The localized text is resolved anew each time this method runs; it
                            // is not cached on the control.
                            var localized_unit_text = new WpfGuiHelpers.LocalizeExtension { Id = "100434" }; // inch2
                            TailText = localized_unit_text.ProvideValue(null).ToString();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_foot2:
                        {
                            var localized_unit_text = new WpfGuiHelpers.LocalizeExtension { Id = "100435" }; // foot2
                            TailText = localized_unit_text.ProvideValue(null).ToString();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_mm3:
                        TailText = "mm³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_cm3:
                        TailText = "cm³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_dm3:
                        TailText = "dm³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_m3:
                        TailText = "m³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_Dm3:
                        TailText = "Dm³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_hm3:
                        TailText = "hm³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_km3:
                        TailText = "km³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_inch3:
                        {
                            var localized_unit_text = new WpfGuiHelpers.LocalizeExtension { Id = "100436" }; // inch3
                            TailText = localized_unit_text.ProvideValue(null).ToString();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_foot3:
                        {
                            var localized_unit_text = new WpfGuiHelpers.LocalizeExtension { Id = "100437" }; // foot3
                            TailText = localized_unit_text.ProvideValue(null).ToString();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_Deg:
                        TailText = "°";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_Rad:
                        TailText = "rad";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_Gon:
                        TailText = "gon";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_kgm3:
                        TailText = "kg/m³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_lbft3:
                        TailText = "lb/ft³";
                        break;
                    case DisplayedUnitTypeEnum.UnitType_CurrencyFromDormerio:
                        {
                            // Cost and cash currency in default mode both end here, so they show
                            // the same label.
                            var localized_unit_text = new WpfGuiHelpers.LocalizeExtension { Id = "16000292" }; // currency
                            TailText = localized_unit_text.ProvideValue(null).ToString();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_UserDefinedCurrency:
                        {
                            // A user-defined currency shows a fixed localized label, not a code
                            // from the forwarder.
                            var localized_unit_text = new WpfGuiHelpers.LocalizeExtension { Id = "100438" }; // user-defn.
                            TailText = localized_unit_text.ProvideValue(null).ToString();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_ActualCurrency:
                        {
                            // ActualCurrency shows whatever code the forwarder reports as current
                            // at the time of the call.
                            TailText = m_pControlPropertyForwarder.GetActualCurrencyCode();
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_DefaultCurrency:
                        {
                            // The remaining currency cases ask the forwarder for a code by a fixed
                            // index. DefaultCurrency uses index 1, and each named currency uses
                            // its own index from 16 to 20; this switch only passes those indexes
                            // on.
                            TailText = m_pControlPropertyForwarder.GetCurrencyCode(1);
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_US_Dollar:
                        {
                            TailText = m_pControlPropertyForwarder.GetCurrencyCode(16);
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_Euro:
                        {
                            TailText = m_pControlPropertyForwarder.GetCurrencyCode(17);
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_British_Pound:
                        {
                            TailText = m_pControlPropertyForwarder.GetCurrencyCode(18);
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_Swiss_Franc:
                        {
                            TailText = m_pControlPropertyForwarder.GetCurrencyCode(19);
                            break;
                        }
                    case DisplayedUnitTypeEnum.UnitType_Turkey_Lira:
                        {
                            TailText = m_pControlPropertyForwarder.GetCurrencyCode(20);
                            break;
                        }
                    // UnitSuffix_eNone leaves TailText exactly as it is.
                    case DisplayedUnitTypeEnum.UnitSuffix_eNone:
                        break;
                    // A member added to DisplayedUnitTypeEnum needs its text here, or this method
                    // throws for it.
                    default: throw new NotSupportedException("DormerioEditBox.DisplayedUnitType unknown !");
                }
            }
            else
            {
                // When display is off, the suffix is none, or the suffix comes from dimension
                // units, the text after the number is cleared.
                TailText = "";
            }
        }

        /// <summary>
        /// Checks the unit settings and returns true whenever it does not throw, so it never
        /// returns false. Its only side effect is replacing an undefined conversion type with
        /// UCT_Default.
        /// </summary>
        Boolean CheckUnitConversionConsistency()
        {

            // With IsDimensionFactorOn false nothing is checked, and the result is true.
            if (IsDimensionFactorOn == true)
            {
                // An undefined conversion type becomes UCT_Default, which makes
                // SetUnitStrgUpToDimensionType read units from the forwarder. UCT_Default itself
                // needs no further checks here.
                if (UnitConversionType == UnitConversionTypeEnum.UCT_Undefined)
                {
                    UnitConversionType = UnitConversionTypeEnum.UCT_Default;
                }
                else if (UnitConversionType == UnitConversionTypeEnum.UCT_UserDefined ||
                    UnitConversionType == UnitConversionTypeEnum.UCT_UserDefinedExternal)
                {
                    // Under user-defined conversion, the enum that the mapping reads for the
                    // chosen factor type must be set.
                    switch (DimensionFactorType)
                    {
                        // These factor types share one check on the metric and royal unit enums.
                        // This holds even for those that show a fixed suffix or none at all.
                        case DimensionFactorTypeEnum.DimensionFactorType_Length:
                        case DimensionFactorTypeEnum.DimensionFactorType_Weight:
                        case DimensionFactorTypeEnum.DimensionFactorType_Area:
                        case DimensionFactorTypeEnum.DimensionFactorType_Volume:
                        case DimensionFactorTypeEnum.DimensionFactorType_CurrencyForCash:
                        case DimensionFactorTypeEnum.DimensionFactorType_Undefined:
                        case DimensionFactorTypeEnum.DimensionFactorType_Value:
                        case DimensionFactorTypeEnum.DimensionFactorType_Density:
                        case DimensionFactorTypeEnum.DimensionFactorType_CountPerLength:
                            {
                                // Either a metric or a royal unit is enough, so the check only
                                // fails when both are undefined. Example: Length with MUT_Base and
                                // RUT_Undefined passes.
                                if (MetricalUnitType == Metrical_UnitTypeEnum.MUT_Undefined && RoyalUnitType == Royal_UnitTypeEnum.RUT_Undefined)
                                {
                                    throw new NotSupportedException("DormerioEditBox::UnitConversionTypeEnum::UCT_Undefined. Set Metrical_UnitTypeEnum or Royal_UnitTypeEnum or both !");
                                }
                                else if (RoyalUnitType != Royal_UnitTypeEnum.RUT_Undefined && RoyalFractionType == Royal_FractionTypeEnum.RFT_Undefined &&
                                    DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_Weight &&
                                    DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_LengthArea &&
                                    DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_Load &&
                                    DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_Density &&
                                    DimensionFactorType != DimensionFactorTypeEnum.DimensionFactorType_CountPerLength)
                                {
                                    // A royal unit without a fraction type fails for Length, Area,
                                    // Volume, CurrencyForCash, Undefined and Value. Weight,
                                    // Density and CountPerLength are exempt from this rule.
                                    throw new NotSupportedException("DormerioEditBox::Royal_FractionTypeEnum::RFT_Undefined. Set the right type up to enumeration !");
                                }
                                break;
                            }
                        case DimensionFactorTypeEnum.DimensionFactorType_Angle:
                            {
                                // Angle needs AngleUnitType; without it the mapping would return
                                // early and leave the suffix unchanged.
                                if (AngleUnitType == Angle_UnitTypeEnum.AUT_Undefined)
                                {
                                    throw new NotSupportedException("DormerioEditBox::Angle_UnitTypeEnum::AUT_Undefined. Set the right type up to enumeration !");
                                }
                                break;
                            }
                        case DimensionFactorTypeEnum.DimensionFactorType_Currency:
                            {
                                // Cost currency needs CurrencyUnitType. CurrencyForCash is checked
                                // with the group above instead.
                                if (CurrencyUnitType == Currency_UnitTypeEnum.CUT_Undefined)
                                {
                                    throw new NotSupportedException("DormerioEditBox::Currency_UnitTypeEnum::CUT_Undefined. Set the right type up to enumeration !");
                                }
                                break;
                            }
                        // Factor types not listed above, such as LengthArea and Load, throw under
                        // user-defined conversion.
                        default: throw new NotSupportedException("DormerioEditBox.DimensionFactorTypeEnum unknown !");
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shorthand overload that forwards every argument and adds the default ImperialRounding
        /// value.
        /// </summary>
        string SetObjectToString(Object new_value, DisplayFormatTypeEnum displayFormat, int precision, Boolean bTestNoNull)
        {
            return SetObjectToString(new_value, displayFormat, precision, bTestNoNull, default(Dormerio.Formatter.ImperialRounding));
        }

        /// <summary>
        /// Reports whether the box currently stands for DefaultValue. With no DefaultValue the
        /// answer is always false. An empty box counts as the default, matching
        /// SetDefaultValueDisplayedAsEmpty.
        /// </summary>
        Boolean HasEditBoxDefaultValue()
        {
            if (DefaultValue == null)
            {
                return false;
            }
            else
            {
                String editBoxText = GetTextFromEditBox();
                if (editBoxText == "")
                    return true;
                // Otherwise the text is parsed into a value, so that it can be formatted the same
                // way as the default.
                object editBoxObject = GetObjectFromString(editBoxText);
                // Both sides use the same DisplayFormatType, Precision and bTestNoNull. Two values
                // therefore count as equal whenever they render to the same text, even if the raw
                // objects differ.
                String editBoxTextValue = SetObjectToString(editBoxObject, DisplayFormatType, Precision, true);
                String textDefaultValue = SetObjectToString(DefaultValue, DisplayFormatType, Precision, true);
                // object.Equals compares the string contents, and it also gives true when both
                // strings are null.
                return object.Equals(editBoxTextValue, textDefaultValue);
            }
        }

        /// <summary>
        /// Shows DefaultValue as an empty box. The default is stored as the original value and the
        /// text is cleared, so HasEditBoxDefaultValue later reads the empty text as that default.
        /// </summary>
        void SetDefaultValueDisplayedAsEmpty()
        {
            SetOriginalValue(DefaultValue);
            // The flag is set right after the original value is stored, so it is only raised once
            // a value is actually in place.
            m_IsOrigValueInitialized = true;
            // The text is cleared after the original value is stored. The box is thus empty while
            // it stands for DefaultValue.
            SetTextToEditBox("", false);
            m_bIsCheckOn = true;
        }
    }
}
