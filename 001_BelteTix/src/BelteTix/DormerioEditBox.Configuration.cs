/*
 * Implements the configuration, content-checking and event side of an edit box derived from the
 * WPF TextBox, which shows a user value wrapped in an optional front sequence, tail text and end
 * sequence. SetTextToEditBox builds the displayed text from the user part, and
 * GetUserStringFromTotalStrg strips those decorations again. TestOfControlsContent and
 * ValidationOfContent sort the current content into a ControlContentStatus using the result of
 * IsCorrectValue_ConvertString. Shared flags tie the members together: m_bIsCheckOn is cleared
 * while TestOfControlsContent rewrites the text, m_ActivatePropertyChangedCallback is cleared
 * while batches of properties are assigned, and m_bIsTextEdited and m_EnterPressed decide whether
 * FireEvent pushes content to the binding. Bool parameters and results carry MarshalAs U1
 * attributes, so they marshal as one-byte values when called across an interop boundary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

using WpfControlsInterfaces;
using WpfGuiHelpers;
using WpfStyles;
using Utility.TypesTranslator;


using BaseObjects.MathUtils;

namespace BelteTix
{
    //---------------------------------------------------------------------
    /// <summary>
    ///  Derived from TextBox 
    /// </summary>


    public partial class DormerioEditBox : System.Windows.Controls.TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, IDisposable
    {
        #region overrides of WpfControlsInterfaces interface members
        /// <summary>
        /// Builds the full display text from the user text and the decorations, then replaces Text.
        /// It keeps the caret position and, on the first successful value check, marks the original
        /// value as initialized. It returns false only for null input, and in that case the box is
        /// left unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetTextToEditBox(String text, [MarshalAs(UnmanagedType.U1)] bool bEditationIsOn)
        {
          if (text != null)
          {
            // The corrected user text is the base. Each decoration below is added only if the text
            // does not already carry it, so calling this again with a decorated string does not
            // double the decorations.
            String totalString = CorrectText(text, bEditationIsOn);
            var frontTextSequence = FrontTextSequence;
            if (frontTextSequence != null)
            {
                // FrontTextSequence is only null-checked here, but an empty sequence is harmless
                // because every string starts with the empty string.
                if (!totalString.StartsWith(frontTextSequence))
                    totalString = frontTextSequence + totalString;
            }

            var tailText = TailText;
            if (!string.IsNullOrEmpty(tailText))
            {
                // The tail goes on before the end sequence. For example, a corrected text "5" with
                // front "[", tail " mm" and end "]" becomes "[5 mm]".
                if (!totalString.EndsWith(tailText))
                    totalString = totalString + tailText;
            }
            
            var endTextSequence = EndTextSequence;
            if (!string.IsNullOrEmpty(endTextSequence))
            {
                if (!(string.IsNullOrEmpty(tailText))) 
                {
                    // When the end sequence is the same string as the tail text, it is not
                    // appended a second time. With tail and end both " mm", "5" becomes "5 mm",
                    // not "5 mm mm".
                    if (string.Compare(endTextSequence, tailText) != 0) 
                    {
                        if (!totalString.EndsWith(endTextSequence))
                            totalString += endTextSequence;
                    }
                }

                else
                {
                    if (!totalString.EndsWith(endTextSequence))
                        totalString += endTextSequence;
                }
            }
              
            // The caret index is read before Text is replaced, so that CalculateCaretIndex can
            // place the caret relative to where it was before the new text went in.
            Int32 indexOfBeamAcceptingCaret = GetCaretIndex();
            this.Text = totalString;

            // With basic external validation, the validator receives the new display text as its
            // original content, and its tooltip replaces the base ToolTip.
            if(this.ExternalValidationType ==  ExternalValidationTypeEnum.BasicExternal )
              if(this.EditBoxValidator!=null)
              {
                 this.EditBoxValidator.SetOriginalContent(this.Text);
                 base.ToolTip = EditBoxValidator.GetTooltipText();
              }

            double dVal = 0; int nVal = 0;  bool bMaxMinPreventing = false; bool bCompulsorySpacesExistance = false;
                         
            // m_IsOrigValueInitialized goes true only once, on the first check that succeeds.
            // After that, later calls skip this check, and ValidationOfContent starts evaluating
            // content.
            if (!m_IsOrigValueInitialized)
            {
                        if (this.IsCorrectValue_ConvertString(ref bCompulsorySpacesExistance, ref nVal, ref dVal, ref bMaxMinPreventing, false) == true)
                            m_IsOrigValueInitialized = true;
            }
                        CalculateCaretIndex(indexOfBeamAcceptingCaret, bEditationIsOn);
            return true;
          }

          return false;          
        }

        /// <summary>
        /// Classifies the current content into ControlContentStatus and returns whether it is
        /// acceptable. bNotificationIsOn selects between a quiet check of edited text and a check
        /// that restores or notifies on bad input. bUpdateText reformats a correct value into its
        /// canonical display form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool TestOfControlsContent([MarshalAs(UnmanagedType.U1)] bool bNotificationIsOn, [MarshalAs(UnmanagedType.U1)] bool bUpdateText, [MarshalAs(UnmanagedType.U1)] bool bOnlyRangeNotify)
        {
          //avoiding of processing of textchanged on call text settettings in this method
          m_bIsCheckOn = false;

          ControlContentStatus = ControlContentStatusEnum.Content_IsOk;
          bool returnValue = false;
          // The length of the full display text, decorations included, is taken once. The
          // empty-text branches and the maximum-length branch below use this value.
          int  stringLength=GetTextFromEditBox().Length;
          bool bCompulsorySpacesExistance = false;
          int nVal = 0;
          double dVal = 0;
          bool bMaxMinPreventing = false;

          bool bIsEmptyContent=false;
          // Emptiness in the sense of blank-only text is evaluated only for string boxes that
          // require a minimum length. For other boxes bIsEmptyContent stays false.
          if(this.MinStringLength > 0) // Plausibilitycheck for Boundary line Type-Nr. all Edit Boxes expectig text
          {  
              // relevant for string edit boxes when they contains blanks or have empty string
              if (this.EditBoxType == EditBoxTypeEnum.StringVal)
                  bIsEmptyContent = IsEmptyContent();
           }

          // if in case of multiple selected elements all elements in editbox are undefined
          // These elements are just set to default value without block statements below
          if (IsDefaultValueDisplayedAsEmpty && HasEditBoxDefaultValue())
          {
            // An empty-looking default shown for several selected elements is accepted at once.
            // Only in notification mode is the default written back through
            // SetDefaultValueDisplayedAsEmpty.
            if (bNotificationIsOn)
            {
              SetDefaultValueDisplayedAsEmpty();
            }
            return true;
          }

          // Quiet mode only acts on text the user has edited. If the text was not edited, control
          // falls straight through to the value check below.
          if (!(bNotificationIsOn))
          {
              if (m_bIsTextEdited == true)
              {
                  #region The editBox field is empty            
                  // [TICKET 77110] set default value if text removed in command
                  // defult value in property with CommittBrodcasting
                  if (stringLength == 0)
                  {
                      // CheckCompulsorySpaces decides how empty text is treated. When it returns
                      // true, the empty text is accepted as NoInput, or as OutOfRange when the
                      // content is blank and boundary restriction is on. When it returns false,
                      // the empty text is rejected as IncorrectValue.
                      bool bCompulsorySpaces = CheckCompulsorySpaces(null);
                      if (bCompulsorySpaces == true)
                      {
                          if (bIsEmptyContent == true && m_BoundaryRestrictionIsOn == true)
                          {
                              ControlContentStatus = ControlContentStatusEnum.Content_OutOfRange;
                          }
                          else
                          {
                              ControlContentStatus = ControlContentStatusEnum.Content_NoInput;
                          }
                          // m_bIsCheckOn is set in this function by calls in 3 cases depending on call interpretation from outside
                          m_bIsCheckOn = true;
                          return true;
                      }
                      else
                      {
                          ControlContentStatus = ControlContentStatusEnum.Content_IncorrectValue;
                          m_bIsCheckOn = true;
                          return false;
                      }
                  }
                  else if ((this.EditBoxType != EditBoxTypeEnum.DoubleVal) &&
                      (this.EditBoxType != EditBoxTypeEnum.IntVal) &&
                      (this.EditBoxType != EditBoxTypeEnum.VectorVal) &&
                      (stringLength > this.MaxStringLength)) // more than the accepted characters
                  {
                      String textstring = GetTextFromEditBox();

                      if (textstring == null)
                      {
                          GC.KeepAlive(this);
                          return false;
                      }

                      SetTextToEditBox(textstring, true);
                  }
                  #endregion
                }
            } 
            else // (bNotificationIsOn == true)
            {
                // Content nicht ok, Text in der Editbox an der Original wert anpassen
                // Falsche Eingabe in der Edit Box : original Text wieder hestellen
                #region bNotificationIsOn is true

                if ((stringLength == 0) && (!bIsEmptyContent))
                {
                    // text removed in string val text box thus we have to set it to empty
                    if ((EditBoxType == EditBoxTypeEnum.StringVal) && (MinStringLength == 0))
                    {
                        SetOriginalValue(String.Empty);
                        ControlContentStatus = ControlContentStatusEnum.Content_IsOk;
                        m_bIsCheckOn = true;
                        return true;
                    }
                    else if (EditBoxType == EditBoxTypeEnum.FileName || EditBoxType == EditBoxTypeEnum.FilePath)
                    {
                        SetOriginalValue(String.Empty);
                        ControlContentStatus = ControlContentStatusEnum.Content_IsOk;
                        m_bIsCheckOn = true;
                        return true;
                    }
                    else if (EditBoxType == EditBoxTypeEnum.DateAs_IntVal)
                    {
                        SetOriginalValue(0);
                        ControlContentStatus = ControlContentStatusEnum.Content_IsOk;
                        m_bIsCheckOn = true;
                        return true;
                    }

                    // For every other type, the display is rebuilt from the stored original value
                    // in the current format and precision, so the user sees the previous value
                    // again. The result is false with status NoInput.
                    Int32 actPrecision = this.Precision;
                    DisplayFormatTypeEnum actFormatType = this.DisplayFormatType;
                    object value = this.GetOriginalValue();
                    SetTextToEditBox(this.SetObjectToString(value, actFormatType, actPrecision, true), false);
                    // m_bIsCheckOn is set in this function by calls in 3 cases depending on call interpretation from outside
                    ControlContentStatus = ControlContentStatusEnum.Content_NoInput;
                    m_bIsCheckOn = true;
                    return false;
                }
                #endregion
            }

            // The value check fills nVal or dVal with the parsed number and reports, through the
            // two flags, whether the failure involved compulsory spaces or whether a min/max limit
            // prevented the value.
            if (IsCorrectValue_ConvertString(ref bCompulsorySpacesExistance, ref nVal, ref dVal, ref bMaxMinPreventing, bNotificationIsOn))
            {// --- if forwarding takes effect

                // Reformatting is skipped when a min/max limit was involved, so a correct value is
                // rewritten into its canonical form only when no limit touched it.
                if ((bUpdateText == true) && (!bMaxMinPreventing))
                {
                    #region bUpdateText reforming the Textbox text due to external dimension operations
                    // is forwarded to reform the text anyway in some situations allthough the value is correct
                    object value = new object();
                    // Each SetTextToEditBox call below can cause m_bIsCheckOn to be set again, so
                    // it is cleared here and restored after the switch. This keeps text-change
                    // handling from reacting to the rewrite.
                    m_bIsCheckOn = false; // set text sets again this flag to true so we have to reset to false to indicate that we are in the reformation sequence

                    switch (this.EditBoxType)
                    {
                        // Integer-like types (IntVal, DateAs_IntVal, TimeVal_HMS) format nVal and
                        // pass false as the last argument of SetObjectToString. DoubleVal and
                        // TimeVal format dVal and pass true.
                        case (EditBoxTypeEnum.IntVal):
                            {
                                value = nVal;
                                Int32 actPrecision = this.Precision;
                                DisplayFormatTypeEnum actFormatType = this.DisplayFormatType;
                                SetTextToEditBox(this.SetObjectToString(value, actFormatType, actPrecision, false), false);
                            }
                            break;
                        case (EditBoxTypeEnum.DoubleVal):
                        case (EditBoxTypeEnum.TimeVal):
                            {
                                value = dVal;
                                Int32 actPrecision = this.Precision;
                                DisplayFormatTypeEnum actFormatType = this.DisplayFormatType;
                                SetTextToEditBox(this.SetObjectToString(value, actFormatType, actPrecision, true), false);
                            }
                            break;
                        case (EditBoxTypeEnum.DateAs_IntVal):
                            {
                                value = nVal;
                                Int32 actPrecision = this.Precision;
                                DisplayFormatTypeEnum actFormatType = this.DisplayFormatType;
                                SetTextToEditBox(this.SetObjectToString(value, actFormatType, actPrecision, false), false);
                            }
                            break;
                        case (EditBoxTypeEnum.TimeVal_HMS):
                            {
                                value = nVal;
                                Int32 actPrecision = this.Precision;
                                DisplayFormatTypeEnum actFormatType = this.DisplayFormatType;
                                SetTextToEditBox(this.SetObjectToString(value, actFormatType, actPrecision, false), false);
                            }
                            break;
                        // Any other type keeps its text as it is, but runs it through
                        // SetTextToEditBox again so that the decorations and caret are re-applied
                        // to the current text.
                        default:
                            // updating the string length for the case the text is added with more characters than before
                            SetTextToEditBox(GetTextFromEditBox(), false);
                            break;
                    }

                    m_bIsCheckOn = true;
                    #endregion
                }
              returnValue = true;
            }
            else  //Condition (isCorrectValue = false) 
            { 
                #region IsCorrectValue false - something with min-max or string - double convertion .... is not right
                    // A failure involving compulsory spaces is OutOfRange only when boundary
                    // restriction is on. Otherwise it is still accepted (returnValue true), unless
                    // notification below overrides that.
                    if (bCompulsorySpacesExistance)
                {
                    // m_RestrictBroadcasting is held true from here until it is cleared further
                    // down, so Notification and ReSetValue run while it is set.
                    m_RestrictBroadcasting = true;
                    if (m_BoundaryRestrictionIsOn == true)
                    {
                            ControlContentStatus = ControlContentStatusEnum.Content_OutOfRange;
                    }
                    else // Plausibilitycheck is not being fired for the Boundary line Type-Nr. Edit Box
                    {
                        returnValue = true;
                    }
                }
                else
                {
                  // this is the case of string value violating the max length due to input (not just in the begining/when added with commands)
                  ControlContentStatus = ControlContentStatusEnum.Content_IncorrectValue;
                }

                // In notification mode, any failed check informs the associated dialog, resets the
                // value and text, and returns false. This applies even to the compulsory-spaces
                // case that the quiet path accepts.
                if (bNotificationIsOn)
                {
                    #region bNotify required for the message stuff
                    m_bIsCheckOn = true;
                    Notification(bCompulsorySpacesExistance); // notification of userdialog associated with this edit box
                    ReSetValue();          // reset value and text with text string without extensions

                    returnValue = false;
                    #endregion
                }

                // The broadcasting restriction set above is lifted only after the notification and
                // reset have run. This ordering keeps the reset from broadcasting a value that may
                // be out of bounds.
                if ((bCompulsorySpacesExistance == true) && (m_RestrictBroadcasting == true)) // Value can be out of bounds so reset must be done before
                {
                   m_RestrictBroadcasting = false;
                }
                #endregion
            }  // // --- if forwarding takes effect
            // The condition for SetTextToEditBox not only decides about the length of the text but also about the TextchangedCallback execution in some cases of call
            // So we have set the flag is on as last step before exiting this function independent on forwarding
            m_bIsCheckOn = true;
            return returnValue;
        }
        //--------------------------------------------------------------------------------


        #endregion
        #region public methods with public access
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDialogClosing()
        {
            // False when no ancestor DormerioDialog is found, for example while the box is not yet
            // in a dialog tree.
            bool dialogIsClosing = false; 

            // The nearest ancestor DormerioDialog found in the logical tree provides the closing
            // state.
            DormerioDialog memberDlg = DormerioLogicalTreeHelper.FindAncestorDialog(this);
            if (memberDlg != null)
            {
              dialogIsClosing = memberDlg.IsClosing;           
            }
            // GC.KeepAlive keeps this instance reachable until the dialog lookup has finished.
            GC.KeepAlive(this);
            return dialogIsClosing;
        }

        //--------------------------------------------------------------------------------
        public void ConfigureDimensionProperties(
            [MarshalAs(UnmanagedType.U1)] bool isDimensionFactorOn,
            DimensionFactorTypeEnum dimensionFactorType, 
            [MarshalAs(UnmanagedType.U1)] bool isUnitDisplayedOn,
            DisplayedUnitTypeEnum displayedUnitType,
            [MarshalAs(UnmanagedType.U1)] bool isAutomaticUnitConversionRequired,
            UnitConversionTypeEnum unitConversionType,
            Angle_UnitTypeEnum angleUnitType )
        {
            // In the designer the properties are left as they are.
            if ( System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            // The property-changed callback flag is cleared while the seven dimension and unit
            // properties are assigned, and it is set again afterwards. Code that checks the flag
            // therefore does not react to each individual assignment.
            m_ActivatePropertyChangedCallback = false;
            IsDimensionFactorOn = isDimensionFactorOn;
            DimensionFactorType = dimensionFactorType;
            IsUnitDisplayedOn = isUnitDisplayedOn;
            DisplayedUnitType = displayedUnitType;
            IsAutomaticUnitConversionRequired = isAutomaticUnitConversionRequired;
            AngleUnitType = angleUnitType;
            UnitConversionType = unitConversionType;
            m_ActivatePropertyChangedCallback = true;
        }

        //--------------------------------------------------------------------------------
        public void ConfigureEditBoxUpToProperties([MarshalAs(UnmanagedType.U1)] bool excludeDefaultValue)
        {
          // Edit box is already configured from Dormerio palette so we have to return to avoid fault configuration
          if (m_InitFromDormerio == false)
          {
            // An undefined value only triggers SetVariable. The method returns before the callback
            // flag is touched or any other configuration is applied.
            if (this.IsUndefinedValue)
            {
              SetVariable();
              return;
            }

            m_ActivatePropertyChangedCallback = false;
            
            ApplayFakedStatusToEditBox();
            m_TooltipExtensionRequiredInRunTime = IsTooltipExtensionRequired;
           CheckPrecisionUpToEditBoxType();
            // String and date boxes are always forced to the default boundary restriction and to
            // the general input check, whatever was set for them before.
            if (this.EditBoxType == EditBoxTypeEnum.StringVal || this.EditBoxType == EditBoxTypeEnum.DateAs_IntVal)
            {
                this.BoundaryRestrictionType = BoundaryRestrictionTypeEnum.BRT_Default;
                InputCheckType = InputCheckTypeEnum.InputCheck_General;
            }
          #region apply dimension factor is set if needed

            // Order matters here: the min/max range is checked first, then the dimension factor is
            // applied to min, max and default together, and only after that are non-editable text
            // and the default value written into the box.
            object minValue, maxValue, defaultValue;
            // Configuring the min and max value
            CheckMinMaxRange(MinValue, MaxValue);
            defaultValue = DefaultValue;
           // applying dimesion factor to corresponding values
            maxValue = MaxValue;
            minValue = MinValue;
            this.ApplyDimensionFactor(minValue, maxValue, defaultValue);		
          #endregion

            #region Removing compulsory spaces
            this.CorrectNonEditableText();
            #endregion

            #region setting the default value to edit box
            // setting the default value to edit box ( this can occure if this property is set after content is set )
            if (!excludeDefaultValue)
            {
                ApplyDefaultValuesToEditBox();
            }
            
            // Content from the binding is read after the defaults, so a bound value replaces the
            // default value that was just applied. The tooltip is then rebuilt from the final
            // validation settings.
            GetContentFromBinding();
            ToolTipExtensionByValidationInfo();
           
            m_ActivatePropertyChangedCallback = true;
            #endregion
          }
     
        }

        //---------------------------------------------------------------------
        public void SetTextEditationInfo([MarshalAs(UnmanagedType.U1)]Boolean bIsTextEdited)
        {
            // This flag decides whether TestOfControlsContent inspects edited text in quiet mode,
            // and whether FireEvent pushes content to the binding.
            this.m_bIsTextEdited = bIsTextEdited;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean GetTextEditationInfo()
        {
            return this.m_bIsTextEdited;
        }


        // ticket 78578
        // some editbox from dormerio palette could not set properties with maximum and minimum values
        // that is why some variable are marked with "MarshalAs(UnmanagedType.U1)" 
        // minimum value for length type is zero
        //--------------------------------------------------------------------------------       
        public void InitDormerioEditBoxForString(Int32 maxStringLength, string tailTextIn,
                                                string frontTextSequence, string endTextSequence, [MarshalAs(UnmanagedType.U1)] bool isTooltipExtensionRequired)
        {
            // This is a string setup. It uses zero precision, zero min, max and default values,
            // dimension factor and unit display off, an Undefined display format, and the given
            // decorations.
            InitDormerioEditBox(
                maxStringLength, 0, EditBoxTypeEnum.StringVal, null, 0.0, 0.0, 0.0,
                false, DimensionFactorTypeEnum.DimensionFactorType_Undefined,
                false, DisplayedUnitTypeEnum.UnitType_Undefined,
                tailTextIn, 0, -1, DisplayFormatTypeEnum.Undefined,
                frontTextSequence, endTextSequence, isTooltipExtensionRequired);
        }

        //--------------------------------------------------------------------------------
        public void InitDormerioEditBoxForIntValue(Int32 maxStringLength, object minValue, object maxValue, object defaultValue,
                                                  DisplayFormatTypeEnum displayFormatType, string tailTextIn,
                                                  string frontTextSequence, string endTextSequence, [MarshalAs(UnmanagedType.U1)] bool isTooltipExtensionRequired)
        {
            // This is an integer setup. It has zero precision, the given limits, default and
            // display format, and dimension factor and unit display off.
            InitDormerioEditBox(
                maxStringLength, 0, EditBoxTypeEnum.IntVal, null, minValue, maxValue, defaultValue,
                false, DimensionFactorTypeEnum.DimensionFactorType_Undefined,
                false, DisplayedUnitTypeEnum.UnitType_Undefined,
                tailTextIn, 0, -1, displayFormatType,
                frontTextSequence, endTextSequence, isTooltipExtensionRequired);
        }

        //--------------------------------------------------------------------------------
        public void InitDormerioEditBoxForDoubleValue(Int32 maxStringLength, Int32 actPrecision, object minValue, object maxValue,
            object defaultValue, DisplayFormatTypeEnum displayFormatType,
            [MarshalAs(UnmanagedType.U1)] bool isDimensionFactorOn, [MarshalAs(UnmanagedType.U1)] bool isDynamicPrecisionOn,
                                                     DimensionFactorTypeEnum dimensionFactorType, [MarshalAs(UnmanagedType.U1)] bool isUnitDisplayedOn,
                                                     DisplayedUnitTypeEnum displayedUnitType, string tailTextIn,
                                                     string frontTextSequence, string endTextSequence, [MarshalAs(UnmanagedType.U1)] bool isTooltipExtensionRequired)
        {
            // ticket 78562
            var maxPrecision = isDynamicPrecisionOn ? 0 : actPrecision;
            // With dynamic precision on, the maximum precision argument becomes 0 instead of
            // actPrecision. IsDynamicPrecisionOn is assigned before InitDormerioEditBox, so it is
            // already in place during initialization.
            IsDynamicPrecisionOn = isDynamicPrecisionOn;
            InitDormerioEditBox(
                maxStringLength, actPrecision, EditBoxTypeEnum.DoubleVal, null, minValue, maxValue, defaultValue, 
                isDimensionFactorOn, dimensionFactorType,
                isUnitDisplayedOn, displayedUnitType,
                tailTextIn, maxPrecision, -1, displayFormatType,
                frontTextSequence, endTextSequence, isTooltipExtensionRequired);
        }
        #endregion


        #region Dispose of the saved state

        // The saved state of the edit box is disposed explicitly

        private void DisposeSavedState()
        {
            IDisposable disposable;

            // The cast with as covers both a null saved state and a saved state that is not
            // IDisposable. In either case nothing is disposed.
            if ((disposable = this.m_savedStateOfEditBox as IDisposable) != null) disposable.Dispose();

            GC.KeepAlive(this);
        }

        #endregion

        #region WPF

        //----------------------------------------------------------------------------------

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool WantsKeyDown(UInt32 keyCode)
        {
          // 13 and 27 are the Windows virtual key codes for Enter and Escape. The method returns
          // false only for these two keys, and only when the matching m_WantsEnterKeyDown or
          // m_WantsEscapeKeyDown flag is false. Every other key is wanted.
          if((keyCode == 13u && this.m_WantsEnterKeyDown == false) ||
            (keyCode == 27u && this.m_WantsEscapeKeyDown == false))
          {
             return false; // because we want handle here the event ourselves
          }
          return true;
        }
        ///Methode zur Setzten der Relativen Fehler.

        public void SetTBOXRelativeError(double eps)
        {
            // Stores the relative error value for later use by other members. No validation is
            // applied to eps.
            m_TBOX_RELATIVE_ERROR = eps;
        }

        
        /// <summary>
        /// Double dispatch: the visitor's visit overload for this type handles the box.
        /// </summary>
        public virtual void accept(INemMaskeWpfVisitor pVisitor)
        { pVisitor.visit(this); }

        //--------------------------------------------------------------------------------
        // Used for cmdinterface XML key elemental parameter -> wpf properties default value
        public virtual String GetText() { return this.GetTextFromEditBox(); }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// Typ der Klasse zurück
        /// </summary>
        public  virtual AllWIN_TypeItem GetDormerioType()
        {
            // A box with the spin-control behavior attached reports itself as a real number. Any
            // other box reports itself as a string.
            Boolean isTextBoxAttached = WpfGuiHelpers.TextBoxSpinControlBehavior.GetIsTextBoxAttached(this);
            AllWIN_TypeItem dormerioType = AllWIN_TypeItem.T_STRING;
            if (isTextBoxAttached == true)
            {
                dormerioType = AllWIN_TypeItem.T_REAL;
            }
            return dormerioType;
        }

        //--------------------------------------------------------------------------------
        /// <summary>
        /// ResetBaseToolTip : Parameter haben selbst die Tootipindex
        /// </summary>
        public void ResetBaseToolTip(Int32 toolTipId)
        {
            // The numeric tooltip id is turned into a localization key string and resolved through
            // LocalizeExtension. The result becomes the base tooltip, which
            // ToolTipExtensionByValidationInfo then extends.
            LocalizeExtension toolTipString = new LocalizeExtension(toolTipId.ToString());
            m_BaseTooltip = Convert.ToString(toolTipString.ProvideValue(null));
            ToolTipExtensionByValidationInfo();
        }

        //--------------------------------------------------------------------------------
        public void ValidationOfContent()
        {
            // Content is not evaluated until SetTextToEditBox has once had a successful value
            // check, so a box that is still being set up keeps its status and background.
            if (m_IsOrigValueInitialized)
            {
                Int32 nVal = 0;
                double dVal = 0;
                Boolean bMaxMinPreventing = false;
                Boolean bCompulsorySpacesExistance = false;
                if (this.IsCorrectValue_ConvertString(ref bCompulsorySpacesExistance, ref nVal, ref dVal, ref bMaxMinPreventing, false) == true)
                {
                    ControlContentStatus = ControlContentStatusEnum.Content_IsOk;
                }
                else
                {
                    // This uses the same classification as the failure path of
                    // TestOfControlsContent, but without notifying or resetting. A
                    // compulsory-spaces failure with boundary restriction off leaves the previous
                    // status unchanged.
                    if (bCompulsorySpacesExistance)
                    {
                        if (m_BoundaryRestrictionIsOn == true)
                        {
                            ControlContentStatus = ControlContentStatusEnum.Content_OutOfRange;
                        }
                    }
                    else
                    {
                        ControlContentStatus = ControlContentStatusEnum.Content_IncorrectValue;
                    }
                }
                // The background color is refreshed from whatever status applies after the check.
                this.SetControlBkColorStatus();
            }
        }

        //---------------------------------------------------------------------
        public virtual void FireEvent()
        {
          Int32 variableValue;
          // Nothing is raised or pushed unless the content status is OK.
          if (ControlContentStatus == DormerioEditBox.ControlContentStatusEnum.Content_IsOk)
          {
            raise_EditationHasFinishedEvent(this, new EditFinishEventArgs(m_EnterPressed));
            //is required in the WPF-UserDialog (confitions to be fulfilled)
            if (_hasVariableValue() && m_EnterPressed)
            {
              // variableValue is 1 only when the box has a variable value and Enter ended the
              // edit. In that case the content is pushed even if the text was not edited.
              variableValue = 1;
            }
            else
            {
              variableValue = 0;
            }

            // m_EnterPressed is consumed here, after it has been passed to the event arguments and
            // used above, so the next edit starts without it.
            m_EnterPressed = false;
            if (m_bIsTextEdited == true || variableValue != 0)
            {

              // Binding is tried first. Only when SetContentToBinding returns false is the content
              // handed to the visual parent instead.
              if (!SetContentToBinding())
              {
                Boolean isblocked = false;
                _getContentForVisualParent(this, false, ref isblocked);
              }
            }
          }
        }

        #endregion
        #region private methods
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean IsEmptyContent()
        {
            // Only leading spaces are trimmed, so "   " counts as empty but " a" does not. Tabs
            // and other whitespace are not trimmed.
            char[] trimHolder = { ' ' };
            String stringTotal = this.GetTextFromEditBox();
            if (stringTotal.Length == 0)
            {
                GC.KeepAlive(this);
                return true;
            }
            stringTotal = stringTotal.TrimStart(trimHolder);
            if (stringTotal.Length == 0)
            {
                GC.KeepAlive(this);
                return true;
            }
            return false;
        }

        //---------------------------------------------------------------------
        // Precision and FromatString are interdepending because precision of ifstream ( in BaseLib) and string.format are not same.( precision=4 in Format-case FormatString = "F" without any informationen in precision type of number after point )
        // In the case of exponent FromatString = "E4" corresponds to 4 numbers after point in ifstream
        // So the user of the DormerioEditBox only sets the precision ( *.INT-Dateien) and we calculate FormatString
        // as subsequence dependent on the value editboxtype property.
        private void IniPrecisionUpToFormatStrg()
        {
            // Derives Precision, DisplayFormatType and MaxStringLength from FormatString, using
            // the invariant "." as the decimal separator. Nothing is changed unless
            // IniEditBoxTypeUpToFormatStrg returns true.
            Int32 n; String nMaxStr; string strMaxlength, decimaleSep;
            int iIndexBef, strlength, iIndexAfter, iFormatFinish;
            System.Globalization.NumberFormatInfo NFIProvider = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

            if (this.IniEditBoxTypeUpToFormatStrg() == true)
            {
                int iIndexReal = this.FormatString.IndexOf('f');
                int iIndexMax = this.FormatString.IndexOf('g');
                int iIndexRealC = this.FormatString.IndexOf('F');
                int iIndexMaxC = this.FormatString.IndexOf('G');
                int iIndexCompat = this.FormatString.IndexOf('U');
                int iIndexExpo = this.FormatString.IndexOf('e');
                int iIndexExpoC = this.FormatString.IndexOf('E');

                // A format with none of the letters f, g, F, G, U, e or E is treated as having no
                // fractional digits.
                if ((iIndexExpo<0) && (iIndexExpoC < 0) && (iIndexReal < 0) && (iIndexMax < 0) && (iIndexRealC < 0) && (iIndexMaxC < 0) && (iIndexCompat < 0))
                    this.Precision = 0;
                else
                {
                    decimaleSep = NFIProvider.NumberDecimalSeparator;
                    iIndexBef  = this.FormatString.IndexOf(decimaleSep); // over FormatIndex get apoint index
                    // Without a separator, a format containing G gets precision 0, and any other
                    // format letter gets precision 4.
                    if (iIndexBef < 0) // no point exists like for ".MAX"
                    {
                        // For ".MAX" expression the precision have 0 value for example
                        if(iIndexMaxC> -1) // only valid for integer values
                           this.Precision = 0;
                        else
                          this.Precision = 4; // in FORMAT case we want evalution with all significant symboles
                    }
                    else
                    {
                        // Identifying the precision value
                        strlength = FormatString.Length;
                        iIndexAfter = iIndexBef + 1;
                        nMaxStr = "";
                        // The digits right after the separator give the precision. For "10.4f" the
                        // separator is at index 2, and "4" makes Precision 4. If no digit follows
                        // the separator, Precision keeps its previous value.
                        while ((iIndexAfter < strlength) && Char.IsDigit(this.FormatString[iIndexAfter]))
                        {
                            nMaxStr += this.FormatString[iIndexAfter];
                            iIndexAfter++;
                        }

                        if (nMaxStr.Length > 0)
                        {
                            // Interpretate the length of string and convert it into number
                            this.Precision = Convert.ToInt32(nMaxStr);
                        }
                    }
                    if ((iIndexExpo > -1) || (iIndexExpoC > -1))
                        this.DisplayFormatType = DisplayFormatTypeEnum.Exponentional;
                }

                decimaleSep = NFIProvider.NumberDecimalSeparator;
                // The scan for the display length covers the characters up to and including the
                // separator, or the whole string if there is none. For "10.4f" it reads indices 0
                // to 2 and collects "10".
                iFormatFinish = this.FormatString.IndexOf(decimaleSep);
                if (iFormatFinish < 0)
                {
                    iFormatFinish = this.FormatString.Length;
                }
                else
                {
                    iFormatFinish = iFormatFinish+1;
                }
                strMaxlength = "";
                n = 0;

                // An empty FormatString gives iFormatFinish 0, so the loop is skipped and the
                // length falls back to 1023.
                if (0 < iFormatFinish)
                {  
                    do
                    {
                        if (Char.IsDigit(this.FormatString[n]))
                        {
                            strMaxlength += this.FormatString[n];
                        }
                        n++;
                    }
                    while (n < iFormatFinish);
                }

                //retrieving the length of string for the desplay
                if (strMaxlength.Length > 0)
                {
                    // For "12G" there is no separator, so every digit of the string is collected
                    // and MaxStringLength becomes 12.
                    this.MaxStringLength = Convert.ToInt32(strMaxlength);
                }
                else
                {
                    this.MaxStringLength = 1023;
                }
            }
        }

        //--------------------------------------------------------------------------------
        private Object GetOriginalValue()
        {
            // The original value is held as an object. TestOfControlsContent stores an empty
            // string or the integer 0 here and turns the stored value back into display text with
            // SetObjectToString.
            return m_OriginalValue;
        }

        //--------------------------------------------------------------------------------
        private void SetOriginalValue(Object value)
        {
            m_OriginalValue = value;
        }
        /// <summary>
        /// Undoes the decorations that SetTextToEditBox adds, removing the first occurrence of
        /// each. For example, "[5 mm]" with front "[", tail " mm" and end "]" becomes "5 mm]", then
        /// "5 mm", and then "5".
        /// </summary>
        private String GetUserStringFromTotalStrg(String inputString)
        {
            String userString = inputString;

            if (FrontTextSequence != null && FrontTextSequence != "")
            {
                int frontIndex = inputString.IndexOf(FrontTextSequence);
                if (frontIndex >= 0)
                {
                    userString = inputString.Remove(frontIndex, FrontTextSequence.Length);
                }
            }
            
            if (EndTextSequence != null && EndTextSequence != "")
            {
                // When the end sequence differs from the tail, or there is no tail, the end
                // sequence itself is removed. When they are equal, one occurrence of the tail text
                // is removed here instead.
                if (TailText == null || TailText == "" || (String.Compare(EndTextSequence, TailText) != 0))
                {
                    int endIndex = userString.IndexOf(EndTextSequence);
                    if (endIndex >= 0)
                    {
                        userString = userString.Remove(endIndex, EndTextSequence.Length);                        
                    }
                }
                else
                {
                    int endIndex = userString.IndexOf(TailText);
                    if (endIndex >= 0)
                    {
                        userString = userString.Remove(endIndex, TailText.Length);
                    }                    
                }
            }

            if (TailText != null && TailText != "")
            {
                int tailIndex = userString.IndexOf(TailText);
                if (tailIndex >= 0)
                {
                    userString = userString.Remove(tailIndex, TailText.Length);
                }
            }

            GC.KeepAlive(this);
            return userString;
        }
        #endregion
        //--------------------------------------------------------------------------------
    }
}
