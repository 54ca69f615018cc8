using System;
using System.ComponentModel;
using System.Windows;

namespace BelteTix {
    public partial class DormerioEditBox {
        /// <summary>     
        /// InitDormerioEditBox() initializes and bind the DormerioEditBox to passed values
        /// in which the EditBox type also important to determine 
        /// </summary>     
        /// <param name="maxStringLength">max length of string allowed to type into the EditBox</param> 
        /// <param name="actPrecision">number of decimal digit to be round at the value</param> 
        /// <param name="editBoxType">EditBoxTypeEnum type of the EditBox</param> 
        /// <param name="formatString">format string allows the string to follow into type of general format guaranteed by .Net framework e.g. {0:##0#}</param> 
        /// <param name="minValue">minimum value shall be into the EditBox</param> 
        /// <param name="maxValue">maximum value shall be into the EditBox</param> 
        /// <param name="defaultValue">default value shall be into the EditBox when e.g. minValue is greater than EditBox's content</param> 
        /// <param name="isDimensionFactorOn">signal whether dimension factor rule should apply to EditBox's displayed content or not</param>  
        /// <param name="dimensionFactorType">type of dimension factor</param> 
        /// <param name="isUnitDisplayedOn">signal whether a unit tail be used or not</param>  
        /// <param name="displayedUnitType">type of unit tail which should apply to EditBox's displayed content</param> 
        /// <param name="tailTextIn">tail text shall use as unit tail at the end of EditBox's displayed content</param> 
        /// <param name="precision">hard-signal whether decimal precision dependent from dimension unit or not </param> 
        /// <param name="imperialPrecision">number of decimal digit round a converted imperial value</param> 
        /// <param name="displayFormatType">the language rule in which the value should presented</param>
        /// <param name="frontTextSequence">text shall put before the value to be displayed at this EditBox</param>
        /// <param name="endTextSequence">text shall put after the value to be displayed at this EditBox</param>
        /// <param name="isTooltipExtensionRequired">determines whether EditBox's ToolTip real text shall displayed or would be place for other external text likely Order text</param> 
        private void InitDormerioEditBox(Int32 maxStringLength, Int32 actPrecision,
                                        EditBoxTypeEnum editBoxType, string formatString,
                                        object minValue, object maxValue, object defaultValue,
                                        bool isDimensionFactorOn, DimensionFactorTypeEnum dimensionFactorType,
                                        bool isUnitDisplayedOn, DisplayedUnitTypeEnum displayedUnitType, string tailTextIn, Int32 precision, Int32 imperialPrecision,
                                        DisplayFormatTypeEnum displayFormatType, string frontTextSequence, string endTextSequence,
                                        bool isTooltipExtensionRequired) {
            // The whole set-up is skipped in the designer, so no property, range or binding work
            // runs there.
            if (!DesignerProperties.GetIsInDesignMode(this)) {
                // Property-changed callbacks stay off until the last step, so each assignment
                // below does not trigger its own reformat or validation on a half-built state.
                m_ActivatePropertyChangedCallback = false;

                // An empty format string is treated like none and keeps the current FormatString.
                if ((formatString != null) && (formatString.Length > 0)) {
                    this.FormatString = formatString;
                }

                // A negative imperial precision means keep the existing value.
                if (imperialPrecision >= 0) {
                    this.ImperialPrecision = imperialPrecision;
                }

                this.DimensionFactorType = dimensionFactorType;
                this.IsDimensionFactorOn = isDimensionFactorOn;

                this.IsTooltipExtensionRequired = isTooltipExtensionRequired;
                // The runtime flag is kept apart from the property so that the faked status can
                // clear it later without losing the configured value.
                m_TooltipExtensionRequiredInRunTime = isTooltipExtensionRequired;

                switch (editBoxType) {
                    case EditBoxTypeEnum.StringVal:
                    this.EditBoxType = EditBoxTypeEnum.StringVal;
                    // Default format strings are set only when the caller passed null; an empty
                    // string matches neither this test nor the earlier one, so FormatString stays
                    // as it was.
                    if (formatString == null)
                        this.FormatString = "%s";
                    break;

                    case EditBoxTypeEnum.IntVal:
                    this.EditBoxType = EditBoxTypeEnum.IntVal;
                    if (formatString == null)
                        this.FormatString = "%d";

                    // DefaultValue is set before the range check so that it is in place when the
                    // limits are looked at.
                    this.DefaultValue = defaultValue;

                    // When the range is accepted, the stored MinValue and MaxValue replace the
                    // arguments, so ApplyDimensionFactor below works on the values the box
                    // actually keeps.
                    if (CheckMinMaxRange(minValue, maxValue)) {
                        if (this.MinValue != null)
                            minValue = this.MinValue;

                        if (this.MaxValue != null)
                            maxValue = this.MaxValue;
                    }
                    break;

                    case EditBoxTypeEnum.DoubleVal:
                    this.EditBoxType = EditBoxTypeEnum.DoubleVal;
                    if (formatString == null) {
                        this.FormatString = "%f";
                        // Precision is taken from actPrecision only when no format string was
                        // passed; an explicit format keeps the current precision.
                        this.Precision = actPrecision;
                    }

                    this.DefaultValue = defaultValue;

                    if (CheckMinMaxRange(minValue, maxValue)) {
                        if (this.MinValue != null)
                            minValue = this.MinValue;

                        if (this.MaxValue != null)
                            maxValue = this.MaxValue;
                    }
                    break;

                    case EditBoxTypeEnum.DateAs_IntVal:
                    this.EditBoxType = EditBoxTypeEnum.DateAs_IntVal;
                    if (formatString == null)
                        this.FormatString = "%s";

                    this.DefaultValue = defaultValue;

                    if (CheckMinMaxRange(minValue, maxValue)) {
                        if (this.MinValue != null)
                            minValue = this.MinValue;

                        if (this.MaxValue != null)
                            maxValue = this.MaxValue;
                    }

                    // Dates always use the default display format with no decimals; the later
                    // assignment of displayFormatType still overrides the format.
                    this.DisplayFormatType = DisplayFormatTypeEnum.Default;
                    this.Precision = 0;

                    // The default passed on to ApplyDimensionFactor is replaced by the current
                    // system date, whatever the caller gave.
                    defaultValue = m_pStringConvertForwarder.GetSystemDateValue();
                    break;

                    case EditBoxTypeEnum.FileName:
                    this.EditBoxType = EditBoxTypeEnum.FileName;
                    if (formatString == null)
                        this.FormatString = "%s";
                    break;

                    case EditBoxTypeEnum.FilePath:
                    this.EditBoxType = EditBoxTypeEnum.FilePath;
                    if (formatString == null)
                        this.FormatString = "%s";
                    break;

                    case EditBoxTypeEnum.TimeVal:
                    this.EditBoxType = EditBoxTypeEnum.TimeVal;
                    if (formatString == null)
                        this.FormatString = "%s";
                    break;

                    case EditBoxTypeEnum.TimeVal_HMS:
                    this.EditBoxType = EditBoxTypeEnum.TimeVal_HMS;
                    if (formatString == null)
                        this.FormatString = "%s";
                    break;

                    default:
                    // Unknown types fall back to a string box with a forced "%s" format, even if
                    // the caller passed a format string.
                    this.EditBoxType = EditBoxTypeEnum.StringVal;
                    this.FormatString = "%s";
                    MessageBox.Show("Unsupported EditBoxType !");
                    break;
                }

                // The maximum length is applied only when no format string was passed and the
                // length is positive, so zero or negative keeps the current limit.
                if ((formatString == null) && (maxStringLength > 0))
                    this.MaxStringLength = maxStringLength;

                // A unit setting that is already on is left untouched; caller unit arguments and
                // tail text are used only while units are off.
                if (!this.IsUnitDisplayedOn) {
                    this.IsUnitDisplayedOn = isUnitDisplayedOn;
                    if (this.DisplayedUnitType == DisplayedUnitTypeEnum.UnitType_Undefined) {
                        this.DisplayedUnitType = displayedUnitType;
                    }

                    if (!String.IsNullOrEmpty(tailTextIn)) {
                        this.TailText = tailTextIn;

                        // if DisplayedUnitType is undefined with tailText is filled
                        // we need DisplayedUnitType with DisplayedUnitTypeEnum.UnitType_UserDefined for showing units.
                        if (this.DisplayedUnitType == DisplayedUnitTypeEnum.UnitType_Undefined) {
                            this.IsUnitDisplayedOn = true;
                            this.DisplayedUnitType = DisplayedUnitTypeEnum.UnitType_UserDefined;
                        }
                    }
                }

                // A difference between the two precisions switches dynamic precision on; equal
                // values never switch it off.
                if (actPrecision != precision) {
                    IsDynamicPrecisionOn = true;
                }

                this.DisplayFormatType = displayFormatType;

                // Front and end texts already set on the control win over the arguments.
                if (String.IsNullOrEmpty(this.FrontTextSequence))
                    this.FrontTextSequence = frontTextSequence;

                if (String.IsNullOrEmpty(this.EndTextSequence))
                    this.EndTextSequence = endTextSequence;

                // Order matters: precision is fixed by type first, the dimension factor then
                // converts the limits and the default, and only after that are defaults written
                // and the binding content read.
                CheckPrecisionUpToEditBoxType();
                ApplyDimensionFactor(minValue, maxValue, defaultValue);
                CorrectNonEditableText();

                ApplyDefaultValuesToEditBox();

                GetContentFromBinding();

                ToolTipExtensionByValidationInfo();
             
                // Callbacks are switched back on only at the end, so none fire during
                // initialization.
                m_ActivatePropertyChangedCallback = true;
            }
        }

        #region ApplayFakedStatusToEditBox
        /// <summary>     
        /// ApplayFakedStatusToEditBox changes and adopts the look-and-behavior of EditBox as not able to edit but display value and changeable
        /// </summary>     
        private void ApplayFakedStatusToEditBox() {
            if (IsFakedEditBoxOn) {
                // store EditBox orginal state 
                SaveActualStateOfEditBox();

                this.IsReadOnly = true;
                this.IsSelectionOn = false;
                this.IsAutomaticFocusOn = false;
                this.IsPaletteKeyDownBehavior = false;

                Thickness borderThickness_Empty = new Thickness();
                borderThickness_Empty.Left   = 0;
                borderThickness_Empty.Right  = 0;
                borderThickness_Empty.Bottom = 0;
                borderThickness_Empty.Top    = 0;
                this.BorderThickness = borderThickness_Empty;

                // Both tooltip flags are cleared so the faked box shows no extension text.
                m_TooltipExtensionRequiredInRunTime = false;
                this.IsTooltipExtensionRequired = false;
            }
            else {
                ResetOriginalStateOfEditBox();
            }
        }
        #endregion

        #region SetToolTip
        /// <summary>     
        /// SetToolTip sets the ToolTip of the EditBox.
        /// With basic external validation the validator's tooltip text will be seen.
        /// When SetTextIntoToolTip is true and the EditBox holds text, the actual value inside the EditBox will be seen.
        /// Otherwise the passed text will be seen.
        /// In such case the Order text could be the passed text. 
        /// </summary>     
        /// <param name="toolTip">the text which should be seen</param>     
        private void SetToolTip(string toolTip) {
            // Basic external validation takes priority over the box text and the passed text.
            if ((ExternalValidationType == ExternalValidationTypeEnum.BasicExternal) && (this.EditBoxValidator != null)) {
                this.ToolTip = this.EditBoxValidator.GetTooltipText();
            }
            else if (this.SetTextIntoToolTip && !String.IsNullOrEmpty(this.Text)) {
                this.ToolTip = Text;
            }
            else {
                this.ToolTip = toolTip;
            }
        }

        #endregion
        #region ConvertDisplayedUnitTypeCSettings
        /// <summary>
        /// ConvertDisplayedUnitTypeCSetting converts the character-Setting values to the EditBox approved
        /// </summary>     
        /// <param name="displayedDimensionType">the value of ControlProperty DisplayedDimensionTypeEnum</param>     
        private DisplayedUnitTypeEnum ConvertDisplayedUnitTypeCSettings(ControlProperty.DisplayedDimensionTypeEnum displayedDimensionType) {
            // The value is cast across enums by its number, so the two enums must keep matching
            // numeric values.
            object enumObj = (DisplayedUnitTypeEnum)displayedDimensionType;

            // An undefined number throws rather than giving an unnamed enum value.
            if (Enum.IsDefined(typeof(DisplayedUnitTypeEnum), enumObj)) {
                // GC.KeepAlive keeps the instance reachable until this point.
                GC.KeepAlive(this);
                return (DisplayedUnitTypeEnum)displayedDimensionType;
            }
            throw new ArgumentException("DormerioEditBox.ConvertDisplayedUnitTypeCSettings() ControlProperty::DisplayedDimensionTypeEnum is not fit to DormerioEditBox.DisplayedUnitTypeEnum!!");
        }
        #endregion

        #region ConvertDimensionFactorTypeCSettings
        /// <summary>
        /// ConvertDimensionFactorTypeEnumCSettings converts the character-Setting values to the EditBox sufficient
        /// </summary>     
        /// <param name="dimensionFactorType">the value of ControlProperty DimensionFactorTypeEnum</param>     
        private DimensionFactorTypeEnum ConvertDimensionFactorTypeEnumCSettings(ControlProperty.DimensionFactorTypeEnum dimensionFactorType) {
            object enumObj = (DimensionFactorTypeEnum)dimensionFactorType;

            if (Enum.IsDefined(typeof(DimensionFactorTypeEnum), enumObj)) {
                GC.KeepAlive(this);
                return (DimensionFactorTypeEnum)dimensionFactorType;
            }
            throw new ArgumentException("DormerioEditBox.ConvertDimensionFactorTypeEnumCSettings() ControlProperty::DimensionFactorTypeEnum is not fit to DormerioEditBox.DimensionFactorTypeEnum!!");
        }
        #endregion

        #region ConvertEditBoxTypeCSettings
        /// <summary>
        /// ConvertEditBoxTypeCSettings converts the character-Setting value to the EditBox sufficient
        /// </summary>     
        /// <param name="dataType">the value of ControlProperty DataTypeEnum</param>     
        private EditBoxTypeEnum ConvertEditBoxTypeCSettings(ControlProperty.DataTypeEnum dataType) {
            EditBoxTypeEnum dataTypeVal = EditBoxTypeEnum.StringVal;

            switch (dataType) {
                case ControlProperty.DataTypeEnum.DType_String:
                dataTypeVal = EditBoxTypeEnum.StringVal;
                break;

                case ControlProperty.DataTypeEnum.DType_Int:
                dataTypeVal = EditBoxTypeEnum.IntVal;
                break;

                case ControlProperty.DataTypeEnum.DType_Real:
                dataTypeVal = EditBoxTypeEnum.DoubleVal;
                break;

                case ControlProperty.DataTypeEnum.DType_Date:
                dataTypeVal = EditBoxTypeEnum.DateAs_IntVal;
                break;

                // Unknown data types show a message and fall back to a string box instead of
                // throwing.
                default:
                dataTypeVal = EditBoxTypeEnum.StringVal;
                MessageBox.Show("Unsupported EditBoxType !");
                break;
            }

            GC.KeepAlive(this);
            return dataTypeVal;
        }
        #endregion

        #region ConvertDisplayFormatTypeCSettings
        /// <summary>
        /// ConvertDisplayFormatTypeCSettings convert the character-Setting value to the EditBox sufficient
        /// </summary>     
        /// <param name="formatType">the value of ControlProperty FormatTypeEnum</param>     
        private DisplayFormatTypeEnum ConvertDisplayFormatTypeCSettings(ControlProperty.FormatTypeEnum formatType) {
            DisplayFormatTypeEnum displayFormatType;

            switch (formatType) {
                case ControlProperty.FormatTypeEnum.FormatType_Float:
                case ControlProperty.FormatTypeEnum.FormatType_NemFloat:
                case ControlProperty.FormatTypeEnum.FormatType_Kote:
                case ControlProperty.FormatTypeEnum.FormatType_Currency:
                case ControlProperty.FormatTypeEnum.FormatType_Feet:
                case ControlProperty.FormatTypeEnum.FormatType_Inch:
                case ControlProperty.FormatTypeEnum.FormatType_Integer:
                case ControlProperty.FormatTypeEnum.FormatType_Short:
                case ControlProperty.FormatTypeEnum.FormatType_Text:
                case ControlProperty.FormatTypeEnum.FormatType_Date:
                case ControlProperty.FormatTypeEnum.FormatType_NemAngle:
                case ControlProperty.FormatTypeEnum.FormatType_Weight:
                case ControlProperty.FormatTypeEnum.FormatType_NemKote:
                    // Every listed format maps to Default; only the exponent format changes the
                    // display.
                    displayFormatType = DisplayFormatTypeEnum.Default;
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Exponent:
                    displayFormatType = DisplayFormatTypeEnum.Exponentional;
                    break;
                default:
                    displayFormatType = DisplayFormatTypeEnum.Default;
                    MessageBox.Show("Unsupported DisplayFormatType !");
                    break;
            }

            GC.KeepAlive(this);
            return displayFormatType;
        }
        #endregion
    }
}
