/*
 * Adjusts an edit box's double against optional minimum and maximum bounds, and returns true only
 * when it has written a new value through the ref parameter. CorrectDoubleValueAccordingToMinMax
 * turns the boundary restriction type into flags that say which bounds apply and whether each is
 * inclusive, then hands the value to Module1.apln. Only when that leaves the value unchanged, the
 * field is an angle and both bounds are active does the value go on to the angle methods. Those
 * shift it by whole turns of 2π until it reaches the minimum.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace BelteTix
{
    public class DormerioEditBoxHelpers
    {
        /// <summary>
        /// Returns false and leaves value untouched for an unlisted restriction type, when neither
        /// bound is enabled, or when no step changes the value. minimum and maximum are by-value
        /// copies, so the switch's changes to them never reach the caller.
        /// </summary>
        unsafe public bool CorrectDoubleValueAccordingToMinMax(ref double value, bool isMinimum, double minimum, bool isMaximum, double maximum, DormerioEditBox.BoundaryRestrictionTypeEnum boundaryRestrictionType, DormerioEditBox.DimensionFactorTypeEnum dimensionFactorType, Dormerio.Formatter.DimensionSettings* dimSettings)
        {
            // Both bounds start inclusive and follow the caller's enable flags; each case below
            // only drops a bound, makes one exclusive or zeroes one, and cases that just break
            // keep everything as given.
            Boolean checkMin = isMinimum, checkMinIncluded = true;
            Boolean checkMax = isMaximum, checkMaxIncluded = true;

            switch (boundaryRestrictionType)
            {
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen:
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsDefault:
                    minimum = 0.0;
                    checkMin = false;
                    checkMax = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed:
                    checkMaxIncluded = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsClosedOpen:
                    minimum = 0.0;
                    checkMin = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsOpenOpen:
                    maximum = 0.0;
                    checkMax = false;
                    checkMinIncluded = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsOpenClosed:
                    checkMinIncluded = false;
                    minimum = 0.0;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsClosedClosed:
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_Default:
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen:
                    checkMin = false;
                    checkMax = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsAllOpen:
                    checkMin = false;
                    checkMinIncluded = false;
                    checkMax = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsMaxNotInc:
                    checkMin = false;
                    checkMinIncluded = false;
                    break;
                case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsMinNotInc:
                    checkMax = false;
                    break;
                default:
                    return false;
            }

            // This test comes after the switch, so a caller with a bound enabled still reaches
            // apln even when its case cleared both check flags.
            if (!(isMinimum || isMaximum))
                return false;

            // A disabled bound is mirrored from the other bound for negative values. For example,
            // value -5, minimum 2 and maximum 10 give newMin -10 when checkMin is false and newMax
            // -2 when checkMax is false; non-negative values keep the bounds as they are.
            double newMin = checkMin ? minimum : value < 0.0 ? -maximum : minimum;
            double newMax = checkMax ? maximum : value < 0.0 ? -minimum : maximum;
            double newValue = Module1.apln(value, checkMin, checkMinIncluded, newMin, checkMax, checkMaxIncluded, newMax, dimSettings);

            // The test is exact, so any change apln makes is written back and the angle step is
            // skipped.
            if (newValue != value)
            {
                value = newValue;
                return true;
            }

            // With both check flags set, newMin and newMax equal minimum and maximum, so the angle
            // step uses the same bounds apln just saw.
            if ((dimensionFactorType == DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Angle) && (checkMin && checkMax))
                return _CorrectDoubleValueAccordingToMinMaxForAngle(ref value, checkMin, checkMinIncluded, minimum, checkMax, checkMaxIncluded, maximum, boundaryRestrictionType, dimSettings);

            return false;
        }

        /// <summary>
        /// Fills the given settings block through Module1.aoxb with a fixed set of formatter
        /// options and returns the same pointer, so the caller keeps ownership of the memory.
        /// </summary>
        unsafe public Dormerio.Formatter.DimensionSettings* GetAngleDegDimensionSettingsForTest(Dormerio.Formatter.DimensionSettings* a)
        {
            Module1.aoxb(a, Dormerio.Formatter.ResultType.RESULTTYPE_FIXDIGITS, Dormerio.Formatter.LengthUnits.LENGTHUNITS_FEETINCH, Dormerio.Formatter.AngleUnits.ANGLEUNITS_DEGREE, Dormerio.Formatter.InclinationUnits.INCLINATIONUNITS_PERMILLE, Dormerio.Formatter.FractionPrecision.FRACTIONPR_ERROR64, Dormerio.Formatter.DecimalPrecision.DECIMALPR_ONE, 0, Dormerio.Formatter.DecimalSeparator.DECIMALSEPARATOR_COMMA, Dormerio.Formatter.ImperialSeparator.IMPERIALSEPARATOR_NONE, Dormerio.Formatter.UnitSuffix.UNITSUFFIX_NONE, 1);

            return a;
        }

        /// <summary>
        /// Wraps only when both bounds are on, minimum is not above maximum, the value lies outside
        /// them, the span is below 6.283188448772241, both bounds are strictly inside
        /// ±1.7976931348623156E+300 and the type is one of the four Default ones. Any other case
        /// returns false with no change.
        /// </summary>
        unsafe protected Boolean _CorrectDoubleValueAccordingToMinMaxForAngle(ref double value, Boolean useMin, Boolean minEqual, double minimum, Boolean useMax, Boolean maxEqual, double maximum, DormerioEditBox.BoundaryRestrictionTypeEnum boundaryRestrictionType, Dormerio.Formatter.DimensionSettings* dimSettings)
        {
            if (useMin && useMax)
            {
                if (minimum > maximum)
                    return false;

                double d1 = value;

                if (minimum <= d1 && d1 <= maximum)
                    return false;

                if ((maximum - minimum) >= 6.283188448772241)
                    return false;

                if (minimum <= -1.7976931348623156E+300 || maximum >= 1.7976931348623156E+300)
                    return false;

                if (boundaryRestrictionType == DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_AbsDefault)
                    return false;

                switch (boundaryRestrictionType)
                {
                    case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen:
                    case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen:
                    case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_Default:
                    case DormerioEditBox.BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed:
                        {
                            return __CorrectDoubleValueAccordingToMinMaxForAngle(ref value, useMin, minEqual, minimum, useMax, maxEqual, maximum, dimSettings);
                        }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Works on the copy d1 and writes value only on success. For example, with minimum 0,
        /// maximum 1.5708 and value 7.0, the first loop goes 0.7168 then -5.5664, and the second
        /// adds back once to 0.7168 (lDelta -1). If apln keeps that value, it fits under maximum
        /// and becomes value.
        /// </summary>
        unsafe protected Boolean __CorrectDoubleValueAccordingToMinMaxForAngle(ref double value, Boolean useMin, Boolean minEqual, double minimum, Boolean useMax, Boolean maxEqual, double maximum, Dormerio.Formatter.DimensionSettings* dimSettings)
        {
            double d1 = value;
            // This holds the net count of 2π steps and ends at 0 when no shift was needed; for
            // example, 0.5 with minimum 0 goes down once and back up once.
            Int32 lDelta = 0;

            // Stepping down past minimum first means the upward loop ends on the first 2π step
            // that reaches minimum, whichever side the value started on.
            if (minimum <= d1)
            {
                do
                {
                    d1 -= 2 * Math.PI;
                    --lDelta;
                } while (minimum <= d1);
            }

            while (minimum > d1)
            {
                d1 += 2 * Math.PI;
                ++lDelta;

                // On the way up, a value still below minimum but within π of it is offered to
                // apln, and the first one that apln changes is taken at once.
                if (lDelta != 0 && minimum > d1 && (minimum - d1) <= Math.PI)
                {
                    double d2 = Module1.apln(d1, useMin, minEqual, minimum, useMax, maxEqual, maximum, dimSettings);

                    if (d2 != d1)
                    {
                        value = d2;
                        return true;
                    }
                }
            }

            if (lDelta != 0)
            {
                double d2 = Module1.apln(d1, useMin, minEqual, minimum, useMax, maxEqual, maximum, dimSettings);
                
                if (d2 != d1)
                {
                    value = d2;
                    return true;
                }
                
                // A shifted value that apln keeps is accepted only if it also fits under maximum;
                // otherwise value stays as it was and the method returns false.
                if (d1 <= maximum)
                {
                    value = d1;
                    return true;
                }
            }

            return false;
        }
    }
}
