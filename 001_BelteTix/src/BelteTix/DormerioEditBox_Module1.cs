/*
 * Helper members of a TextBox-derived edit box that shows an editable value framed by optional
 * fixed texts: FrontTextSequence before the value, and TailText and EndTextSequence after it. The
 * caret helpers work out the editable span from the front text's length and the editable text's
 * length, then pull the caret or selection back into that span. CheckCompulsorySpaces checks that
 * each fixed text occurs once and in order, and inserts separating spaces. The precision helpers
 * normalise Precision and InputPrecision for the EditBoxType and can widen rounding to the value's
 * decimals. The binding and default helpers write properties while
 * m_ActivatePropertyChangedCallback is switched off.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Documents;
using WpfGuiHelpers;
using UtilityDotNet;
using UtilityControlPropertyForward;
using WpfControlsInterfaces;
using WpfControlsEssentials;
using TorvaRio;
namespace BelteTix
{
    using System.Runtime.InteropServices;

    public partial class DormerioEditBox : System.Windows.Controls.TextBox,
      INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, System.IDisposable
    {
        #region member functions ########################             
        #region private member functions

        /// <summary>
        /// Places the caret inside the editable part of the text. The editable text from
        /// GetTextFromEditBox is located by its first occurrence in Text, and the caret is clamped
        /// to the span from that start to start plus its length. Inside the span the caret stays at
        /// lastCaretIndex only while editing; otherwise it goes to the end. Example: Text "L = 12.5
        /// mm" with editable "12.5" gives the span 4 to 8. Caret 2 becomes 4, caret 10 becomes 8,
        /// and caret 6 stays 6 while editing or becomes 8 when not.
        /// </summary>
        private void CalculateCaretIndex(int lastCaretIndex, bool bEditationIsOn)
        {
            /*======================================================*/
            if (IsVisible == true)
            {

                // While any text is selected the caret is left alone, so the selection is not
                // collapsed.
                if (SelectedText.Length < 1)
                {
                    int startPosOfTextDetected;
                    int lengthOfWorkText;
                    int endOfText;
                    /*----------------*/
                    startPosOfTextDetected = 0;

                    {
                        string displayText; ;



                        displayText = GetTextFromEditBox();
                        // An empty editable text skips the search, which leaves the span at 0 to
                        // 0, so the caret always ends at index 0.
                        lengthOfWorkText = displayText.Length;
                        if (lengthOfWorkText > 0)
                        {
                            // Only the first occurrence counts, so the span starts at the earliest
                            // place where the editable text appears in Text.
                            startPosOfTextDetected = Text.IndexOf(displayText);
                            if (startPosOfTextDetected >= 0)
                            {
                                startPosOfTextDetected = startPosOfTextDetected;
                            }
                            else
                            {
                                // The editable text is not found in Text: the span is measured
                                // from index 0, using the editable text's length.
                                startPosOfTextDetected = 0;
                            }
                        }

                    }
                    /*-----------------------------------------------*/
                    if (lastCaretIndex < (startPosOfTextDetected))
                    {
                        SetCaretIndex(startPosOfTextDetected);
                    }
                    else if (lastCaretIndex >
                                            /*=====================*/
                                            (endOfText = lengthOfWorkText + startPosOfTextDetected))
                    {
                        // endOfText is assigned inside the condition above, so it holds start plus
                        // length here and in the final else; the first branch does not read it.
                        SetCaretIndex(endOfText);
                    }
                    else
                    {
                        // A caret that is already inside the span keeps its place only while
                        // editing is on.
                        if (bEditationIsOn == true)
                        {
                            SetCaretIndex(lastCaretIndex);
                        }
                        else
                        {
                            SetCaretIndex(endOfText);
                        }
                    }
                        ;
                }
                else
                {
                }
                ;
            }
            else
            {
            }
            ;
            // GC.KeepAlive keeps this instance reachable up to this point; several methods here
            // end with the same call.
            GC.KeepAlive(this);
            return;
        }
        /*=============================================================*/
        /*! \brief GetContentFromBinding function.
        *       This function takes over the content of the bound object into the edit box.
        */
        /*=============================================================*/
        private void GetContentFromBinding()
        {


            // With no bound object nothing is read and the current text stays as it is.
            if (ObjectForBinding != null)
            {
                AnalyseOfBoundedObject(ObjectForBinding);
            }
            return;
        }
        /*=============================================================*/
        /*! \brief SetContentToBinding function.
        *       This function get back the actual informations of the textbox to the bounded object.
        *
        *</b>\return true if the bound object exists or broadcasting is restricted.
        */
        /*=============================================================*/
        private bool SetContentToBinding()
        {
            // Restricted broadcasting counts as success without writing anything, so the caller
            // gets the same true as after a completed write.
            if (m_RestrictBroadcasting == true)
            {

                return true;
            }
            if (this.ObjectForBinding != null)
            {
                object contentForBinding;
                bool bActivatePropertyChangedCallback_oldStg;
                /*======================================================*/
                bActivatePropertyChangedCallback_oldStg = m_ActivatePropertyChangedCallback;
                // The property-changed callback flag is off while ObjectForBinding is assigned. It
                // is then set back to its earlier value rather than to true, so a caller that had
                // it off keeps it off.
                m_ActivatePropertyChangedCallback = false;
                contentForBinding = _getContentForBinding();
                // A null result from _getContentForBinding leaves the bound object unchanged, yet
                // the method still reports true.
                if (contentForBinding != null)
                {
                    ObjectForBinding = contentForBinding;
                }
                m_ActivatePropertyChangedCallback = bActivatePropertyChangedCallback_oldStg;
                return true;
            }
            return false;
        }
        /*=============================================================*/
        /*! \brief CheckPrecisionUpToEditBoxType function.
        *       This function adapts the precision settings to the type of the edit box.
        */
        /*=============================================================*/
        private void CheckPrecisionUpToEditBoxType()
        {
            // The flag is up for the whole switch, so IsInCheckPrecisionUpToEditBoxType reports
            // true while the properties below are being set. The default branch clears the flag
            // itself because its throw skips the reset at the end.
            m_bIsInCheckPrecisionUpToEditBoxType = true;
            switch (EditBoxType)
            {
                // These types get no decimals: unit conversion, dimension factor and dynamic
                // precision are switched off, and both precisions are set to 0.
                case EditBoxTypeEnum.StringVal:
                case EditBoxTypeEnum.IntVal:
                case EditBoxTypeEnum.DateAs_IntVal:
                case EditBoxTypeEnum.FileName:
                case EditBoxTypeEnum.FilePath:
                case EditBoxTypeEnum.TimeVal:
                case EditBoxTypeEnum.TimeVal_HMS:
                    IsAutomaticUnitConversionRequired = false;
                    IsDimensionFactorOn = false;
                    IsDynamicPrecisionOn = false;
                    Precision = 0;
                    InputPrecision = 0;
                    break;
                // Numeric types: negative precisions are first made positive with Math.Abs.
                case EditBoxTypeEnum.DoubleVal:
                case EditBoxTypeEnum.VectorVal:
                    /*-----------------------------------------------------------*/

                    InputPrecision = Math.Abs(InputPrecision);
                    // ImperialPrecision is read before Precision is reassigned and written back
                    // afterwards only when it is positive; the -1 set by InitByDefault is never
                    // written back.
                    int recomputedImperialPrecision = ImperialPrecision;
                    Precision = Math.Abs(Precision);
                    if (recomputedImperialPrecision > 0)
                    {
                        ImperialPrecision = recomputedImperialPrecision;
                    }

                    // Precision 0 becomes 4 in every branch except the one with dimension factor
                    // and dynamic precision both on, where ReinitialisePrecision takes over
                    // instead.
                    if (m_IsRoyalFormatOn == false)
                    {
                        if (IsDimensionFactorOn == true)
                        {
                            if (IsDynamicPrecisionOn == false)
                            {
                                if (Precision == 0)
                                {
                                    Precision = 4;
                                }
                            }
                            else
                            {
                                // Dynamic precision with a dimension factor leaves Precision to
                                // ReinitialisePrecision, which may replace FormatString.
                                ReinitialisePrecision();
                            }
                            ;
                        }
                        else
                        {
                            if (Precision == 0)
                            {
                                Precision = 4;
                            }
                            // Without a dimension factor, dynamic precision is switched off.
                            IsDynamicPrecisionOn = false;
                        }
                        ;
                    }
                    else
                    {
                        // Royal format always switches dynamic precision off, whatever the
                        // dimension factor setting.
                        IsDynamicPrecisionOn = false;
                        if (Precision == 0)
                        {
                            Precision = 4;
                        }
                    }

                    /*-----------------------------------------------------------*/
                    if ((InputPrecision) == 0)
                    {
                        // An InputPrecision of 0 or below Precision is raised to Precision;
                        // anything else is capped at m_MAXIMAL_INPUTPRECISION. With Precision 4,
                        // both 0 and 2 become 4.
                        InputPrecision = Precision;
                    }
                    else if (InputPrecision < Precision)
                    {
                        InputPrecision = Precision;
                    }
                    else
                    {
                        // The cap is applied only in this branch, so an InputPrecision raised to
                        // Precision above is not capped.
                        InputPrecision = Math.Min(InputPrecision, m_MAXIMAL_INPUTPRECISION);
                    }
                    ;
                    /*-----------------------------------------------------------*/
                    CheckUnitConversionConsistency();
                    AccessActualDimensionFactor();
                    SetUnitStrgUpToDimensionType();
                    /*-----------------------------------------------------------*/
                    break;
                default:
                    {
                        m_bIsInCheckPrecisionUpToEditBoxType = false;
                        throw new NotSupportedException("DormerioEditBox.EditBoxTypeEnum unknown !");
                    }
            }
            ;
            m_bIsInCheckPrecisionUpToEditBoxType = false;

            return;
        }
        /*=============================================================*/
        private bool IsInCheckPrecisionUpToEditBoxType()
        {
            // Lets other code see whether CheckPrecisionUpToEditBoxType is running right now.
            return m_bIsInCheckPrecisionUpToEditBoxType;
        }
        /*=============================================================*/
        /*! \brief CalculationOfWorkStringPosition function.
        *       
        *       This function calculat the working range of the string than can be revised.
        *       It based on the precondition, that Front-, End- and Tail-String did exit.
        *
        *</b>\param length  actual lenght of the not fixed part of the display value.
        *          minCaret  calculated result for caret minimal index position.         
        *          maxCaret  calculated result for caret maximal index position.         
        */
        /*=============================================================*/
        private void CalculationOfWorkStringPosition(int length,
            ref int minCaret, ref int maxCaret)
        {

            // Without any fixed text the span is 0 to length. With a fixed text, the start becomes
            // the front text's length whenever the front text occurs anywhere in Text, so the
            // front text is taken to begin Text. The end is always start plus length. Example:
            // front "L = " and length 4 give 4 to 8. Tail and end texts never move the start.
            minCaret = 0;
            maxCaret = length;

            /* ++++++++++++++++++++++++++++++++++++++++++++++*/
            if ((string.IsNullOrEmpty(FrontTextSequence) == false) ||
               (string.IsNullOrEmpty(TailText) == false) ||
               (string.IsNullOrEmpty(EndTextSequence) == false)
              )
            {
                if (string.IsNullOrEmpty(FrontTextSequence) == false)
                {
                    string displayStg;
                    string frontStg;
                    /*-----------------*/
                    displayStg = Text;
                    frontStg = FrontTextSequence;
                    if (displayStg.IndexOf(frontStg) > -1)
                    {
                        minCaret = FrontTextSequence.Length;
                    }
                    ;
                }
                ;
                // Tail and end texts do not shorten the span; they only cause this recomputation.
                maxCaret = minCaret + length;
            }
            ;
            GC.KeepAlive(this);
            return;
        }
        /*=============================================================*/
        /*! \brief CheckCursorPosition function
        *       
        *       Keeps the caret within the editable part of the edit box text.
        *
        *</b>\param  addToCaret not used.
        *                
        */
        /*=============================================================*/

        private void CheckCursorPosition(int addToCaret)
        {
            // Acts only when some fixed text is set. The caret is clamped into the span from
            // CalculationOfWorkStringPosition, using the editable text's length. A caret already
            // inside the span leads to the selection checks instead.
            int maxCaret;
            int minCaret;
            /*-----------*/

            maxCaret = 0;
            minCaret = 0;
            /* ++++++++++++++++++++++++++++++++++++++++++++++*/
            if ((string.IsNullOrEmpty(FrontTextSequence) == false) ||
               (string.IsNullOrEmpty(TailText) == false) ||
                (string.IsNullOrEmpty(EndTextSequence) == false)
              )
            {
                int j;
                /* ++++++++++++++++++++++++++++++*/
                int lengthOfDisplayStg = GetTextFromEditBox().Length;

                int actualIndex;
                actualIndex = GetCaretIndex();

                /*---------------------------------------------*/
                CalculationOfWorkStringPosition(lengthOfDisplayStg,
                  ref minCaret, ref maxCaret);

                // A caret past the editable text goes to its end, and a caret inside the front
                // text goes to its start.
                if (actualIndex > maxCaret)
                {
                    SetCaretIndex(maxCaret);
                }
                else if (actualIndex < minCaret)
                {
                    SetCaretIndex(minCaret);
                }
                else
                { // digits can be edited --> some checking's ! 
                    string tmpStg;

                    // The caret goes to the span end, m_NextMouseUpShouldSelectAll is set and the
                    // method returns in two cases: the selection contains the tail text, or it is
                    // longer than the editable text.
                    if (string.IsNullOrEmpty(TailText) == false)
                    {
                        tmpStg = TailText;
                        if (SelectedText.IndexOf(tmpStg) >= 0)
                        {
                            SetCaretIndex(maxCaret);
                            m_NextMouseUpShouldSelectAll = true;
                            return;
                        }
                        else
                        {
                            if (lengthOfDisplayStg < SelectedText.Length)
                            {
                                SetCaretIndex(maxCaret);
                                m_NextMouseUpShouldSelectAll = true;
                                return;
                            }
                        }
                    }
                    ;
                    {
                        if (string.IsNullOrEmpty(EndTextSequence) == false)
                        {
                            // Tests prefixes of the end text, from length 0 up to one short of its
                            // full length, against the selection. A prefix found after the
                            // selection's first character moves the caret to the span end and
                            // calls SelectText(true, false). The empty prefix is found at index 0
                            // and so never passes the > 0 test.
                            j = 0;
                            if (0 < EndTextSequence.Length)
                            {
                                do
                                {
                                    string actualSelectedStg;
                                    /* ++++++++++++++++++++++*/
                                    actualSelectedStg = SelectedText;
                                    if (actualSelectedStg.IndexOf(EndTextSequence.Substring(0, j)) > 0)
                                    {
                                        SetCaretIndex(maxCaret);
                                        SelectText(true, false);
                                        return;
                                    }
                                    ;
                                    j = j + 1;
                                } while (j < EndTextSequence.Length); // end of EndTextSequence
                            }
                            // When an end text is set, the method returns here whether or not a
                            // prefix matched.
                            return;


                        }
                    }

                }/* minCaret <= actualIndex <= maxCaret */
                ;
            } // end of  "brake predefined Text conditions"
		}

		/*=============================================================*/
		/*! \brief CheckAndCorrectRoundingPrecision function.
		*       
		*       With dynamic precision the rounding precision is raised up to the
		*       significant decimals of the value.
		*
		*</b>\param  dObject            value to test.
		*          roundingPrecision  actual rounding precision.
		*/
		/*=============================================================*/
		private int CheckAndCorrectRoundingPrecision(object dObject, int roundingPrecision)
        {
            // Invalid global rounding settings from Module1 leave the precision exactly as passed
            // in.
            if (Module1.CheckRoundingSettings(Module1.GetRoundingSettings()) == false)
            {
                GC.KeepAlive(this);
                return roundingPrecision;
            }

            // With dynamic precision, the value is formatted by SetObjectToString with precision 8
            // and without angle correction. The trailing '0' characters after the invariant '.'
            // are then counted off, and the decimals that remain can raise the precision but never
            // lower it.
            if (IsDynamicPrecisionOn == true)
            {
                int testIndex;
                int testPrecision;
                string startStrg;
                char[] chrArrStartStg;
                System.Globalization.NumberFormatInfo dotFormatInfo = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
                /**/
                testPrecision = -1;
                startStrg = SetObjectToString(dObject, DisplayFormatTypeEnum.Default,
                  8,  // !!! due to the UnitConversion-low that does not work
                     // correctly with low values !!!
                  false); // pure !!! no angle corrected !
                chrArrStartStg = startStrg.ToCharArray();

                // A formatted string without '.' leaves the precision as passed in. A '.' as the
                // last character leaves testPrecision at -1, which never raises it.
                testIndex = startStrg.IndexOf(dotFormatInfo.NumberDecimalSeparator);
                if (testIndex > -1)
                {
                    int actuellIndex;
                    actuellIndex = startStrg.Length - 1;
                    if (actuellIndex > testIndex)
                    {
                        char c;
                        // Walks back from the last character until it reaches a non-'0' or the
                        // separator. Example: "12.34000000" has the separator at 2 and its last
                        // non-zero digit at 4, so testPrecision is 2 and a rounding precision of 1
                        // becomes 2. "5.00000000" gives 0 and changes nothing.
                        do
                        {
                            c = chrArrStartStg[actuellIndex];
                            if (c.CompareTo('0') != 0)
                            {
                                break;
                            }
                            ;
                            actuellIndex = actuellIndex - 1;
                        } while (actuellIndex > testIndex);

                        testPrecision = actuellIndex - testIndex;
                    }
                    ;
                    // A larger count than the current rounding precision is taken, capped at 8.
                    if (testPrecision > roundingPrecision)
                    {
                        roundingPrecision = (testPrecision <= 8) ? testPrecision :
                          8; // Either too Performance hungryful or conceptually behind
                    }
                    ;
                }
                ;
            }
            GC.KeepAlive(this);
            return roundingPrecision;
        }

        /*=============================================================*/
        /*! \brief SetCaretIndex function.
        *       
        *</b>\param  index new caret index.
        */
        /*=============================================================*/
        private void SetCaretIndex(int index)
        {
            // Every caret move made by the methods here goes through this setter and the matching
            // getter below.
            CaretIndex = index;
        }
        /*=============================================================*/
        /*! \brief GetCaretIndex function.
        *       
        *</b>\return actual caret index.
        */
        /*=============================================================*/
        private int GetCaretIndex()
        {
            return CaretIndex;
        }
        /*=============================================================*/
        /*! \brief ApplyDimensionFactor function.
        *       
        *       Sets minimum, maximum and default value, divided by the dimension factor
        *       if no automatic unit conversion is required.
        *
        *</b>\param  minValue, maxValue, defaultValue                         
        */
        /*=============================================================*/
        private void ApplyDimensionFactor(object minValue, object maxValue,
            object defaultValue)
        {
            // The three unit steps run first, in the same order as in
            // CheckPrecisionUpToEditBoxType, before m_DimensionFactor is read below.
            CheckUnitConversionConsistency();// check of allowed combinations
            AccessActualDimensionFactor();  // looking for factor
            SetUnitStrgUpToDimensionType();  // DimensionType becomes also the based value for unit string
            double storedMinValue;
            double storedMaxValue;
            double storedDefaultValue;
            /* ++++++++++++++++++++++++++++++++++++++++++++++*/
            storedDefaultValue = (defaultValue != null) ? System.Convert.ToDouble(defaultValue) : 0;
            // Minimum and maximum change only when both are given; one null leaves both as they
            // are.
            if ((minValue != null) && (maxValue != null))
            {
                storedMinValue = System.Convert.ToDouble(minValue);
                storedMaxValue = System.Convert.ToDouble(maxValue);
                {
                    // Values are divided by the factor only when no automatic unit conversion is
                    // required and the dimension factor is on. Example: factor 10 turns 10, 1000
                    // and 50 into 1, 100 and 5.
                    if (IsAutomaticUnitConversionRequired == false)
                    {
                        if (IsDimensionFactorOn == true)
                        {
                            double actualDimensionFactor;
                            actualDimensionFactor = m_DimensionFactor;
                            storedMinValue = storedMinValue / actualDimensionFactor;
                            storedMaxValue = storedMaxValue / actualDimensionFactor;
                            storedDefaultValue = storedDefaultValue / actualDimensionFactor;
                        }
                        ;
                    }
                    ;
                }
                ;
                // Bounds given in reverse order are swapped: 5 and 2 become MinValue 2 and
                // MaxValue 5.
                if (storedMinValue <= storedMaxValue)
                {
                    MinValue = storedMinValue;
                    MaxValue = storedMaxValue;
                }
                else
                {
                    MinValue = storedMaxValue;
                    MaxValue = storedMinValue;
                }
                ;
            }
            ;



            // The default is applied through SetOriginalValue only after the bounds have been set,
            // using the divided value when division took place.
            if (defaultValue != null)
            {
                SetOriginalValue(storedDefaultValue);
            }
            ;

            return;
        }
        /*=============================================================*/
        /*! \brief ReinitialisePrecision function.
        *       
        *       In some cases, the precision of the editbox might be updated, referring to the actual
        *       required import format !
        *     
        *</b>\param  no                         
        */
        /*=============================================================*/
        private void ReinitialisePrecision()
        {
            string adaptedFormatStg;
            string impFormatStg;
            // Starts at -1 and is filled in by SetNemFormat through its ref parameter.
            int recomputedImperialPrecision = -1;
            /* ++++++++++++++++++++++++++++++*/


            impFormatStg = TestDormerioTypeFormat();
            // Acts only when TestDormerioTypeFormat yields a format and dynamic precision is on.
            // The forwarder adapts that format for BoundedAttribute and reports a precision back.
            if ((impFormatStg != null) && (IsDynamicPrecisionOn == true))
            {

                NativeCallForwarders.ControlPropertyForwarder forwarder = m_pControlPropertyForwarder;
                int tempVar = BoundedAttribute;
                adaptedFormatStg = forwarder.SetNemFormat(impFormatStg,
                                          tempVar, ref recomputedImperialPrecision);

                // The format is replaced only when an adapted one exists and its reported
                // precision differs from Precision.
                if ((adaptedFormatStg != null) && (recomputedImperialPrecision != Precision))
                {
                    // m_StopFlag is raised just around the FormatString assignment, and
                    // IniPrecisionUpToFormatStrg runs after the flag has been cleared.
                    m_StopFlag = true;
                    FormatString = adaptedFormatStg;
                    m_StopFlag = false;
                    IniPrecisionUpToFormatStrg();
                }
                ;
            }
            ;
            return;
        }
        /*=============================================================*/
        /*! \brief CheckCompulsorySpaces function.
        *       
        *       Is used to adapt any compulorrys space in the edit box text.
        *</b>\param  userInputStg reference to the user edit box input.
        *             
        */
        /*=============================================================*/
        private bool CheckCompulsorySpaces(string userInputStg)
        {
            // Checks the layout of Text against the fixed texts and returns false when a set fixed
            // text is missing, occurs more than once, or stands in the wrong order. When
            // userInputStg is non-empty and found in Text, it also inserts a space wherever a
            // fixed text touches the input or the tail touches the end text, and moves the caret
            // to the inserted space. Otherwise it only checks.
            int endTailIndex;
            int endEndTextSequenceIndex;
            int startIndex;
            int startDigitSeqIndex;
            int startTextSequenceLenght;
            int tailTextLenght;
            /*-----------*/

            startIndex = -1;      // calculated value !
            startTextSequenceLenght = 0;
            endTailIndex = -1;    // calculated value !
            tailTextLenght = 0;
            endEndTextSequenceIndex = 0;
            // startDigitSeqIndex is the first occurrence of the user input in Text.
            if ((string.IsNullOrEmpty(userInputStg) == false) &&
                ((startDigitSeqIndex = Text.IndexOf(userInputStg)) > -1))
            {
                int digitSeqLen;
                /* ++++++++++++++++++++++++++++++++++++++++++*/


                digitSeqLen = userInputStg.Length;
                {
                    {
                        if (string.IsNullOrEmpty(FrontTextSequence) == false)
                        {
                            {
                                if (Text.IndexOf(FrontTextSequence) > -1)
                                {
                                    startIndex = Text.IndexOf(FrontTextSequence);
                                    startTextSequenceLenght = FrontTextSequence.Length;
                                    if (startIndex > -1)
                                    {
                                        {
                                            // Differing first and last indexes mean the front text
                                            // occurs twice, which fails the check.
                                            if (Text.LastIndexOf(FrontTextSequence) != startIndex)
                                            {
                                                GC.KeepAlive(this);
                                                return false;
                                            }
                                        }
                                        ;
                                        {
                                            // A front text followed directly by the input gets a
                                            // space between them. Example: "L=" at 0 with the
                                            // input at 2 becomes "L= " followed by the input, with
                                            // the caret at 2.
                                            int tempVar = startTextSequenceLenght + startIndex;
                                            if (((tempVar)) == startDigitSeqIndex)
                                            {
                                                Text = Text.Insert(tempVar, " "); // "Space" is must have 
                                                SetCaretIndex(((tempVar)));
                                                startIndex =
                                                Text.IndexOf(FrontTextSequence);
                                            }
                                        }
                                        ;
                                    }
                                    else
                                    {
                                        GC.KeepAlive(this);
                                        return false;
                                    }
                                    ;
                                }
                                else
                                {
                                    GC.KeepAlive(this);
                                    return false;
                                }
                                ;
                            }
                        }
                        ;
                        if (string.IsNullOrEmpty(TailText) == false)
                        {
                            {
                                // The tail must be unique, must start after the front text's
                                // start, and must not start before the input.
                                if ((endTailIndex = Text.IndexOf(TailText)) > -1)
                                {
                                    tailTextLenght = TailText.Length;
                                    {
                                        if (Text.LastIndexOf(TailText) != endTailIndex)
                                        {
                                            GC.KeepAlive(this);
                                            return false;
                                        }
                                    }
                                    ;
                                    if (endTailIndex <= startIndex)
                                    {
                                        return false; // No Data allowed before FrontText !
                                    }
                                    ;
                                    if (endTailIndex < startDigitSeqIndex)
                                    {
                                        return false;  // No Data allowed before Digits !
                                    }
                                    else
                                    {
                                        // A tail that starts right at the input's end gets a
                                        // space. Example: Text "12.5mm" with input "12.5" and tail
                                        // "mm" at 4 = 0 + 4 becomes "12.5 mm", with the caret at
                                        // 4.
                                        if (endTailIndex == digitSeqLen + startDigitSeqIndex)
                                        {
                                            Text = Text.Insert(endTailIndex, " "); // "Space" is must have 
                                            SetCaretIndex(((endTailIndex)));
                                            endTailIndex =
                                            Text.IndexOf(TailText);
                                        }
                                    }
                                    ;
                                }
                                else
                                {
                                    GC.KeepAlive(this);
                                    return false;
                                }
                                ;
                            }
                        }
                        ;
                        if (string.IsNullOrEmpty(EndTextSequence) == false)
                        {
                            {
                                // The end text must be unique, must start after the front text's
                                // start, and must not start before the input. An end text that
                                // touches the input's end gets a space.
                                if ((endEndTextSequenceIndex = Text.IndexOf(EndTextSequence)) > -1)
                                {
                                    int digitSeqEndIndex = digitSeqLen + startDigitSeqIndex;
                                    {
                                        if (Text.LastIndexOf(EndTextSequence) != endEndTextSequenceIndex)
                                        {
                                            GC.KeepAlive(this);
                                            return false;
                                        }
                                    }
                                    ;
                                    if (endEndTextSequenceIndex <= startIndex)
                                    {
                                        return false;
                                    }
                                    ;          // No Data allowed before FrontText !
                                    if (endEndTextSequenceIndex < startDigitSeqIndex)
                                    {
                                        return false;  // No Data allowed before Digits !
                                    }
                                    else
                                    {
                                        if (endEndTextSequenceIndex == digitSeqEndIndex)
                                        {
                                            Text = Text.Insert(endEndTextSequenceIndex, " "); // "Space" is must have 
                                            SetCaretIndex(((endEndTextSequenceIndex)));
                                            endEndTextSequenceIndex =
                                            Text.IndexOf(EndTextSequence);
                                        }
                                    }
                                    ;
                                    // With a tail present, an end text before the tail fails and
                                    // one touching the tail's end gets a space. Without a tail,
                                    // the touching-input test is repeated on the updated index.
                                    if (endTailIndex > -1)
                                    {
                                        if (endEndTextSequenceIndex < endTailIndex)
                                        {
                                            GC.KeepAlive(this);
                                            return false; // No Data allowed before TailText !
                                        }
                                        else if (endEndTextSequenceIndex == (tailTextLenght + endTailIndex)
                                                                             /*================*/
                                                                             )
                                        {// "Space" is must have between TailText and EndText !
                                            Text = Text.Insert(endEndTextSequenceIndex, " ");
                                            SetCaretIndex(((endEndTextSequenceIndex)));
                                            endEndTextSequenceIndex = Text.IndexOf(EndTextSequence);
                                        }
                                        ;
                                    }
                                    else if (endEndTextSequenceIndex == digitSeqEndIndex)
                                    {// "Space" is must have !
                                        Text = Text.Insert(endEndTextSequenceIndex, " ");
                                        SetCaretIndex(((endEndTextSequenceIndex)));
                                        endEndTextSequenceIndex = Text.IndexOf(EndTextSequence);
                                    }
                                    ;
                                    return true;
                                }
                                else
                                {
                                    GC.KeepAlive(this);
                                    return false;
                                }
                                ;
                            }
                        }
                    }
                }
                // Without an end text, the branch with found input ends here with success.
                return true;
            }
            ;
            // Input empty or not in Text: only presence, uniqueness and order are checked, and
            // nothing is inserted.
            if (string.IsNullOrEmpty(FrontTextSequence) == false)
            {
                {
                    if ((startIndex = Text.IndexOf(FrontTextSequence)) > -1)
                    {
                        {
                            {
                                if (Text.LastIndexOf(FrontTextSequence) != startIndex)
                                {
                                    GC.KeepAlive(this);
                                    return false;
                                }
                            }
                        }
                        ;
                        startTextSequenceLenght = FrontTextSequence.Length;
                    }
                    else
                    {
                        return false;
                    }
                    ;
                }
            }
            ;
            if (string.IsNullOrEmpty(TailText) == false)
            {
                {
                    if ((endTailIndex = Text.IndexOf(TailText)) > -1)
                    {
                        tailTextLenght = TailText.Length;
                        {
                            {
                                if (Text.LastIndexOf(TailText) != endTailIndex)
                                {
                                    GC.KeepAlive(this);
                                    return false;
                                }
                            }
                        }
                        ;
                        // The tail must start at least one character after the front text's end.
                        if ((startIndex > -1) && (endTailIndex <= (startTextSequenceLenght + startIndex)))
                        {
                            return false;
                        }
                        ;
                    }
                    else
                    {
                        return false;
                    }
                    ;
                }
            }
            ;
            if (string.IsNullOrEmpty(EndTextSequence) == false)
            {
                {
                    if ((endEndTextSequenceIndex = Text.IndexOf(EndTextSequence)) > -1)
                    {
                        {
                            {
                                if (Text.LastIndexOf(EndTextSequence) != endEndTextSequenceIndex)
                                {
                                    GC.KeepAlive(this);
                                    return false;
                                }
                            }
                        }
                        ;
                        // The end text must start after the front text's start; with no front
                        // text, startIndex is -1 and this never fails.
                        if (endEndTextSequenceIndex <= startIndex)
                        {
                            return false;
                        } // No Data allowed before FrontText !
                        // The end text must start at least one character after the tail's end.
                        if ((endTailIndex > -1) && (endEndTextSequenceIndex <= ((endTailIndex + tailTextLenght)
                           /*=========*/
                           )))
                        {
                            return false; // No Data allowed before TailText !
                        }
                        ;
                    }
                    else
                    {
                        return false;
                    }
                    ;
                }
            }
            ;
			return true;
		}
		/*=============================================================*/
		/*! \brief SetVariable function.
		*       
		*       Sets the edit box text to a localized text.
		*
		*</b>\param  no                         
		*/
		/*=============================================================*/
		private void SetVariable()
		{
			// Replaces the whole text, fixed texts included, with the localized string for a fixed
			// id. ProvideValue is called without a service provider.
			LocalizeExtension locExt;
			/* ++++++++++++++++++++++++++++++*/
			locExt = new LocalizeExtension(); locExt.Id = "900609";
			Text = locExt.ProvideValue(null).ToString();
			GC.KeepAlive(this);
			return;
		}
        /*=============================================================*/
        private void SaveActualStateOfEditBox()
        {
            // Takes a snapshot of the read-only, selection, focus, border and tooltip settings
            // only once: while m_IsStateSaved is set, further calls keep the first snapshot.
            // Without a state object nothing is saved.
            SavedStateOfEditBox actualStateLogger = m_savedStateOfEditBox;
            if ((actualStateLogger != null) && (actualStateLogger.m_IsStateSaved == false))
            {
                {
                    actualStateLogger.m_IsStateSaved = true;
                    m_savedStateOfEditBox.m_IsReadOnly = this.IsReadOnly == true;
                    m_savedStateOfEditBox.m_IsSelectionOn = IsSelectionOn == true;
                    m_savedStateOfEditBox.m_IsAutomaticFocusOn = IsAutomaticFocusOn == true;
                    m_savedStateOfEditBox.m_BorderThickness = this.BorderThickness;
                    m_savedStateOfEditBox.m_TooltipExtensionRequiredInRunTime = (m_TooltipExtensionRequiredInRunTime);
                    m_savedStateOfEditBox.m_IsTooltipExtensionRequired = IsTooltipExtensionRequired == true;
                }
            }
            else
            {
            }
            return;
        }
        /*=============================================================*/
        private void ResetOriginalStateOfEditBox()
        {
            // Restores the snapshot only when one was taken. m_IsStateSaved stays set, so the
            // restore can be repeated and later saves keep the first snapshot.
            bool bOK;
            bOK = true; // you have to use an OK-Flag in that case, to block any incorrect initialation !
            {
                SavedStateOfEditBox actualStateLogger = m_savedStateOfEditBox;
                if ((actualStateLogger != null) && (actualStateLogger.m_IsStateSaved == bOK))
                {
                    {
                        // Each saved setting is written back through its property, so any change
                        // handling on those properties runs.
                        this.IsReadOnly = m_savedStateOfEditBox.m_IsReadOnly;
                    }
                    {
                        IsSelectionOn = m_savedStateOfEditBox.m_IsSelectionOn;
                    }
                    {
                        IsAutomaticFocusOn = m_savedStateOfEditBox.m_IsAutomaticFocusOn;
                    }
                    this.BorderThickness = m_savedStateOfEditBox.m_BorderThickness;
                    {
                        m_TooltipExtensionRequiredInRunTime = (m_savedStateOfEditBox.m_TooltipExtensionRequiredInRunTime);
                    }
                    {
                        IsTooltipExtensionRequired = m_savedStateOfEditBox.m_IsTooltipExtensionRequired;
                    }
                }
                else
                {
                }
            }
            return;
        }

        /// <summary>
        /// Returns whether the external validator path took over the message for an input.
        /// Validation types other than the two handled below also return false.
        /// </summary>
        protected bool _handleExternalMessage(bool out_of_range)
        {


            bool bMsgSocketUsed;
            string msgStg;
            string headerStg;
            string title = null;
            string message = null;
            headerStg = null;
            msgStg = null;
            bMsgSocketUsed = false;

            // Without a validator nothing is shown and false is returned, whatever out_of_range
            // says.
            if (EditBoxValidator == null)
            {
                return false;
            }
            switch (ExternalValidationType)
            {

                // Basic: the validator is asked for a message and header. Only when it supplies
                // them is the result true and the message shown, and a failed display is reported
                // through ErrorMessage.
                case ExternalValidationTypeEnum.BasicExternal:
                    {
                        {
                            msgStg = null;
                            headerStg = null;
                            {
                                if (EditBoxValidator.GetErrorMessage(ref msgStg, ref headerStg) == true)
                                {
                                    bMsgSocketUsed = true;
                                    if (HandleMessage(msgStg, headerStg, MessageBoxButton.OK, MessageBoxImage.Exclamation) == false)
                                    {
                                        ErrorMessage("Error while reading Messagestring for Notification.");
                                    }
                                }
                            }
                            ;
                            break;
                        }
                    } // end Basic-External-Validation; exit !
                // Complex: acts only for an out-of-range input. It returns true even when the
                // validator supplies no message, in which case nothing is shown.
                case ExternalValidationTypeEnum.ComplexWithDependencies:
                    {
                        {
                            title = null;
                            message = null;

                            if (out_of_range == true)
                            { // out boud error produced first by framework
                                bMsgSocketUsed = true;

                                if (EditBoxValidator.GetErrorMessage(ref message, ref title) == true)
                                {
                                    {
                                        if (HandleMessage(message, title, MessageBoxButton.OK, MessageBoxImage.Exclamation) == false)
                                        {
                                            ErrorMessage("Error while reading Messagestring for Notification.");
                                        }
                                    }
                                    ;
                                }
                                ;
                            }
                            ;
                            break;
                        }
                    } // end Complex-with-Dependencies-Validation; exit !;
            }
            return bMsgSocketUsed;
        }
        /*=============================================================*/
        /*! \brief _hasVariableValue function.
        *
        *</b>\param none. 
        *</b>\return true if the Dormerio style HasVariableValue is set.
        */
        /*=============================================================*/
        protected bool _hasVariableValue()
        {
            // Starts from this box's attached HasVariableValue.
            bool bHasStyleVariable = DormerioStyles.GetHasVariableValue(this);



            // A box that is not a DormerioDataGridTextBox and sits inside a combo box takes the
            // value from the enclosing scale combo box, or failing that from an edit combo box. If
            // neither is found, its own value stays. The search starts at Parent.
            if (this is DormerioDataGridTextBox == false)
            {
                if (Module1.FindAncestorComboBox2(this.Parent) != null)
                {
                    DormerioConfigurableScaleComboBox scaleCombobox = Module1.FindAncestorScaleComboBox(this.Parent);
                    if (scaleCombobox != null)
                    {
                        bHasStyleVariable = DormerioStyles.GetHasVariableValue(scaleCombobox);
                    }
                    else
                    {
                        DormerioEditComboBox editCombobox = Module1.FindAncestorEditComboBox(this.Parent);
                        if (editCombobox != null)
                        {
                            bHasStyleVariable = DormerioStyles.GetHasVariableValue(editCombobox);
                        }
                    }
                }
            }
            GC.KeepAlive(this);
            return bHasStyleVariable;
        }

        protected void InitByDefault(bool bActivatePropertyChangedCallback)
        {
            // The property-changed callback flag is off while the defaults are written, and at the
            // end it is set to the argument rather than to its earlier value.
            m_ActivatePropertyChangedCallback = false;

            /* ++++++++++++++++++++++++++++++++++++++++++++++*/
            {
                System.ValueType minDoubleValue;
                // The initial bounds are the Int32 range as doubles, boxed as ValueType.
                minDoubleValue = (System.ValueType)(System.Convert.ToDouble(Int32.MinValue));
                // SetCurrentValue changes the effective value without replacing its value source,
                // so bindings and styles already set on these properties stay in place.
                this.SetCurrentValue(MinValueProperty, minDoubleValue);
            }

            {
                System.ValueType maxDoubleValue;

                maxDoubleValue = (System.ValueType)(System.Convert.ToDouble(Int32.MaxValue));
                this.SetCurrentValue(MaxValueProperty, maxDoubleValue);
            }
            this.SetCurrentValue(IsRemoveEndingZeroOnProperty, false);

            this.SetCurrentValue(BoundedAttributeProperty, -1);
            this.SetCurrentValue(IsAutomaticUnitConversionRequiredProperty, true);

            this.SetCurrentValue(IsSelectionOnProperty, true);

            this.SetCurrentValue(DefaultValueProperty, (object)0.0);


            this.SetCurrentValue(DisplayFormatTypeProperty, DisplayFormatTypeEnum.Default);
            this.SetCurrentValue(UnitConversionTypeProperty, UnitConversionTypeEnum.UCT_Undefined);
            this.SetCurrentValue(MetricalUnitTypeProperty, Metrical_UnitTypeEnum.MUT_Undefined);
            this.SetCurrentValue(RoyalUnitTypeProperty, Royal_UnitTypeEnum.RUT_Undefined);
            this.SetCurrentValue(RoyalFractionTypeProperty, Royal_FractionTypeEnum.RFT_Undefined);
            this.SetCurrentValue(AngleUnitTypeProperty, Angle_UnitTypeEnum.AUT_Undefined);
            this.SetCurrentValue(CurrencyUnitTypeProperty, Currency_UnitTypeEnum.CUT_Undefined);
            this.SetCurrentValue(BoundaryRestrictionTypeProperty, BoundaryRestrictionTypeEnum.BRT_Default);

            this.SetCurrentValue(InputCheckTypeProperty, InputCheckTypeEnum.InputCheck_General);
            this.SetCurrentValue(IsForcedEventByEnterOnProperty, false);
            this.SetCurrentValue(AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocusProperty, false);
            this.SetCurrentValue(IsDynamicPrecisionOnProperty, false);
            this.SetCurrentValue(IsPaletteKeyDownBehaviorProperty, false);

            this.SetCurrentValue(IsExitFlagOnEnterProperty, false);
            this.SetCurrentValue(IsPreserveEmptySpacesOnProperty, false);
            // Precision and InputPrecision start at 0, which CheckPrecisionUpToEditBoxType later
            // replaces for numeric types. ImperialPrecision starts at -1, which that method never
            // writes back.
            this.SetCurrentValue(PrecisionProperty, 0);
            this.SetCurrentValue(ImperialPrecisionProperty, -1);
            this.SetCurrentValue(InputPrecisionProperty, 0);
            this.SetCurrentValue(MinStringLengthProperty, 0);
            // 1023 is the length that CorrectText cuts text types to unless another maximum is
            // set.
            this.SetCurrentValue(MaxStringLengthProperty, 1023);
            this.SetCurrentValue(IsDormerioMessageFormatTypeOnProperty, false);
            this.SetCurrentValue(IsUndefinedValueProperty, false);
            // The dimension factor is looked up after all unit types have been reset to undefined.
            AccessActualDimensionFactor();
            m_ActivatePropertyChangedCallback = bActivatePropertyChangedCallback;


            return;
        }

        protected void GetSettingsForMessageDisplay(ref DisplayFormatTypeEnum displayFormTyp,
            ref int displayPrecision)
        {
            // Picks the format and precision for showing the value in a message, checking in this
            // order: a bound object without the Dormerio message format, royal format, exponential
            // display, and anything else.
            if ((ObjectForBinding != null) && (IsDormerioMessageFormatTypeOn == false))
            {
                displayFormTyp = DisplayFormatTypeEnum.Default;
                displayPrecision = (Precision);
            }
            else if (m_IsRoyalFormatOn == true)
            {
                displayFormTyp = DisplayFormatTypeEnum.Default;
                // The royal case raises a precision below 6 to 6 but otherwise leaves
                // displayPrecision as passed in: Precision 3 gives 6, while Precision 7 keeps the
                // caller's value.
                if ((Precision) < 6)
                {
                    displayPrecision = 6;
                }
            }
            else if ((DisplayFormatType) == DisplayFormatTypeEnum.Exponentional)
            {
                displayFormTyp = DisplayFormatTypeEnum.Exponentional;
                displayPrecision = (Precision);
            }
            else
            {
                // General format always uses 6 digits, regardless of Precision.
                displayFormTyp = DisplayFormatTypeEnum.General;
                displayPrecision = 6;
            }
            ;
            return;
        }

        protected void CleanToolTipExtension()
        {
            // Drops any tooltip extension by going back to the base tooltip text. No base text
            // removes the tooltip entirely.
            if (string.IsNullOrEmpty(m_BaseTooltip) == true)
            {
                this.ToolTip = null;
            }
            else
            {
                {
                    {
                        // The tooltip is first set to an empty string, then to a copy of the base
                        // text.
                        this.ToolTip = "";
                        this.ToolTip = (string)((m_BaseTooltip).Clone());
                    }
                }
                ;
            }
            ;

            GC.KeepAlive(this);
            return;
        }
        /*=============================================================*/
        /*! \brief ExtraTest function.
        *       Checks whether the string holds XAML element syntax or a localize id.
        *</b>\param strg string to test.
        */
        /*=============================================================*/
        protected bool ExtraTest(string strg)
        {
            bool bUseLocalizeStg = false;
			{
                int xamlSyntaxIndex;
                int localizeIdIndex;
                /*---------*/

                xamlSyntaxIndex = strg.ToUpper().IndexOf("USEXAMLELEMENTSYNTAX");
                localizeIdIndex = strg.ToUpper().IndexOf("LOCALIZE ID");
                if ((xamlSyntaxIndex > -1) || (localizeIdIndex > -1))
                {
                    bUseLocalizeStg = true;
                }
                ;
            }

            GC.KeepAlive(this);
            return bUseLocalizeStg;
        }
        /*=============================================================*/
        /*! \brief CorrectText function.
        *       Removes enclosing braces and, for text types, limits the length,
        *       trims spaces and applies the external validator.
        *</b>\param newStrg        text to correct.
        * \param bEditationIsOn   true while the user is editing.
        */
        /*=============================================================*/
        protected string CorrectText(string newStrg, bool bEditationIsOn)
        {
            // All leading '{' and all trailing '}' are removed for every box type, so "{{12}"
            // becomes "12". Numeric types get nothing else from this method.
            char[] delChrBraceArr = new char[] { '{' };
            char[] delChrBraceArr2 = new char[] { '}' }; // delete "{" and "}"
            newStrg = newStrg.TrimStart(delChrBraceArr);
            newStrg = newStrg.TrimEnd(delChrBraceArr2);

            // Only the text, file and time types are cut, trimmed and passed to the validator.
            if ((EditBoxType == EditBoxTypeEnum.StringVal) ||
                 (EditBoxType == EditBoxTypeEnum.FileName) ||
                 (EditBoxType == EditBoxTypeEnum.FilePath) ||
                 (EditBoxType == EditBoxTypeEnum.TimeVal) ||
                 (EditBoxType == EditBoxTypeEnum.TimeVal_HMS))
            {
                // Text types are cut to their first MaxStringLength characters.
                if (newStrg.Length > MaxStringLength)
                {
                    newStrg = newStrg.Remove(MaxStringLength);
                }
                ;
                {
                    //-----------------------------------------------------
                    if ((IsPreserveEmptySpacesOn == false) && (bEditationIsOn == false))
                    {
                        // Outside editing and without IsPreserveEmptySpacesOn, spaces are trimmed
                        // at both ends, so "  ab  " becomes "ab". While editing they stay.
                        char[] delChrArr = new char[] { ' ' };
                        /*--------*/

                        newStrg = newStrg.TrimEnd(delChrArr);
                        if (newStrg.Length > 0)
                        {
                            newStrg = newStrg.TrimStart(new char[] { ' ' });
                        }
                    }
                    ;
                    //-----------------------------------------------------                                   
                    if ((ExternalValidationType == ExternalValidationTypeEnum.BasicExternal)
                                                      && (EditBoxValidator != null))
                    {
                        // The basic external validator gets the last word, after cutting and
                        // trimming.
                        newStrg = EditBoxValidator.GetCorrectText(newStrg);
                    }
                    ;
                }
            }
            ;
                     
            GC.KeepAlive(this);
            return newStrg;
        }
        /*=============================================================*/
        /*! \brief CorrectNonEditableText function.
        *       Trims the fixed texts and adds the separating space.
        */
        /*=============================================================*/
        protected void CorrectNonEditableText()
        {
            // Normalises the fixed texts so that each carries exactly one space toward the value:
            // the front text ends with it, and tail and end text start with it. Example: " mm "
            // becomes " mm" and "L =" becomes "L = ". Each is trimmed first, so repeated calls
            // give the same result.
            string blankStg = " "; //add "Space"
            /*--------*/
            if (string.IsNullOrEmpty(FrontTextSequence) == false)
            {
                {
                    FrontTextSequence = FrontTextSequence.TrimStart(new char[] { ' ' });
                    FrontTextSequence = FrontTextSequence.TrimEnd(new char[] { ' ' });
                    // The added space counts toward the front text's length, and so toward the
                    // start of the editable span that CalculationOfWorkStringPosition computes.
                    FrontTextSequence = FrontTextSequence + blankStg;
                }
            }
            ;
            if (string.IsNullOrEmpty(TailText) == false)
            {
                {
                    TailText = TailText.TrimStart(new char[] { ' ' });
                    TailText = TailText.TrimEnd(new char[] { ' ' });
                    TailText = blankStg + TailText;
                }
            }
            ;
            if (string.IsNullOrEmpty(EndTextSequence) == false)
            {
                {
                    EndTextSequence = EndTextSequence.TrimStart(new char[] { ' ' });
                    EndTextSequence = EndTextSequence.TrimEnd(new char[] { ' ' });
                    EndTextSequence = blankStg + EndTextSequence;
                }
            }
            ;
			GC.KeepAlive(this);
			return;
		}
        #endregion
        #endregion







    }
}
