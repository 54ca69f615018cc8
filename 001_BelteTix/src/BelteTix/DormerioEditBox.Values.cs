using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dormerio.Formatter;
using WpfGuiHelpers;

namespace BelteTix
{
    /// <summary>
    /// Value access, conversion between value and text, selection, focus handling and the
    /// validation helpers that the other pieces of the edit box call.
    /// </summary>
    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, IDisposable
    {
        #region value access
        /// <summary>
        /// Sets a double value given in base units; the box shows it in its own unit.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean SetDoubleValue(double new_value)
        {
            return _SetDoubleValue(EditBoxTypeEnum.DoubleVal, ConvertFromBaseUnitToActualControlUnit(new_value));
        }

        /// <summary>
        /// Returns the double value of the box in base units.
        /// </summary>
        public double GetDoubleValue()
        {
            return ConvertFromActualControlUnitToBaseUnit(_GetDoubleValue(EditBoxTypeEnum.DoubleVal));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean SetIntValue(int new_value)
        {
            return _SetIntValue(EditBoxTypeEnum.IntVal, new_value);
        }

        public int GetIntValue()
        {
            return _GetIntValue(EditBoxTypeEnum.IntVal);
        }

        /// <summary>
        /// Sets a time given in hours, e.g. 7.5 is shown as 07:30.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean SetTimeValue(double new_value)
        {
            return _SetDoubleValue(EditBoxTypeEnum.TimeVal, new_value);
        }

        public double GetTimeValue()
        {
            return _GetDoubleValue(EditBoxTypeEnum.TimeVal);
        }

        /// <summary>
        /// Returns the date of a date box as its day number (0 for an empty box, -1 for a text
        /// that is no date).
        /// </summary>
        public int GetDateIntValueFromDateStrg()
        {
            return _GetIntValue(EditBoxTypeEnum.DateAs_IntVal);
        }

        /// <summary>
        /// Sets the text of a string, file name or file path box; the text becomes the value that
        /// Escape restores.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean SetStringValue(string new_value)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return false;

            Boolean update_orig = SetTextToEditBox(new_value, false);
            if (update_orig)
            {
                SetOriginalValue(new_value);
                m_IsOrigValueInitialized = true;
            }
            return update_orig;
        }

        /// <summary>
        /// Puts a text into the box as if the user had typed it.
        /// </summary>
        public void SetContentAsString(string content)
        {
            SetTextEditationInfo(true);
            SetTextToEditBox(content, false);
        }

        /// <summary>
        /// Switches the check of the content on each text change on or off.
        /// </summary>
        public bool IsCheckOn
        {
            get { return m_bIsCheckOn; }
            set { m_bIsCheckOn = value; }
        }

        public ControlContentStatusEnum GetControlContentStatus()
        {
            return ControlContentStatus;
        }

        /// <summary>
        /// Sets ControlBkColorStatus from the kind of value the box holds, so the styles can give
        /// lengths, angles and other numbers their own background.
        /// </summary>
        public void SetControlBkColorStatus()
        {
            ControlBkColorStatusEnum bkColorStatus = ControlBkColorStatusEnum.BackgroundColor_Default;

            if (EditBoxType == EditBoxTypeEnum.DoubleVal || EditBoxType == EditBoxTypeEnum.IntVal)
            {
                if (IsDimensionFactorOn && DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Length)
                    bkColorStatus = ControlBkColorStatusEnum.BackgroundColor_LenghtValue;
                else if (IsDimensionFactorOn && DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Angle)
                    bkColorStatus = ControlBkColorStatusEnum.BackgroundColor_AngleValue;
                else
                    bkColorStatus = ControlBkColorStatusEnum.BackgroundColor_NumberValue;
            }

            SetValue(ControlBkColorStatusProperty, bkColorStatus);
        }
        #endregion

        #region conversion between text and value
        /// <summary>
        /// Converts the user part of the text into a value of the box's type. Numbers are read by
        /// the host's input parser (input mode and fraction from the imperial settings); with
        /// automatic unit conversion a double comes back in base units. Returns null for a number
        /// that cannot be read; a date gives 0 for empty text and -1 for no date; a vector gives ""
        /// when one of its items is no number.
        /// </summary>
        public object GetObjectFromString(string text)
        {
            DateTime dateTime;

            switch (EditBoxType)
            {
                case EditBoxTypeEnum.IntVal:
                    return m_pStringConvertForwarder.GetObjectFromString(false, 0, DetectInputModeForParser(), DetectFractionUpFractionType(), text);

                case EditBoxTypeEnum.DoubleVal:
                    {
                        object value = m_pStringConvertForwarder.GetObjectFromString(IsDimensionFactorOn, InputPrecision, DetectInputModeForParser(), DetectFractionUpFractionType(), text);
                        if ((value != null) && IsDimensionFactorOn && IsAutomaticUnitConversionRequired)
                            value = Convert.ToDouble(value) * m_DimensionFactor;
                        return value;
                    }

                case EditBoxTypeEnum.DateAs_IntVal:
                    if (string.IsNullOrEmpty(text))
                        return 0;
                    if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out dateTime))
                        return (int)dateTime.Date.ToOADate();
                    return -1;

                case EditBoxTypeEnum.TimeVal:
                    if (DateTime.TryParse(text, out dateTime))
                        return Module1.HoursMinutesToDoubleTime(dateTime.Hour, dateTime.Minute);
                    return null;

                case EditBoxTypeEnum.TimeVal_HMS:
                    if (DateTime.TryParse(text, out dateTime))
                        return Module1.HoursMinutesSecondsToSeconds(dateTime.Hour, dateTime.Minute, dateTime.Second);
                    return null;

                case EditBoxTypeEnum.VectorVal:
                    {
                        double coordinate;
                        foreach (string item in text.Split(';'))
                        {
                            if (!double.TryParse(item, NumberStyles.Float, CultureInfo.CurrentCulture, out coordinate))
                                return string.Empty;
                        }
                        return text.Trim();
                    }

                default:
                    return text;
            }
        }

        /// <summary>
        /// Formats a value of the box's type for display. Doubles use the display format with the
        /// given precision (in imperial format with a fraction, whole units and a fraction rounded
        /// as imperialRounding says); with automatic unit conversion they are divided by the
        /// dimension factor first. bTestNoNull drops the sign of a value shown as zero.
        /// </summary>
        string SetObjectToString(Object new_value, DisplayFormatTypeEnum displayFormat, int precision, Boolean bTestNoNull, ImperialRounding imperialRounding)
        {
            if (new_value == null)
                return string.Empty;
            // A text (e.g. a limit that could not be read as a number) is shown as it is.
            if (new_value is string)
                return (string)new_value;

            CultureInfo culture = CultureInfo.CurrentCulture;
            precision = Math.Max(0, precision);

            switch (EditBoxType)
            {
                case EditBoxTypeEnum.IntVal:
                    return Convert.ToInt64(new_value).ToString(culture);

                case EditBoxTypeEnum.DateAs_IntVal:
                    {
                        int dateValue = Convert.ToInt32(new_value);
                        return (dateValue > 0) ? DateTime.FromOADate(dateValue).ToShortDateString() : string.Empty;
                    }

                case EditBoxTypeEnum.TimeVal:
                    return TimeSpan.FromMinutes(Math.Round(Convert.ToDouble(new_value) * 60.0)).ToString(@"hh\:mm");

                case EditBoxTypeEnum.TimeVal_HMS:
                    return TimeSpan.FromSeconds(Convert.ToInt32(new_value)).ToString(@"hh\:mm\:ss");

                case EditBoxTypeEnum.DoubleVal:
                    break;

                default:
                    return Convert.ToString(new_value, culture);
            }

            double value = Convert.ToDouble(new_value);
            if (IsDimensionFactorOn && IsAutomaticUnitConversionRequired)
                value = value / m_DimensionFactor;

            string text;
            int fraction = DetectFractionUpFractionType();
            if ((fraction > 1) && (displayFormat != DisplayFormatTypeEnum.Exponentional))
            {
                // Whole units and the rest in steps of 1/fraction; the direction of the rounding
                // is taken on the signed value, e.g. Up turns -2.3 with 1/4 into -2 1/4.
                double wholeSteps = value * fraction;
                if (imperialRounding == ImperialRounding.Up)
                    wholeSteps = Math.Ceiling(wholeSteps);
                else if (imperialRounding == ImperialRounding.Down)
                    wholeSteps = Math.Floor(wholeSteps);
                else
                    wholeSteps = Math.Round(wholeSteps);

                long steps = (long)Math.Abs(wholeSteps);
                long whole = steps / fraction;
                long numerator = steps % fraction;
                long denominator = fraction;
                while ((numerator > 0) && (numerator % 2 == 0) && (denominator % 2 == 0))
                {
                    numerator /= 2;
                    denominator /= 2;
                }

                text = ((wholeSteps < 0) ? "-" : "") + whole.ToString(culture);
                if (numerator > 0)
                    text += " " + numerator.ToString(culture) + "/" + denominator.ToString(culture);
                return text;
            }

            if (displayFormat == DisplayFormatTypeEnum.Exponentional)
                text = value.ToString("E" + precision, culture);
            else if (displayFormat == DisplayFormatTypeEnum.General)
                text = value.ToString("G" + Math.Max(1, precision), culture);
            else
            {
                text = value.ToString("F" + precision, culture);
                if (IsRemoveEndingZeroOn && (text.IndexOf(culture.NumberFormat.NumberDecimalSeparator) >= 0))
                    text = text.TrimEnd('0').TrimEnd(culture.NumberFormat.NumberDecimalSeparator.ToCharArray());
            }

            if (bTestNoNull && text.StartsWith(culture.NumberFormat.NegativeSign) && (double.Parse(text, NumberStyles.Float, culture) == 0.0))
                text = text.Substring(culture.NumberFormat.NegativeSign.Length);

            return text;
        }

        /// <summary>
        /// Reads "x;y;z" into a point; missing or unreadable coordinates are 0.
        /// </summary>
        protected Point3D ConvertToVector(string text)
        {
            double[] coordinates = new double[3];
            string[] items = text.Split(';');

            for (int index = 0; (index < items.Length) && (index < coordinates.Length); index++)
                double.TryParse(items[index], NumberStyles.Float, CultureInfo.CurrentCulture, out coordinates[index]);

            return new Point3D(coordinates[0], coordinates[1], coordinates[2]);
        }

        /// <summary>
        /// Maps a fraction to the formatter's FractionPrecision: a denominator 1..128 when
        /// isDenominator is set (e.g. 8 gives INCH_BIT4), else the formatter's own number.
        /// </summary>
        FractionPrecision ConvertToFractionPrecision(int fraction, bool isDenominator)
        {
            if (!isDenominator)
                return (FractionPrecision)fraction;

            switch (fraction)
            {
                case 1: return FractionPrecision.BIT;
                case 2: return FractionPrecision.INCH;
                case 4: return FractionPrecision.INCH_BIT2;
                case 8: return FractionPrecision.INCH_BIT4;
                case 16: return FractionPrecision.INCH_BIT8;
                case 32: return FractionPrecision.INCH_BIT16;
                case 64: return FractionPrecision.INCH_BIT32;
                case 128: return FractionPrecision.INCH_BIT64;
                default: return FractionPrecision.IGNORE;
            }
        }
        #endregion

        #region limits, defaults and validation
        /// <summary>
        /// Stores the limits typed for the box (Int32 for int, time and date boxes, double for
        /// double boxes), the smaller one as MinValue. Returns false, storing nothing, for boxes
        /// without numeric limits and for limits that are missing or no numbers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected Boolean CheckMinMaxRange(object minValue, object maxValue)
        {
            object min, max;

            if ((minValue == null) || (maxValue == null) || (minValue as string == string.Empty) || (maxValue as string == string.Empty))
                return false;

            try
            {
                switch (EditBoxType)
                {
                    case EditBoxTypeEnum.IntVal:
                    case EditBoxTypeEnum.TimeVal_HMS:
                    case EditBoxTypeEnum.DateAs_IntVal:
                        min = Convert.ToInt32(minValue);
                        max = Convert.ToInt32(maxValue);
                        break;
                    case EditBoxTypeEnum.DoubleVal:
                    case EditBoxTypeEnum.TimeVal:
                        min = Convert.ToDouble(minValue);
                        max = Convert.ToDouble(maxValue);
                        break;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (((IComparable)min).CompareTo(max) > 0)
            {
                object swap = min;
                min = max;
                max = swap;
            }

            // The callbacks are off while the limits are written back, so storing them does not
            // run the limit callbacks again.
            bool bActivatePropertyChangedCallback_old = m_ActivatePropertyChangedCallback;
            m_ActivatePropertyChangedCallback = false;
            if (!min.Equals(MinValue))
                MinValue = min;
            if (!max.Equals(MaxValue))
                MaxValue = max;
            m_ActivatePropertyChangedCallback = bActivatePropertyChangedCallback_old;

            return true;
        }

        /// <summary>
        /// Moves a double onto the limits by the rules of BoundaryRestrictionType (see
        /// DormerioEditBoxHelpers); returns true when the value was changed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe Boolean CorrectDoubleValueAccordingToMinMax(ref double value)
        {
            if (EditBoxType != EditBoxTypeEnum.DoubleVal)
                return false;

            DimensionSettings dimensionSettings = new DimensionSettings();
            DimensionSettings* pDimensionSettings = &dimensionSettings;
            switch (DimensionFactorType)
            {
                case DimensionFactorTypeEnum.DimensionFactorType_Weight:
                    pDimensionSettings = GetControlWeightDimensionSettings(pDimensionSettings);
                    break;
                case DimensionFactorTypeEnum.DimensionFactorType_LengthArea:
                    pDimensionSettings = GetControlLengthAreaDimensionSettings(pDimensionSettings);
                    break;
                case DimensionFactorTypeEnum.DimensionFactorType_Load:
                    pDimensionSettings = GetControlLoadDimensionSettings(pDimensionSettings);
                    break;
                case DimensionFactorTypeEnum.DimensionFactorType_Density:
                    pDimensionSettings = GetControlDensityDimensionSettings(pDimensionSettings);
                    break;
                case DimensionFactorTypeEnum.DimensionFactorType_CountPerLength:
                    pDimensionSettings = GetControlCountPerLengthDimensionSettings(pDimensionSettings);
                    break;
            }

            bool isMinimum = (MinValue != null) && !(MinValue is string);
            bool isMaximum = (MaxValue != null) && !(MaxValue is string);

            return new DormerioEditBoxHelpers().CorrectDoubleValueAccordingToMinMax(ref value,
                isMinimum, isMinimum ? Convert.ToDouble(MinValue) : 0.0,
                isMaximum, isMaximum ? Convert.ToDouble(MaxValue) : 0.0,
                BoundaryRestrictionType, DimensionFactorType, pDimensionSettings);
        }

        /// <summary>
        /// Shows the default value in an empty box: the original value for number, date and time
        /// boxes, a text default for text boxes, or an empty box where IsDefaultValueDisplayedAsEmpty
        /// asks for it. A box that already holds text keeps it.
        /// </summary>
        protected void ApplyDefaultValuesToEditBox()
        {
            if ((DefaultValue == null) || (GetTextFromEditBox().Length > 0))
                return;

            if (IsDefaultValueDisplayedAsEmpty)
            {
                SetDefaultValueDisplayedAsEmpty();
                return;
            }

            object defaultValue;
            switch (EditBoxType)
            {
                case EditBoxTypeEnum.StringVal:
                case EditBoxTypeEnum.FileName:
                case EditBoxTypeEnum.FilePath:
                case EditBoxTypeEnum.VectorVal:
                    if (!(DefaultValue is string))
                        return;
                    defaultValue = DefaultValue;
                    break;
                default:
                    defaultValue = ((GetOriginalValue() != null) && !(GetOriginalValue() is string)) ? GetOriginalValue() : DefaultValue;
                    break;
            }

            if (SetTextToEditBox(SetObjectToString(defaultValue, DisplayFormatType, Precision, true), false))
            {
                SetOriginalValue(defaultValue);
                m_IsOrigValueInitialized = true;
            }
        }

        /// <summary>
        /// Adds the allowed range to the base tooltip while the tooltip extension is wanted;
        /// otherwise only the base tooltip is shown.
        /// </summary>
        protected void ToolTipExtensionByValidationInfo()
        {
            string minStrg = null;
            string maxStrg = null;

            // Before the box is initialized the tooltip is left as it was set.
            if (!m_ExpandToolTipOn)
                return;

            if (!m_TooltipExtensionRequiredInRunTime || (MinValue == null) || (MaxValue == null) || (MinValue is string) || (MaxValue is string))
            {
                CleanToolTipExtension();
                return;
            }

            switch (EditBoxType)
            {
                case EditBoxTypeEnum.IntVal:
                case EditBoxTypeEnum.DateAs_IntVal:
                case EditBoxTypeEnum.TimeVal_HMS:
                    minStrg = SetObjectToString(MinValue, DisplayFormatType, Precision, false);
                    maxStrg = SetObjectToString(MaxValue, DisplayFormatType, Precision, false);
                    break;
                case EditBoxTypeEnum.DoubleVal:
                    FormatDoubleMinMaxValues(ref minStrg, ref maxStrg);
                    break;
                default:
                    CleanToolTipExtension();
                    return;
            }

            string range = minStrg + " ... " + maxStrg;
            SetToolTip(string.IsNullOrEmpty(m_BaseTooltip) ? range : m_BaseTooltip + Environment.NewLine + range);
        }

        /// <summary>
        /// With a converter Guid the validator checks the text as the item of that Guid; returns
        /// true when it accepts the text, false without a validator or Guid.
        /// </summary>
        protected Boolean ValidationAccordingToTheGuid(string text)
        {
            if ((EditBoxValidator == null) || (ConverterGuid == Guid.Empty))
                return false;

            return EditBoxValidator.ValidateItem(text, ConverterGuid);
        }

        /// <summary>
        /// Returns the format of the bound attribute from the settings the host window gave the
        /// box, or null without settings.
        /// </summary>
        protected string TestDormerioTypeFormat()
        {
            ControlProperty controlProperty = CNemMaskeWpfWindow.GetSettingsOfControl(this);
            return (controlProperty != null) ? controlProperty.GetDormerioTypeFormat() : null;
        }

        protected void _messageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Window owner = Window.GetWindow(this);
            if (owner != null)
                MessageBox.Show(owner, message, caption, button, icon);
            else
                MessageBox.Show(message, caption, button, icon);
        }

        public static void OnIsDefaultValueDisplayedAsEmptyChanged(DependencyObject d,
                                                                   DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    // Switched on, a box showing its default is emptied; switched off, an empty
                    // box shows its value again.
                    if (control.IsDefaultValueDisplayedAsEmpty)
                    {
                        if (control.HasEditBoxDefaultValue())
                            control.SetDefaultValueDisplayedAsEmpty();
                    }
                    else if (control.GetTextFromEditBox().Length == 0)
                    {
                        control.ReSetValue();
                    }
                }
            }
        }
        #endregion

        #region binding and visual parent
        /// <summary>
        /// Takes a bound value into the box, typed by EditBoxType.
        /// </summary>
        private void AnalyseOfBoundedObject(object boundedObject)
        {
            switch (EditBoxType)
            {
                case EditBoxTypeEnum.IntVal:
                case EditBoxTypeEnum.DateAs_IntVal:
                case EditBoxTypeEnum.TimeVal_HMS:
                    _SetIntValue(EditBoxType, Convert.ToInt32(boundedObject));
                    break;
                case EditBoxTypeEnum.DoubleVal:
                    SetDoubleValue(Convert.ToDouble(boundedObject));
                    break;
                case EditBoxTypeEnum.TimeVal:
                    SetTimeValue(Convert.ToDouble(boundedObject));
                    break;
                case EditBoxTypeEnum.VectorVal:
                    _SetVectorValue(EditBoxType, Convert.ToString(boundedObject));
                    break;
                default:
                    SetStringValue(Convert.ToString(boundedObject));
                    break;
            }
        }

        /// <summary>
        /// Returns the content for the bound object, or null when the box has no binding.
        /// </summary>
        protected object _getContentForBinding()
        {
            if (ObjectForBinding == null)
                return null;

            return GetContentByEditBoxType();
        }

        /// <summary>
        /// Returns the content of the given box, or null while it shows the undefined value
        /// (bIsUndefined). Unless bOnlyRead is set, the content is also handed to the edit combo
        /// box that hosts the box.
        /// </summary>
        protected object _getContentForVisualParent(DormerioEditBox editBox, bool bOnlyRead, ref bool bIsUndefined)
        {
            bIsUndefined = editBox.IsUndefinedValue;
            object content = bIsUndefined ? null : editBox.GetContentByEditBoxType();

            if (!bOnlyRead && (content != null) && (editBox.Parent != null))
            {
                DormerioEditComboBox editComboBox = Module1.FindAncestorEditComboBox(editBox.Parent);
                if (editComboBox != null)
                    editComboBox.SelectedItemData = content;
            }
            return content;
        }

        private object GetContentByEditBoxType()
        {
            switch (EditBoxType)
            {
                case EditBoxTypeEnum.IntVal:
                case EditBoxTypeEnum.DateAs_IntVal:
                case EditBoxTypeEnum.TimeVal_HMS:
                    return _GetIntValue(EditBoxType);
                case EditBoxTypeEnum.DoubleVal:
                    return GetDoubleValue();
                case EditBoxTypeEnum.TimeVal:
                    return GetTimeValue();
                default:
                    return GetTextFromEditBox();
            }
        }
        #endregion

        #region initialisation from the host's settings
        /// <summary>
        /// Configures the box from the settings of a mask control. With isPrecisionInRuntime the
        /// precision is the one the host uses at run time for the attribute's format. Returns false
        /// when the settings are missing or not initialized.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean InitDormerioEditBoxByControlProperty(ControlProperty controlProperty, [MarshalAs(UnmanagedType.U1)] bool isAutomaticUnitConversionRequired,
                                                             [MarshalAs(UnmanagedType.U1)] bool isPrecisionInRuntime, [MarshalAs(UnmanagedType.U1)] bool isTooltipExtensionRequired)
        {
            if ((controlProperty == null) || !controlProperty.IsInitialized)
                return false;

            int actPrecision = controlProperty.Precision;
            if (isPrecisionInRuntime)
                controlProperty.GetPrecisionInRuntime(controlProperty.GetDormerioTypeFormat(), ref actPrecision, false);

            IsAutomaticUnitConversionRequired = isAutomaticUnitConversionRequired;
            IsRemoveEndingZeroOn = controlProperty.RemoveEndingZeroOn;

            InitDormerioEditBox(controlProperty.TextLength, actPrecision,
                                ConvertEditBoxTypeCSettings(controlProperty.DataType), null,
                                controlProperty.MinValue, controlProperty.MaxValue, controlProperty.DefaultValue,
                                controlProperty.IsDimensionFactorOn, ConvertDimensionFactorTypeEnumCSettings(controlProperty.DimensionFactorType),
                                controlProperty.DimensionIsDisplayedOn, ConvertDisplayedUnitTypeCSettings(controlProperty.DisplayedDimensionType),
                                controlProperty.TailText, controlProperty.Precision, controlProperty.ImperialPrecision,
                                ConvertDisplayFormatTypeCSettings(controlProperty.FormatType),
                                controlProperty.FrontTextSequence, controlProperty.EndTextSequence, isTooltipExtensionRequired);
            return true;
        }
        #endregion

        #region selection and keyboard
        /// <summary>
        /// Selects the editable part of the text (front, tail and end texts stay unselected) while
        /// IsSelectionOn; with bSetFocus the box takes the keyboard focus first.
        /// </summary>
        public void SelectText(bool bSetFocus, bool bFromContextMenu)
        {
            int minCaret = 0;
            int maxCaret = 0;

            if (bSetFocus && !IsKeyboardFocused)
                Focus();

            m_bFromContextMenu = bFromContextMenu;
            if (IsSelectionOn)
            {
                CalculationOfWorkStringPosition(GetTextFromEditBox().Length, ref minCaret, ref maxCaret);
                Select(minCaret, maxCaret - minCaret);
                m_IsSelected = true;
            }
        }

        /// <summary>
        /// Remembers the key: typing counts as keyboard input for the next text change, and Enter
        /// is passed on in the finished event.
        /// </summary>
        public virtual void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            m_KeyToProcess = e.Key;
            m_bKeyboardAccessed = true;
            m_EnterPressed = (e.Key == Key.Return);
        }

        public virtual void TextBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            m_IsSelected = false;
            SelectText(false, false);
        }

        /// <summary>
        /// Leaving the box for another element checks its content (with the message for a wrong
        /// input) and reports an edited valid content like Enter does. Focus that leaves the window
        /// (e.g. for that message box) comes back to the box, so nothing is checked then.
        /// </summary>
        public virtual void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (m_bIsCheckOn && !IsReadOnly && !IsDialogClosing() && (e.NewFocus != null))
            {
                if (TestOfControlsContent(true, true, false) && m_bIsTextEdited)
                    FireEvent();
            }
            SetControlBkColorStatus();
        }
        #endregion
    }
}
