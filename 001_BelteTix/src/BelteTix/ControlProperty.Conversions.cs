using System;
using System.Globalization;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NativeCallForwarders;

namespace BelteTix
{
    /// <summary>
    /// Convert the properties of controls from Dormerio enums in .NET enums
    /// </summary>
    public partial class ControlProperty : DependencyObject
    {
        /// <summary>
        /// Convert Dormerio Datatypes to the corresponding .NET enumeration ty DataTypeEnum
        /// </summary>
        /// <param name="datenTyp"> The corresponding type of the control in Dormerio</param>
        /// <returns> The appropriate type of the control in DataTypeEnum</returns>
        public unsafe DataTypeEnum ConvertDataTypeFromDormerio(char* datenTyp)
        {
            // Only the first character behind the pointer is read. The codes are the ASCII letters
            // B, C, D, E, I, P, R, S and Y, matching the letters written by
            // ConvertDataTypeToDormerio.
            switch (*datenTyp)
            {
                case (char)66:
                    // The result is stored in DataType as well as returned, so this call changes
                    // the control's state.
                    DataType = DataTypeEnum.DType_ByteVec;
                    break;
                case (char)67:
                    DataType = DataTypeEnum.DType_String;
                    break;
                case (char)68:
                    DataType = DataTypeEnum.DType_Date;
                    break;
                case (char)69:
                    DataType = DataTypeEnum.DType_Enum;
                    break;
                case (char)73:
                    DataType = DataTypeEnum.DType_Int;
                    break;
                case (char)80:
                    DataType = DataTypeEnum.DType_RPtr;
                    break;
                case (char)82:
                    DataType = DataTypeEnum.DType_Real;
                    break;
                case (char)83:
                    DataType = DataTypeEnum.DType_STRgVec;
                    break;
                case (char)89:
                    DataType = DataTypeEnum.DType_IPtr;
                    break;
                default:
                    DataType = DataTypeEnum.DType_Undefined;
                    // new string(datenTyp) reads up to the first '\0', so the pointer must refer
                    // to a null-terminated buffer even though only its first character is mapped.
                    ErrorMessage(new string(datenTyp), "DataTypeEnum", "ConvertDataTypeFromDormerio()");
                    break;
            }

            return DataType;
        }

        /// <summary>
        /// Convert the .NET DataTypeEnum to the corresponding data type of the control as string
        /// </summary>
        /// <returns>The corresponding type of the control in Dormerio</returns>
        [return: MarshalAs(UnmanagedType.U2)]
        public unsafe char ConvertDataTypeToDormerio()
        {
            char renCh;
            switch (this.DataType)
            {
                case DataTypeEnum.DType_String:
                    renCh = 'C';
                    break;
                case DataTypeEnum.DType_Int:
                    renCh = 'I';
                    break;
                case DataTypeEnum.DType_Real:
                    renCh = 'R';
                    break;
                case DataTypeEnum.DType_Date:
                    renCh = 'D';
                    break;
                // DType_RsrcString has no letter of its own and is written as 'C'. Reading 'C'
                // back gives DType_String, so this value does not survive a round trip.
                case DataTypeEnum.DType_RsrcString:
                    renCh = 'C';
                    break;
                case DataTypeEnum.DType_RPtr:
                    renCh = 'P';
                    break;
                case DataTypeEnum.DType_IPtr:
                    renCh = 'Y';
                    break;
                case DataTypeEnum.DType_ByteVec:
                    renCh = 'B';
                    break;
                case DataTypeEnum.DType_STRgVec:
                    renCh = 'S';
                    break;
                case DataTypeEnum.DType_Enum:
                    renCh = 'E';
                    break;
                default:
                    // Unmapped types are written as '0', which ConvertDataTypeFromDormerio does not
                    // recognise and turns into DType_Undefined.
                    renCh = (char)48;
                    ErrorMessage(null, "DataTypeEnum", "ConvertDataTypeToDormerio()");
                    break;
            }

            return renCh;
        }

        /// <summary>
        /// Convert Dormerio TextAlignment to the corresponding .NET enumeration TextAlignment
        /// </summary>
        /// <param name="ausrichtung">The corresponding Textfeldausrichtung of the control in Dormerio</param>
        /// <returns> The appropriate type of the control in TextAlignmentTyp</returns>
        public unsafe TextAlignment ConvertTextAlignmentFromDormerio(char* ausrichtung)
        {
            // Alignment codes are the raw values 0 to 3, not letters. Any other value falls back
            // to Center.
            switch (*ausrichtung)
            {
                case (char)0:
                    TextAlignmentType = TextAlignment.Justify;
                    break;
                case (char)1:
                    TextAlignmentType = TextAlignment.Left;
                    break;
                case (char)2:
                    TextAlignmentType = TextAlignment.Right;
                    break;
                case (char)3:
                    TextAlignmentType = TextAlignment.Center;
                    break;
                default:
                    TextAlignmentType = TextAlignment.Center;
                    // The offending code is reported as its decimal number, because the raw char
                    // may be unprintable.
                    ErrorMessage(Convert.ToString((int)*ausrichtung), "TextAlignmentType", "ConvertTextAlignmentFromDormerio()");
                    break;
            }

            // GC.KeepAlive(this) keeps this object reachable until the switch and property writes
            // are done, since callers hold it through a native pointer.
            GC.KeepAlive(this);
            return TextAlignmentType;
        }

        /// <summary>
        /// Convert the .NET-Type TextAlignment to the corresponding Text alignment of the control as string
        /// </summary>
        /// <returns>The corresponding type of the control Text alignment in Dormerio</returns>
        [return: MarshalAs(UnmanagedType.U2)]
        public unsafe char ConvertTextAlignmentToDormerio()
        {
            char Ausrichtung;

            switch (TextAlignmentType)
            {
                case TextAlignment.Justify:
                    Ausrichtung = (char)0;
                    break;
                case TextAlignment.Left:
                    Ausrichtung = (char)1;
                    break;
                case TextAlignment.Right:
                    Ausrichtung = (char)2;
                    break;
                case TextAlignment.Center:
                    Ausrichtung = (char)3;
                    break;
                default:
                    // An unknown alignment is written as 3 (Center), the same fallback used when
                    // reading, so both directions agree on the default.
                    Ausrichtung = (char)3;
                    ErrorMessage(null, "TextAlignmentType", "ConvertTextAlignmentToDormerio()");
                    break;
            }

            return Ausrichtung;
        }

        /// <summary>
        /// Convert Dormerio Framing to the corresponding .NET enumeration TextFrameType
        /// </summary>
        /// <param name="rahmen"> The corresponding Textfelfrahmen of the control in Dormerio</param>
        /// <returns> The appropriate type of the control in TextAlignmentTyp</returns>
        public unsafe TextFrameTypeEnum ConvertTextFrameTypeFromDormerio(char* rahmen)
        {
            // Frame codes are 0 to 3. Any other value falls back to NoFrame and is reported.
            switch (*rahmen)
            {
                case (char)0:
                    TextFrameType = TextFrameTypeEnum.TextFrameType_NoFrame;
                    break;
                case (char)1:
                    TextFrameType = TextFrameTypeEnum.TextFrameType_Underline;
                    break;
                case (char)2:
                    TextFrameType = TextFrameTypeEnum.TextFrameType_Rectangle;
                    break;
                case (char)3:
                    TextFrameType = TextFrameTypeEnum.TextFrameType_Rounded;
                    break;
                default:
                    TextFrameType = TextFrameTypeEnum.TextFrameType_NoFrame;
                    // The report reuses the TextAlignmentType and ConvertTextAlignmentFromDormerio
                    // names, so a log entry from this method looks like an alignment error.
                    ErrorMessage(Convert.ToString((int)*rahmen), "TextAlignmentType", "ConvertTextAlignmentFromDormerio()");
                    break;
            }

            GC.KeepAlive(this);
            return TextFrameType;
        }

        /// <summary>
        /// Convert the .NET-Type Textframe to the corresponding Text frame of the control as string
        /// </summary>
        /// <returns>The corresponding type of the control Text frame in Dormerio</returns>
        [return: MarshalAs(UnmanagedType.U2)]
        public unsafe char ConvertTextFrameTypeToDormerio()
        {
            char rahmen;

            switch (this.TextFrameType)
            {
                case TextFrameTypeEnum.TextFrameType_NoFrame:
                    rahmen = (char)0;
                    break;
                case TextFrameTypeEnum.TextFrameType_Underline:
                    rahmen = (char)1;
                    break;
                case TextFrameTypeEnum.TextFrameType_Rectangle:
                    rahmen = (char)2;
                    break;
                case TextFrameTypeEnum.TextFrameType_Rounded:
                    rahmen = (char)3;
                    break;
                default:
                    // An unknown frame type is written as 0 (NoFrame), matching the read-side
                    // fallback.
                    rahmen = (char)0;
                    ErrorMessage(null, "TextAlignmentType", "ConvertTextAlignmentToDormerio()");
                    break;
            }

            return rahmen;
        }

        /// <summary>
        /// Convert Key0 of Button Attribut Number to the corresponding .NET enumeration BMK_DataTypeEnum
        /// </summary>
        /// <param name="schluessel0"> The corresponding Schluessel0 of the button attribut</param>
        /// <returns> The appropriate type of attribut number</returns>
        public BMK_DataTypeEnum ConvertBKMDataTypeFromDormerio(int schluessel0)
        {
            // The keys are not contiguous. 9 to 14 and 16 to 23391 are unmapped and give
            // BMK_DataType_Undefined.
            switch (schluessel0)
            {
                case 0:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Empty;
                    break;
                case 1:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Character;
                    break;
                case 2:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Short;
                    break;
                case 3:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Long;
                    break;
                case 4:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Float;
                    break;
                case 5:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Double;
                    break;
                case 6:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_NEM_REAL_t;
                    break;
                case 7:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Allow_Animation;
                    break;
                case 8:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_User_Defined;
                    break;
                case 15:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_AnimationPreview;
                    break;
                case 23392:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_23392;
                    break;
                default:
                    BMK_DataType = BMK_DataTypeEnum.BMK_DataType_Undefined;
                    ErrorMessage(Convert.ToString(schluessel0), "BMK_DataTypeEnum", "ConvertBKMDataTypeFromDormerio()");
                    break;
            }

            GC.KeepAlive(this);
            return BMK_DataType;
        }

        /// <summary>
        /// Convert .NET enumeration BMK_DataTypeEnum to the corresponding Schluesssle0 of the button attribut
        /// </summary>
        /// <returns>The appropriate key0</returns>
        public int ConvertBKMDataTypeToDormerio()
        {
            int schluessel0;
            switch (BMK_DataType)
            {
                case BMK_DataTypeEnum.BMK_DataType_Empty:
                    schluessel0 = 0;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_Character:
                    schluessel0 = 1;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_Short:
                    schluessel0 = 2;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_Long:
                    schluessel0 = 3;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_Float:
                    schluessel0 = 4;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_Double:
                    schluessel0 = 5;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_NEM_REAL_t:
                    schluessel0 = 6;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_Allow_Animation:
                    schluessel0 = 7;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_User_Defined:
                    schluessel0 = 8;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_AnimationPreview:
                    schluessel0 = 15;
                    break;
                case BMK_DataTypeEnum.BMK_DataType_23392:
                    schluessel0 = 23392;
                    break;
                default:
                    // An unmapped BMK type is written as 1, which reads back as
                    // BMK_DataType_Character, not Undefined, so the round trip changes the value.
                    schluessel0 = 1;
                    ErrorMessage(null, "BMK_DataTypeEnum", "ConvertBKMDataTypeToDormerio()");
                    break;
            }

            return schluessel0;
        }

        /// <summary>
        /// Create Error Message
        /// </summary>
        /// <param name="strgval">A specified string which should converted </param>
        /// <param name="variableName"> The variable Name </param>
        /// <param name="methodeName"> The method name in which the variable was determined </param>
        public void ErrorMessage(string strgval, string variableName, string methodeName)
        {
        }

        /// <summary>
        /// Get the conversion factor between the length in Dormerio and the actual length in the used actual unit.
        /// The conversion factor depends on actual configuration in Dormerio-AlsNew
        /// Use this for Control%PlugInConfiguration%Unit = Dimension
        /// </summary>
        /// <returns>The desired unit converter</returns>
        public double GetActualUnitConverterForLength()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForLength();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Get the conversion factor between the angle in Dormerio and the actual angle in the used actual unit.
        /// Use this for Control%PlugInConfiguration%Unit = Angle
        /// </summary>
        /// <returns>The desired unit converter</returns>
        public double GetActualUnitConverterForAngle()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForAngle();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Get the conversion factor between the currency in Dormerio and a actual currency value in the used actual currency.
        /// The conversion factor depends on actual configuration in Dormerio-AlsNew.
        /// Use this for Control%PlugInConfiguration%Unit = Currency
        /// </summary>
        /// <returns>The desired unit converter</returns>
        public double GetActualUnitConverterForCurrency()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForCurrency();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Get the conversion factor between the weight in Dormerio and the actual weight in the used actual unit.
        /// The conversion factor depends on actual configuration in Dormerio-AlsNew.
        /// Use this for Control%PlugInConfiguration%Unit = Weight
        /// </summary>
        /// <returns>The desired unit converter</returns>
        public double GetActualUnitConverterForWeight()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForWeight();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Get the conversion factor between the length in Dormerio and the actual length value in the used actual length unit.
        /// Use this for Control%PlugInConfiguration%Unit = LengthArea
        /// </summary>
        /// <returns>The desired unit converter</returns>
        public double GetActualUnitConverterForLengthArea()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForLengthArea();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Get the conversion factor between the densitiy in Dormerio and the density value in the used actual density unit.
        /// The conversion factor depends on actual configuration in Dormerio-AlsNew
        /// Use this for Control%PlugInConfiguration%Unit = Density
        /// </summary>
        /// <returns>The desired unit converter</returns>
        public double GetActualUnitConverterForDensity()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForDensity();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Get the conversion factor between the load in Dormerio and the actual load in the used actual unit.
        /// The conversion factor depends on actual configuration in Dormerio-AlsNew.
        /// Use this for Control%PlugInConfiguration%Unit = Load
        /// </summary>
        /// <returns>The appropriate conversion factor</returns>
        public double GetActualUnitConverterForLoad()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForLoad();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// This returns the host factor for count-per-length values, following the same pattern as
        /// the other unit-factor getters.
        /// </summary>
        public double GetActualUnitConverterForCountPerLength()
        {
            double vfactor = m_pControlPropertyForwarder.GetActualUnitConverterForCountPerLength();

            GC.KeepAlive(this);
            return vfactor;
        }

        /// <summary>
        /// Update DataType, TextFrameType, TextAlignmentType, ButtonType, TextLength and Precision
        /// </summary>
        /// <param name="buttTextStruct">The appropriate button text structure</param>
        /// <param name="ablaufNr">The Ablauf Number is displayed in clear text</param>
        /// <param name="bereichNr">The Bereich Number is displayed in clear text</param>
        /// <param name="buttonProperty">The button property value in decrypted form</param>
        /// <returns>True, if the ControlProperty class could be updated</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool UpdatePropertyOfControl(BUTTONTEXT* buttTextStruct, int ablaufNr, int bereichNr, int buttonProperty)
        {
            bool isUpdated = false;
            ControlProperty buttonProperties = m_pControlPropertyForwarder.UpdatePropertyOfControl((IntPtr)buttTextStruct, ablaufNr, bereichNr, buttonProperty);

            // A null result leaves this instance unchanged and returns false.
            if (((buttonProperties != null)))
            {
                this.SetControlProperty(buttonProperties);
                isUpdated = true;
            }

            return isUpdated;
        }

        /// <summary>
        /// Update TextLength, Precision, TextFrameType, TextAlignmentType in the button text structure which is needed in PaintControl() function
        /// </summary>
        /// <param name="buttTextStruct">The appropriate button text structure</param>
        /// <returns>True if the buttonTextStructure could be updated</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool UpdateButtonTextStruct(BUTTONTEXT* buttTextStruct)
        {
            IntPtr btnTxtPointer = IntPtr.Zero;

            btnTxtPointer = (IntPtr)buttTextStruct;

            btnTxtPointer = m_pControlPropertyForwarder.UpdateButtonTextStruct(this, btnTxtPointer);


            // The pointer returned by the forwarder is not used further. A non-null pointer
            // means the structure was updated.
            if (btnTxtPointer != IntPtr.Zero) btnTxtPointer.ToPointer();

            GC.KeepAlive(this);
            return btnTxtPointer != IntPtr.Zero;
        }

        /// <summary>
        /// Create buttontextstructure and put it in Dormeriostructure (with marshalling)
        /// </summary>
        /// <param name="buttonText">Defined text for name of UserControl</param>
        /// <param name="buttTextStruct">The appropriate button text structure</param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateButtonTextStruct(string buttonText, BUTTONTEXT* buttTextStruct)
        {
            char* strg;
            // The native buffer from StringToChar is freed with Module1.DeleteCharPointer right
            // after use, so the forwarder must not keep strg.
            strg = StringToChar(buttonText);
            if (strg != null)
            {
                // The length passed is the managed character count of buttonText.
                m_pControlPropertyForwarder.CreateButtonTextStruct(strg, buttonText.Length, buttTextStruct);
                Module1.DeleteCharPointer((void*)strg);

            }

            GC.KeepAlive(this);
            // This always returns false, even when the structure was created.
            return false;
        }

        /// <summary>
        /// Get the precision value and update the precsion data of the appropriate buttonTextStructure in Dormerio SDK
        /// because SDK searches only for the name of the alpha format and not for the number of digits
        /// </summary>
        /// <param name="dormerioFormat">The Dormerio format </param>
        /// <param name="actPrecision">The precision (finally determined)</param>
        /// <param name="isImperialMode">true, if the Imperial Mode is on</param>
        /// <returns>The alpha format</returns>
        public string GetPrecisionInRuntime(string dormerioFormat, ref int actPrecision,
            [MarshalAs(UnmanagedType.U1)] bool isImperialMode)
        {
            string actFormat;

            // Precision is the default. ImperialPrecision replaces it only in imperial mode and
            // only when it is 0 or more, so a negative ImperialPrecision means it is not set.
            int actPrec = this.Precision;

            if ((isImperialMode) && (this.ImperialPrecision >= 0))
            {
                actPrec = this.ImperialPrecision;
            }

            /// dormerio format is not changed until it is an NemFloat and the actualPrecision is distinctive to the standard
            /// in that cases the format will be taken from the Dormerio SDK for the appropriate dimension
            actFormat = null;

            // Only a NemFloat with an effective precision of 0 asks the host for a format. Every
            // other case passes dormerioFormat through with actPrec.
            if ((this.FormatType == FormatTypeEnum.FormatType_NemFloat) && (actPrec == 0))
            {
                // When GetFeetD() is non-zero, actPrecision is forced to 4 and actFormat stays
                // null, so callers must handle a null format.
                if (m_pControlPropertyForwarder.GetFeetD() == 0)
                {
                    int buttonAttribute = this.ConvertButtonAttributeToDormerio();
                    // SetNemFormat may change actPrecision through ref. Its returned format
                    // replaces dormerioFormat.
                    actFormat = m_pControlPropertyForwarder.SetNemFormat(dormerioFormat, buttonAttribute, ref actPrecision);
                }
                else
                {
                    /// to get All dimensions in imperial format, 4 decimals are needed
                    actPrecision = 4;
                }
            }
            else
            {
                actFormat = dormerioFormat;
                actPrecision = actPrec;
            }
            System.GC.KeepAlive(this);
            return (actFormat);
        }

        /// <summary>
        /// Set the AblaufNum
        /// </summary>
        /// <param name="value">Value of ablaufNum</param>
        public void SetAblaufNum(int value)
        {
            m_ablaufNum = value;
        }

        /// <summary>
        /// Get the AblaufNum
        /// </summary>
        /// <returns>Value of ablaufNum</returns>
        public int GetAblaufNum()
        {
            return m_ablaufNum;
        }

        /// <summary>
        /// Is the AblaufNum valid?
        /// </summary>
        /// <returns>If the Ablaufnumber is valid - true</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAblaufNumValid()
        {
            // -1 or below marks an unset Ablauf number. 0 is valid.
            return (m_ablaufNum > -1);
        }

        /// <summary>
        /// Set the BereichNum
        /// </summary>
        /// <param name="value">Value of Bereichnum</param>
        public void SetBereichNum(int value)
        {
            m_bereichNum = value;
        }

        /// <summary>
        /// Get the BereichNum
        /// </summary>
        /// <returns>Value of Bereichnum</returns>
        public int GetBereichNum()
        {
            return m_bereichNum;
        }

        /// <summary>
        /// Is the BereichNum valid?
        /// </summary>
        /// <returns>If the Bereichnumber is valid - true</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsBereichNumValid()
        {
            // -1 or below marks an unset Bereich number. 0 is valid.
            return (m_bereichNum > -1);
        }

        /// <summary>
        /// Create a ButtonProperty Value out of the Control Properties
        /// </summary>
        /// <returns>The number of the button property </returns>
        public int GetButtonProperty()
        {
            int butonPrty = this.BP_AdditionalInfo.GenerateButtonProperty();

            GC.KeepAlive(this);
            return butonPrty;
        }

        /// <summary>
        /// Analyse Additional Info by the buttonProperty value
        /// </summary>
        /// <param name="buttonProperty">the number of the additional function</param>
        /// <returns>True if the AdditionalInfo is initialized</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetAdditionalInfoOfControlFromButtonProperty(int buttonProperty)
        {
            int buttonProp;

            bool isDetected = this.BP_AdditionalInfo.GetAnalysedAdditionalInfo(buttonProperty);

            if (isDetected == true)
            {
                /// Test if Decoding correct
                buttonProp = this.BP_AdditionalInfo.GenerateButtonProperty();
                // The decoded flags are checked by regenerating the property. A mismatch is only
                // reported when DebugOutputEnabled is 1.
                if ((buttonProperty != buttonProp) && (Module1.DebugOutputEnabled == 1))
                {
                    string errMessage = "buttonProperty from DormeRio : %ld is different from generated butt.prop.: %ld \n";
                    // The %ld placeholders are not .NET format items, so string.Format leaves them
                    // as they are. actString is also never passed on.
                    string actString = string.Format(errMessage, buttonProperty, buttonProp);
                    ErrorMessage(null, "GenerateButtonProperty", "SetAdditionalInfoOfControlFromButtonProperty()");
                }
            }

            return isDetected;
        }

        /// <summary>
        /// Test if the variable of the Additional info class are initialised
        /// </summary>
        /// <returns>True if the class variables in the AdditionalInfo are initialized</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAdditionalInfoInitialized()
        {
            bool isInitialized = this.BP_AdditionalInfo.IsInitialized;

            GC.KeepAlive(this);
            return isInitialized;
        }

        /// <summary>
        /// Test if the "Normal" flag bit in Additional Info is on. 
        /// Control is one part of a group with exactly one control that must be selected.
        /// </summary>
        /// <returns>True if the feature Normal is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNormalOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Normal;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the CheckBox flag bit in Additional Info is on. 
        /// Control is a checkbox with value 0 or 1.
        /// </summary>
        /// <returns>True if the feature TpluCheckbox is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsCheckBoxOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_CheckBox;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the Radio_1 flag bit in Additional Info is on. 
        /// Control is part of a group of monadically connected controls in which at least one control must remain selected.
        /// </summary>
        /// <returns>True if the feature TpluRadio_1 is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsRadio_1On()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Radio_1;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the TextRadio flag bit in Additional Info is on. 
        /// Control is text, but shown as Textbutton.
        /// </summary>
        /// <returns>True if the feature TextRadio is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsTextRadioOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_TextRadio;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the InputBox flag bit in Additional Info is on. 
        /// Control will be an Inputbox later.
        /// </summary>
        /// <returns>True if the feature InputBox is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsInputBoxOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_InputBox;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the ListBox flag bit in Additional Info is on. 
        /// Control will be an Listbox later.
        /// </summary>
        /// <returns>True if the feature ListBox is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsListBoxOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_ListBox;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the GroupBox flag bit in Additional Info is on. 
        /// Control will be an GroupBox later.
        /// </summary>
        /// <returns>True if the feature GroupBox is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsGroupBoxOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_GroupBox;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the Formula flag bit in Additional Info is on. 
        /// Control is a computable formula field.
        /// </summary>
        /// <returns>True if the feature Formula is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFormulaOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Formula;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag ExternalResponse bit in Additional Info is on. 
        /// </summary>
        /// <returns>True if the feature ExtResponse is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsExternalResponseOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_ExternalResponse;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag ActivePage bit in Additional Info is on. 
        /// Control is part of a tabbed page group and is always active according to dormerio attribute
        /// </summary>
        /// <returns>True if the feature ActivePage is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsActivePageOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_ActivePage;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag ComboBox bit in Additional Info is on. 
        /// Control is ComboBox.
        /// </summary>
        /// <returns>True if the feature ComboBox is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsComboBoxOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_ComboBox;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag ExitButton bit in Additional Info is on. 
        /// Control is an EndButton, means the MessageNummer becomes 0, ADATA is void, then buttontest delivers DONE
        /// </summary>
        /// <returns>True if the feature ExitButton is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsExitButtonOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_ExitButton;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag sheet bit in Additional Info is on. 
        /// </summary>
        /// <returns>True if the feature Sheet is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsSheetOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Sheet;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag Invisible bit in Additional Info is on, n.i.
        /// </summary>
        /// <returns>True if the feature Invisible is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsInvisibleOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Invisible;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag Disabled bit in Additional Info is on.
        /// </summary>
        /// <returns>True if the feature Disabled is on</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDisabledOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Disabled;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag ScrollBar bit in Additional Info is on. 
        /// Control without arrowkey.
        /// </summary>
        /// <returns>True if the feature ScrollBar is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsScrollBarOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_ScrollBar;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag NextControl bit in Additional Info is on. 
        /// Control is default active.
        /// </summary>
        /// <returns>True if the feature NextControl is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNextControlOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_NextControl;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag Radio_2 bit in Additional Info is on. 
        /// Control is part of a group of monadically connected controls in which at least one control must remain selected.
        /// </summary>
        /// <returns>True if the feature Radio_2 is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsRadio_2On()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Radio_2;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag Picture bit in Additional Info is on. 
        /// Control enable to choose a picture.
        /// </summary>
        /// <returns>True if the feature Picture is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsPictureOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Picture;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag NextDialog bit in Additional Info is on. 
        /// Control jumps to the next dialog
        /// </summary>
        /// <returns>True if the feature NextDialog is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNextDialogOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_NextDialog;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag CustomMethod bit in Additional Info is on, n.i.
        /// This Method causes a change-event in plugin program
        /// </summary>
        /// <returns>True if the feature CustomMethod is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsCustomMethodOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_CustomMethod;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag WDrawstyle bit in Additional Info is on, n.i.
        /// </summary>
        /// <returns>True if the feature WDrawstyle is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsWDrawstyleOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_WDrawstyle;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag InvisibleCell bit in Additional Info is on, n.i.
        /// </summary>
        /// <returns>True if the feature InvisibleCell is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsInvisibleCellOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_InvisibleCell;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag AdditCellFlag bit in Additional Info is on, n.i.
        /// </summary>
        /// <returns>True if the feature AdditCellFlag is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAdditCellFlagOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_AdditCellFlag;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Test if the flag Pressed bit in Additional Info is on
        /// </summary>
        /// <returns>True if the feature Pressed is boosted</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsPressedOn()
        {
            bool flagBit = this.BP_AdditionalInfo.Flag_Pressed;

            GC.KeepAlive(this);
            return flagBit;
        }

        /// <summary>
        /// Copies the text into a new null-terminated native buffer; null gives null. The caller
        /// frees the buffer on the native heap (Module1.DeleteCharPointer).
        /// </summary>
        public static unsafe char* StringToChar(string @string)
        {
            if (@string == null)
                return null;
            char* strg = (char*)Module1.@new((ulong)(@string.Length + 1) * sizeof(char));
            for (int i = 0; i < @string.Length; i++)
                strg[i] = @string[i];
            strg[@string.Length] = '\0';
            return strg;
        }

        /// <summary>
        /// The pointer must refer to a null-terminated buffer, because new string(char*) reads up
        /// to the first '\0'.
        /// </summary>
        public static unsafe string CharToString(char* strg)
        {
            return new string(strg);
        }

        /// <summary>
        /// Returns a double value out of given string
        /// </summary>
        /// <param name="string">the text</param>
        /// <param name="isAutomaticUnitConversionRequired">In this case the conversion is performed outside the method.</param>
        /// <param name="isOk">true if the converting was successful</param>
        /// <returns>the double value</returns>
        public double GetVariableFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool isAutomaticUnitConversionRequired, ref bool isOk)
        {
            double outValue;
            object outClass;
            object outLong;

            int outPrecision = 0;
            outValue = 0.0;
            isOk = false;
            // The runtime precision is taken with imperial mode off, so ImperialPrecision is
            // ignored when parsing.
            string format = this.GetDormerioTypeFormat();
            // The returned format is discarded. Only outPrecision, which starts at 0, is used for
            // parsing.
            this.GetPrecisionInRuntime(format, ref outPrecision, false);

            switch (this.DataType)
            {
                case DataTypeEnum.DType_Int:
                    // The parser gets the dimension-factor flag so it can interpret length input.
                    // A null result means the text could not be parsed, and isOk stays false.
                    outLong = m_pStringConvertForwarder.GetObjectFromString(this.IsDimensionFactorOn, outPrecision, eInputMode.eInputModeFitPrecision,
                        0, @string);
                    if (outLong != null)
                    {
                        // This unboxing cast needs the parser to return a boxed double. A boxed
                        // int or long would throw InvalidCastException.
                        outValue = (double)outLong;

                        /// convert value back to dormerio conditions (mm to cm etc)
                        if ((this.IsDimensionFactorOn) && isAutomaticUnitConversionRequired)
                        {
                            double facL = this.m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                            outValue = facL * outValue;
                        }
                        isOk = true;
                    }
                    break;
                case DataTypeEnum.DType_Real:
                    outClass = m_pStringConvertForwarder.GetObjectFromString(this.IsDimensionFactorOn, outPrecision, eInputMode.eInputModeFitPrecision,
                        0, @string);
                    if (outClass != null)
                    {
                        outValue = (double)outClass;

                        /// convert value back to dormerio conditions (mm to cm etc)
                        if ((this.IsDimensionFactorOn) && isAutomaticUnitConversionRequired)
                        {
                            double facL = this.m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                            outValue = facL * outValue;
                        }
                        isOk = true;
                    }
                    break;
                default:
                    // Other data types are parsed without the dimension factor and never set isOk
                    // to true, even when parsing succeeds.
                    outClass = m_pStringConvertForwarder.GetObjectFromString(false, outPrecision, eInputMode.eInputModeFitPrecision,
                        0, @string);
                    if (outClass != null)
                    {
                        outValue = (double)outClass;
                    }
                    break;
            }

            GC.KeepAlive(this);
            return outValue;
        }

        /// <summary>
        /// The Dormerio format of the control in printf form: "%d" for integers, "%s" for texts
        /// and dates, otherwise the format type's code after the precision, e.g. "%.2F" for a
        /// float with precision 2 ("%F" while the precision is not set). Null while the format
        /// type is undefined.
        /// </summary>
        public string GetDormerioTypeFormat()
        {
            switch (this.FormatType)
            {
                case FormatTypeEnum.FormatType_Undefined:
                    return null;
                case FormatTypeEnum.FormatType_Integer:
                case FormatTypeEnum.FormatType_Short:
                    return "%d";
                case FormatTypeEnum.FormatType_Text:
                case FormatTypeEnum.FormatType_Date:
                    return "%s";
            }
            char code = this.ConvertFormatTypeToDormerio();
            string format = (this.Precision >= 0) ? ("%." + this.Precision.ToString(System.Globalization.CultureInfo.InvariantCulture) + code) : ("%" + code);
            GC.KeepAlive(this);
            return format;
        }

        /// <summary>
        /// The text of a value in the control's format, the counterpart of GetVariableFromString:
        /// with the dimension factor on and automatic conversion required, the value is first
        /// converted from Dormerio units (mm to cm etc) into the displayed unit. The host formatter
        /// formats with its current dimension settings.
        /// </summary>
        public unsafe string GetStringFromVariable(double value, [MarshalAs(UnmanagedType.U1)] bool isAutomaticUnitConversionRequired,
            eOutputFormat outputFormat, Dormerio.Formatter.DimensionSettings* dimensionSettings)
        {
            int outPrecision = 0;
            string format = this.GetPrecisionInRuntime(this.GetDormerioTypeFormat(), ref outPrecision, false);
            if (format == null)
                format = this.GetDormerioTypeFormat();
            if (format == null)
                return null;

            if ((this.IsDimensionFactorOn) && (isAutomaticUnitConversionRequired == true))
            {
                double facL = this.m_pControlPropertyForwarder.GetActualUnitConverterForLength();
                value = value / facL;
            }
            string result = m_pStringConvertForwarder.StringFormat(format, value, !this.IsDimensionFactorOn);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Cut the end of the text and return an adjoin new string if lenght is to long or clean the end of string if inputstring contains spaces
        /// </summary>
        /// <param name="newStrg">the new string from Inputform</param>
        /// <returns></returns>
        public string CorrectString(string newStrg)
        {
            int count;
            int count2;
            // Closing braces are stripped before the length check, so a trailing '}' never counts
            // against TextLength and is removed even when DataType is not DType_String.
            newStrg = newStrg.TrimEnd('}');
            if (this.DataType == DataTypeEnum.DType_String)
            {
                // Only over-long strings are cut. A string at or below TextLength keeps its
                // content and just loses trailing spaces further down.
                if (newStrg.Length > this.TextLength)
                {
                    // Remove(TextLength) keeps the first TextLength characters. For example, with
                    // TextLength 5, "abcdefgh" becomes "abcde".
                    newStrg = newStrg.Remove(this.TextLength);
                    char[] chars = newStrg.ToCharArray();

                    count2 = 0;
                    count = 0;
                    // With TextLength 0 or less, the character scan is skipped, because the
                    // do/while would otherwise read chars[0] of an empty array.
                    if (0 < this.TextLength)
                    {
                        do
                        {
                            char ch = chars[count];
                            // CompareTo(' ') is zero only for a space, so count2 stays 0 only when
                            // every kept character is a space.
                            count2 = count2 + Math.Abs(ch.CompareTo(' '));
                            count = count + 1;
                        } while (count < this.TextLength);
                        if (count2 == 0)
                        {
                            // Remove(0) empties the string. A truncated text made only of spaces
                            // becomes "" instead of a run of blanks.
                            newStrg = newStrg.Remove(0);
                        }

                    }
                }
                /// erase spaces at the end of string in textbox
                char[] trimChars = { ' ' };
                // Trailing spaces are trimmed after truncation, so "ab   cd" cut at 4 gives "ab "
                // and then "ab".
                newStrg = newStrg.TrimEnd(trimChars);
            }
            
            GC.KeepAlive(this);
            return newStrg;
        }

        /// <summary>
        /// Process the DoubleValue in correct relation to Dormerio Internal Values
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Double-value</returns>
        protected object CorrectObject(object value)
        {
            // Conversion uses the invariant culture, so string values must use '.' as the decimal
            // separator whatever the user's locale. For example, "1.5" gives 1.5.
            double newValue = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // The double is boxed again so callers receive an object holding a double, whatever
            // type came in.
            object outValue =  newValue;

            GC.KeepAlive(this);
            return outValue;	        
        }

    }
}
