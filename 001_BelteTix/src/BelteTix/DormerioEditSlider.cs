/*
 * Turns a WPF Slider into a value editor whose thumb carries a DormerioEditBox that shows and
 * edits the value as an integer, double, time, month name, custom double or exponential of the
 * slider position. The constructor loads one shared control template, and OnApplyTemplate then
 * finds the thumb, whose Loaded handler finds the edit box inside it and runs
 * ConfigSliderProperties. Nearly every dependency property change, plus Minimum and Maximum
 * changes, re-runs that configuration under the Configuring flag so that the property writes it
 * makes do not start it again. OnValueChanged pushes Value into the edit box, and
 * OnEditationHasFinished writes edited text back. FinalValue mirrors Value except while the thumb
 * is dragged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

namespace BelteTix
{
  public partial class DormerioEditSlider : Slider
  {
    /// <summary>
    /// Chooses how Value is shown in the thumb's edit box and how edited text maps back;
    /// ConfigSliderProperties, OnValueChanged and OnEditationHasFinished each switch on it.
    /// </summary>
    public enum SliderType
    {
      IntValue,
      DoubleValue,
      MonthValue,
      ShortMonthValue,
      TimeValue,
      CustomDoubleValue,
      LogValue,
      FStopValue
    };

    #region public types DPs
    /// <summary>
    /// Defaults to IntValue; like most properties here it uses OnPropertyChanged, so changing it
    /// reconfigures the edit box at once.
    /// </summary>
    public static DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(SliderType), typeof(DormerioEditSlider), new PropertyMetadata(SliderType.IntValue, new PropertyChangedCallback(OnPropertyChanged)));
    /// <summary>
    /// Slider type
    /// </summary>
    public SliderType Type
      {
      get
        {
        return (SliderType)GetValue(TypeProperty);
        }
      set
        {
        SetValue(TypeProperty, value);
        }
      }

    public static DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision", typeof(int), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public int Precision
      {
      get { return (int)GetValue(PrecisionProperty); }
      set { SetValue(PrecisionProperty, value); }
      }
    /// <summary>
    /// Prefix text handed to the edit box; the undefined, month and time modes blank it.
    /// </summary>
    public static DependencyProperty FrontTextSequenceProperty = DependencyProperty.Register("FrontTextSequence", typeof(string), typeof(DormerioEditSlider), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnPropertyChanged)));
    public string FrontTextSequence
      {
      get { return (string)GetValue(FrontTextSequenceProperty); }
      set { SetValue(FrontTextSequenceProperty, value); }
      }
    public static DependencyProperty EndTextSequenceProperty = DependencyProperty.Register("EndTextSequence", typeof(string), typeof(DormerioEditSlider), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnPropertyChanged)));
    public string EndTextSequence
      {
      get {
        return (string)GetValue(EndTextSequenceProperty); }
      set { SetValue(EndTextSequenceProperty, value); }
      }
    public static DependencyProperty TailTextProperty = DependencyProperty.Register("TailText", typeof(string), typeof(DormerioEditSlider), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnPropertyChanged)));
    public string TailText
      {
      get {
        return (string)GetValue(TailTextProperty); }
      set { SetValue(TailTextProperty, value); }
      }
    /// <summary>
    /// Unit settings such as this one are only stored here and forwarded together through
    /// ConfigureDimensionProperties.
    /// </summary>
    public static DependencyProperty DisplayedUnitTypeProperty = DependencyProperty.Register("DisplayedUnitType", typeof(DormerioEditBox.DisplayedUnitTypeEnum), typeof(DormerioEditSlider), new PropertyMetadata(DormerioEditBox.DisplayedUnitTypeEnum.UnitType_Undefined, new PropertyChangedCallback(OnPropertyChanged)));
    public DormerioEditBox.DisplayedUnitTypeEnum DisplayedUnitType
      {
      get
        {
        return (DormerioEditBox.DisplayedUnitTypeEnum)GetValue(DisplayedUnitTypeProperty);
        }
      set
        {
        SetValue(DisplayedUnitTypeProperty, value);
        }
      }
    public static DependencyProperty IsDimensionFactorOnProperty = DependencyProperty.Register("IsDimensionFactorOn", typeof(bool), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public bool IsDimensionFactorOn
      {
      get
        {
        return (bool)GetValue(IsDimensionFactorOnProperty);
        }
      set
        {
        SetValue(IsDimensionFactorOnProperty, value);
        }
      }
    public static DependencyProperty IsAutomaticUnitConversionRequiredProperty = DependencyProperty.Register("IsAutomaticUnitConversionRequired", typeof(bool), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public bool IsAutomaticUnitConversionRequired
      {
      get
        {
        return (bool)GetValue(IsAutomaticUnitConversionRequiredProperty);
        }
      set
        {
        SetValue(IsAutomaticUnitConversionRequiredProperty, value);
        }
      }
    public static DependencyProperty DimensionFactorTypeProperty = DependencyProperty.Register("DimensionFactorType", typeof(DormerioEditBox.DimensionFactorTypeEnum), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public DormerioEditBox.DimensionFactorTypeEnum DimensionFactorType
      {
      get
        {
        return (DormerioEditBox.DimensionFactorTypeEnum)GetValue(DimensionFactorTypeProperty);
        }
      set
        {
        SetValue(DimensionFactorTypeProperty, value);
        }
      }
    public static DependencyProperty UnitConversionTypeProperty = DependencyProperty.Register("UnitConversionType", typeof(DormerioEditBox.UnitConversionTypeEnum), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public DormerioEditBox.UnitConversionTypeEnum UnitConversionType
      {
      get
        {
        return (DormerioEditBox.UnitConversionTypeEnum)GetValue(UnitConversionTypeProperty);
        }
      set
        {
        SetValue(UnitConversionTypeProperty, value);
        }
      }
    public static DependencyProperty AngleUnitTypeProperty =
      DependencyProperty.Register("AngleUnitType", typeof(DormerioEditBox.Angle_UnitTypeEnum), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public DormerioEditBox.Angle_UnitTypeEnum AngleUnitType
      {
      get
        {
        return (DormerioEditBox.Angle_UnitTypeEnum)GetValue(AngleUnitTypeProperty);
        }
      set
        {
        SetValue(AngleUnitTypeProperty, value);
        }
      }
    public static DependencyProperty ThumbWidthProperty = DependencyProperty.Register("ThumbWidth", typeof(int), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public int ThumbWidth
      {
      get
        {
        return (int)GetValue(ThumbWidthProperty);
        }
      set
        {
        SetValue(ThumbWidthProperty, value);
        }
      }
    public static DependencyProperty IsUnitDisplayedOnProperty = DependencyProperty.Register("IsUnitDisplayedOn", typeof(bool), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public bool IsUnitDisplayedOn
      {
      get
        {
        return (bool)GetValue(IsUnitDisplayedOnProperty);
        }
      set
        {
        SetValue(IsUnitDisplayedOnProperty, value);
        }
      }
    public static DependencyProperty IsUndefinedValueProperty = DependencyProperty.Register("IsUndefinedValue", typeof(bool), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public bool IsUndefinedValue
      {
      get
        {
        return (bool)GetValue(IsUndefinedValueProperty);
        }
      set
        {
        SetValue(IsUndefinedValueProperty, value);
        }
      }
    /// <summary>
    /// Shown in the edit box in CustomDoubleValue mode instead of the slider position, and written
    /// by an edit in that mode; moving the thumb does not change it.
    /// </summary>
    public static DependencyProperty CustomDoubleValueProperty = DependencyProperty.Register("CustomDoubleValue", typeof(double), typeof(DormerioEditSlider), new PropertyMetadata(new PropertyChangedCallback(OnPropertyChanged)));
    public double CustomDoubleValue
      {
      get
        {
        return (double)GetValue(CustomDoubleValueProperty);
        }
      set
        {
        SetValue(CustomDoubleValueProperty, value);
        }
      }
    /// <summary>
    /// Edit box range in CustomDoubleValue mode; in LogValue mode ConfigSliderProperties overwrites
    /// this and CustomDoubleValueMax with the exponentials of Minimum and Maximum.
    /// </summary>
    public static DependencyProperty CustomDoubleValueMinProperty = DependencyProperty.Register("CustomDoubleValueMin", typeof(double), typeof(DormerioEditSlider), new PropertyMetadata(0.0, new PropertyChangedCallback(OnPropertyChanged)));
    public double CustomDoubleValueMin
      {
      get
        {
        return (double)GetValue(CustomDoubleValueMinProperty);
        }
      set
        {
        SetValue(CustomDoubleValueMinProperty, value);
        }
      }
    public static DependencyProperty CustomDoubleValueMaxProperty = DependencyProperty.Register("CustomDoubleValueMax", typeof(double), typeof(DormerioEditSlider), new PropertyMetadata(100.0, new PropertyChangedCallback(OnPropertyChanged)));
    public double CustomDoubleValueMax
      {
      get
        {
        return (double)GetValue(CustomDoubleValueMaxProperty);
        }
      set
        {
        SetValue(CustomDoubleValueMaxProperty, value);
        }
      }
    /// <summary>
    /// Registered without a change callback, so a new value reaches the edit box only at the next
    /// ConfigSliderProperties run.
    /// </summary>
    public static DependencyProperty IsTooltipExtensionRequiredProperty = DependencyProperty.Register("IsTooltipExtensionRequired", typeof(bool), typeof(DormerioEditSlider), new PropertyMetadata(true));
    public bool IsTooltipExtensionRequired
      {
      get { return (bool)GetValue(IsTooltipExtensionRequiredProperty); }
      set { SetValue(IsTooltipExtensionRequiredProperty, value); }
      }
    /// <summary>
    /// Binds two-way by default and is kept equal to Value except while the thumb is dragged, so a
    /// binding sees one update per drag instead of one per mouse move. Setting it from outside
    /// moves the slider through OnFinalValueChanged.
    /// </summary>
    public static DependencyProperty FinalValueProperty = DependencyProperty.Register("FinalValue", typeof(double), typeof(DormerioEditSlider), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnFinalValueChanged));
    public double FinalValue
      {
      get { return (double)GetValue(FinalValueProperty); }
      set { SetValue(FinalValueProperty, value); }
      }
    #endregion

    #region protected data members
    /// <summary>
    /// Found inside the thumb template by OnThumbLoaded; while it is null, configuration and
    /// display updates do nothing.
    /// </summary>
    protected DormerioEditBox m_SliderEditBox = null;

    /// <summary>
    /// Reentrancy guard: ConfigSliderProperties sets properties whose callbacks would call it
    /// again, and the callers set this first to stop that loop.
    /// </summary>
    protected bool Configuring = false;
    /// <summary>
    /// Set for the month types so that a double-click does not open the edit box.
    /// </summary>
    protected bool EditingDisabled = false;
    #endregion

    #region public methods
    /// <summary>
    /// Constructor
    /// </summary>
    public DormerioEditSlider()
      {
      // SetCurrentValue changes the range without replacing a binding or style value; these calls
      // also reach OnMinimumChanged and OnMaximumChanged, which do nothing yet because there is no
      // edit box.
      SetCurrentValue(MinimumProperty, 0.0);
      SetCurrentValue(MaximumProperty, 100.0);

      // The template is static and parsed once from the embedded XAML resource, then shared by
      // every instance.
      if ( m_pControlTemplate == null)
        {
        m_pControlTemplate = (ControlTemplate)XamlReader.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("res.DormerioEditSliderControlTemplate.xaml"));
        }
      ValueChanged += OnValueChanged;
      }

    public override void OnApplyTemplate()
      {
      base.OnApplyTemplate(); // important

      if (Template != null)
        {
        // The template must contain a Thumb named "Thumb"; without it no edit box is found and the
        // control behaves as a plain slider.
        Thumb thumb = Template.FindName("Thumb", this) as Thumb;
        m_SliderThumb = thumb;

        if (thumb != null)
          {
          // The edit box lives in the thumb's own template, which is only applied once the thumb
          // loads, so the lookup waits for Loaded.
          thumb.Loaded += OnThumbLoaded;
          m_SliderThumb.MouseDoubleClick += OnEditMouseDoubleClick;
          }
        }

      GC.KeepAlive(this);
      }
    /// <summary>
    /// Rebuilds edit box settings from the current properties. It resets snapping, ticks and width,
    /// applies type rules that may clamp Minimum and Maximum, copies the range, precision, texts
    /// and unit settings into the edit box and finally redraws the value. Safe to call before the
    /// edit box exists, when it does nothing.
    /// </summary>
    public virtual void ConfigSliderProperties()
      {
      bool l_ReadOnly = true;
      if (m_SliderEditBox != null)
        {
        m_SliderEditBox.IsTooltipExtensionRequired = IsTooltipExtensionRequired;

        // l_ReadOnly is true, so this branch runs when IsUndefinedValue is set: the box shows a
        // localized placeholder string with no prefix, suffix or units, and the range and type
        // setup below is skipped.
        if (IsUndefinedValue == l_ReadOnly)
          {
          m_SliderEditBox.FrontTextSequence = string.Empty;
          m_SliderEditBox.EndTextSequence = string.Empty;
          m_SliderEditBox.TailText = string.Empty;
          m_SliderEditBox.EditBoxType = DormerioEditBox.EditBoxTypeEnum.StringVal;

          WpfGuiHelpers.LocalizeExtension locExt = new WpfGuiHelpers.LocalizeExtension();
          locExt.Id = "900609";
          // The placeholder text comes from a localization lookup by id rather than from any
          // property of the slider.
          m_SliderEditBox.Text = locExt.ProvideValue(null).ToString();
          m_SliderEditBox.ConfigureDimensionProperties(false, DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Undefined, false, DormerioEditBox.DisplayedUnitTypeEnum.UnitType_Undefined, false, DormerioEditBox.UnitConversionTypeEnum.UCT_Undefined, DormerioEditBox.Angle_UnitTypeEnum.AUT_Undefined);
          GC.KeepAlive(this);
          return;
          }
        EditingDisabled = false;
        IsSnapToTickEnabled = false;
        Ticks = null;
        m_SliderEditBox.MinWidth = 30.0;
        // A ThumbWidth of zero or less leaves the edit box width as it is, with only the 30
        // minimum applied.
        if (ThumbWidth > 0)
          {
          m_SliderEditBox.Width = ThumbWidth;
          }

        switch (Type)
          {
          case SliderType.IntValue:
            {
            // With Ticks null, snapping rounds Value to multiples of TickFrequency, so integer
            // mode gets whole steps while TickFrequency is 1.
            IsSnapToTickEnabled = true;
            m_SliderEditBox.EditBoxType = DormerioEditBox.EditBoxTypeEnum.IntVal;
            }
            break;
          case SliderType.DoubleValue:
          case SliderType.CustomDoubleValue:
            {
            m_SliderEditBox.EditBoxType = DormerioEditBox.EditBoxTypeEnum.DoubleVal;
            }
            break;
          case SliderType.MonthValue:
          case SliderType.ShortMonthValue:
            {
            // Month modes show names, not numbers, so text editing is disabled and the prefix,
            // suffix and unit display are forced off.
            EditingDisabled = true;
            IsSnapToTickEnabled = true;
            FrontTextSequence = string.Empty;
            EndTextSequence = string.Empty;
            TailText = string.Empty;
            IsUnitDisplayedOn = false;
            DisplayedUnitType = DormerioEditBox.DisplayedUnitTypeEnum.UnitType_Undefined;
            // Ticks 1 to 12 with snapping keep Value on a whole month number; a range of 0..100 is
            // clamped here to 1..12, while a narrower range such as 3..6 is kept.
            Ticks = DoubleCollection.Parse("1,2,3,4,5,6,7,8,9,10,11,12");
            if (Minimum < 1.0)
              {
              Minimum = 1.0;
              }
            if (Maximum > 12.0)
              {
              Maximum = 12.0;
              }
            if (Type == SliderType.MonthValue)
              {
              // Full month names need more room than the three-letter form used by
              // ShortMonthValue.
              m_SliderEditBox.MinWidth = 65.0;
              }
            m_SliderEditBox.EditBoxType = DormerioEditBox.EditBoxTypeEnum.StringVal;
            }
            break;
          case SliderType.TimeValue:
            {
            FrontTextSequence = string.Empty;
            EndTextSequence = string.Empty;
            TailText = string.Empty;
            IsUnitDisplayedOn = false;
            DisplayedUnitType = DormerioEditBox.DisplayedUnitTypeEnum.UnitType_Undefined;
            if (Minimum < 0.0)
              {
              Minimum = 0.0;
              }
            if (Maximum > 23.99)
              {
              // Value is read as hours, so e.g. a maximum of 24 is pulled down to 23.99 to stay
              // within one day.
              Maximum = 23.99;
              }
            m_SliderEditBox.EditBoxType = DormerioEditBox.EditBoxTypeEnum.TimeVal;
            }
            break;
          case SliderType.LogValue:
            {
            IsUnitDisplayedOn = true;
            // In LogValue mode Value is the natural log of the shown number: Minimum 0 and Maximum
            // 4.605 give an edit box range of 1 to about 100.
            CustomDoubleValueMin = Math.Exp(Minimum);
            CustomDoubleValueMax = Math.Exp(Maximum);
            m_SliderEditBox.EditBoxType = DormerioEditBox.EditBoxTypeEnum.DoubleVal;
            }
            break;
          }
        // Custom and log modes validate the edit box against the custom range, because its number
        // is not Value itself.
        if (Type != SliderType.CustomDoubleValue && Type != SliderType.LogValue)
          {
          m_SliderEditBox.MinValue = Minimum;
          m_SliderEditBox.MaxValue = Maximum;
          }
        else
          {
          m_SliderEditBox.MinValue = CustomDoubleValueMin;
          m_SliderEditBox.MaxValue = CustomDoubleValueMax;
          }
        m_SliderEditBox.Precision = Precision;
        m_SliderEditBox.FrontTextSequence = FrontTextSequence;
        m_SliderEditBox.EndTextSequence = EndTextSequence;
        m_SliderEditBox.TailText = TailText;
        m_SliderEditBox.ConfigureDimensionProperties(IsDimensionFactorOn, DimensionFactorType, IsUnitDisplayedOn, DisplayedUnitType, IsAutomaticUnitConversionRequired, UnitConversionType, AngleUnitType);
        // Called after all settings are copied so the edit box sees the complete setup.
        m_SliderEditBox.ConfigureEditBoxUpToProperties(false);
        // A null event argument is fine because OnValueChanged reads only Value and the slider's
        // properties.
        OnValueChanged(this, null);
        }
      }
    #endregion

    #region protected methods
    protected override void OnInitialized(System.EventArgs e)
      {
      base.OnInitialized(e);
      // Assigned after initialization, so this shared template replaces any Template given in
      // markup.
      Template = m_pControlTemplate;
      }
    /// <summary>
    /// Range changes reconfigure the edit box before the base class coerces Value into the new
    /// range.
    /// </summary>
    protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
      {
      if (!Configuring)
        {
        Configuring = true;
        ConfigSliderProperties();
        Configuring = false;
        }
      base.OnMinimumChanged(oldMinimum, newMinimum);
      }
    protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
      {
      if (!Configuring)
        {
        Configuring = true;
        ConfigSliderProperties();
        Configuring = false;
        }
      base.OnMaximumChanged(oldMaximum, newMaximum);
      }

    /// <summary>
    /// While this flag is set OnValueChanged leaves FinalValue alone, so a drag does not push every
    /// intermediate position out.
    /// </summary>
    protected override void OnThumbDragStarted(DragStartedEventArgs e)
      {
      m_IsDragging = true;
      base.OnThumbDragStarted(e);
      }

    protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
      {
      m_IsDragging = false;
      // Publishes the position the drag ended on as the one final value.
      SetCurrentValue(FinalValueProperty, Value);
      base.OnThumbDragCompleted(e);
      }

    /// <summary>
    /// Keeps FinalValue in step and rewrites the edit box from Value. The m_IsChangingFinalValue
    /// check stops a change that started at FinalValue from writing straight back into it.
    /// </summary>
    protected virtual void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
      {
      bool l_ReadOnly = true;
      if (!m_IsDragging && !m_IsChangingFinalValue)
        {
        SetCurrentValue(FinalValueProperty, Value);
        }

      if (m_SliderEditBox != null)
        {
        // Any real value clears the undefined state; that property change reconfigures the edit
        // box unless a configuration is already running.
        if (IsUndefinedValue == l_ReadOnly)
          {
          IsUndefinedValue = false;
          }

        switch (Type)
          {
          case SliderType.IntValue:
            m_SliderEditBox.SetIntValue(Convert.ToInt32(Value));
            break;
          case SliderType.DoubleValue:
            m_SliderEditBox.SetDoubleValue(Convert.ToDouble(Value));
            break;

          case SliderType.MonthValue:
          case SliderType.ShortMonthValue:
            {
            string l_Month = GetMonthString();
            // ShortMonthValue keeps the first three letters, e.g. Value 3 in an English culture
            // gives "March" and then "Mar"; names of three letters or fewer are shown whole.
            if (Type != SliderType.MonthValue && l_Month.Length > 3)
              {
              m_SliderEditBox.Text = l_Month.Remove(3);
              }
            else
              {
              m_SliderEditBox.Text = l_Month;
              }
            }
            break;
          case SliderType.TimeValue:
            m_SliderEditBox.SetTimeValue(Convert.ToDouble(Value));
            break;

          case SliderType.CustomDoubleValue:
            m_SliderEditBox.SetDoubleValue(CustomDoubleValue);
            break;
          case SliderType.LogValue:
            // Shows e raised to Value: a slider position of 2.302585 displays about 10.
            m_SliderEditBox.SetDoubleValue(Math.Exp(Convert.ToDouble(Value)));
            break;
          }

        GC.KeepAlive(this);
        }
      }
    /// <summary>
    /// Name of the month the slider stands on (1 = January) in the current culture.
    /// </summary>
    private string GetMonthString()
      {
      // Convert.ToInt32 rounds to the nearest integer, and GetMonthName accepts only 1 to 13, so
      // Value must stay in that range, as the month configuration keeps it.
      return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(Value));
      }
    /// <summary>
    /// Runs when the edit box reports a finished edit and copies its content back, only if the box
    /// says the content is valid. Month types have no case, so for them an edit does not change
    /// Value.
    /// </summary>
    protected virtual void OnEditationHasFinished(object sender, DormerioEditBox.EditFinishEventArgs e)
      {
      DormerioEditBox l_SliderEditBox = m_SliderEditBox;
      if (l_SliderEditBox != null && l_SliderEditBox.GetControlContentStatus() == DormerioEditBox.ControlContentStatusEnum.Content_IsOk)
        {
        switch (Type)
          {
          case SliderType.IntValue:
            Value = m_SliderEditBox.GetIntValue();
            break;
          case SliderType.DoubleValue:
            Value = m_SliderEditBox.GetDoubleValue();
            break;
          case SliderType.TimeValue:
            Value = m_SliderEditBox.GetTimeValue();
            break;
          case SliderType.CustomDoubleValue:
            CustomDoubleValue = m_SliderEditBox.GetDoubleValue();
            break;
          case SliderType.LogValue:
            // Inverse of the display mapping: entering 10 sets Value to ln 10, about 2.302585, so
            // the thumb sits where that number is shown.
            Value = Math.Log(m_SliderEditBox.GetDoubleValue());
            break;
          }
        // The box is made unfocusable again after a valid edit; OnEditMouseDoubleClick makes it
        // focusable for the next one.
        m_SliderEditBox.Focusable = false;
        }

      GC.KeepAlive(this);
      }

    /// <summary>
    /// Shared change callback for most properties above; the Configuring check means properties
    /// written by ConfigSliderProperties itself do not start a nested run.
    /// </summary>
    protected static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
      if ((d as DormerioEditSlider) is DormerioEditSlider slider && !slider.Configuring)
        {
        slider.Configuring = true;
        slider.ConfigSliderProperties();
        slider.Configuring = false;
        }
      }
    #endregion

    #region private methods
    void OnThumbLoaded(object sender, RoutedEventArgs e)
      {
      // The edit box is looked up once: after it is found later Loaded events skip this, so the
      // handler is not attached twice.
      if (m_SliderThumb.Template != null && m_SliderEditBox == null)
        {
        // The thumb template must name its edit box "SliderEdit" for display and editing to work.
        DormerioEditBox t_SliderEditBox = m_SliderThumb.Template.FindName("SliderEdit", m_SliderThumb) as DormerioEditBox;
        m_SliderEditBox = t_SliderEditBox;
        if (t_SliderEditBox != null)
          {
          t_SliderEditBox.EditationHasFinishedEvent += OnEditationHasFinished;
          ConfigSliderProperties();
          }
        }
      }

    void OnEditMouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
      // Double-clicking the thumb starts an edit: it clears the undefined state, makes the box
      // focusable and focuses it, except in the month modes.
      if (m_SliderEditBox != null && !EditingDisabled)
        {
        IsUndefinedValue = false;
        m_SliderEditBox.Focusable = true;
        m_SliderEditBox.SelectText(false, false);
        m_SliderEditBox.Focus();
        }
      GC.KeepAlive(this);
      }
    /// <summary>
    /// Moves the slider when FinalValue is set from outside, for example through its two-way
    /// binding.
    /// </summary>
    private static void OnFinalValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
      DormerioEditSlider l_DormerioEditSlider = d as DormerioEditSlider;

      l_DormerioEditSlider.m_IsChangingFinalValue = true;
      // The flag around this call makes the resulting OnValueChanged skip writing FinalValue,
      // which has just been set.
      l_DormerioEditSlider.SetCurrentValue(ValueProperty, e.NewValue);
      l_DormerioEditSlider.m_IsChangingFinalValue = false;
      }
    #endregion

    #region private data members
    private Thumb m_SliderThumb = null;

    /// <summary>
    /// True between the thumb's drag start and drag completion.
    /// </summary>
    private bool m_IsDragging = false;
    private bool m_IsChangingFinalValue = false;

    /// <summary>
    /// Shared by all instances; filled by the first constructor that runs.
    /// </summary>
    private static ControlTemplate m_pControlTemplate = null;
    #endregion

  }
}
