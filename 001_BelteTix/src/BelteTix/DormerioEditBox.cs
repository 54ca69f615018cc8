/*
 * A WPF TextBox that checks its text against the kind of value chosen by EditBoxType: strings,
 * integers, doubles, dates as integers, file names, file paths, hour-minute times,
 * hour-minute-second times and semicolon-separated vectors. The constructor hooks the text, key
 * and focus handlers and seeds the dependency properties before InitByDefault runs. Text changes
 * run TestOfControlsContent while m_bIsCheckOn is set. Return runs that check again, then passes
 * focus on or fires the finish path; Escape restores the value through ReSetValue.
 * IsCorrectValue_ConvertString parses the text by type, enforces bounds and the external
 * validators, returns converted numbers through ref parameters, and records accepted values
 * through SetOriginalValue.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.ComponentModel;
using DormerioBaseForSharedCode;
using DormerioGeneralHelper;
using TorvaRio;
using NativeCallForwarders;
using ObvoNia_DataWrapper.Currency;
using Dormebex.GeometryTypes;
using ObvoNia_DataWrapper;
using ObvoNia_DataWrapper.Collections.PropertyData.Objects;
using ObvoNia_DataWrapper.Collections.PropertyData;
using ObvoNia_DataWrapper.PropertyData.Wrapper;
using ObvoNia_DataWrapper.PropertyData;
using ObvoNia_DataWrapper.PropertyData.Enums;
using ObvoNia_DataWrapper.PropertyData.Collection;
using ObvoNia_DataWrapper.Data;
using ObvoNia_DataWrapper.Base;
using ObvoNia_DataWrapper.Constructor;
using WpfControlsInterfaces;
using System.Windows.Input;
using System.Runtime;
using System.Text.RegularExpressions;

namespace BelteTix
{
    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, IDisposable
    {
        /// <summary>
        /// Backing delegates for the three public events. Each raise_ method copies its delegate
        /// before invoking it.
        /// </summary>
        private EventHandler<DormerioEditBox.EditFinishEventArgs> editationHasFinishedHandler;
        private EventHandler<DormerioEditBox.SpinButtonUpClickedEventArgs> spinButtonUpHandler;
        private EventHandler<DormerioEditBox.SpinButtonDownClickedEventArgs> spinButtonDownHandler;
        /// <summary>
        /// Created once in the constructor and never replaced in this code.
        /// </summary>
        private NativeCallForwarders.StringConvertForwarder m_pStringConvertForwarder;
        private NativeCallForwarders.ControlPropertyForwarder m_pControlPropertyForwarder;
        private NativeCallForwarders.LanguageForwarder m_pLanguageForwarder;
        private string m_BaseTooltip;
        /// <summary>
        /// Starts as string.Empty and is afterwards written only through SetOriginalValue.
        /// </summary>
        private object m_OriginalValue;
        private bool m_IsRoyalFormatOn;
        private double m_DimensionFactor;
        /// <summary>
        /// While false, the string, integer, double, date and time branches of
        /// IsCorrectValue_ConvertString record the accepted value even when bUpdateOriginalValue is
        /// false.
        /// </summary>
        private bool m_IsOrigValueInitialized;
        private bool m_StopFlag;
        private int m_AblaufOfParentControl;
        private bool m_ExpandToolTipOn;
        private bool m_BoundaryRestrictionIsOn;
        /// <summary>
        /// Reset to true at the start of every KeyDown. Cleared only when IsPaletteKeyDownBehavior
        /// is on and the Return or Escape path reaches that check, so the value reflects the last
        /// key handled.
        /// </summary>
        private bool m_WantsEnterKeyDown;
        private bool m_WantsEscapeKeyDown;
        private SavedStateOfEditBox m_savedStateOfEditBox;
        protected bool m_bIsCheckOn;
        /// <summary>
        /// True only while the body of TextBox_KeyDown runs, from just before the Return/Escape
        /// handling until its end.
        /// </summary>
        protected bool m_bIsKeyProcessed;
        protected bool m_IsSelected;
        protected bool m_NextMouseUpShouldSelectAll;
        /// <summary>
        /// Cleared after every text change, whether or not content checks are on.
        /// </summary>
        protected bool m_bKeyboardAccessed;
        protected bool m_bFromContextMenu;
        /// <summary>
        /// In the DoubleVal branch this flag decides whether bUpdateOriginalValue actually records
        /// a new original value.
        /// </summary>
        protected bool m_bIsTextEdited;
        protected bool m_ActivatePropertyChangedCallback;
        protected Key m_KeyToProcess;
        protected bool m_isImperialPrecisionSet;
        protected bool m_bIsInCheckPrecisionUpToEditBoxType;
        protected bool m_EnterPressed;
        protected bool m_RestrictBroadcasting;
        protected bool m_RestrictExternalValidation;
        public bool m_InitFromDormerio;
        public bool m_TooltipExtensionRequiredInRunTime;

        /// <summary>
        /// For DoubleVal, true makes IsCorrectValue_ConvertString accept at once without parsing.
        /// Every key press in TextBox_KeyDown sets it back to false.
        /// </summary>
        public bool IsUndefinedValue
        {
            get { return (bool)this.GetValue(IsUndefinedValueProperty); }
            set { this.SetValue(IsUndefinedValueProperty, value); }
        }

        /// <summary>
        /// Selects the branch of IsCorrectValue_ConvertString. A value with no matching case makes
        /// that method return false. SetEditBoxType accepts only 0 to 7.
        /// </summary>
        public DormerioEditBox.EditBoxTypeEnum EditBoxType
        {
            get { return (DormerioEditBox.EditBoxTypeEnum)this.GetValue(EditBoxTypeProperty); }
            set { this.SetValue(EditBoxTypeProperty, value); }
        }

        /// <summary>
        /// Object-typed, so it holds a boxed int or double depending on which SetMinMax overload
        /// stored it. The TimeVal and TimeVal_HMS branches overwrite it in place when it lies
        /// outside their ranges.
        /// </summary>
        public object MinValue
        {
            get { return this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Like MinValue. The time branches lower it to 23.99 or 86399 when it is larger, and the
        /// lowered value stays after the call.
        /// </summary>
        public object MaxValue
        {
            get { return this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }

        public string FormatString
        {
            get { return (string)this.GetValue(FormatStringProperty); }
            set { this.SetValue(FormatStringProperty, value); }
        }

        public object ObjectForBinding
        {
            get { return this.GetValue(ObjectForBindingProperty); }
            set { this.SetValue(ObjectForBindingProperty, value); }
        }

        public DormerioEditBox.ControlContentStatusEnum ControlContentStatus
        {
            get { return (DormerioEditBox.ControlContentStatusEnum)this.GetValue(ControlContentStatusProperty); }
            set { this.SetValue(ControlContentStatusProperty, value); }
        }


        /// <summary>
        /// Add and remove write to the private delegate so that raise_EditationHasFinishedEvent can
        /// copy and invoke it.
        /// </summary>
        public event EventHandler<DormerioEditBox.EditFinishEventArgs> EditationHasFinishedEvent
        {
            add { this.editationHasFinishedHandler += value; }
            remove { this.editationHasFinishedHandler -= value; }
        }

        /// <summary>
        /// Copying the delegate into a local first means a handler removed between the null test
        /// and the call cannot turn the call into a null dereference.
        /// </summary>
        protected void raise_EditationHasFinishedEvent(object value0, DormerioEditBox.EditFinishEventArgs value1)
        {
            EventHandler<DormerioEditBox.EditFinishEventArgs> handler = this.editationHasFinishedHandler;
            if (handler != null)
                handler(value0, value1);
        }

        public event EventHandler<DormerioEditBox.SpinButtonUpClickedEventArgs> SpinButtonUpClickedEvent
        {
            add { this.spinButtonUpHandler += value; }
            remove { this.spinButtonUpHandler -= value; }
        }

        protected void raise_SpinButtonUpClickedEvent(object value0, DormerioEditBox.SpinButtonUpClickedEventArgs value1)
        {
            EventHandler<DormerioEditBox.SpinButtonUpClickedEventArgs> handler = this.spinButtonUpHandler;
            if (handler != null)
                handler(value0, value1);
        }

        public event EventHandler<DormerioEditBox.SpinButtonDownClickedEventArgs> SpinButtonDownClickedEvent
        {
            add { this.spinButtonDownHandler += value; }
            remove { this.spinButtonDownHandler -= value; }
        }

        protected void raise_SpinButtonDownClickedEvent(object value0, DormerioEditBox.SpinButtonDownClickedEventArgs value1)
        {
            EventHandler<DormerioEditBox.SpinButtonDownClickedEventArgs> handler = this.spinButtonDownHandler;
            if (handler != null)
                handler(value0, value1);
        }

        /// <summary>
        /// Public trigger that raises SpinButtonDownClickedEvent with this control as sender and
        /// fresh, empty arguments.
        /// </summary>
        public void Send_SpinButtonDownClickedEvent()
        {
            this.raise_SpinButtonDownClickedEvent(this, new DormerioEditBox.SpinButtonDownClickedEventArgs());
        }

        /// <summary>
        /// Same as Send_SpinButtonDownClickedEvent, but for the up event.
        /// </summary>
        public void Send_SpinButtonUpClickedEvent()
        {
            this.raise_SpinButtonUpClickedEvent(this, new DormerioEditBox.SpinButtonUpClickedEventArgs());
        }

        /// <summary>
        /// The order matters: flags and forwarders first, then event hooks, then the property
        /// seeds, then InitByDefault. m_TooltipExtensionRequiredInRunTime is read last so it sees
        /// whatever the defaults set.
        /// </summary>
        public DormerioEditBox()
        {
            this.m_NextMouseUpShouldSelectAll = false;
            this.m_bKeyboardAccessed = false;
            this.m_bFromContextMenu = false;
            this.m_bIsTextEdited = false;
            this.m_bIsInCheckPrecisionUpToEditBoxType = false;
            this.m_EnterPressed = false;
            this.m_RestrictBroadcasting = false;
            this.m_RestrictExternalValidation = false;
            this.SetTextIntoToolTip = false;
            this.IsAvoidIllegalFileNameChars = false;
            // The three forwarders are created per instance before any handler is attached.
            this.m_pStringConvertForwarder = new NativeCallForwarders.StringConvertForwarder();
            this.m_pControlPropertyForwarder = new NativeCallForwarders.ControlPropertyForwarder();
            this.m_pLanguageForwarder = new NativeCallForwarders.LanguageForwarder();
            this.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
            this.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.PreviewKeyDown += new KeyEventHandler(this.TextBox_PreviewKeyDown);
            this.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(this.TextBox_GotKeyboardFocus);
            this.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(this.TextBox_LostKeyboardFocus);
            this.m_bIsCheckOn = false;
            this.m_bIsKeyProcessed = false;
            this.m_IsSelected = false;
            this.m_ExpandToolTipOn = false;
            this.m_InitFromDormerio = false;
            this.m_BoundaryRestrictionIsOn = true;
            this.m_KeyToProcess = System.Windows.Input.Key.None;
            this.m_BaseTooltip = null;
            this.m_savedStateOfEditBox = null;
            this.m_OriginalValue = new object();
            this.m_OriginalValue = string.Empty;
            this.m_IsOrigValueInitialized = false;
            this.m_StopFlag = false;
            this.m_WantsEnterKeyDown = true;
            this.m_WantsEscapeKeyDown = true;
            this.m_savedStateOfEditBox = new SavedStateOfEditBox();
            // SetCurrentValue changes the effective value without changing its value source, so
            // later bindings, styles or local values in markup still take effect.
            this.SetCurrentValue(DormerioEditBox.FrontTextSequenceProperty, null);
            this.SetCurrentValue(DormerioEditBox.EndTextSequenceProperty, null);
            this.SetCurrentValue(DormerioEditBox.TailTextProperty, null);
            this.SetCurrentValue(DormerioEditBox.IllegalCharactersProperty, null);
            this.SetCurrentValue(DormerioEditBox.ObjectForBindingProperty, null);
            // MinValue, MaxValue and DefaultValue start as plain objects, not numbers. SetMinMax
            // or InitByDefault must supply real values before the numeric branches convert them.
            this.SetCurrentValue(DormerioEditBox.MinValueProperty, new object());
            this.SetCurrentValue(DormerioEditBox.MaxValueProperty, new object());
            this.SetCurrentValue(DormerioEditBox.DefaultValueProperty, new object());
            this.SetCurrentValue(DormerioEditBox.EditBoxValidatorProperty, null);
            this.SetCurrentValue(DormerioEditBox.ExternalValidationTypeProperty, DormerioEditBox.ExternalValidationTypeEnum.NoExternalValidation);
            this.SetCurrentValue(DormerioEditBox.ConverterGuidProperty, Guid.Empty);
            this.SetCurrentValue(DormerioEditBox.PropertyItemIdentificatorProperty, Guid.Empty);
            this.SetCurrentValue(DormerioEditBox.ContentIsVariableProperty, false);
            // Runs after all property seeds, so any defaults it applies overwrite the seeds above.
            this.InitByDefault(false);
            // A snapshot taken once. Later changes to IsTooltipExtensionRequired do not update
            // this field.
            this.m_TooltipExtensionRequiredInRunTime = this.IsTooltipExtensionRequired;
            this.m_EnterPressed = false;
            this.m_isImperialPrecisionSet = false;
        }

        /// <summary>
        /// A one-way switch: nothing in this code sets the flag back to false.
        /// </summary>
        public void ActivatePropertyChangedCallback()
        {
            this.m_ActivatePropertyChangedCallback = true;
        }

        /// <summary>
        /// Returns a one-byte bool for native callers. Besides the result, out_of_range is set only
        /// for length or bound failures, not for format errors. The converted values are written
        /// only by the numeric and time branches, sometimes before a bound check rejects them. The
        /// guid flag is cleared and then left to CallExternalValidation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsCorrectValue_ConvertString(ref bool out_of_range, ref int converted_int_value, ref double converted_double_value, ref bool isValidationAccordingToTheGuidSucceed, [MarshalAs(UnmanagedType.U1)] bool bUpdateOriginalValue)
        {
            // isValid starts as true and is passed by ref to the external validators, which may set
            // it to false; its final value is the result for every branch that breaks out of the
            // switch.
            bool isValid = true;
            // These receive which side of the range was exceeded; only the combined result of
            // IsValueInAllowedRange decides the outcome here.
            bool isLowerBoundaryOutOfRange = false;
            bool isUpperBoundaryOutOfRange = false;
            // Both ref outputs are reset at entry, so a caller reusing variables never sees a
            // value from an earlier call.
            isValidationAccordingToTheGuidSucceed = false;
            out_of_range = false;
            switch (this.EditBoxType)
            {
                case DormerioEditBox.EditBoxTypeEnum.StringVal:
                    // Runs before every other string check: any of < > : " / \ | ? * in the text
                    // rejects it at once, with out_of_range left false.
                    if (this.IsAvoidIllegalFileNameChars)
                    {
                        string textFromEditBox = this.GetTextFromEditBox();
                        if (new Regex(string.Format(CultureInfo.InvariantCulture, "[{0}]", new object[1]
                        {
                Regex.Escape("<>:\"/\\|?*")
                        })).IsMatch(textFromEditBox))
                            return false;
                    }
                    bool isEmpty = false;
                    // Emptiness matters only when a minimum length is set. With MinStringLength at
                    // 0, isEmpty stays false and empty text passes the check at 328 instead.
                    if (this.MinStringLength > 0)
                        isEmpty = this.IsEmptyContent();
                    // IllegalCharacters is consulted only when no external validation type is set.
                    if (this.IllegalCharacters != null && !string.IsNullOrWhiteSpace(this.IllegalCharacters) && this.ExternalValidationType == DormerioEditBox.ExternalValidationTypeEnum.NoExternalValidation)
                    {
                        string textFromEditBox = this.GetTextFromEditBox();
                        // A lone "-" is treated differently: it rejects only text that is exactly
                        // "-". For example, "-" fails while "-5" and "a-b" pass. Any other set
                        // rejects the listed characters anywhere: with "#%", the text "a#b" fails.
                        if (!this.IllegalCharacters.Equals("-"))
                        {
                            if (new Regex(string.Format(CultureInfo.InvariantCulture, "[{0}]", new object[1]
                            {
                  Regex.Escape(this.IllegalCharacters)
                            })).IsMatch(textFromEditBox))
                                return false;
                        }
                        else if (textFromEditBox.Length == 1 && (int)textFromEditBox[0] == (int)this.IllegalCharacters[0])
                            return false;
                    }
                    // When external validation returns false, the whole string branch is skipped
                    // and isValid, as the external check left it, becomes the result.
                    if (this.CallExternalValidation(isEmpty, ref isValid, ref isValidationAccordingToTheGuidSucceed))
                    {
                        if (isEmpty)
                        {
                            out_of_range = true;
                            return false;
                        }
                        // Text longer than MaxStringLength gets a second chance through ExtraTest.
                        // If ExtraTest passes, the method returns true without the validator or
                        // original-value steps. Only when ExtraTest fails is out_of_range set.
                        if (this.GetTextFromEditBox().Length > this.MaxStringLength)
                        {
                            bool extraTestPassed = this.ExtraTest(this.GetTextFromEditBox());
                            if (extraTestPassed)
                                return extraTestPassed;
                            out_of_range = true;
                            return false;
                        }
                        // Empty text reaches this point only when MinStringLength is 0 or the text
                        // was judged non-empty. It is accepted, and string.Empty is recorded only
                        // if no original value exists yet.
                        if (this.GetTextFromEditBox().Length == 0)
                        {
                            if (!this.m_IsOrigValueInitialized)
                                this.SetOriginalValue(string.Empty);
                            return true;
                        }
                        // When the IEditboxValidator returns false, its verdict in isValid is
                        // returned as it stands, and the original value is left unchanged.
                        if (!this.CallExternalIEditBoxValidator(bUpdateOriginalValue, ref out_of_range, ref isValid))
                            return isValid;
                        // The original value is updated when the caller asks for it, or on the
                        // first accepted value, so the first valid text always becomes the
                        // original.
                        if (bUpdateOriginalValue || !this.m_IsOrigValueInitialized)
                        {
                            this.SetOriginalValue(this.GetTextFromEditBox());
                            break;
                        }
                        break;
                    }
                    break;
                // Integer content never counts as empty for external validation, so false is
                // passed.
                case DormerioEditBox.EditBoxTypeEnum.IntVal:
                    if (this.CallExternalValidation(false, ref isValid, ref isValidationAccordingToTheGuidSucceed))
                    {
                        object objectFromString;
                        // A null result means the text did not convert. Non-empty text then gets a
                        // second chance through ExtraTest, and its result is returned directly.
                        if ((objectFromString = this.GetObjectFromString(this.GetTextFromEditBox())) == null)
                        {
                            if (this.GetTextFromEditBox().Length != 0)
                                return this.ExtraTest(this.GetTextFromEditBox());
                            // An empty field is replaced by DefaultValue and accepted.
                            this.SetIntValue(Convert.ToInt32(this.DefaultValue));
                            if (!this.m_IsOrigValueInitialized)
                                this.SetOriginalValue(this.DefaultValue);
                            return true;
                        }
                        // The bound is checked as a double before Convert.ToInt32, which throws
                        // OverflowException outside the int range. For example, "3000000000" sets
                        // out_of_range and returns false here.
                        if (Convert.ToDouble(objectFromString) > int.MaxValue || Convert.ToDouble(objectFromString) < int.MinValue)
                        {
                            out_of_range = true;
                            return false;
                        }
                        // Assigned before the allowed-range check, so the caller sees the parsed
                        // number even when the value is then rejected as out of range.
                        converted_int_value = Convert.ToInt32(objectFromString);
                        if (!this.IsValueInAllowedRange(objectFromString, ref isLowerBoundaryOutOfRange, ref isUpperBoundaryOutOfRange))
                        {
                            out_of_range = true;
                            return false;
                        }
                        if (!this.CallExternalIEditBoxValidator(bUpdateOriginalValue, ref out_of_range, ref isValid))
                            return isValid;
                        if (bUpdateOriginalValue || !this.m_IsOrigValueInitialized)
                        {
                            this.SetOriginalValue(objectFromString);
                            break;
                        }
                        break;
                    }
                    break;
                case DormerioEditBox.EditBoxTypeEnum.DoubleVal:
                    // This check comes before external validation, so an undefined value skips all
                    // validators and leaves every ref output as reset above.
                    if (this.IsUndefinedValue)
                        return true;
                    if (this.CallExternalValidation(false, ref isValid, ref isValidationAccordingToTheGuidSucceed))
                    {
                        object parsedValue;
                        if ((parsedValue = this.GetObjectFromString(this.GetTextFromEditBox())) == null)
                        {
                            if (this.GetTextFromEditBox().Length != 0)
                                return this.ExtraTest(this.GetTextFromEditBox());
                            this.SetDoubleValue(Convert.ToDouble(this.DefaultValue));
                            if (!this.m_IsOrigValueInitialized)
                                this.SetOriginalValue(this.DefaultValue);
                            return true;
                        }
                        double parsedDouble = Convert.ToDouble(parsedValue);
                        // CorrectDoubleValueAccordingToMinMax may replace the parsed value. When
                        // it does, parsedValue is updated so that the range check and the caller
                        // both see the corrected number.
                        if (this.CorrectDoubleValueAccordingToMinMax(ref parsedDouble))
                            parsedValue = parsedDouble;
                        // As with integers, the corrected number is handed back before the range
                        // check can reject it.
                        converted_double_value = parsedDouble;
                        if (!this.IsValueInAllowedRange(parsedValue, ref isLowerBoundaryOutOfRange, ref isUpperBoundaryOutOfRange))
                        {
                            out_of_range = true;
                            return false;
                        }
                        if (!this.CallExternalIEditBoxValidator(bUpdateOriginalValue, ref out_of_range, ref isValid))
                            return isValid;
                        // Like the other branches, this records the parsed number as the original
                        // value. When bUpdateOriginalValue is set, this happens only if the text was
                        // actually edited.
                        if (bUpdateOriginalValue && this.m_bIsTextEdited || !this.m_IsOrigValueInitialized)
                        {
                            this.SetOriginalValue(parsedValue);
                            break;
                        }
                        break;
                    }
                    break;
                // In this branch the converted object is compared as an integer: -1 marks text
                // that failed to convert, and 0 marks empty or zero content. Convert.ToInt32(null)
                // yields 0, so a null conversion result takes the zero path.
                case DormerioEditBox.EditBoxTypeEnum.DateAs_IntVal:
                    if (this.CallExternalValidation(false, ref isValid, ref isValidationAccordingToTheGuidSucceed))
                    {
                        object objectFromString;
                        if (Convert.ToInt32(objectFromString = this.GetObjectFromString(this.GetTextFromEditBox())) == -1)
                        {
                            // A conversion failure zeroes the output but leaves out_of_range
                            // false, so the caller can tell a format error from a range error.
                            converted_int_value = 0;
                            return false;
                        }
                        if (Convert.ToInt32(objectFromString) == 0)
                        {
                            if (this.GetTextFromEditBox().Length == 0)
                            {
                                if (!this.m_IsOrigValueInitialized)
                                    this.SetOriginalValue(this.DefaultValue);
                                return true;
                            }
                            // Non-empty text that converts to 0 is recorded as text, not as a
                            // number, and skips both the range check and the IEditBoxValidator.
                            if (bUpdateOriginalValue || !this.m_IsOrigValueInitialized)
                                this.SetOriginalValue(this.GetTextFromEditBox());
                        }
                        else
                        {
                            converted_int_value = Convert.ToInt32(objectFromString);
                            if (!this.IsValueInAllowedRange(objectFromString, ref isLowerBoundaryOutOfRange, ref isUpperBoundaryOutOfRange))
                            {
                                out_of_range = true;
                                return false;
                            }
                            if (!this.CallExternalIEditBoxValidator(bUpdateOriginalValue, ref out_of_range, ref isValid))
                                return isValid;
                            if (bUpdateOriginalValue || !this.m_IsOrigValueInitialized)
                            {
                                this.SetOriginalValue(objectFromString);
                                break;
                            }
                            break;
                        }
                    }
                    break;
                // Rejects any character returned by Path.GetInvalidFileNameChars. No length, range
                // or external check runs, and no original value is recorded.
                case DormerioEditBox.EditBoxTypeEnum.FileName:
                    string fileName = this.GetTextFromEditBox();
                    if (new Regex(string.Concat(new object[3]
                    {
            "[",
            Regex.Escape(new string(Path.GetInvalidFileNameChars())),
            "]"
                    })).IsMatch(fileName))
                        return false;
                    break;
                case DormerioEditBox.EditBoxTypeEnum.FilePath:
                    // Requires a drive prefix such as C:\ or a leading \\, then
                    // backslash-separated segments of letters, digits, whitespace and the listed
                    // punctuation. "C:\Data\a.txt" matches, while "Data\a.txt" and empty text
                    // fail.
                    if (!new Regex("^([\\w]\\:\\\\|\\\\\\\\)([A-Za-z_`~!@#$%^&()+=;,'{}\\[\\]\\-\\s0-9\\.]+\\\\?)*$", RegexOptions.IgnoreCase | RegexOptions.Compiled).IsMatch(this.GetTextFromEditBox()))
                        return false;
                    break;
                case DormerioEditBox.EditBoxTypeEnum.TimeVal:
                    DateTime parsedTime = new DateTime();
                    string timeText = this.GetTextFromEditBox();
                    // Empty or unparsable text returns false without setting out_of_range.
                    if (!string.IsNullOrEmpty(timeText) && DateTime.TryParse(timeText, out parsedTime))
                    {
                        // Clamps the stored bounds themselves, not a local copy, so a MinValue
                        // below 0 or a MaxValue above 23.99 is rewritten for every later use.
                        if (Convert.ToDouble(this.MinValue) < 0.0)
                            this.MinValue = Convert.ToDouble(0);
                        if (Convert.ToDouble(this.MaxValue) > 23.99)
                            this.MaxValue = 23.99;
                        double doubleTime = Module1.HoursMinutesToDoubleTime(parsedTime.Hour, parsedTime.Minute);
                        // Set before the bound test, so a rejected time still reaches the caller.
                        converted_double_value = doubleTime;
                        if (doubleTime >= Convert.ToDouble(this.MinValue) && doubleTime <= Convert.ToDouble(this.MaxValue))
                        {
                            // An accepted time is recorded as the original value when updating is
                            // requested or no original exists; otherwise it is accepted unchanged.
                            if (!bUpdateOriginalValue && this.m_IsOrigValueInitialized)
                                break;
                            this.SetOriginalValue(doubleTime);
                            break;
                        }
                        return false;
                    }
                    return false;
                case DormerioEditBox.EditBoxTypeEnum.TimeVal_HMS:
                    DateTime parsedHmsTime = new DateTime();
                    string hmsTimeText = this.GetTextFromEditBox();
                    if (!string.IsNullOrEmpty(hmsTimeText) && DateTime.TryParse(hmsTimeText, out parsedHmsTime))
                    {
                        // Same scheme as TimeVal, with integer bounds clamped in place to 0 and
                        // 86399, and the result given as whole seconds through
                        // converted_int_value.
                        if (Convert.ToInt32(this.MinValue) < 0)
                            this.MinValue = Convert.ToInt32(0);
                        if (Convert.ToInt32(this.MaxValue) > 86399)
                            this.MaxValue = Convert.ToInt32(86399);
                        int seconds = Module1.HoursMinutesSecondsToSeconds(parsedHmsTime.Hour, parsedHmsTime.Minute, parsedHmsTime.Second);
                        converted_int_value = seconds;
                        if (seconds >= Convert.ToInt32(this.MinValue) && seconds <= Convert.ToInt32(this.MaxValue))
                        {
                            if (!bUpdateOriginalValue && this.m_IsOrigValueInitialized)
                                break;
                            this.SetOriginalValue(seconds);
                            break;
                        }
                        return false;
                    }
                    return false;
                case DormerioEditBox.EditBoxTypeEnum.VectorVal:
                    // Each ';'-separated piece must convert to something whose text is non-empty.
                    // One bad piece rejects the whole entry, and no original value is recorded.
                    foreach (string item in this.GetTextFromEditBox().Split(new char[1]
                    {
            ';'
                    }))
                    {
                        if (this.GetObjectFromString(item).ToString() == "")
                            return false;
                    }
                    break;
                // Any other EditBoxType value is rejected.
                default:
                    return false;
            }
            // Keeps this instance reachable until this point of the method for the garbage
            // collector.
            GC.KeepAlive(this);
            // Every branch that breaks out of the switch returns the verdict the external
            // validators left in isValid.
            return isValid;
        }

        /// <summary>
        /// The unsigned cast also rejects negative input: -1 becomes 4294967295, which is above 7,
        /// so only 0 to 7 are stored.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetEditBoxType(int editbox_type)
        {
            if ((uint)editbox_type <= 7U)
            {
                this.EditBoxType = (DormerioEditBox.EditBoxTypeEnum)editbox_type;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Swaps reversed arguments, so (10, 2) stores Min 2 and Max 10. The values are stored as
        /// boxed ints, and unlike the double overload no range check or dimension factor is
        /// applied. It always returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetMinMax(int min_value, int max_value)
        {
            if (min_value <= max_value)
            {
                this.MinValue = min_value;
                this.MaxValue = max_value;
            }
            else
            {
                this.MinValue = max_value;
                this.MaxValue = min_value;
            }
            return true;
        }

        /// <summary>
        /// Same swap as the int overload, but stored as doubles. CheckMinMaxRange and
        /// ApplyDimensionFactor then read back the stored properties, so they see the
        /// already-swapped pair.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetMinMax(double min_value, double max_value)
        {
            if (min_value <= max_value)
            {
                this.MinValue = min_value;
                this.MaxValue = max_value;
            }
            else
            {
                this.MinValue = max_value;
                this.MaxValue = min_value;
            }
            this.CheckMinMaxRange(this.MinValue, this.MaxValue);
            this.ApplyDimensionFactor(this.MinValue, this.MaxValue, null);
            return true;
        }

        /// <summary>
        /// Checks run only when the sender is a DormerioEditBox with m_bIsCheckOn set. The edit
        /// flag is raised only after the control has loaded, while TestOfControlsContent runs in
        /// both cases.
        /// </summary>
        public virtual void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is DormerioEditBox)
            {
                DormerioEditBox dormerioEditBox = sender as DormerioEditBox;
                if (dormerioEditBox.m_bIsCheckOn)
                {
                    if (dormerioEditBox.IsLoaded)
                        dormerioEditBox.SetTextEditationInfo(true);
                    dormerioEditBox.TestOfControlsContent(false, false, false);
                }
                dormerioEditBox.m_bKeyboardAccessed = false;
            }
            // The background status is refreshed on every text change, whoever the sender is.
            this.SetControlBkColorStatus();
        }

        /// <summary>
        /// Return validates strictly, then either lets DormerioDialog move focus or fires the event
        /// and asks _getContentForVisualParent whether to mark the key handled. Escape restores the
        /// value and selects the text. Both end by refreshing the background.
        /// </summary>
        public virtual void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is DormerioEditBox)
            {
                DormerioEditBox dormerioEditBox = sender as DormerioEditBox;
                // Clears the flag on this control rather than on the sender, so any key press
                // brings a DoubleVal box back to full validation.
                this.IsUndefinedValue = false;
                bool transferEditationInfoTransitoryVariable1 = false;
                dormerioEditBox.m_WantsEnterKeyDown = true;
                dormerioEditBox.m_WantsEscapeKeyDown = true;
                dormerioEditBox.m_bIsKeyProcessed = true;
                if (e.Key == System.Windows.Input.Key.Return)
                {
                    // On failure the text is selected and the key is marked handled, so Return
                    // does not reach parent handlers.
                    if (!dormerioEditBox.TestOfControlsContent(true, true, false))
                    {
                        dormerioEditBox.SelectText(true, false);
                        e.Handled = true;
                    }
                    else
                    {
                        if (dormerioEditBox.IsPaletteKeyDownBehavior)
                            dormerioEditBox.m_WantsEnterKeyDown = false;
                        if (dormerioEditBox.IsForcedEventByEnterOn)
                        {
                            // Saves the current edit flag and forces it to true, so that the event
                            // fired below treats the text as edited.
                            transferEditationInfoTransitoryVariable1 = dormerioEditBox.GetTextEditationInfo();
                            dormerioEditBox.SetTextEditationInfo(true);
                        }
                        if (dormerioEditBox.IsAutomaticFocusOn)
                        {
                            // In this branch FireEvent is not called, and the key is marked
                            // handled only if DormerioDialog reports that it moved focus.
                            if (DormerioDialog.SetAutomaticFocusAfterTextBoxEditing())
                                e.Handled = true;
                        }
                        else
                        {
                            dormerioEditBox.FireEvent();
                            bool ergSet = false;
                            // Whether Return is handled is decided entirely by the flag that
                            // _getContentForVisualParent fills in.
                            this._getContentForVisualParent((sender as DormerioEditBox), false, ref ergSet);
                            e.Handled = ergSet;
                        }
                        // Restores the saved edit flag after the forced event. When
                        // AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocus is set,
                        // false is restored instead, so a later check finds no pending edit.
                        transferEditationInfoTransitoryVariable1 = !dormerioEditBox.AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocus ? transferEditationInfoTransitoryVariable1 : false;
                        if (dormerioEditBox.IsForcedEventByEnterOn)
                            dormerioEditBox.SetTextEditationInfo(transferEditationInfoTransitoryVariable1);
                    }
                }
                else if (e.Key == Key.Escape)
                {
                    // The value is restored and selected before any focus change, so the selection
                    // applies to the restored text.
                    dormerioEditBox.ReSetValue();
                    dormerioEditBox.SelectText(true, false);
                    if (dormerioEditBox.IsPaletteKeyDownBehavior)
                    {
                        // In palette mode Escape drops keyboard focus and clears
                        // m_WantsEscapeKeyDown, and no event is fired.
                        Keyboard.ClearFocus();
                        dormerioEditBox.m_WantsEscapeKeyDown = false;
                    }
                    else if (dormerioEditBox.IsAutomaticFocusOn)
                    {
                        if (DormerioDialog.SetAutomaticFocusAfterTextBoxEditing())
                            e.Handled = true;
                    }
                    else
                    {
                        dormerioEditBox.FireEvent();
                        // Escape is marked handled unless this is a DormerioDataGridTextBox or
                        // FindAncestorComboBox2 finds a combo box above the parent, so those
                        // containers still receive the key.
                        if (!(this is DormerioDataGridTextBox) && Module1.FindAncestorComboBox2(dormerioEditBox.Parent) == null)
                            e.Handled = true;
                    }
                }
                dormerioEditBox.m_bIsKeyProcessed = false;
            }
            // The background is refreshed after every key, including keys other than Return and
            // Escape.
            this.SetControlBkColorStatus();
        }
    }
}
