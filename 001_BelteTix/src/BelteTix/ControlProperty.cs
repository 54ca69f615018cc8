namespace BelteTix
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represent the content of one dialog box control (PythonPart control).
    /// </summary>
    public partial class ControlProperty : DependencyObject
    {
        /// <summary>
        /// Both forwarders are created in the constructor before InitByDefault runs, and each
        /// instance keeps its own pair.
        /// </summary>
        NativeCallForwarders.ControlPropertyForwarder m_pControlPropertyForwarder;
        NativeCallForwarders.StringConvertForwarder m_pStringConvertForwarder;

        #region dependency properties

        ///<summary>Was the class successfully initialized?</summary>
        public static readonly DependencyProperty IsInitializedProperty = DependencyProperty.Register("IsInitialized", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>The next input field after input in a numeric input field - return is pressed.</summary>
        public static readonly DependencyProperty NextControlANrProperty = DependencyProperty.Register("NextControlANr", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        ///<summary>The next input field after input in a numeric input field with separator - return is pressed.</summary>
        public static readonly DependencyProperty NextControlBNrProperty = DependencyProperty.Register("NextControlBNr", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        ///<summary>Text behind an output field.</summary>
        public static readonly DependencyProperty TailTextProperty = DependencyProperty.Register("TailText", typeof(string), typeof(ControlProperty), new PropertyMetadata(string.Empty));
        ///<summary>An input field can have a label that will be displayed in front of or above the input field.</summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(ControlProperty), new PropertyMetadata(string.Empty));
        ///<summary>A variable contents can be used with translation to define a behaviour.</summary>
        public static readonly DependencyProperty InvisibleText1Property = DependencyProperty.Register("InvisibleText1", typeof(string), typeof(ControlProperty), new PropertyMetadata(string.Empty));
        ///<summary>A variable contents can be used with translation to define a behaviour.</summary>
        public static readonly DependencyProperty InvisibleText2Property = DependencyProperty.Register("InvisibleText2", typeof(string), typeof(ControlProperty), new PropertyMetadata(string.Empty));
        ///<summary>Text in front of an output field.</summary>
        public static readonly DependencyProperty FrontTextSequenceProperty = DependencyProperty.Register("FrontTextSequence", typeof(string), typeof(ControlProperty), new PropertyMetadata(string.Empty));
        ///<summary>Text behind an output field.</summary>
        public static readonly DependencyProperty EndTextSequenceProperty = DependencyProperty.Register("EndTextSequence", typeof(string), typeof(ControlProperty), new PropertyMetadata(string.Empty));
        ///<summary>The format type specifies in what format the input and output shall be shown.</summary>
        public static readonly DependencyProperty FormatTypeProperty = DependencyProperty.Register("FormatType", typeof(ControlProperty.FormatTypeEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.FormatTypeEnum.FormatType_Undefined));
        ///<summary>The character of a button: a standard button, a method button, a text button or a 19th button.</summary>
        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(ControlProperty.ButtonStyleEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.ButtonStyleEnum.BStyle_Undefined));
        ///<summary>The data type specifies whether the control shall be of type integer, float, numeric, string or date. The data type depends on the format type parameter.</summary>
        public static readonly DependencyProperty DataTypeProperty = DependencyProperty.Register("DataType", typeof(ControlProperty.DataTypeEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.DataTypeEnum.DType_Undefined));
        ///<summary>Different kinds of frames around an input.</summary>
        public static readonly DependencyProperty TextFrameTypeProperty = DependencyProperty.Register("TextFrameType", typeof(ControlProperty.TextFrameTypeEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.TextFrameTypeEnum.TextFrameType_NoFrame));
        ///<summary>Text alignment left, right, center for input and output text.</summary>
        public static readonly DependencyProperty TextAlignmentTypeProperty = DependencyProperty.Register("TextAlignmentType", typeof(TextAlignment), typeof(ControlProperty), new PropertyMetadata(TextAlignment.Center));
        ///<summary>Bounded Keys specifies a group of parameters that represent an interface for method management.</summary>
        public static readonly DependencyProperty BoundedMethodsKeyProperty = DependencyProperty.Register("BoundedMethodsKey", typeof(int[]), typeof(ControlProperty), new PropertyMetadata(new int[] { }, OnBoundedMethodKeyChanged));
        /// <summary>
        /// Count of elements taken from the last BoundedMethodsKey array that was unpacked. It also
        /// acts as the gate in OnBoundedMethodKeyChanged: while it is nonzero, new key arrays are
        /// not unpacked, so it must be set back to 0 (InitByDefault does this) before a new array
        /// can take effect.
        /// </summary>
        public static readonly DependencyProperty BMK_LengthProperty = DependencyProperty.Register("BMK_Length", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        /// <summary>
        /// Filled from element 0 of the key array through ConvertBKMDataTypeFromDormerio. The
        /// metadata default is BMK_DataType_Undefined, but InitByDefault sets BMK_DataType_Empty,
        /// so a newly constructed instance reports Empty.
        /// </summary>
        public static readonly DependencyProperty BMK_DataTypeProperty = DependencyProperty.Register("BMK_DataType", typeof(ControlProperty.BMK_DataTypeEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.BMK_DataTypeEnum.BMK_DataType_Undefined));
        /// <summary>
        /// Filled from element 1 of the key array, and only when the array has at least two
        /// elements.
        /// </summary>
        public static readonly DependencyProperty BMK_DataLengthProperty = DependencyProperty.Register("BMK_DataLength", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        /// <summary>
        /// Filled from element 2 of the key array, and only when the array has at least three
        /// elements.
        /// </summary>
        public static readonly DependencyProperty BMK_InitialisFunctionNrProperty = DependencyProperty.Register("BMK_InitialisFunctionNr", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        /// <summary>
        /// Filled from element 3 of the key array, and only when the array has at least four
        /// elements.
        /// </summary>
        public static readonly DependencyProperty BMK_ActionFunctionNrProperty = DependencyProperty.Register("BMK_ActionFunctionNr", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        /// <summary>
        /// Filled from element 4 of the key array, and only when the array has at least five
        /// elements.
        /// </summary>
        public static readonly DependencyProperty BMK_ResponseFunctionNrProperty = DependencyProperty.Register("BMK_ResponseFunctionNr", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        /// <summary>
        /// Filled from element 5 of the key array, and only when the array has at least six
        /// elements.
        /// </summary>
        public static readonly DependencyProperty BMK_TimeValidityIndexProperty = DependencyProperty.Register("BMK_TimeValidityIndex", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        /// <summary>
        /// Filled from element 6 of the key array, and only when the array has at least seven
        /// elements. Element 7 goes to BMK_DrawMethodNumber, and any further elements are counted
        /// in BMK_Length but not stored.
        /// </summary>
        public static readonly DependencyProperty BMK_FunctionRunTypeNrProperty = DependencyProperty.Register("BMK_FunctionRunTypeNr", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        ///<summary>Draw method number for tile popup list.</summary>
        public static readonly DependencyProperty BMK_DrawMethodNumberProperty = DependencyProperty.Register("BMK_DrawMethodNumber", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        ///<summary>A character or behaviour is assigned to a button with this parameter.</summary>
        public static readonly DependencyProperty ButtonAttributeProperty = DependencyProperty.Register("ButtonAttribute", typeof(ControlProperty.ButtonAttrEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.ButtonAttrEnum.ATTRNR_DEFAULT));
        ///<summary>The button attribute number, if it is not one of the defined button attributes.</summary>
        public static readonly DependencyProperty ButtonAttributeCustomNumberProperty = DependencyProperty.Register("ButtonAttributeCustomNumber", typeof(int), typeof(ControlProperty), new PropertyMetadata(0));
        ///<summary>Value for dimension conversion.
        ///Possible values: 0.mm, 1.cm, 2.dm, 3.m, 4.dm², 6.m², 9.m³</summary>
        public static readonly DependencyProperty DisplayedDimensionTypeProperty = DependencyProperty.Register("DisplayedDimensionType", typeof(ControlProperty.DisplayedDimensionTypeEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.DisplayedDimensionTypeEnum.DimType_No));
        ///<summary>Lower input limit value.</summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(object), typeof(ControlProperty), new PropertyMetadata());
        ///<summary>Upper input limit value.</summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(object), typeof(ControlProperty), new PropertyMetadata());
        ///<summary>Start value of the input field.</summary>
        public static readonly DependencyProperty DefaultValueProperty = DependencyProperty.Register("DefaultValue", typeof(object), typeof(ControlProperty), new PropertyMetadata());
        /// <summary>
        /// Plain flag with no change callback or coercion, so any bool written is kept as given.
        /// InitByDefault resets it to false.
        /// </summary>
        public static readonly DependencyProperty IsDimensionFactorOnProperty = DependencyProperty.Register("IsDimensionFactorOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Skip control if value is zero.</summary>
        public static readonly DependencyProperty NullIsNotDisplayedOnProperty = DependencyProperty.Register("NullIsNotDisplayedOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Switch on dimension text at the end of a dimenison.</summary>
        public static readonly DependencyProperty DimensionIsDisplayedOnProperty = DependencyProperty.Register("DimensionIsDisplayedOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Hide control if value of InvisibleText1 is >0.</summary>
        public static readonly DependencyProperty InvisibleText1IsDisplayedOnProperty = DependencyProperty.Register("InvisibleText1IsDisplayedOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        /// <summary>
        /// -1 is both the metadata default and the value InitByDefault restores. Precision and
        /// ImperialPrecision start from the same -1.
        /// </summary>
        public static readonly DependencyProperty TextLengthProperty = DependencyProperty.Register("TextLength", typeof(int), typeof(ControlProperty), new PropertyMetadata(-1));
        ///<summary>Number of decimal places of display</summary>
        public static readonly DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision", typeof(int), typeof(ControlProperty), new PropertyMetadata(-1));
        ///<summary>Number of decimal places of display in FeetInch</summary>
        public static readonly DependencyProperty ImperialPrecisionProperty = DependencyProperty.Register("ImperialPrecision", typeof(int), typeof(ControlProperty), new PropertyMetadata(-1));
        ///<summary>Contents of the input and output field as a string.</summary>
        public static readonly DependencyProperty DisplayedSValProperty = DependencyProperty.Register("DisplayedSVal", typeof(string), typeof(ControlProperty), new PropertyMetadata());
        ///<summary>Contents of the input and output field as double number.</summary>
        public static readonly DependencyProperty DisplayedDValProperty = DependencyProperty.Register("DisplayedDVal", typeof(object), typeof(ControlProperty), new PropertyMetadata());
        ///<summary>Contents of the input and output field as integer.</summary>
        public static readonly DependencyProperty DisplayedIValProperty = DependencyProperty.Register("DisplayedIVal", typeof(object), typeof(ControlProperty), new PropertyMetadata());
        ///<summary>Factor, if the user does not input the dimension.</summary>
        public static readonly DependencyProperty DimensionFactorTypeProperty = DependencyProperty.Register("DimensionFactorType", typeof(ControlProperty.DimensionFactorTypeEnum), typeof(ControlProperty), new PropertyMetadata(ControlProperty.DimensionFactorTypeEnum.DimensionFactorType_Undefined));
        ///<summary>Algebraic sign + or - is displayed on the outside of the output field.</summary>
        public static readonly DependencyProperty AlgebraicSignOnProperty = DependencyProperty.Register("AlgebraicSignOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Superscript numbers are displayed on the outside of the output field, such as 10.2432^3.</summary>
        public static readonly DependencyProperty SuperscriptSignOnProperty = DependencyProperty.Register("SuperscriptSignOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Show ending zeros in floating point number displays. For instance if the output shall be displayed 5.0000.</summary>
        public static readonly DependencyProperty RemoveEndingZeroOnProperty = DependencyProperty.Register("RemoveEndingZeroOn", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Out of range error.</summary>
        public static readonly DependencyProperty FolgeIsOutOfRangeProperty = DependencyProperty.Register("FolgeIsOutOfRange", typeof(bool), typeof(ControlProperty), new PropertyMetadata(false));
        ///<summary>Additional information for calling button-pressing commands and values of options (toggle buttons).</summary>
        public static readonly DependencyProperty BP_AdditionalInfoProperty = DependencyProperty.Register("BP_AdditionalInfo", typeof(AdditionalInfo), typeof(ControlProperty), new PropertyMetadata(null));
        #endregion

        /// <summary>
        /// Private field, not a dependency property, so changes to it are not seen by bindings or
        /// property callbacks. InitByDefault sets it to -1.
        /// </summary>
        int m_ablaufNum; // Ablaufnummer
        /// <summary>
        /// Same as m_ablaufNum: a private field that InitByDefault sets to -1.
        /// </summary>
        int m_bereichNum; // Bereichsnummer

        /// <summary>
        /// Gets or sets an indicating value whether the class was successfully initialized.
        /// </summary>
        public bool IsInitialized
        {
            // No method here sets this to true; InitByDefault puts it back to false.
            get { return (bool)this.GetValue(ControlProperty.IsInitializedProperty); }
            // SetValue rejects any value that is not a bool, so the cast in the getter always
            // finds the registered type.
            set { this.SetValue(ControlProperty.IsInitializedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the next input field after input in a numeric input field - return is pressed.
        /// </summary>
        public int NextControlANr
        {
            // Starts at 0 and is reset to 0 by InitByDefault.
            get { return (int)this.GetValue(ControlProperty.NextControlANrProperty); }
            set { this.SetValue(ControlProperty.NextControlANrProperty, value); }
        }

        /// <summary>
        /// Gets or sets the next input field after input in a numeric input field with separator - return is pressed.
        /// </summary>
        public int NextControlBNr
        {
            // Starts at 0 and is reset to 0 by InitByDefault, the same as NextControlANr.
            get { return (int)this.GetValue(ControlProperty.NextControlBNrProperty); }
            set { this.SetValue(ControlProperty.NextControlBNrProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text behind an output field.
        /// </summary>
        public string TailText
        {
            // The metadata default is string.Empty, but InitByDefault writes null, so after
            // construction this getter returns null rather than an empty string. The same holds
            // for Label, InvisibleText1, InvisibleText2, FrontTextSequence and EndTextSequence.
            get { return (string)this.GetValue(ControlProperty.TailTextProperty); }
            set { this.SetValue(ControlProperty.TailTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the label that will be displayed in front of or above the input field.
        /// </summary>
        public string Label
        {
            // Returns null after construction because InitByDefault overrides the empty-string
            // default.
            get { return (string)this.GetValue(ControlProperty.LabelProperty); }
            set { this.SetValue(ControlProperty.LabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the variable contents with can be used with translation to define a behaviour. See InvisibleText.
        /// </summary>
        public string InvisibleText1
        {
            // Returns null after construction because InitByDefault overrides the empty-string
            // default.
            get { return (string)this.GetValue(ControlProperty.InvisibleText1Property); }
            set { this.SetValue(ControlProperty.InvisibleText1Property, value); }
        }

        /// <summary>
        /// Gets or sets the variable contents with can be used with translation to define a behaviour. See InvisibleText.
        /// </summary>
        public string InvisibleText2
        {
            // Returns null after construction because InitByDefault overrides the empty-string
            // default.
            get { return (string)this.GetValue(ControlProperty.InvisibleText2Property); }
            set { this.SetValue(ControlProperty.InvisibleText2Property, value); }
        }

        /// <summary>
        /// Gets or sets the text in front of an output field.
        /// </summary>
        public string FrontTextSequence
        {
            // Returns null after construction because InitByDefault overrides the empty-string
            // default.
            get { return (string)this.GetValue(ControlProperty.FrontTextSequenceProperty); }
            set { this.SetValue(ControlProperty.FrontTextSequenceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text behind an output field.
        /// </summary>
        public string EndTextSequence
        {
            // Returns null after construction because InitByDefault overrides the empty-string
            // default.
            get { return (string)this.GetValue(ControlProperty.EndTextSequenceProperty); }
            set { this.SetValue(ControlProperty.EndTextSequenceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format type of the input and output.
        /// </summary>
        public ControlProperty.FormatTypeEnum FormatType
        {
            // ConvertFormatTypeFromDormerio writes through this setter, and
            // ConvertFormatTypeToDormerio reads the value back through this getter.
            get { return (ControlProperty.FormatTypeEnum)this.GetValue(ControlProperty.FormatTypeProperty); }
            set { this.SetValue(ControlProperty.FormatTypeProperty, value); }
        }

        /// <summary>
        /// Written by ConvertButtonStyleFromDormerio and read by ConvertButtonStyleToDormerio.
        /// BStyle_Undefined makes the writer produce a space character.
        /// </summary>
        public ControlProperty.ButtonStyleEnum ButtonStyle
        {
            get { return (ControlProperty.ButtonStyleEnum)this.GetValue(ControlProperty.ButtonStyleProperty); }
            set { this.SetValue(ControlProperty.ButtonStyleProperty, value); }
        }

        public ControlProperty.DataTypeEnum DataType
        {
            // Starts as DType_Undefined. Nothing in this class derives it from FormatType, so it
            // has to be set separately.
            get { return (ControlProperty.DataTypeEnum)this.GetValue(ControlProperty.DataTypeProperty); }
            set { this.SetValue(ControlProperty.DataTypeProperty, value); }
        }

        public ControlProperty.TextFrameTypeEnum TextFrameType
        {
            // Starts as TextFrameType_NoFrame, both in the metadata and after InitByDefault.
            get { return (ControlProperty.TextFrameTypeEnum)this.GetValue(ControlProperty.TextFrameTypeProperty); }
            set { this.SetValue(ControlProperty.TextFrameTypeProperty, value); }
        }

        public TextAlignment TextAlignmentType
        {
            // Starts as TextAlignment.Center, both in the metadata and after InitByDefault.
            get { return (TextAlignment)this.GetValue(ControlProperty.TextAlignmentTypeProperty); }
            set { this.SetValue(ControlProperty.TextAlignmentTypeProperty, value); }
        }

        public int[] BoundedMethodsKey
        {
            // Assigning a different array instance triggers OnBoundedMethodKeyChanged. Assigning
            // the same instance again, even after changing its elements, does not, because the
            // value is compared by reference.
            get { return (int[])this.GetValue(ControlProperty.BoundedMethodsKeyProperty); }
            // Assigning null is accepted by SetValue, but the change callback then throws
            // ArgumentException.
            set { this.SetValue(ControlProperty.BoundedMethodsKeyProperty, value); }
        }

        public int BMK_Length
        {
            // Written by the change callback with the key array's length, and reset to 0 by
            // InitByDefault.
            get { return (int)this.GetValue(ControlProperty.BMK_LengthProperty); }
            set { this.SetValue(ControlProperty.BMK_LengthProperty, value); }
        }

        public ControlProperty.BMK_DataTypeEnum BMK_DataType
        {
            // The setter accepts any BMK_DataTypeEnum value. The callback sets it from element 0
            // of the key array.
            get { return (ControlProperty.BMK_DataTypeEnum)this.GetValue(ControlProperty.BMK_DataTypeProperty); }
            set { this.SetValue(ControlProperty.BMK_DataTypeProperty, value); }
        }

        public int BMK_DataLength
        {
            get { return (int)this.GetValue(ControlProperty.BMK_DataLengthProperty); }
            set { this.SetValue(ControlProperty.BMK_DataLengthProperty, value); }
        }

        public int BMK_InitialisFunctionNr
        {
            get { return (int)this.GetValue(ControlProperty.BMK_InitialisFunctionNrProperty); }
            set { this.SetValue(ControlProperty.BMK_InitialisFunctionNrProperty, value); }
        }

        public int BMK_ActionFunctionNr
        {
            get { return (int)this.GetValue(ControlProperty.BMK_ActionFunctionNrProperty); }
            set { this.SetValue(ControlProperty.BMK_ActionFunctionNrProperty, value); }
        }

        public int BMK_ResponseFunctionNr
        {
            get { return (int)this.GetValue(ControlProperty.BMK_ResponseFunctionNrProperty); }
            set { this.SetValue(ControlProperty.BMK_ResponseFunctionNrProperty, value); }
        }

        public int BMK_TimeValidityIndex
        {
            get { return (int)this.GetValue(ControlProperty.BMK_TimeValidityIndexProperty); }
            set { this.SetValue(ControlProperty.BMK_TimeValidityIndexProperty, value); }
        }

        public int BMK_FunctionRunTypeNr
        {
            get { return (int)this.GetValue(ControlProperty.BMK_FunctionRunTypeNrProperty); }
            set { this.SetValue(ControlProperty.BMK_FunctionRunTypeNrProperty, value); }
        }

        public int BMK_DrawMethodNumber
        {
            get { return (int)this.GetValue(ControlProperty.BMK_DrawMethodNumberProperty); }
            set { this.SetValue(ControlProperty.BMK_DrawMethodNumberProperty, value); }
        }

        public ControlProperty.ButtonAttrEnum ButtonAttribute
        {
            get { return (ControlProperty.ButtonAttrEnum)this.GetValue(ControlProperty.ButtonAttributeProperty); }
            set { this.SetValue(ControlProperty.ButtonAttributeProperty, value); }
        }

        public int ButtonAttributeCustomNumber
        {
            // Only used when ButtonAttribute is ATTRNR_CUSTOM_NUMBER.
            // ConvertButtonAttributeFromDormerio fills it from a positive number that matches no
            // enum member, and ConvertButtonAttributeToDormerio reads it back.
            get { return (int)this.GetValue(ControlProperty.ButtonAttributeCustomNumberProperty); }
            set { this.SetValue(ControlProperty.ButtonAttributeCustomNumberProperty, value); }
        }

        public ControlProperty.DisplayedDimensionTypeEnum DisplayedDimensionType
        {
            // Only the codes 0, 1, 2, 3, 4, 6 and 9 map to a member on input. Any other code
            // leaves DimType_No.
            get { return (ControlProperty.DisplayedDimensionTypeEnum)this.GetValue(ControlProperty.DisplayedDimensionTypeProperty); }
            set { this.SetValue(ControlProperty.DisplayedDimensionTypeProperty, value); }
        }

        public object MinValue
        {
            // Writes store the given object as is; only reads pass through CorrectObject. MaxValue
            // and DefaultValue work the same way.
            get { return CorrectObject(this.GetValue(ControlProperty.MinValueProperty)); }
            set { this.SetValue(ControlProperty.MinValueProperty, value); }
        }

        public object MaxValue
        {
            // The getter also goes through CorrectObject, as MinValue does.
            get { return CorrectObject(this.GetValue(ControlProperty.MaxValueProperty)); }
            set { this.SetValue(ControlProperty.MaxValueProperty, value); }
        }

        public object DefaultValue
        {
            // The getter also goes through CorrectObject, as MinValue does.
            get { return CorrectObject(this.GetValue(ControlProperty.DefaultValueProperty)); }
            set { this.SetValue(ControlProperty.DefaultValueProperty, value); }
        }

        public bool IsDimensionFactorOn
        {
            get { return (bool)this.GetValue(ControlProperty.IsDimensionFactorOnProperty); }
            set { this.SetValue(ControlProperty.IsDimensionFactorOnProperty, value); }
        }

        public bool NullIsNotDisplayedOn
        {
            get { return (bool)this.GetValue(ControlProperty.NullIsNotDisplayedOnProperty); }
            set { this.SetValue(ControlProperty.NullIsNotDisplayedOnProperty, value); }
        }

        public bool DimensionIsDisplayedOn
        {
            get { return (bool)this.GetValue(ControlProperty.DimensionIsDisplayedOnProperty); }
            set { this.SetValue(ControlProperty.DimensionIsDisplayedOnProperty, value); }
        }

        public bool InvisibleText1IsDisplayedOn
        {
            get { return (bool)this.GetValue(ControlProperty.InvisibleText1IsDisplayedOnProperty); }
            set { this.SetValue(ControlProperty.InvisibleText1IsDisplayedOnProperty, value); }
        }

        public int TextLength
        {
            // An int property, so SetValue rejects null. Use -1, the starting value, instead.
            get { return (int)this.GetValue(ControlProperty.TextLengthProperty); }
            set { this.SetValue(ControlProperty.TextLengthProperty, value); }
        }

        public int Precision
        {
            get { return (int)this.GetValue(ControlProperty.PrecisionProperty); }
            set { this.SetValue(ControlProperty.PrecisionProperty, value); }
        }

        public int ImperialPrecision
        {
            get { return (int)this.GetValue(ControlProperty.ImperialPrecisionProperty); }
            set { this.SetValue(ControlProperty.ImperialPrecisionProperty, value); }
        }

        public string DisplayedSVal
        {
            // The metadata gives no explicit default, so the value is null until something is
            // assigned, and InitByDefault sets it back to null.
            get { return (string)this.GetValue(ControlProperty.DisplayedSValProperty); }
            set { this.SetValue(ControlProperty.DisplayedSValProperty, value); }
        }

        public object DisplayedDVal
        {
            // Unlike MinValue, MaxValue and DefaultValue, this getter returns the stored object
            // without going through CorrectObject.
            get { return this.GetValue(ControlProperty.DisplayedDValProperty); }
            set { this.SetValue(ControlProperty.DisplayedDValProperty, value); }
        }

        public object DisplayedIVal
        {
            // Also returned raw, without CorrectObject, and null after InitByDefault.
            get { return this.GetValue(ControlProperty.DisplayedIValProperty); }
            set { this.SetValue(ControlProperty.DisplayedIValProperty, value); }
        }

        public ControlProperty.DimensionFactorTypeEnum DimensionFactorType
        {
            // Starts as DimensionFactorType_Undefined, both in the metadata and after
            // InitByDefault.
            get { return (ControlProperty.DimensionFactorTypeEnum)this.GetValue(ControlProperty.DimensionFactorTypeProperty); }
            set { this.SetValue(ControlProperty.DimensionFactorTypeProperty, value); }
        }

        public bool AlgebraicSignOn
        {
            get { return (bool)this.GetValue(ControlProperty.AlgebraicSignOnProperty); }
            set { this.SetValue(ControlProperty.AlgebraicSignOnProperty, value); }
        }

        public bool SuperscriptSignOn
        {
            get { return (bool)this.GetValue(ControlProperty.SuperscriptSignOnProperty); }
            set { this.SetValue(ControlProperty.SuperscriptSignOnProperty, value); }
        }

        public bool RemoveEndingZeroOn
        {
            get { return (bool)this.GetValue(ControlProperty.RemoveEndingZeroOnProperty); }
            set { this.SetValue(ControlProperty.RemoveEndingZeroOnProperty, value); }
        }

        public bool FolgeIsOutOfRange
        {
            // Starts false and is reset to false by InitByDefault.
            get { return (bool)this.GetValue(ControlProperty.FolgeIsOutOfRangeProperty); }
            set { this.SetValue(ControlProperty.FolgeIsOutOfRangeProperty, value); }
        }

        public AdditionalInfo BP_AdditionalInfo
        {
            // The constructor assigns a new AdditionalInfo after InitByDefault, so a constructed
            // instance starts with a non-null value here.
            get { return (AdditionalInfo)this.GetValue(ControlProperty.BP_AdditionalInfoProperty); }
            // Assigning null through this wrapper is ignored and the previous object stays. Only a
            // direct SetValue or ClearValue on the dependency property can remove it.
            set { if (value != null) this.SetValue(ControlProperty.BP_AdditionalInfoProperty, value); }
        }

        /// <summary>
        /// Change callback for BoundedMethodsKey. It unpacks the array into BMK_Length and the
        /// individual BMK_* properties. It does nothing in design mode or when BMK_Length is
        /// already nonzero. For example, {3, 10, 1, 2, 0, 5} sets BMK_Length to 6, derives
        /// BMK_DataType from 3, and sets BMK_DataLength to 10, BMK_InitialisFunctionNr to 1,
        /// BMK_ActionFunctionNr to 2, BMK_ResponseFunctionNr to 0 and BMK_TimeValidityIndex to 5.
        /// BMK_FunctionRunTypeNr and BMK_DrawMethodNumber keep their earlier values.
        /// </summary>
        public static void OnBoundedMethodKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // In a designer host the callback leaves all BMK_* properties untouched.
            if (!DesignerProperties.GetIsInDesignMode(d))
            {
                // A nonzero BMK_Length means an earlier array has already been unpacked. Later
                // arrays are then stored in BoundedMethodsKey but not spread into the BMK_*
                // properties.
                if (Convert.ToInt32(d.GetValue(ControlProperty.BMK_LengthProperty)) != 0)
                {
                    return;
                }

                // The property is registered as int[], so only null reaches the exception below.
                // That happens when null is assigned.
                int[] bMethodsKey = e.NewValue as int[];

                if (bMethodsKey == null)
                {
                    throw new System.ArgumentException("BoundedMethodsKey must be of type array<int>");
                }

                int length = bMethodsKey.Length;

                // An empty array, such as the registered default that ClearValue restores, leaves
                // every BMK_* property as it was.
                if (length <= 0)
                {
                    return;
                }

                // BMK_Length is written first, so this instance is gated against further unpacking
                // from here on, even if a later step throws.
                d.SetValue(ControlProperty.BMK_LengthProperty, length);

                if (bMethodsKey.Length > 0)
                {
                    // ConvertBKMDataTypeFromDormerio is an instance method, so a temporary
                    // ControlProperty is built to call it. That runs the full constructor,
                    // forwarders and InitByDefault included, on every unpack. Only the returned
                    // enum is written to d.
                    ControlProperty ctrlProps = new ControlProperty();
                    if (ctrlProps != null)
                    {
                        d.SetValue(ControlProperty.BMK_DataTypeProperty, ctrlProps.ConvertBKMDataTypeFromDormerio(bMethodsKey[0]));
                    }
                }

                // Each later index is guarded separately, so a short array fills only the leading
                // BMK_* properties and leaves the rest at their current values.
                if (bMethodsKey.Length > 1)
                {
                    d.SetValue(ControlProperty.BMK_DataLengthProperty, bMethodsKey[1]);
                }

                if (bMethodsKey.Length > 2)
                {
                    d.SetValue(ControlProperty.BMK_InitialisFunctionNrProperty, bMethodsKey[2]);
                }

                if (bMethodsKey.Length > 3)
                {
                    d.SetValue(ControlProperty.BMK_ActionFunctionNrProperty, bMethodsKey[3]);
                }

                if (bMethodsKey.Length > 4)
                {
                    d.SetValue(ControlProperty.BMK_ResponseFunctionNrProperty, bMethodsKey[4]);
                }

                if (bMethodsKey.Length > 5)
                {
                    d.SetValue(ControlProperty.BMK_TimeValidityIndexProperty, bMethodsKey[5]);
                }

                if (bMethodsKey.Length > 6)
                {
                    d.SetValue(ControlProperty.BMK_FunctionRunTypeNrProperty, bMethodsKey[6]);
                }

                if (bMethodsKey.Length > 7)
                {
                    d.SetValue(ControlProperty.BMK_DrawMethodNumberProperty, bMethodsKey[7]);
                }
            }
        }
        #region Constructors

        /// <summary>
        /// The forwarders are created first. InitByDefault then resets every dependency property
        /// and the two private fields, and AdditionalInfo is assigned last because InitByDefault
        /// does not touch it.
        /// </summary>
        public ControlProperty()
        {
            m_pControlPropertyForwarder = new NativeCallForwarders.ControlPropertyForwarder();
            m_pStringConvertForwarder = new NativeCallForwarders.StringConvertForwarder();
            this.InitByDefault();
            this.BP_AdditionalInfo = new AdditionalInfo();
        }
        #endregion

        /// <summary>
        /// Puts the instance back into its starting state. Most values match the metadata defaults,
        /// but the text properties become null instead of empty strings, and BMK_DataType becomes
        /// Empty instead of Undefined. BP_AdditionalInfo is left as it is, so an existing object
        /// survives a reset.
        /// </summary>
        public void InitByDefault()
        {
            this.IsInitialized = false;

            this.IsDimensionFactorOn = false;
            this.NullIsNotDisplayedOn = false;
            this.DimensionIsDisplayedOn = false;
            this.InvisibleText1IsDisplayedOn = false;

            // Neither private field has a dependency-property default, so -1 is set explicitly on
            // every reset.
            this.m_ablaufNum = -1;
            this.m_bereichNum = -1;

            this.TextLength = -1;
            this.Precision = -1;
            this.ImperialPrecision = -1;

            this.NextControlANr = 0;
            this.NextControlBNr = 0;

            this.FolgeIsOutOfRange = false;

            this.AlgebraicSignOn = false;
            this.SuperscriptSignOn = false;
            this.RemoveEndingZeroOn = false;

            this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Undefined;
            this.ButtonStyle = ControlProperty.ButtonStyleEnum.BStyle_Undefined;
            this.DataType = ControlProperty.DataTypeEnum.DType_Undefined;
            this.ButtonAttribute = ControlProperty.ButtonAttrEnum.ATTRNR_DEFAULT;
            this.ButtonAttributeCustomNumber = 0;
            this.DisplayedDimensionType = ControlProperty.DisplayedDimensionTypeEnum.DimType_No;

            this.TextFrameType = ControlProperty.TextFrameTypeEnum.TextFrameType_NoFrame;
            this.TextAlignmentType = TextAlignment.Center;
            this.DimensionFactorType = ControlProperty.DimensionFactorTypeEnum.DimensionFactorType_Undefined;

            // These properties are declared as object, so null is accepted here. Through the
            // wrappers, reads of the first three then go through CorrectObject.
            this.MinValue = null;
            this.MaxValue = null;
            this.DefaultValue = null;

            // The display values become null, matching their unset metadata default.
            this.DisplayedSVal = null;
            this.DisplayedDVal = null;
            this.DisplayedIVal = null;

            this.TailText = null;
            this.Label = null;

            this.InvisibleText1 = null;
            this.InvisibleText2 = null;

            this.FrontTextSequence = null;
            this.EndTextSequence = null;

            // ClearValue restores the shared empty-array default. If a non-empty array was set
            // before, this raises the change callback with the empty array. BMK_Length is still
            // nonzero at that moment, so the callback returns early, and the next line then
            // reopens the gate for the next key array.
            this.ClearValue(ControlProperty.BoundedMethodsKeyProperty);
            this.BMK_Length = 0;
            this.BMK_DataType = ControlProperty.BMK_DataTypeEnum.BMK_DataType_Empty;
            this.BMK_DataLength = 0;
            this.BMK_InitialisFunctionNr = 0;
            this.BMK_ActionFunctionNr = 0;
            this.BMK_ResponseFunctionNr = 0;
            this.BMK_TimeValidityIndex = 0;
            this.BMK_FunctionRunTypeNr = 0;
            this.BMK_DrawMethodNumber = 0;
        }

        #region convert enum of variables PythonPart and value of Dormerio

        /// <summary>
        /// Reads one 16-bit character at the given address, which must point to readable memory,
        /// and maps it to a FormatTypeEnum that it stores in FormatType and returns. For example,
        /// 'K' gives FormatType_Kote. An unrecognized code such as 'Z' falls to FormatType_Text
        /// without any error call, so writing it back with ConvertFormatTypeToDormerio gives 'A',
        /// not the original character.
        /// </summary>
        public unsafe ControlProperty.FormatTypeEnum ConvertFormatTypeFromDormerio(char* formatType)
        {
            // Reinterpreting the char as ushort reads the same 16 bits, and each case casts its
            // letter the same way so the comparisons match.
            switch (*(ushort*)(formatType))
            {
                case (ushort)'F':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Float;
                    break;
                case (ushort)'G':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_NemFloat;
                    break;
                case (ushort)'E':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Exponent;
                    break;
                case (ushort)'K':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Kote;
                    break;
                case (ushort)'W':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Currency;
                    break;
                case (ushort)'T':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Feet;
                    break;
                case (ushort)'N':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Inch;
                    break;
                case (ushort)'I':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Integer;
                    break;
                case (ushort)'S':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Short;
                    break;
                case (ushort)'A':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Text;
                    break;
                case (ushort)'D':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Date;
                    break;
                case (ushort)'U':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_NemAngle;
                    break;
                case (ushort)'M':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Weight;
                    break;
                case (ushort)'H':
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_NemKote;
                    break;
                // Unlike the button-style reader, an unknown code here raises no ErrorMessage and
                // quietly becomes Text.
                default:
                    this.FormatType = ControlProperty.FormatTypeEnum.FormatType_Text;
                    break;
            }
            // Returns the value just stored, read back through the property getter.
            return this.FormatType;
        }

        /// <summary>
        /// When this method is called through interop, the returned char is marshalled as a 2-byte
        /// unsigned value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U2)]
        public char ConvertFormatTypeToDormerio()
        {
            System.Char retVal;

            switch (this.FormatType)
            {
                case ControlProperty.FormatTypeEnum.FormatType_Float:
                    retVal = 'F';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_NemFloat:
                    retVal = 'G';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Exponent:
                    retVal = 'E';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Kote:
                    retVal = 'K';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Currency:
                    retVal = 'W';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Feet:
                    retVal = 'T';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Inch:
                    retVal = 'N';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Integer:
                    retVal = 'I';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Short:
                    retVal = 'S';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Text:
                    retVal = 'A';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Date:
                    retVal = 'D';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_NemAngle:
                    retVal = 'U';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_Weight:
                    retVal = 'M';
                    break;
                case ControlProperty.FormatTypeEnum.FormatType_NemKote:
                    retVal = 'H';
                    break;
                default:
                    retVal = ' ';
                    this.ErrorMessage(null, "FormatTypeEnum", "ConvertFormatTypeToDormerio()");
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Maps the first 16-bit character at the pointer to a button style, stores it in
        /// ButtonStyle and returns it. 'F' gives BStyle_19th, 'M' gives BStyle_Std, 'D' gives
        /// BStyle_Method and 'T' gives BStyle_Text.
        /// </summary>
        public unsafe ControlProperty.ButtonStyleEnum ConvertButtonStyleFromDormerio(char* buttonArt)
        {
            int buttonChar = *(ushort*)buttonArt;
            switch (buttonChar)
            {
                case (ushort)'F':
                    this.ButtonStyle = ControlProperty.ButtonStyleEnum.BStyle_19th;
                    break;
                case ((ushort)'M'):
                    this.ButtonStyle = ControlProperty.ButtonStyleEnum.BStyle_Std;
                    break;
                case (ushort)'D':
                    this.ButtonStyle = ControlProperty.ButtonStyleEnum.BStyle_Method;
                    break;
                case (ushort)'T':
                    this.ButtonStyle = ControlProperty.ButtonStyleEnum.BStyle_Text;
                    break;
                // For an unknown code, the style becomes BStyle_Undefined. new String(char*)
                // copies characters up to the first zero character, so the input must be
                // zero-terminated for the error text to be built.
                default:
                    this.ButtonStyle = ControlProperty.ButtonStyleEnum.BStyle_Undefined;
                    this.ErrorMessage(new String(buttonArt), "ButtonStyleEnum", "ConvertButtonStyleFromDormerio()");
                    break;
            }
            return this.ButtonStyle;
        }

        [return: MarshalAs(UnmanagedType.U2)]
        public char ConvertButtonStyleToDormerio()
        {
            System.Char retVal;

            switch (this.ButtonStyle)
            {
                case ControlProperty.ButtonStyleEnum.BStyle_19th:
                    retVal = 'F';
                    break;
                case ControlProperty.ButtonStyleEnum.BStyle_Std:
                    retVal = 'M';
                    break;
                case ControlProperty.ButtonStyleEnum.BStyle_Method:
                    retVal = 'D';
                    break;
                case ControlProperty.ButtonStyleEnum.BStyle_Text:
                    retVal = 'T';
                    break;
                default:
                    retVal = ' ';
                    this.ErrorMessage(null, "ButtonStyleEnum", "ConvertButtonStyleToDormerio()");
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Classifies an incoming number into three cases and returns the result without assigning
        /// ButtonAttribute, so the caller has to store it. A number equal to an enum member is
        /// returned as that member. A positive number with no matching member is kept in
        /// ButtonAttributeCustomNumber and reported as ATTRNR_CUSTOM_NUMBER. Any other number gives
        /// ATTRNR_INCORRECT and an ErrorMessage call.
        /// </summary>
        public ControlProperty.ButtonAttrEnum ConvertButtonAttributeFromDormerio(int buttonWert)
        {
            Object intAsEnumObject = new Object();
            // Enum.IsDefined takes an object, so the value is boxed as ButtonAttrEnum. The check
            // then compares its numeric value against the declared members.
            intAsEnumObject = (ControlProperty.ButtonAttrEnum)buttonWert;
            ControlProperty.ButtonAttrEnum retVal;

            if (Enum.IsDefined(typeof(ControlProperty.ButtonAttrEnum), intAsEnumObject))
            {
                retVal = (ControlProperty.ButtonAttrEnum)buttonWert;
            }
            else if (buttonWert > 0)
            {
                this.ButtonAttributeCustomNumber = buttonWert;
                retVal = ControlProperty.ButtonAttrEnum.ATTRNR_CUSTOM_NUMBER;
            }
            else
            {
                retVal = ControlProperty.ButtonAttrEnum.ATTRNR_INCORRECT;
                this.ErrorMessage(System.Convert.ToString(intAsEnumObject), "ButtonAttrEnum", "ConvertButtonAttributeFromDormerio()");
            }
            // Keeps this instance reachable at least until this point of the call.
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Produces the number for the current ButtonAttribute: 0 for ATTRNR_INCORRECT, the stored
        /// custom number for ATTRNR_CUSTOM_NUMBER, and otherwise the member's own numeric value.
        /// </summary>
        public Int16 ConvertButtonAttributeToDormerio()
        {
            Int16 retVal;

            if (this.ButtonAttribute == ControlProperty.ButtonAttrEnum.ATTRNR_INCORRECT)
            {
                retVal = 0;
            }
            else if (this.ButtonAttribute == ControlProperty.ButtonAttrEnum.ATTRNR_CUSTOM_NUMBER)
            {
                // The cast to Int16 is unchecked by default, so a custom number above 32767 wraps:
                // 40000 becomes -25536.
                retVal = (Int16)this.ButtonAttributeCustomNumber;
            }
            else
            {
                retVal = (Int16)this.ButtonAttribute;
            }

            return retVal;
        }

        /// <summary>
        /// Maps the codes 0, 1, 2, 3, 4, 6 and 9 to mm, cm, dm, m, dm², m² and m³; for example, 6
        /// gives DimType_m2. Any other code, such as 5 or -1, gives DimType_No and an ErrorMessage
        /// call. DisplayedDimensionType is not assigned here.
        /// </summary>
        public ControlProperty.DisplayedDimensionTypeEnum ConvertDisplayedDimensionTypeFromDormerio(int dimension)
        {
            ControlProperty.DisplayedDimensionTypeEnum retVal;
            switch (dimension)
            {
                case 0:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_mm;
                    break;
                case 1:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_cm;
                    break;
                case 2:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_dm;
                    break;
                case 3:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_m;
                    break;
                case 4:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_dm2;
                    break;
                case 6:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_m2;
                    break;
                case 9:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_m3;
                    break;
                default:
                    retVal = ControlProperty.DisplayedDimensionTypeEnum.DimType_No;
                    this.ErrorMessage(System.Convert.ToString(ControlProperty.DisplayedDimensionTypeEnum.DimType_No), "DisplayedDimensionType", "ConvertDisplayedDimensionTypeFromDormerio()");
                    break;
            }
            // Keeps this instance reachable at least until this point of the call, as in
            // ConvertButtonAttributeFromDormerio.
            GC.KeepAlive(this);
            return retVal;
        }

        /// <summary>
        /// Maps the current DisplayedDimensionType to a number. Some members share a code: cm² and
        /// dm both give 2, cm³ and m both give 3, and dm³ and m² both give 6. Reading these codes
        /// back with ConvertDisplayedDimensionTypeFromDormerio yields dm, m or m² respectively.
        /// </summary>
        public int ConvertDisplayedDimensionTypeToDormerio()
        {
            int retVal;

            switch (this.DisplayedDimensionType)
            {
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_mm:
                    retVal = 0;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_cm:
                    retVal = 1;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_dm:
                    retVal = 2;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_m:
                    retVal = 3;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_cm2:
                    retVal = 2;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_dm2:
                    retVal = 4;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_m2:
                    retVal = 6;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_cm3:
                    retVal = 3;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_dm3:
                    retVal = 6;
                    break;
                case ControlProperty.DisplayedDimensionTypeEnum.DimType_m3:
                    retVal = 9;
                    break;
                // DimType_No, and any member without a case, gives 0, the same code as mm, and
                // raises no ErrorMessage.
                default:
                    retVal = 0;
                    break;
            }
            return retVal;
        }

        #endregion
    }
}
