/*
 * Validates and redisplays the value of a WPF TextBox-derived edit box, and reports rejected input
 * as warnings whose texts are looked up by number. ReSetValue checks the stored original value
 * against the allowed range for its edit type, may fall back to DefaultValue, and writes the
 * formatted value back into the box. Notification picks a text number and a data string built from
 * min/max values or string lengths and hands them to HandleMessage, which fetches the texts
 * through m_pLanguageForwarder and shows them via _messageBox, with ErrorMessage shown whenever
 * HandleMessage returns false. IniEditBoxTypeUpToFormatStrg derives EditBoxType from letters in
 * FormatString, and OnInitialized converts angle limits to radians before configuring the box. The
 * mouse overrides share m_NextMouseUpShouldSelectAll so that a mouse-down decides whether the
 * following mouse-up selects the whole text, and CallExternalValidation sends the current text to
 * the external check chosen by ExternalValidationType.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObvoNia_DataWrapper;
using WpfControlsInterfaces;
using NativeCallForwarders;
using Dormerio.Formatter;

namespace BelteTix
{
    /// <summary>
    /// Behaviour and features of the Dormerio-EditBox
    /// </summary>
    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, IWantsKeyDown, IDisposable
    {
        #region methoden

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Resets the value of DisplayProperty of EditBox
        /// </summary>
        protected Boolean ReSetValue()
        {
            // Returns true only when an Int, TimeVal_HMS or Double value is out of range and
            // InputCheckType is one of the only-user-input kinds; in that case the text is left as
            // it is. Every other path returns false, either early when even the fallback value
            // fails the range check, or after the original value has been formatted and written
            // into the box. Example: IntVal with range 1..10, original value 42 and a DefaultValue
            // of 5 under another check type gives a check failure on 42, then 5 is stored, passes,
            // is formatted and shown, and false is returned.
            Boolean isMinMax = false;
            Boolean isOutOfMinMax = false;
            Int32 decimalDigits;

            object originalValue;
            string textString;
            DisplayFormatTypeEnum displayFormat;

            // Only the numeric and date types are range-checked here; FileName, FilePath and
            // TimeVal skip all checks and go straight to the formatting below.
            switch (EditBoxType)
            {
                case EditBoxTypeEnum.StringVal:
                case EditBoxTypeEnum.VectorVal:
                    // For string and vector boxes that are longer than MaxStringLength, the
                    // current text is passed back through SetTextToEditBox. Control still
                    // continues to the common formatting step after the switch, which writes the
                    // formatted original value over it.
                    if (GetTextFromEditBox().Length > MaxStringLength)
                    {
                        SetTextToEditBox(GetTextFromEditBox(), false);
                    }
                    break;
                case EditBoxTypeEnum.IntVal:
                case EditBoxTypeEnum.TimeVal_HMS:
                    // A string original value cannot be range-checked as an integer, so it is
                    // replaced by DefaultValue converted with Convert.ToInt32 before the check.
                    if (GetOriginalValue() is string)
                        SetOriginalValue(Convert.ToInt32(DefaultValue));

                    // isMinMax and isOutOfMinMax are filled by IsValueInAllowedRange but are not
                    // read afterwards in this method.
                    if (IsValueInAllowedRange(GetOriginalValue(), ref isMinMax, ref isOutOfMinMax) == false)
                    {
                        // With the only-user-input check types, a value that did not come from
                        // typing is not corrected here, and the caller is told so through the true
                        // result.
                        if (InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInput || 
                            InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInputStrict)
                        {
                            return true;
                        }
                        else
                        {
                            // Other check types replace the out-of-range value with DefaultValue
                            // and check again. If the default is itself out of range, the method
                            // leaves without touching the text.
                            SetOriginalValue(Convert.ToInt32(DefaultValue));
                            if (IsValueInAllowedRange(GetOriginalValue(), ref isMinMax, ref isOutOfMinMax) == false)
                            {
                                return false;
                            }
                        }
                    }
                    break;
                case EditBoxTypeEnum.DoubleVal:
                    if (GetOriginalValue() is string)
                        SetOriginalValue(Convert.ToDouble(DefaultValue));

                    if (IsValueInAllowedRange(GetOriginalValue(), ref isMinMax, ref isOutOfMinMax) == false)
                    {
                        // Same rule as for integers: no correction under the only-user-input check
                        // types, and true is returned to signal this.
                        if (InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInput || 
                            InputCheckType == InputCheckTypeEnum.InputCheck_OnlyUserInputStrict)
                        {
                            return true;
                        }
                        else
                        {
                            // The fallback to DefaultValue is checked once more; a default outside
                            // the range ends the method with false and no text update.
                            SetOriginalValue(Convert.ToDouble(DefaultValue));
                            if (IsValueInAllowedRange(GetOriginalValue(), ref isMinMax, ref isOutOfMinMax) == false)
                            {
                                return false;
                            }
                        }
                    }
                    break;
                case EditBoxTypeEnum.DateAs_IntVal:
                    // For date boxes a string original value is replaced by the value returned
                    // from m_pStringConvertForwarder.GetSystemDateValue() instead of DefaultValue.
                    if (GetOriginalValue() is string)
                        SetOriginalValue(m_pStringConvertForwarder.GetSystemDateValue());

                    // Dates have no only-user-input exception and no fallback: an out-of-range
                    // date returns false at once and the text stays as it is.
                    if (IsValueInAllowedRange(GetOriginalValue(), ref isMinMax, ref isOutOfMinMax) == false)
                        return false;
                    break;

                case EditBoxTypeEnum.FileName:
                    break;
                case EditBoxTypeEnum.FilePath:
                    break;
                case EditBoxTypeEnum.TimeVal:
                    break;
            }

            // Common final step for every case that reaches it: the possibly replaced original
            // value is formatted with the current DisplayFormatType and Precision and written into
            // the box.
            decimalDigits = Precision;
            displayFormat = DisplayFormatType;
            originalValue = GetOriginalValue();

            textString = SetObjectToString(originalValue, displayFormat, decimalDigits, true);

            SetTextToEditBox(textString, false);

            return false;
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Shows the warning message for an invalid input
        /// </summary>
        /// <param name="out_of_range">true if the value is outside the allowed range or length</param>
        protected void Notification(Boolean out_of_range)
        {
            // Nothing is shown when SuppressMsgNotification is set or when _handleExternalMessage
            // returns true. Out-of-range values and invalid content get separate text numbers, and
            // each data string joins its values with the 0x1e and 0x1f characters. Any edit type
            // or restriction type not listed in the switches produces no message at all.
            string message = null;
            int txtNum;

            string MinString;
            string MaxString;

            string minStrg = null;
            string maxStrg = null;

            // The && operator short-circuits, so _handleExternalMessage is not called at all while
            // messages are suppressed.
            if (SuppressMsgNotification == false &&
                _handleExternalMessage(out_of_range) == false)
            {
                if (out_of_range == true)
                {
                    switch (EditBoxType)
                    {
                        case EditBoxTypeEnum.StringVal:
                            {
                                string numString;

                                numString = Convert.ToString(MaxStringLength);

                                // With no minimum length only the maximum is sent. Example:
                                // MaxStringLength 20 gives "20" followed by 0x1e and 0x1f under
                                // text 1401091.
                                if (MinStringLength == 0)
                                {
                                    message = Convert.ToString(MaxStringLength) + (char)0x1e + (char)0x1f;
                                    if (HandleMessage(1401091, message,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                        ErrorMessage("Error while reading Messagestring for Notification.");
                                }
                                else
                                {
                                    string minLengthStringNum;

                                    // With a minimum length both limits are sent under text
                                    // 1401159. Example: 3 and 20 give "3", 0x1e, "20", 0x1e.
                                    minLengthStringNum = Convert.ToString(MinStringLength);

                                    message = minLengthStringNum + (char)0x1e + numString + (char)0x1e;
                                    if (HandleMessage(1401159, message,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                        ErrorMessage("Error while reading Messagestring for Notification.");
                                }
                                break;
                            }
                        case EditBoxTypeEnum.IntVal:
                        case EditBoxTypeEnum.TimeVal_HMS:
                            {
                                // Range restriction types show the formatted limits. The sign-only
                                // types (greater than zero, zero and positives, less than zero,
                                // zero and negatives) show a fixed text with no data string.
                                switch (BoundaryRestrictionType)
                                {
                                    case BoundaryRestrictionTypeEnum.BRT_Default:
                                    case BoundaryRestrictionTypeEnum.BRT_EqualMinMax:
                                    case BoundaryRestrictionTypeEnum.BRT_AbsDefault:
                                    case BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen:
                                    case BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed:
                                    case BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen:
                                        // Limits are formatted with the box's own
                                        // DisplayFormatType and Precision, the last argument being
                                        // false, unlike the double branch, which uses
                                        // FormatDoubleMinMaxValues.
                                        MinString = SetObjectToString(MinValue, DisplayFormatType, Precision, false);
                                        MaxString = SetObjectToString(MaxValue, DisplayFormatType, Precision, false);
                                        // A null from SetObjectToString for either limit skips the
                                        // warning and shows ErrorMessage instead.
                                        if (MinString != null && MaxString != null)
                                        {
                                            // BRT_AbsDefault wraps the limits in '|' characters
                                            // and omits the trailing 0x1f pair. Example: limits 1
                                            // and 10 give "|1", 0x1e, "10|", 0x1e, while the other
                                            // range types give "1", 0x1e, "10", 0x1e, 0x1f, 0x1f.
                                            if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_AbsDefault)
                                                message = "|" + MinString + (char)0x1e + MaxString + "|" + (char)0x1e;
                                            else
                                                message = MinString + (char)0x1e + MaxString + (char)0x1e + (char)0x1f + (char)0x1f;

                                            // 1400402 is used for BRT_Default, BRT_EqualMinMax and
                                            // BRT_AbsDefault; the three open or closed variants
                                            // each replace it with their own text number.
                                            txtNum = 1400402;
                                            if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen)
                                                txtNum = 1401145;
                                            else if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed)
                                                txtNum = 1401146;
                                            else if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen)
                                                txtNum = 1401147;

                                            if (HandleMessage(txtNum, message,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                                ErrorMessage("Error while reading Messagestring for Notification.");
                                        }
                                        else
                                            ErrorMessage("Error while setting min/max value for Messagestring of Notification ");
                                        break;
                                    // The sign-only restrictions pass null as the data string,
                                    // because the text needs no limits.
                                    case BoundaryRestrictionTypeEnum.BRT_GreatThanZero:
                                        if (HandleMessage(1401103, null,
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_ZeroAndPositives:
                                        if (HandleMessage(1401102, null,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_LessThanZero:
                                        if (HandleMessage(1401105, null,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_ZeroAndNegatives:
                                        if (HandleMessage(1401104, null,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            }
                        case EditBoxTypeEnum.DoubleVal:
                            {
                                // Same text numbers and data-string layout as the integer branch;
                                // only the formatting of the limits differs.
                                switch (BoundaryRestrictionType)
                                {
                                    case BoundaryRestrictionTypeEnum.BRT_Default:
                                    case BoundaryRestrictionTypeEnum.BRT_EqualMinMax:
                                    case BoundaryRestrictionTypeEnum.BRT_AbsDefault:
                                    case BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen:
                                    case BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed:
                                    case BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen:
                                        // FormatDoubleMinMaxValues applies the message display
                                        // settings, the angle precision where it applies, and
                                        // different rounding for each bound. Both strings start
                                        // out null, so the check below catches a formatter that
                                        // returns null.
                                        FormatDoubleMinMaxValues(ref minStrg, ref maxStrg);

                                        if (minStrg != null && maxStrg != null)
                                        {
                                            if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_AbsDefault)
                                                message = "|" + minStrg + (char)0x1e + maxStrg + "|" + (char)0x1e;
                                            else
                                                message = minStrg + (char)0x1e + maxStrg + (char)0x1e + (char)0x1f + (char)0x1f;

                                            txtNum = 1400402;
                                            if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_DefaultOpenOpen)
                                                txtNum = 1401145;
                                            else if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_DefaultOpenClosed)
                                                txtNum = 1401146;
                                            else if (BoundaryRestrictionType == BoundaryRestrictionTypeEnum.BRT_DefaultClosedOpen)
                                                txtNum = 1401147;

                                            if (HandleMessage(txtNum, message,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                                ErrorMessage("Error while reading Messagestring for Notification.");
                                        }
                                        else
                                            ErrorMessage("Error while setting min/max value for Messagestring of Notification ");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_GreatThanZero:
                                        if (HandleMessage(1401103, null,
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_ZeroAndPositives:
                                        if (HandleMessage(1401102, null,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_LessThanZero:
                                        if (HandleMessage(1401105, null,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    case BoundaryRestrictionTypeEnum.BRT_ZeroAndNegatives:
                                        if (HandleMessage(1401104, null,
                                                                        MessageBoxButton.OK,
                                                                        MessageBoxImage.Warning) == false)
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            }
                        case EditBoxTypeEnum.DateAs_IntVal:
                            {
                                // Date limits are formatted with the box's own settings and always
                                // use the same text number, whatever BoundaryRestrictionType is
                                // set.
                                MinString = SetObjectToString(MinValue, DisplayFormatType, Precision, false);
                                MaxString = SetObjectToString(MaxValue, DisplayFormatType, Precision, false);

                                if (MinString != null && MaxString != null)
                                {

                                    message = MinString + (char)0x1e + MaxString + (char)0x1e + (char)0x1f + (char)0x1f;
                                    if (HandleMessage(1401097, message,
                                                                    MessageBoxButton.OK,
                                                                    MessageBoxImage.Warning) == false)
                                        ErrorMessage("Error while reading Messagestring for Notification.");
                                }
                                else
                                    ErrorMessage("Error while setting min/max value for Messagestring of Notification ");
                                break;
                            }
                    }
                }
                else
                {
                    // Not out of range means the content itself was rejected. Each edit type gets
                    // its own text number, and TimeVal_HMS and the file or time types get no
                    // message here.
                    switch (EditBoxType)
                    {
                        case EditBoxTypeEnum.StringVal:
                            // Text 400248 is shown when illegal file name characters are blocked
                            // or IllegalCharacters holds non-whitespace. For ablauf-based external
                            // validation it is shown only when m_AblaufOfParentControl is 1.
                            if (IsAvoidIllegalFileNameChars == true)
                            {
                                if (HandleMessage(400248, null,
                                                                MessageBoxButton.OK,
                                                                MessageBoxImage.Warning) == false)
                                    ErrorMessage("Error while reading Messagestring for Notification.");
                            }
                            else if (ExternalValidationType == ExternalValidationTypeEnum.AccordingToTheAblaufNumber)
                            {
                                if (m_AblaufOfParentControl == 1)
                                {
                                    if (HandleMessage(400248, null,
                                                                    MessageBoxButton.OK,
                                                                    MessageBoxImage.Warning) == false)
                                        ErrorMessage("Error while reading Messagestring for Notification.");
                                }
                            }
                            else if (!string.IsNullOrWhiteSpace(IllegalCharacters))
                            {
                                if (HandleMessage(400248, null,
                                                                MessageBoxButton.OK,
                                                                MessageBoxImage.Warning) == false)
                                    ErrorMessage("Error while reading Messagestring for Notification.");
                            }
                            break;

                        case EditBoxTypeEnum.VectorVal:
                            if (HandleMessage(3300080, null,
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Warning) == false)
                                ErrorMessage("Error while reading Messagestring for Notification.");
                            break;

                        case EditBoxTypeEnum.DoubleVal:
                        case EditBoxTypeEnum.IntVal:
                            if (HandleMessage(401174, null,
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Warning) == false)
                                ErrorMessage("Error while reading Messagestring for Notification.");
                            break;

                        case EditBoxTypeEnum.DateAs_IntVal:
                            // message is still null at this point, because only the out-of-range
                            // branch assigns it, so text 3000061 is requested without data.
                            if (HandleMessage(3000061, message,
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Warning) == false)
                                ErrorMessage("Error while reading Messagestring for Notification.");
                            break;
                    }
                }
            }
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Print an ErrorMessage
        /// </summary>
        /// <param name="methodeName"></param>
        protected void ErrorMessage(string methodeName)
        {
            // Shows "Error in " plus the given text in a blocking MessageBox with the Hand icon.
            // Every Notification path whose HandleMessage call returns false, or whose limits
            // format to null, ends here.
            string caption;

            caption = "TextControls.cpp";

            MessageBox.Show(string.Format("Error in {0} ", methodeName), caption, MessageBoxButton.OK, MessageBoxImage.Hand); ;
            // GC.KeepAlive keeps this instance reachable at least until the message box has
            // returned.
            GC.KeepAlive(this);
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Handling the Message
        /// </summary>
        /// <param name="titleString"></param>
        /// <param name="messageString"></param>
        /// <returns></returns>
        protected Boolean HandleMessage(string titleString, string messageString, MessageBoxButton button, MessageBoxImage icon)
        {
            // Both strings must be non-null before _messageBox is called; otherwise nothing is
            // shown and false tells the caller to fall back to ErrorMessage.
            if (titleString != null && messageString != null)
            {
                _messageBox(messageString, titleString, button, icon);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the message of the given text number
        /// </summary>
        /// <param name="nTextNum"></param>
        /// <param name="dataStrg"></param>
        /// <returns></returns>
        protected Boolean HandleMessage(int nTextNum, string dataStrg, MessageBoxButton button, MessageBoxImage icon)
        {
            // The text number and optional data string go to
            // m_pLanguageForwarder.GetGuiMessageStrings, which receives two StringBuilders for the
            // caption and the message. Their capacities are set before the call, and their
            // contents are read back afterwards and passed to _messageBox.
            StringBuilder titleStrg;
            StringBuilder messageStrg;
            Boolean returnBool = false;

            titleStrg = new StringBuilder();
            titleStrg.Capacity = 21;

            messageStrg = new StringBuilder();
            messageStrg.Capacity = 5101;

            m_pLanguageForwarder.GetGuiMessageStrings(nTextNum, dataStrg, titleStrg, messageStrg);

            if (titleStrg != null && messageStrg != null)
            {
                string message = messageStrg.ToString();
                string captionStrg = titleStrg.ToString();

                _messageBox(message, captionStrg, button, icon);
                returnBool = true;
            }
            return returnBool;
        }

        //----------------------------------------------------------------------------------
        protected Boolean IniEditBoxTypeUpToFormatStrg()
        {
            // Derives EditBoxType from the letters present in FormatString. It returns false for a
            // null or empty string, returns true after setting the type, and throws
            // ArgumentException when no known letter is found.
            if (FormatString != null && FormatString.Length > 0)
            {
                int positionIntValue;
                int positionFloatValue;
                int positionDotValue;
                int positionGValue;
                int positionUValue;
                int positionEValue;
                int positionNValue;

                // The searches are case-sensitive, and a letter anywhere in the string counts,
                // including literal text. Example: "%6.2f" or a format containing the word "Time"
                // (its 'e') gives DoubleVal; "%d" gives IntVal; "%s" gives StringVal; "%D" alone
                // throws.
                positionFloatValue = FormatString.IndexOf('f');
                positionGValue = FormatString.IndexOf('g');
                positionDotValue = FormatString.IndexOf('F');
                positionNValue = FormatString.IndexOf('G');
                positionUValue = FormatString.IndexOf('U');
                positionEValue = FormatString.IndexOf('e');
                positionIntValue = FormatString.IndexOf('E');

                // Floating-point letters take precedence: a string with both 'd' and 'f' becomes
                // DoubleVal. 'd' is checked before 's', so "%d %s" becomes IntVal.
                if (positionEValue == -1 &&
                    positionIntValue == -1 &&
                    positionFloatValue == -1 &&
                    positionGValue == -1 &&
                    positionDotValue == -1 &&
                    positionNValue == -1 &&
                    positionUValue == -1)
                {
                    if (FormatString.IndexOf('d') == -1)
                    {
                        if (FormatString.IndexOf('s') == -1)
                        {
                            throw new ArgumentException("DormerioEditBox.FormatStrg is invalid");
                        }
                        else
                        {
                            // An 's' format leaves an existing DateAs_IntVal type unchanged, so
                            // date boxes may use a string format without being turned into plain
                            // string boxes.
                            if (EditBoxType != EditBoxTypeEnum.DateAs_IntVal)
                                EditBoxType = EditBoxTypeEnum.StringVal;
                        }
                    }
                    else
                    {
                        EditBoxType = EditBoxTypeEnum.IntVal;
                    }
                }
                else
                {
                    EditBoxType = EditBoxTypeEnum.DoubleVal;
                }
                return true;
            }
            return false;
        }

        //----------------------------------------------------------------------------------
        /// <summary>
        /// Excludes the edit box's own properties from serialization
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        protected override Boolean ShouldSerializeProperty(DependencyProperty dp)
        {
            // WPF's XAML serialization calls this for each dependency property. The edit box's own
            // configuration properties, and Background, always answer false, so they are not
            // written out. Two of them are matched by literal name strings instead of nameof, so
            // renaming those properties needs a matching change here. Any other property is
            // decided by the TextBox base.
            if (dp.Name == nameof(MinValue))
                return false;
            else if (dp.Name == nameof(MaxValue))
                return false;
            else if (dp.Name == nameof(IsDimensionFactorOn))
                return false;
            else if (dp.Name == nameof(FormatString))
                return false;
            else if (dp.Name == nameof(MaxStringLength))
                return false;
            else if (dp.Name == nameof(EditBoxType))
                return false;
            else if (dp.Name == nameof(IsSelectionOn))
                return false;
            else if (dp.Name == nameof(Precision))
                return false;
            else if (dp.Name == nameof(DefaultValue))
                return false;
            else if (dp.Name == nameof(DimensionFactorType))
                return false;
            else if (dp.Name == nameof(Background))
                return false;
            else if (dp.Name == nameof(FrontTextSequence))
                return false;
            else if (dp.Name == nameof(EndTextSequence))
                return false;
            else if (dp.Name == nameof(TailTextProperty))
                return false;
            else if (dp.Name == nameof(IsAutomaticUnitConversionRequired))
                return false;
            else if (dp.Name == nameof(BoundedAttribute))
                return false;
            else if (dp.Name == nameof(IsDynamicPrecisionOn))
                return false;
            else if (dp.Name == nameof(DisplayFormatType))
                return false;
            else if (dp.Name == nameof(IsAutomaticFocusOn))
                return false;
            else if (dp.Name == nameof(IsPaletteKeyDownBehavior))
                return false;
            else if (dp.Name == nameof(ControlContentStatus))
                return false;
            else if (dp.Name == nameof(ObjectForBinding))
                return false;
            else if (dp.Name == nameof(IsUnitDisplayedOn))
                return false;
            else if (dp.Name == nameof(DisplayedUnitType))
                return false;
            else if (dp.Name == nameof(UnitConversionType))
                return false;
            else if (dp.Name == nameof(MetricalUnitType))
                return false;
            else if (dp.Name == nameof(RoyalUnitType))
                return false;
            else if (dp.Name == nameof(RoyalFractionType))
                return false;
            else if (dp.Name == nameof(AngleUnitType))
                return false;
            else if (dp.Name == nameof(CurrencyUnitType))
                return false;
            else if (dp.Name == nameof(BoundaryRestrictionType))
                return false;
            else if (dp.Name == nameof(InputCheckType))
                return false;
            else if (dp.Name == nameof(IsTooltipExtensionRequired))
                return false;
            else if (dp.Name == nameof(IsConfigReinitialisationRequired))
                return false;
            else if (dp.Name == nameof(IsExitFlagOnEnter))
                return false;
            else if (dp.Name == nameof(IsPreserveEmptySpacesOn))
                return false;
            else if (dp.Name == "IsSpecialValidation")
                return false;
            else if (dp.Name == "ValueNeededForSpecialValidation")
                return false;
            else
                return base.ShouldSerializeProperty(dp);
        }

        /// <summary>
        /// Converts angle limits to radians and configures the edit box
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            // The tooltip is saved as a string before configuration runs, presumably as the base
            // text that m_ExpandToolTipOn later builds on.
            if (ToolTip != null)
                m_BaseTooltip = Convert.ToString(ToolTip);

            // Angle limits are entered in degrees and stored in radians: value * 2π / 360.
            // Example: MinValue 90 becomes about 1.5708 and MaxValue 180 becomes about 3.1416; a
            // null limit is left null.
            const int grad = 360;
            if (IsDimensionFactorOn == true && DimensionFactorType == DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Angle)
            {
                if (MinValue != null)
                {
                    double fVal = Convert.ToDouble(MinValue);
                    MinValue = fVal * 2 * Math.PI / grad;
                }

                if (MaxValue != null)
                {
                    double fVal = Convert.ToDouble(MaxValue);
                    MaxValue = fVal * 2 * Math.PI / grad;
                }
            }

            // The conversion above happens before base.OnInitialized and
            // ConfigureEditBoxUpToProperties, so the configuration already sees radian limits.
            base.OnInitialized(e);
            // In the designer the box is not configured and m_bIsCheckOn stays unset. At run time
            // m_bIsCheckOn is set only after ConfigureEditBoxUpToProperties has finished.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                m_ExpandToolTipOn = true;
                ConfigureEditBoxUpToProperties(false);

                m_bIsCheckOn = true;
            }
        }

        /// <summary>
        /// Setting Effects to None marks the box as not accepting dragged data while it is over the
        /// box; base.OnDragOver is not called.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// base.OnDrop is not called, so this override adds no drop handling of its own.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
        }

        //*****************************************************************
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Read-only boxes skip both the select-all bookkeeping and base.OnMouseDown.
            if (!IsReadOnly)
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    // A single left click in a box that already has keyboard focus, with no
                    // select-all pending, leaves the flag false, so the caret is placed normally.
                    // A click into an unfocused box, a repeated click, or a pending select-all
                    // sets it, so the matching mouse-up selects the whole text.
                    if (IsKeyboardFocused == true && m_NextMouseUpShouldSelectAll == false && e.ClickCount == 1)
                        m_NextMouseUpShouldSelectAll = false;
                    else
                        m_NextMouseUpShouldSelectAll = true;
                }
                base.OnMouseDown(e);
            }
        }

        //*****************************************************************
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (!IsReadOnly)
            {
                // The base handler runs first, so CheckCursorPosition and SelectText work on the
                // caret position it produced.
                base.OnMouseUp(e);

                // Only a single-click release acts on the flag. It is cleared only by the release
                // that performs the select-all, so a flag set by a multi-click stays pending until
                // the next single-click release.
                if (e.ChangedButton == MouseButton.Left && e.ClickCount == 1)
                {
                    CheckCursorPosition(0);

                    if (m_NextMouseUpShouldSelectAll == true)
                    {
                        SelectText(false, false);
                        m_NextMouseUpShouldSelectAll = false;
                    }
                }
            }
        }

        //----------------------------------------------------------------------------------
        public void FormatDoubleMinMaxValues(ref string minStrg, ref string maxStrg)
        {

            // Fills minStrg and maxStrg for the double range warning. GetSettingsForMessageDisplay
            // supplies the display format and an angle precision, and the limits are rounded in
            // opposite directions: the minimum with ImperialRounding.Up and the maximum with
            // ImperialRounding.Down.
            int decimalDigits;
            double minMaxValue;
            DisplayFormatTypeEnum displayFormat = DisplayFormatTypeEnum.Default;
            int precisionForAngle = 0;

            GetSettingsForMessageDisplay(ref displayFormat, ref precisionForAngle);


            decimalDigits = Precision;
            // For angle boxes the precision from the message settings replaces Precision; every
            // other dimension type keeps Precision.
            decimalDigits = (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Angle) ? precisionForAngle : decimalDigits;

            minMaxValue = Convert.ToDouble(MinValue);
            minStrg = SetObjectToString(minMaxValue, displayFormat, decimalDigits, true, ImperialRounding.Up);

            minMaxValue = Convert.ToDouble(MaxValue);
            maxStrg = SetObjectToString(minMaxValue, displayFormat, decimalDigits, true, ImperialRounding.Down);
        }


        //----------------------------------------------------------------------------------
        /// <summary>
        /// Call of External Validation which refers to the validation cpp file
        /// </summary>
        /// <returns></returns>
        public unsafe Boolean CallExternalValidation(Boolean bIsNullOrEmpty, ref Boolean isOkExtern, ref Boolean CallExternalValidation)
        {
            // Returns true when ExternalValidationType needs no further external step here. The
            // result of a check is reported through isOkExtern, and for the GUID check also
            // through the ref parameter CallExternalValidation, which shadows the method name
            // inside the body. Neither ref argument is written for the no-validation, basic or
            // complex types, so callers must set them beforehand.
            Boolean returnValue;
            int retReaction;

            switch (ExternalValidationType)
            {
                case ExternalValidationTypeEnum.NoExternalValidation:
                    returnValue = true;
                    break;
                case ExternalValidationTypeEnum.AccordingToTheAblaufNumber:
                    // For ablauf-based validation the method always returns false. The current
                    // text and m_AblaufOfParentControl are passed to Module1.aksu, and isOkExtern
                    // is false only when it returns 0.
                    returnValue = false;

                    retReaction = Module1.aksu(Module1.aksk(), m_AblaufOfParentControl, GetTextFromEditBox());

                    // Editbox-Text hat eine falsche Länge für diesen Ablauf
                    if (retReaction == -1)
                    {
                        isOkExtern = true;
                    }
                    // Inhalt der Editbox (Zeichen=(char)32 oder Zeichen=(char)95) sind nicht erlaubt für diesen Ablauf

                    else if (retReaction == 0)
                    {
                        isOkExtern = false;
                    }

                    else// alle Zeichen (ASCII-Characters) akzeptiert
                    {
                        isOkExtern = true;
                    }

                    // Empty text is always accepted, overriding a 0 from the call above.
                    if (GetTextFromEditBox().Length == 0)
                    {
                        isOkExtern = true;
                    }
                    break;


                case ExternalValidationTypeEnum.AccordingToTheConverterGuid:
                    // For GUID validation isOkExtern is set to true, and the ref flag takes the
                    // result of ValidationAccordingToTheGuid. The method returns true only when
                    // that result is false.
                    returnValue = false;

                    isOkExtern = true;
                    CallExternalValidation = ValidationAccordingToTheGuid(GetTextFromEditBox());

                    if (!CallExternalValidation)
                        returnValue = true;
                    break;

                case ExternalValidationTypeEnum.BasicExternal:
                case ExternalValidationTypeEnum.ComplexWithDependencies:
                    returnValue = true;
                    break;

                default:
                    returnValue = true;
                    break;
            }

            return returnValue;
        }
        #endregion
    }
}
