using System;
using Microsoft.Win32;
using System.Linq;
using System.Globalization;
using System.Timers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ObvoNia.MvvmClient;
using ObvoNia.DataAccessProvider;

namespace BelteTix
{
    // **********************************************************************

    public partial class DormerioEditBox : TextBox, INemMaskeWpfControl, WpfControlsInterfaces.IWantsKeyDown, IDisposable
    {
        /// <summary>
        /// The editbox content is split by a new line.
        /// PreserveEmptySpaces = false means the empty lines will be discarded.
        /// PreserveEmptySpaces = true means the empty lines will be preserved.
        /// </summary>
        /// <value>If this is true then the added empty spaces will not be truncated from value during text change
        /// parsing. If this is false then the added empty spaces value will be over written by the text change.
        /// Default value is false</value>
        ///
        public bool IsPreserveEmptySpacesOn
        {
            get
            {
                return (bool)GetValue(IsPreserveEmptySpacesOnProperty);
            }
            set
            {
                SetValue(IsPreserveEmptySpacesOnProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for ForcedEventByEnterOn.
        /// </summary>
        /// <value><c>true</c> if this instance is forced event by enter on; otherwise, <c>false</c>.</value>

        public bool IsForcedEventByEnterOn
        {
            get
            {
                return (bool)GetValue(IsForcedEventByEnterOnProperty);
            }
            set
            {
                SetValue(IsForcedEventByEnterOnProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocus.
        /// </summary>
        /// <value>True: Once forced the event by pressing the key "Enter" then LostFocus-Event will be deactivated
        /// False:Both event will be forced independently of each other.</value>

        public bool AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocus
        {
            get
            {
                return (bool)GetValue(AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocusProperty);
            }
            set
            {
                SetValue(AfterForcedEventByEnterOnDoNotFireTheSameEventFromLostFocusProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for EditBoxIsFakedOn.
        /// </summary>
        /// <value><c>true</c> if this instance is edit box is faked on; otherwise, <c>false</c>.</value>
        ///It marks the status of the editbox if it is used to emulate a label.
        ///The label is emulated by an editbox that is set to readonly.
        ///This is necessary due to tooltips that are supported by editboxes only.

        public bool IsFakedEditBoxOn
        {
            get
            {
                return (bool)GetValue(IsFakedEditBoxOnProperty);
            }
            set
            {
                SetValue(IsFakedEditBoxOnProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for RemoveEndingZeroOn.
        /// </summary>
        /// <value><c>true</c> if [remove ending zero on]; otherwise, <c>false</c>.</value>

        public bool IsRemoveEndingZeroOn
        {
            get
            {
                return (bool)GetValue(IsRemoveEndingZeroOnProperty);
            }
            set
            {
                SetValue(IsRemoveEndingZeroOnProperty, value);
            }
        }
        /// <summary>
        /// Getter and Setter method for SetTextIntoToolTip.
        /// </summary>
        /// <value><c>true</c> if [Showing error message as ToopTip]; otherwise, <c>false</c>.</value>

        public bool SetTextIntoToolTip
        {
            get
            {
                return (bool)GetValue(SetTextIntoToolTipProperty);
            }
            set
            {

                SetValue(SetTextIntoToolTipProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for AvoidIllegalFileNameCharsOn.
        /// </summary>
        /// <value><c>true</c> if this instance is using readobject; otherwise, <c>false</c>.</value>

        public bool IsAvoidIllegalFileNameChars
        {
            get
            {
                return (bool)GetValue(IsAvoidIllegalFileNameCharsProperty);
            }
            set
            {
                SetValue(IsAvoidIllegalFileNameCharsProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for SuppressMsgNotification.
        /// </summary>
        /// <value><c>true</c> if this instance is using readobject; otherwise, <c>false</c>.</value>
        /// This property activate the pass through for messages triggered by the EditBox-Events.
        /// The following methods will be addressed: SetTextToEditBox,FillMask and ValidationOfControl

        public bool SuppressMsgNotification
        {
            get
            {
                return (bool)GetValue(SuppressMsgNotificationProperty);
            }
            set
            {
                SetValue(SuppressMsgNotificationProperty, value);
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /// Statics 
        /// Begin area of properties for individual settings per instance 
        /// By activation of the flag  IsDormerioMessageFormatTypeOn the user is locked out of individual
        /// message settings. The message format will be controlled centrally by a static Clas member.
        public bool IsDormerioMessageFormatTypeOn
        {
            get
            {
                return (bool)GetValue(IsDormerioMessageFormatTypeOnProperty);
            }
            set
            {
                SetValue(IsDormerioMessageFormatTypeOnProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for EditBoxValidator for passing the format checking class for data validation.
        /// </summary>
        /// <value>gets or sets the views property value.</value>
        public IEditBoxValidator EditBoxValidator
        {
            get
            {
                return (IEditBoxValidator)GetValue(EditBoxValidatorProperty);
            }
            set
            {
                SetValue(EditBoxValidatorProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for ConverterGuid enabling to register an individual converter for each edit box .
        /// </summary>
        /// <value>gets or sets the views property value.</value>
        /// <example> This sample shows how to set user defined converter from Xaml
        /// 
        /// DormerioEditBox Margin="0,0,5,0" Grid.Row="0" Grid.Column="1" Width="430" Precision="0"
        ///  InputPrecision="0"  MaxValue="10000000" MinValue="0"  MaxStringLength="50" MinStringLength="0"  HorizontalAlignment="Left"  VerticalAlignment="Center" 
        ///  IsDimensionFactorOn="False" IsNonEditableStringPrecisionActive="False" ControlEditType="MillimeterOn"  EditBoxType="DoubleVal"  Height="25"  FormatString="##########"
        ///  IsTooltipExtensionRequired="True"   ConverterGuid= "20671568-4AC5-4892-9FCA-9E54F387FA9E"   BoundaryRestrictionType="EmptyAllowed"                        
        ///  Text="{Binding SizeX, Converter={wpfControlsConverters:DormerioConverter}, UpdateSourceTrigger=PropertyChanged, Mode=TwoWay}"  Style="{StaticResource DormerioEditBoxStyle}"/>
        /// 
        /// </example>

        public Guid ConverterGuid
        {
            get
            {
                return (Guid)GetValue(ConverterGuidProperty);
            }
            set
            {
                SetValue(ConverterGuidProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for PropertyItemIdentificator this can be used to identify properties by there Guid.
        /// </summary>
        /// <value>gets or sets the views property value.</value>
        /// <example> AND if it is used in this way
        ///
        ///  Text="{Binding SizeX, Converter={wpfControlsConverters:DormerioConverter}, ConverterParameter=2EC70497-45A0-43FF-81BB-5ADD0FC1575B, UpdateSourceTrigger=PropertyChanged, Mode=TwoWay}"   
        /// 
        /// The method Get_PropertyItemIdByGuid will return -1 because the Guid the method is looking for is memberd to another property   
        /// </example>

        public Guid PropertyItemIdentificator
        {
            get
            {
                return (Guid)GetValue(PropertyItemIdentificatorProperty);
            }
            set
            {
                SetValue(PropertyItemIdentificatorProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for ExternalValidationType.
        /// </summary>
        /// <value>gets or sets if the semantic check other fields - default is empty .</value>

        public ExternalValidationTypeEnum ExternalValidationType
        {
            get
            {
                return (ExternalValidationTypeEnum)GetValue(ExternalValidationTypeProperty);
            }
            set
            {
                SetValue(ExternalValidationTypeProperty, value);
            }
        }

        /// <summary>
        /// Getter and Setter method for ContentIsVariable.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        public bool ContentIsVariable
        {
            get
            {
                return (bool)GetValue(ContentIsVariableProperty);
            }
            set
            {
                SetValue(ContentIsVariableProperty, value);
            }
        }

        public string IllegalCharacters
        {
            get
            {
                return (string)GetValue(IllegalCharactersProperty);
            }
            set
            {
                SetValue(IllegalCharactersProperty, value);
            }
        }

        // ***************************** Static properties *******************************
        // *******************************************************************************

        /// <summary>
        /// Getter and Setter method for FormatString.
        /// </summary>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox Width="40"  HorizontalAlignment="Left"  AutoTabStopStatus ="TabStopOff" EditBoxType="StringVal"  FormatString="AB"  Background="Wheat"    Margin="0,0,-7,0"/>
        /// 
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  FormatString is tarted
        
        public static void OnFormatStringChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Callbacks do nothing in design mode so that the designer can show the control
            // without validation.
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                // m_StopFlag guards against re-entry. The methods called below may cause
                // FormatString to be set again, and without the flag that would recurse into this
                // handler. The flag is not reset if one of the calls throws.
                if (control.m_ActivatePropertyChangedCallback && !control.m_StopFlag)
                {
                    // A null FormatString is rejected and m_StopFlag is not set in that case. A
                    // non-string value is rejected only after the flag is set, and this throw
                    // leaves m_StopFlag true, so later FormatString changes are ignored.
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnFormatStringChanged,  FormatString = nullptr");
                    control.m_StopFlag = true;

                    if (e.NewValue as string == null)
                        throw new System.ArgumentException("DormerioEditBox.FormatString must be of type String");

                    // Order matters here. The precision is first derived from the format string
                    // and then reinitialised, and the tooltip is rebuilt last so that it shows the
                    // final precision.
                    control.IniPrecisionUpToFormatStrg();
                    // the precision must be adapted
                    control.ReinitialisePrecision();

                    control.ToolTipExtensionByValidationInfo();
                    control.m_StopFlag = false;
                }
                
            }
        } // static void OnFormatStringChanged

        /// <summary>
        /// Getter and Setter method for EditBoxType.
        /// </summary>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        ///  DormerioEditBox Grid.Row="0" Grid.Column="1"  Precision="5" InputPrecision="0" MaxValue="1000000" MinValue="0" MaxStringLength="20" MinStringLength="1"  Grid.ColumnSpan="2"
        ///     HorizontalAlignment="Left"  EditBoxType="DoubleVal"  FormatString="####################"  Width="200" Margin="1,0,0,5" IsNonEditableStringPrecisionActive="False" Background="Wheat"/>
        ///  
        /// 
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  EditBoxType is called
        
        public static void OnEditBoxTypeChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;
                
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnEditBoxTypeChanged,  EditBoxType = nullptr");

                    if (!(e.NewValue is EditBoxTypeEnum))
                        throw new System.ArgumentException("DormerioEditBox.EditBoxType must be of type EditBoxTypeEnum");

                    // The precision is aligned to the new type before the type-specific
                    // restrictions below are applied.
                    control.CheckPrecisionUpToEditBoxType();

                    switch (control.EditBoxType)
                    {
                        case EditBoxTypeEnum.StringVal:
                        // For StringVal and DateAs_IntVal, min/max boundaries and precision input
                        // checks do not apply. Both the boundary restriction and the input check
                        // type are forced back to their defaults.
                        case EditBoxTypeEnum.DateAs_IntVal:
                            // The boundary check works not for strings or date because a date from type int is to long. 
                            control.BoundaryRestrictionType = BoundaryRestrictionTypeEnum.BRT_Default;
                            // the restrictions regarding precision don't work also for string because string are automatically set into none edit mode.
                            control.InputCheckType = InputCheckTypeEnum.InputCheck_General;
                            break;
                        default:
                            break;
                    } // switch
                    // the callback OnMinValueChanged and OnMaxValueChanged maybe have called the method CheckMinMaxRange.
                    // The InputCheckType may be changed in this operation.
                    // In this case it is necessary to overwrite the modified InputCheckType.
                    var maxValue = control.MaxValue;
                    var minValue = control.MinValue;
                    // This runs last because earlier MinValue/MaxValue callbacks may have changed
                    // InputCheckType through CheckMinMaxRange. Re-running the check with the
                    // current limits brings InputCheckType back in line with the new EditBoxType.
                    control.CheckMinMaxRange(minValue, maxValue);
                   
                } // if (m_ActivatePropertyChangedCallback)
            }
            
        } // static void OnEditBoxTypeChanged

        /// <summary>
        /// Getter and Setter method for DimensionFactorOn.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        ///  DormerioEditBox Height="21" Margin="0,-3,0,0" Width="70" HorizontalAlignment="Left"
        ///                         Grid.Row="1" Grid.Column="1" Precision="1" InputPrecision="0" MaxValue="10000000" MinValue="0" MaxStringLength="12" MinStringLength="0"  
        ///                        EditBoxType="DoubleVal" FormatString="DDDDDDYYYMMMMMMM" IsDimensionFactorOn="True" DimensionFactorType="CentimeterToMillimeter"
        /// </example>


        //*******************************************************************
        //*************************************************
        //** Is called every time the  DimensionFactorStatus is tarted
        
        public static void OnDimensionFactorStatusChanged(DependencyObject d,
                                                         DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;
                
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnDimensionFactorStatusChanged,  IsDimensionFactorOn = nullptr");

                    if (e.NewValue as bool? == null)
                        throw new System.ArgumentException("DormerioEditBox.IsDimensionFactorOn must be of type bool");

                    // Steps depend on each other: first the conversion settings are checked for
                    // consistency, then the current factor is read, then the unit string is built
                    // from it. The precision is regenerated last because it depends on the active
                    // factor.
                    control.CheckUnitConversionConsistency();
                    control.AccessActualDimensionFactor();
                    control.SetUnitStrgUpToDimensionType();
                    // The precision must be regenerated when altering the DimensionFactorStatus !!!!!
                    control.ReinitialisePrecision();

                } // if (control.m_ActivatePropertyChangedCallback)
            }
            
        } // static void OnDimensionFactorStatusChanged

        /// <summary>
        /// Getter and Setter method for DimensionFactorType.
        /// </summary>
        /// <value>gets or sets the view's property value.</value>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// xmlns:belteTix="clr-namespace:BelteTix;assembly=ObvoNia_ObvoNia_WPFControlls" 
        /// 
        /// <Grid>
        ///                 <Grid.RowDefinitions>
        ///                     <RowDefinition Height="5" />
        ///                     <RowDefinition Height="21" />
        ///                     <RowDefinition Height="*" />
        ///                 </Grid.RowDefinitions>
        ///
        ///               <Grid.ColumnDefinitions>
        ///                     <ColumnDefinition Width="Auto" />
        ///                     <ColumnDefinition Width="Auto" />
        ///                     <ColumnDefinition Width="*" />
        ///                 </Grid.ColumnDefinitions>
        ///
        ///                <Border Grid.Row="0" Grid.Column="7" Grid.RowSpan="3" Grid.ColumnSpan="3" Margin="-9,0,0,0" BorderThickness="2,0,0,0" 
        ///                         BorderBrush="Gray" HorizontalAlignment="Left" Width="1" CornerRadius="0,0,0,0" />
        ///
        ///                <belteTix:DormerioEditBox Grid.Row="1" Grid.Column="3" Precision="3" InputPrecision="0" MaxValue="10000000" MinValue="0"  
        ///                        MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Width="70" Margin="0,0,0,0" VerticalAlignment="Center"  
        ///                        IsDimensionFactorOn="True" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" 
        ///                        FormatString="DDDDDDYYYMMMMMMM" DimensionFactorType="MeterToMillimeterWithoutValuePrecision" />
        ///
        ///                 <belteTix:DormerioEditBox Grid.Row="1" Grid.Column="5" Precision="3"  InputPrecision="0" MaxValue="10000000" MinValue="0"  
        ///                        MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Width="70" Margin="10,0,0,0" VerticalAlignment="Center" 
        ///                        IsDimensionFactorOn="True" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" 
        ///                        FormatString="DDDDDDYYYMMMMMMM" DimensionFactorType="MeterToFeet"  />
        ///                 
        ///                 <belteTix:DormerioEditBox Grid.Row="1" Grid.Column="7" Precision="3" InputPrecision="0" MaxValue="10000000" MinValue="0"  
        ///                        MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Width="70" Margin="20,0,0,0" VerticalAlignment="Center" 
        ///                        IsDimensionFactorOn="True" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" 
        ///                        FormatString="DDDDDDYYYMMMMMMM" DimensionFactorType="MeterToFeet"  />
        ///                 
        ///                 <Label Grid.Row="1" Grid.Column="8" Content="Feet" Height="21" Margin="10,0,0,0" Name="labelUnit_3" />
        ///                 
        ///                 <Label Grid.Row="2" Grid.Column="0" Content="Please note: The editboxes in the first and second column are bound with the same property." Margin="5,0,0,0" />
        ///                 
        ///                <Label Grid.Row="2" Grid.Column="2" Content="In real application the automatic unit conversion is used to control Dormerio Dimension Unit dfm and ln" 
        ///                        Margin="0,0,0,0" />
        ///
        ///                <Label Grid.Row="10" Grid.Column="2" Content="to value = from value to user unit / dimensionFactor " Margin="0,0,0,0" />
        ///                 
        ///                <Label Grid.Row="11" Grid.Column="2" Content="converting a value from total in to display unit: value / dimensionFactor = value to user unit " 
        ///                       Margin="0,0,0,0" />
        ///                 
        ///                <Label Grid.Row="12" Grid.Column="2" Content="converting a value from display unit into total: value*dimensionFactor = value to total unit " 
        ///                       Margin="0,0,0,0" />
        ///
        ///           </Grid>  
        ///  
        /// </example>


        //*******************************************************************
        //*************************************************
        //** Is called every time the  DimensionFactorType status is marked as changed
        
        public static void OnDimensionFactorTypeChanged(DependencyObject d,
                                                        DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;
                
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnDimensionFactorTypeChanged,  IsDimensionFactorType = nullptr");

                    if (!(e.NewValue is DimensionFactorTypeEnum))
                        throw new System.ArgumentException("DormerioEditBox.IsDimensionFactorType must be of type DimensionFactorTypeEnum");

                    control.CheckUnitConversionConsistency();
                    control.AccessActualDimensionFactor();
                    control.SetUnitStrgUpToDimensionType();
                    // Unlike a change of IsDimensionFactorOn, a new factor type reconfigures the
                    // whole control. The argument false is the same value that
                    // OnIsConfigReinitialisationRequiredChanged passes for its reconfiguration.
                    control.ConfigureEditBoxUpToProperties(false);

                } // if (m_ActivatePropertyChangedCallback)
            }
            
        } // static void OnDimensionFactorTypeChanged


        // ***************************** Limitations  *******************************
        // **************************************************************************

        /// <summary>
        /// Getter and Setter method for MaxValue.
        /// </summary>
        /// <value>gets or sets the view's property value.</value>

        /// <remarks>
        /// When checking this restriction it is recommended to notice following relational operators:
        /// 
        /// Boundary   greaterThanMaximum    lessThanMinimum         InputCheckType
        /// Max        lessThanOrEqual       greaterThan             NonDecremental
        /// Min        greaterThan           lessThanOrEqual         NonIncremental
        /// no         greaterThanOrEqual    lessThanOrEqual         InputCheck_General
        /// </remarks>
        /// 
        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox Grid.Row="0" Grid.Column="1" IsDimensionFactorOn="False" Height="21" HorizontalAlignment="Left" Width="200" Margin="0,3,5,0" 
        ///                  EditBoxType="IntVal" MaxValue="3" MinValue="2" MaxStringLength="20" MinStringLength="1" Text="2" Name="dormerioEditBox_1"  />
        /// 
        /// </example>


        //*******************************************************************
        //*************************************************
        //** Is called every time the  MaxValue is tarted
        
        public static void OnMaxValueChanged(DependencyObject d,
                                             DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnMaxValueChanged,  MaxValue = nullptr");

                    // The runtime flag is reset from IsTooltipExtensionRequired on every limit
                    // change. Any step below may then clear it for this evaluation only.
                    control.m_TooltipExtensionRequiredInRunTime = control.IsTooltipExtensionRequired;

                    object MyPropValue = e.NewValue;
                    if (MyPropValue == null)
                        throw new System.ArgumentException("DormerioEditBox.MaxValue must be type of Object");
                    else
                    {
                        /////////////////////////////////////////////////////////////////////////////////
                        // it is possible to set the MaxValue into the Xaml with a string
                        if (MyPropValue as string != null)
                        {
                            var myValue = MyPropValue as string;

                            if (myValue == string.Empty)
                                control.m_TooltipExtensionRequiredInRunTime = false;
                            else
                            {
                                // Callbacks are switched off before MaxValue is written back with
                                // its converted value. Otherwise that write would re-enter this
                                // handler and repeat the conversion. The flag is set back to true
                                // after the try/catch, so it is restored both on success and on a
                                // conversion failure.
                                control.m_ActivatePropertyChangedCallback = false;

                                try  // check the destination type for inactivating Tooltip
                                {
                                    // The string from XAML is replaced by a typed value. IntVal
                                    // and TimeVal_HMS get an Int32 and DoubleVal gets a Double.
                                    // Every other EditBoxType, as well as a string that cannot be
                                    // converted (e.g. "abc" or, for IntVal, "3.5"), leaves
                                    // MaxValue as an empty string and turns the runtime tooltip
                                    // extension off.
                                    if (control.EditBoxType == EditBoxTypeEnum.IntVal ||
                                        control.EditBoxType == EditBoxTypeEnum.TimeVal_HMS)
                                        control.MaxValue = Convert.ToInt32(myValue); // try to cast an integer to check the value
                                    else
                                        if (control.EditBoxType == EditBoxTypeEnum.DoubleVal)
                                            control.MaxValue = Convert.ToDouble(myValue, CultureInfo.InvariantCulture);// try to cast a double to check the value
                                        else
                                        {
                                            control.m_TooltipExtensionRequiredInRunTime = false;
                                            control.MaxValue = string.Empty;
                                        }
                                } // try
                                //Highest declaration because there are two different exceptions in the code
                                catch (Exception)
                                {
                                    // the string has not been able to convert into an int
                                    control.m_TooltipExtensionRequiredInRunTime = false;
                                    control.MaxValue = string.Empty;
                                } // catch (Exception)
                                control.m_ActivatePropertyChangedCallback = true;
                            } // if
                        } // if (MyPropValue as string != null)
                    } // else

                    //////////////////////////////////////////////////////////////////////////////////////////
                    // Some additional information is necessary to check min and max border only it is known ? 
                    if ((control.m_TooltipExtensionRequiredInRunTime) &&
                        (control.MinValue as string != null))
                    {
                        var myValue = control.MinValue as string;

                        if (myValue == string.Empty)
                            control.m_TooltipExtensionRequiredInRunTime = false;
                        else
                        {
                            control.m_ActivatePropertyChangedCallback = false;

                            try // check the destination type for inactivating Tooltip
                            {
                                if (control.EditBoxType == EditBoxTypeEnum.IntVal ||
                                    control.EditBoxType == EditBoxTypeEnum.TimeVal_HMS)
                                    control.MinValue = Convert.ToInt32(myValue); // try to cast an integer to check the value
                                else
                                    if (control.EditBoxType == EditBoxTypeEnum.DoubleVal)
                                        control.MinValue = Convert.ToDouble(myValue, CultureInfo.InvariantCulture);// try to cast a double to check the value
                                    else
                                    {
                                        control.m_TooltipExtensionRequiredInRunTime = false;
                                        control.MinValue = string.Empty;
                                    }
                            } // try
                            //Highest declaration because there are two different exceptions in the code
                            catch (Exception)
                            {
                                // the string has not been able to convert into an int
                                control.m_TooltipExtensionRequiredInRunTime = false;
                                control.MinValue = string.Empty;
                            } // catch (Exception)

                            control.m_ActivatePropertyChangedCallback = true;

                        } // if
                    } // if

                    // CheckMinMaxRange runs only while the tooltip extension is still wanted. That
                    // requires IsTooltipExtensionRequired to be true and both limits to have
                    // converted to the numeric type of the EditBoxType.
                    if (control.m_TooltipExtensionRequiredInRunTime)
                    {
                        var pMaxValue = control.MaxValue;
                        var pMinValue = control.MinValue;
                        control.CheckMinMaxRange(pMinValue, pMaxValue);
                    }

                    control.ToolTipExtensionByValidationInfo();
                    ///////////////////////////////////////////////////////////////////////////////////////////
                    // it is forced here because validation has only have been took effect by callback Methode 
                    // this takes effect only id both boundaries are known
                    ///////////////////////////////////////////////////////////////////////////////////////////
                    control.ValidationOfContent();

                } // if (control.m_ActivatePropertyChangedCallback)
            }
        } // static void OnMaxValueChanged

        /// <summary>
        /// Getter and Setter method for MinValue.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox Grid.Row="0" Grid.Column="1" IsDimensionFactorOn="False" Height="21" HorizontalAlignment="Left" Width="200" Margin="0,3,5,0" 
        ///                  EditBoxType="IntVal" MaxValue="3" MinValue="2" MaxStringLength="20" MinStringLength="1" Text="2" Name="dormerioEditBox_1" />
        /// 
        /// </example>


        //*******************************************************************
        //*************************************************
        //** Is called every time the  MinValue is tarted
        
        public static void OnMinValueChanged(DependencyObject d,
                                             DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnMinValueChanged,  MinValue = nullptr");

                    // Same rule as in OnMaxValueChanged: the runtime tooltip flag starts from
                    // IsTooltipExtensionRequired and is cleared if a limit is empty or cannot be
                    // converted.
                    control.m_TooltipExtensionRequiredInRunTime = control.IsTooltipExtensionRequired;

                    object MyPropValue = e.NewValue;
                    if (MyPropValue == null)
                        throw new System.ArgumentException("DormerioEditBox.MinValue must be  type of Object");
                    else
                    {
                        control.m_TooltipExtensionRequiredInRunTime = control.IsTooltipExtensionRequired;
                        /////////////////////////////////////////////////////////////////////////////////
                        // it is possible to set the MinValue into the Xaml with a string
                        if (MyPropValue as string != null)
                        {
                            var myValue = MyPropValue as string;

                            if (myValue == string.Empty)
                                control.m_TooltipExtensionRequiredInRunTime = false;
                            else
                            {
                                // Callbacks are suspended so that writing back the converted
                                // MinValue does not re-enter this handler. They are re-enabled
                                // after the try/catch on both paths.
                                control.m_ActivatePropertyChangedCallback = false;

                                try // check the destination type for inactivating Tooltip
                                {
                                    // Typed conversion by EditBoxType: Int32 for IntVal and
                                    // TimeVal_HMS, Double for DoubleVal. Anything else, or a
                                    // failed conversion, stores an empty string, and the range
                                    // then counts as unknown.
                                    if (control.EditBoxType == EditBoxTypeEnum.IntVal ||
                                        control.EditBoxType == EditBoxTypeEnum.TimeVal_HMS)
                                        control.MinValue = Convert.ToInt32(myValue); // try to cast an integer to check the value
                                    else
                                        if (control.EditBoxType == EditBoxTypeEnum.DoubleVal)
                                            control.MinValue = Convert.ToDouble(myValue, CultureInfo.InvariantCulture);// try to cast a double to check the value
                                        else
                                        {
                                            control.m_TooltipExtensionRequiredInRunTime = false;
                                            control.MinValue = string.Empty;
                                        }
                                } // try
                                //Highest declaration because there are two different exceptions in the code
                                catch (Exception)
                                {
                                    // the string has not been able to convert into an int
                                    control.m_TooltipExtensionRequiredInRunTime = false;
                                    control.MinValue = string.Empty;
                                } // catch (Exception)

                                control.m_ActivatePropertyChangedCallback = true;
                            } // if
                        } // if (MyPropValue as string != null)
                    } // else

                    //////////////////////////////////////////////////////////////////////////////////////////
                    // Some additional information is necessary to check min and max border only it is known ? 
                    if ((control.m_TooltipExtensionRequiredInRunTime) &&
                        (control.MaxValue as string != null))
                    {
                        var myValue = control.MaxValue as string;

                        if (myValue == string.Empty)
                            control.m_TooltipExtensionRequiredInRunTime = false;
                        else
                        {
                            control.m_ActivatePropertyChangedCallback = false;

                            try // check the destination type for inactivating Tooltip
                            {
                                if (control.EditBoxType == EditBoxTypeEnum.IntVal ||
                                    control.EditBoxType == EditBoxTypeEnum.TimeVal_HMS)
                                    control.MaxValue = Convert.ToInt32(myValue); // try to cast an integer to check the value
                                else
                                    if (control.EditBoxType == EditBoxTypeEnum.DoubleVal)
                                        control.MaxValue = Convert.ToDouble(myValue, CultureInfo.InvariantCulture);// try to cast a double to check the value
                                    else
                                    {
                                        control.m_TooltipExtensionRequiredInRunTime = false;
                                        control.MaxValue = string.Empty;
                                    }
                            } // try
                            //Highest declaration because there are two different exceptions in the code
                            catch (Exception)
                            {
                                // the string has not been able to convert into an int
                                control.m_TooltipExtensionRequiredInRunTime = false;
                                control.MaxValue = string.Empty;
                            } // catch (Exception)

                            control.m_ActivatePropertyChangedCallback = true;

                        } // if
                    } // if

                    // The range is checked only when both limits are known and the tooltip
                    // extension is active.
                    if (control.m_TooltipExtensionRequiredInRunTime)
                    {
                        var pMaxValue = control.MaxValue;
                        var pMinValue = control.MinValue;
                        control.CheckMinMaxRange(pMinValue, pMaxValue);
                    }
                    control.ToolTipExtensionByValidationInfo();
                    ///////////////////////////////////////////////////////////////////////////////////////////
                    // it is forced here because validation has only have been took effect by callback Methode 
                    // this takes effect only id both boundaries are known
                    ///////////////////////////////////////////////////////////////////////////////////////////
                    control.ValidationOfContent();

                } // if (control.m_ActivatePropertyChangedCallback)
            }
        } // static void OnMinValueChanged

        /// <summary>
        /// Getter and Setter method for MaxStringLength.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  MaxStringLength is tarted
        
        public static void OnMaxStringLengthChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                // DateAs_IntVal boxes skip length handling entirely, so their string length limits
                // never update the tooltip.
                if (control.m_ActivatePropertyChangedCallback &&
                    control.EditBoxType != EditBoxTypeEnum.DateAs_IntVal)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnMaxStringLengthChanged,  MaxStringLength = nullptr");

                    // A boxed int is required; "as int?" yields null for any other type, and such
                    // a value is rejected here.
                    if (e.NewValue as int? == null)
                        throw new System.ArgumentException("DormerioEditBox.MaxStringLength must be type of int");

                    control.ToolTipExtensionByValidationInfo();
                }
            }
        } // static void OnMaxStringLengthChanged

        /// <summary>
        /// Getter and Setter method for MinStringLength.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  MinStringLength is tarted
        
        public static void OnMinStringLengthChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                // DateAs_IntVal is excluded here in the same way as for MaxStringLength.
                if (control.m_ActivatePropertyChangedCallback &&
                    control.EditBoxType != EditBoxTypeEnum.DateAs_IntVal)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnMinStringLengthChanged,  MinStringLength = nullptr");

                    if (e.NewValue as int? == null)
                        throw new System.ArgumentException("DormerioEditBox.MinStringLength must be type of int");

                    control.ToolTipExtensionByValidationInfo();
                }
            }
        } // static void OnMinStringLengthChanged
        
        /// <remarks>
        /// NonEditable means the user is blocked out of changing the content of the editbox
        /// </remarks>
        /// <summary>
        /// Getter and Setter method for ControlContentStatus.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        /// <example> This sample shows how to call the method from XAML
        /// 
        /// Definition by Enum
        /// 
        /// xmlns:belteTix="clr-namespace:BelteTix;assembly=ObvoNia_ObvoNia_WPFControlls" 
        ///
        /// belteTix:DormerioEditBox  Margin="0,0,5,0" Grid.Row="0" Grid.Column="1"  Width="200" Precision="0" InputPrecision="0"  MaxValue="10000000" MinValue="0"  
        ///                   MaxStringLength="50" MinStringLength="0"  HorizontalAlignment="Left"  VerticalAlignment="Center" 
        ///                   IsDimensionFactorOn="False" IsNonEditableStringPrecisionActive="False"
        ///                    ControlEditType="MillimeterOn" EditBoxType="DoubleVal"  Height="25"  FormatString="##########"/>
        ///               
        /// belteTix:DormerioEditBox  Margin="0,0,5,0" Grid.Row="0" Grid.Column="1" Width="200" Precision="0" InputPrecision="0"  MaxValue="10000000" MinValue="0"  
        ///                   MaxStringLength="50" MinStringLength="0"  HorizontalAlignment="Left"  VerticalAlignment="Center" 
        ///                   IsDimensionFactorOn="False" IsNonEditableStringPrecisionActive="False"
        ///                   ControlContentStatus="ALwaysEditable" EditBoxType="DoubleVal"  Height="25"  FormatString="##########"/>
        ///               
        /// belteTix:DormerioEditBox  Margin="0,0,5,0" Grid.Row="0" Grid.Column="1"  Width="200" Precision="0" InputPrecision="0"  MaxValue="10000000" MinValue="0"  
        ///                   MaxStringLength="50" MinStringLength="0"  HorizontalAlignment="Left"  VerticalAlignment="Center" 
        ///                   IsDimensionFactorOn="False" IsNonEditableStringPrecisionActive="False"
        ///                   ControlContentStatus="NeverEditable" EditBoxType="DoubleVal"  Height="25"  FormatString="##########"/>
        ///               
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  ControlContentStatus is tarted
        
        public static void OnControlContentStatusChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnControlContentStatusChanged,  ControlContentStatus = nullptr");

                    if (!(e.NewValue is ControlContentStatusEnum))
                        throw new System.ArgumentException("DormerioEditBox.ControlContentStatus must be type of ControlContentStatusEnum");
                    
                    control.ToolTipExtensionByValidationInfo();
                }
            }
        } // static void OnControlContentStatusChanged

        // ***************************** Un-Limitations  *******************************
        // *****************************************************************************


        //*******************************************************************
        //*************************************************
        //** Is called every time the  ObjectForBinding is tarted
        
        public static void OnObjectForBindingChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;
                
                if (control.m_ActivatePropertyChangedCallback)
                {
                    // although it is intended to allow a new value e.NewValue == null
                    // it is inhibited the ObjectForBinding gets a new member 
                    // otherwise the template becomes voluminous
                    if (e.NewValue != null)
                    {


                        // This branch can never run, because the enclosing condition already
                        // excludes null.
                        if (e.NewValue == null)
                            throw new System.ArgumentException("DormerioEditBox.OnObjectForBinding must be type of System::Object");

                        control.GetContentFromBinding();
                        control.ToolTipExtensionByValidationInfo();
                    } // if (e.NewValue != null)
                }
            }
        } // static void OnObjectForBindingChanged

        /// <summary>
        /// Getter and Setter method for Precision.
        /// </summary>
        /// <value>gets or sets the views property value.</value>
        /// <remarks> When handing over a value through a binding you have to do it in this way:
        /// 
        /// Value="{Binding Precision}"
        /// </remarks>
        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox Height="21"  Margin="0,3,5,0" Width="200"  HorizontalAlignment="Left" 
        ///         EditBoxType="StringVal" Text="Description" VerticalContentAlignment="Top" DormerioControlNameType="OtherType"/>
        /// 
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  Precision is tarted
        
        public static void OnPrecisionChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                // Precision changes are ignored for DateAs_IntVal boxes.
                if (control.m_ActivatePropertyChangedCallback &&
                    control.EditBoxType != EditBoxTypeEnum.DateAs_IntVal)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnPrecisionChanged,  Precision = nullptr");

                    if (e.NewValue as int? == null)
                        throw new System.ArgumentException("DormerioEditBox.Precision must be type of int.");

                    // is necessary to break circular call if called by InputPrecision
                    // It is not necessary to recheck the userstring because by checking the InputPrecision 
                    // there is already carried out after finishing of the checking operation this other checking method was 
                    //=>  CheckText4AllowedCharacter  => CheckTextFormatMask  => FillMask.
                    if (control.IsInCheckPrecisionUpToEditBoxType() == false)
                    {
                        control.CheckPrecisionUpToEditBoxType();

                        // because the pasting of user string has to appear in separate operation formatting must be done here again.
                        // It has to be here, because some preconditions are only taking place by calling the callback functions
                        // over TextProp System
                        control.CorrectNonEditableText();

                        control.ToolTipExtensionByValidationInfo();
                    } // if
                }
            }
        } // static void OnPrecisionChanged

        /// <summary>
        /// Getter and Setter method for InputPrecision.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox  Height="21" Margin="0,3,5,0" Width="200" HorizontalAlignment="Left"  Text="DoubleVal Insert Error" 
        ///                 EditBoxType="DoubleVal" MaxStringLength="12" MinStringLength="0" Precision="2" InputPrecision="2" Foreground="{DynamicResource ERROR_BRUSH}"/>
        /// 
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  InputPrecision is tarted
        
        public static void OnInputPrecisionChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = (DormerioEditBox)d;

                if (control.m_ActivatePropertyChangedCallback &&
                    control.EditBoxType != EditBoxTypeEnum.DateAs_IntVal)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnInputPrecisionChanged,  InputPrecision = nullptr");

                    if (e.NewValue as int? == null)
                        throw new System.ArgumentException("DormerioEditBox.InputPrecision must be type of int.");

                    // is necessary to break circular call if called by Precision
                    if (control.IsInCheckPrecisionUpToEditBoxType() == false)
                    {
                        control.CheckPrecisionUpToEditBoxType();
                        control.ToolTipExtensionByValidationInfo();
                    }
                } // if
            }
        } // static void OnInputPrecisionChanged


        //*******************************************************************
        //*************************************************
        //** Is called every time the  IsTooltipExtentionRequiredStatus is tarted
        
        public static void OnTooltipExtensionRequirementChanged(DependencyObject d,
                                                                DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnTooltipExtensionRequirementChanged,  IsTooltipExtensionRequired = nullptr");

                    if (e.NewValue as bool? == null)
                        throw new System.ArgumentException("DormerioEditBox.IsTooltipExtensionRequired must be of type bool");

                    // The runtime flag follows the declared requirement again here. Limits that
                    // cannot be converted clear it only until the next limit change.
                    control.m_TooltipExtensionRequiredInRunTime = control.IsTooltipExtensionRequired;
                    control.ToolTipExtensionByValidationInfo();

                } // if (control.m_ActivatePropertyChangedCallback)
            }
        } // static void OnTooltipExtensionRequirementChanged

        /// <summary>
        /// Getter and Setter method for IsConfigReinitialisationRequired.
        /// </summary>
        /// <value>gets or sets the views property value.</value>
        /// This flag holds an internal status. Without activating this flag the setting of other properties would restart checking on editbox level.
        /// After enabling this flag the checking loop starts.

        //*******************************************************************
        //*************************************************
        //** Is called every time the  IsConfigReinitialisationRequired is disabled 
        
        public static void OnIsConfigReinitialisationRequiredChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            const bool iCanBeTrue = true;

            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnIsConfigReinitialisationRequiredChanged,  IsConfigReinitialisationRequired = nullptr");

                    // The binding system creates members from type bool and read with a string. It is important to handle bool as a property. NOT as string !!!
                    if (e.NewValue as bool? == null)
                    {
                        throw new System.ArgumentException("DormerioEditBox.IsConfigReinitialisationRequired must be of type bool");
                    }
                    else
                    {
                        // Only a change to true reconfigures the control; a change to false,
                        // including the reset below, is ignored.
                        if (control.IsConfigReinitialisationRequired == iCanBeTrue)
                        {
                            // this flag holds an internal status
                            // without activating this flag the setting of other properties would restart checking on editbox level
                            // the flag is specially intended to reseting the components.
                            control.m_bIsCheckOn = false;
                            control.m_ExpandToolTipOn = true;
                            // m_InitFromDormerio stays false during this configuration so that no
                            // automatic unit conversion is applied to the current value. It is set
                            // back to true straight afterwards.
                            control.m_InitFromDormerio = false;

                            // if called by an binding object the InitFromDormerio flag must be false to avoid the auto unit conversion
                            // while it is used the old position
                            control.ConfigureEditBoxUpToProperties(false);
                            // set flag after edit box configuration
                            control.m_InitFromDormerio = true;

                            // and now reactivate
                            control.m_bIsCheckOn = true;

                            // Resetting to false makes the property act as a one-shot trigger: the
                            // next set to true is a real change and runs the reconfiguration
                            // again. Setting it to false does not reconfigure, because the
                            // callback only acts on true.
                            control.IsConfigReinitialisationRequired = false; // reset to undone

                        } // if
                    }
                } // if (control.m_ActivatePropertyChangedCallback)
            }
        } // static void OnIsConfigReinitialisationRequiredChanged

        /// <summary>
        /// <remarks>
        /// Determine (coerce) the effective value for a specific dependency property.
        /// </remarks>
        /// </summary>
        /// <param name="d">The object to query for the value.</param>
        /// <param name="baseValue">The property value that should be taken into account when calculating the coerced value.</param>
        /// <remarks>This method is running every time the value of the propert where it has been registred, selver then the PropertyChanged handler. In Addition to this is called when the FrameworkElement inside of which 
        /// you set the dependency property, raises its LayoutUpdated event. To repeat, this can be anytime.</remarks>
        /// <returns>The coerced value.</returns>
        
        public static object OnIsConfigReinitialisationRequiredCoerced(DependencyObject d, object baseValue)
        {
            // Coercion runs on every set of IsConfigReinitialisationRequired. While
            // m_ActivatePropertyChangedCallback is false, the current value is returned instead of
            // the new one, so a set made while callbacks are suspended changes nothing. Without
            // this, the reset to false inside OnIsConfigReinitialisationRequiredChanged could feed
            // back into another reconfiguration.
            var control = d as DormerioEditBox;
            if (!control.m_ActivatePropertyChangedCallback)
                return control.IsConfigReinitialisationRequired; // the Foll is requiered to avoid a runaway
            else
                return baseValue;

        } // public static object OnIsConfigReinitialisationRequiredCoerced(DependencyObject d, object baseValue)


        /// <summary>
        /// Getter and Setter method for IsUndefinedValueRequired.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  IsUndefinedValue is changed 
        
        public static void OnIsUndefinedValueRequiredChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            const bool iCanBeTrue = true;

            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnIsUndefinedValueRequiredChanged,  IsConfigReinitialisationRequired = nullptr");

                    // The binding system creates members from type bool and read with a string. It is important to handle bool as a property. NOT as string !!!
                    if (e.NewValue as bool? == null)
                    {
                        throw new System.ArgumentException("DormerioEditBox.IsUndefinedValue must be of type bool");
                    }
                    else
                    {
                        // Only a change to true acts, by putting the control into its variable
                        // state. Setting the property to false does nothing here.
                        if (control.IsUndefinedValue == iCanBeTrue)
                            control.SetVariable();
                    }
                } // if (control.m_ActivatePropertyChangedCallback)
            }
        } // static void OnIsUndefinedValueRequiredChanged


        //*******************************************************************
        //*************************************************
        //** Is called every time the  FakedEditboxStatus is tarted
        
        public static void OnFakedEditboxStatusChanged
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = (DormerioEditBox)d;
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnFakedEditboxStatusChanged,  IsFakedEditBoxOn = nullptr");

                    if (e.NewValue as bool? == null)
                        throw new System.ArgumentException("DormerioEditBox.IsFakedEditBoxOn must be type of bool.");

                    // The faked (label-like) status changes the layout of the box, so the tooltip
                    // is rebuilt afterwards to get the right width.
                    control.ApplayFakedStatusToEditBox();
                    // it is also necessary to refresh the widht of the tooltip
                    control.ToolTipExtensionByValidationInfo();

                } // if
            }
        } // static void OnFakedEditboxStatusChanged

        //*******************************************************************
        //*************************************************
        //** Is called every time the UnitDisplayStatus is changed
        
        public static void OnIsUnitDisplayedChanged(DependencyObject d,
                                                     DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                // it is necessary to prevent this loop, because validation setting syncronizations from binding can fire this trigger !
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnIsUnitDisplayedChanged,  IsDisplayedUnitTypeOn = nullptr");

                    if (e.NewValue as bool? == null)
                        throw new System.ArgumentException("DormerioEditBox.IsDisplayedUnitTypeOn must be type of bool");

                    // This is necesseray in order to maintain the user value after the modification of the unit string type
                    var userString = control.GetUserStringFromTotalStrg(control.Text);
                    // unit string must be regenerated
                    control.SetUnitStrgUpToDimensionType();
                    control.ToolTipExtensionByValidationInfo();
                    // false is passed to SetTextToEditBox here, the same argument as in
                    // OnDisplayedUnitTypeChanged.
                    control.SetTextToEditBox(userString, false);

                } // if
            }
        } // static void OnIsUnitDisplayedChanged

        /// <summary>
        /// Getter and Setter method for DisplayedUnitType.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox Grid.Row="4" Grid.Column="1" Precision="4" InputPrecision="0" MaxValue="10000000" MinValue="0" MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Height="25" VerticalAlignment="Center" Width="140" Margin="5,1,0,0" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" IsDimensionFactorOn="False" ControlEditType="MillimeterOn" FormatString="##########" IsDisplayedUnitWithSpace="False" IsUnitDisplayedOn="True" />
        /// DormerioEditBox Grid.Row="5" Grid.Column="1" Precision="4" InputPrecision="0" MaxValue="10000000" MinValue="0" MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Height="25" VerticalAlignment="Center" Width="140" Margin="5,1,0,0" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" IsDimensionFactorOn="False" ControlEditType="MillimeterOn" FormatString="##########" IsDisplayedUnitWithSpace="True" IsUnitDisplayedOn="True" />
        /// DormerioEditBox Grid.Row="6" Grid.Column="1" Precision="4" InputPrecision="0" MaxValue="10000000" MinValue="0" MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Height="25" VerticalAlignment="Center" Width="140" Margin="5,1,0,0" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" IsDimensionFactorOn="False" ControlEditType="MillimeterOn" FormatString="##########" IsDisplayedUnitWithSpace="False" IsUnitDisplayedOn="True" DisplayedUnitType="In_Squared" />
        /// DormerioEditBox Grid.Row="7" Grid.Column="1" Precision="5" InputPrecision="0" MaxValue="1000" MinValue="1" MaxStringLength="12" MinStringLength="0" HorizontalAlignment="Left" Height="25" VerticalAlignment="Center" Width="140" Margin="5,1,0,0" EditBoxType="DoubleVal" IsNonEditableStringPrecisionActive="False" IsDimensionFactorOn="False" ControlEditType="MillimeterOn" FormatString="##########" IsDisplayedUnitWithSpace="True" IsUnitDisplayedOn="True" DisplayedUnitType="FtWithTolerance" />
        ///
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  DisplayedUnitType is tarted
        
        public static void OnDisplayedUnitTypeChanged(DependencyObject d,
                                                      DependencyPropertyChangedEventArgs e)
        {
            const bool iCanBeTrue = true;

            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;

                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnDisplayedUnitTypeChanged,  DisplayedUnitType = nullptr");

                    if (!(e.NewValue is DisplayedUnitTypeEnum))
                        throw new System.ArgumentException("DormerioEditBox.DisplayedUnitType must be type of DisplayedUnitTypeEnum");


                    // Any automatic unit conversion excludes a manual unit type. With
                    // IsDimensionFactorOn set, the change throws, and because the new value has
                    // already been stored by then, DisplayedUnitType keeps it.
                    if (control.IsDimensionFactorOn == iCanBeTrue)
                        throw new System.ArgumentException("DormerioEditBox.DisplayedUnitType can  not be changed for editbox with any type of automatic unit conversion.");

                    // This is necesseray in order to maintain the user value after the modification of the unit string type
                    var userString = control.GetUserStringFromTotalStrg(control.Text);
                    // unit string must be regenerated
                    control.SetUnitStrgUpToDimensionType();
                    control.ToolTipExtensionByValidationInfo();
                    control.SetTextToEditBox(userString, false);

                } // if
            }
        } // static void OnDisplayedUnitTypeChanged

        /// <summary>
        /// Getter and Setter method for BoundaryRestrictionType.
        /// </summary>
        /// <value>gets or sets the views property value.</value>

        /// <example> This sample shows how to call the method from Xaml
        /// 
        /// DormerioEditBox  Height="21" Margin="0,0,5,0" Width="200" HorizontalAlignment="Left" Grid.Row="2" 
        /// Grid.Column="1" Precision="2" InputPrecision="2"  Grid.ColumnSpan="2"  EditBoxType="DoubleVal"  FormatString="####################" 
        /// IsTooltipExtensionRequired="True" BoundaryRestrictionType="OnMaxOnlyGreaterThanMin" MaxValue="2" MinValue="2" MaxStringLength="20" 
        /// MinStringLength="1" Text="{Binding LengthOfSection, UpdateSourceTrigger=PropertyChanged, Mode=OneWay}" IsDimensionFactorOn="True"/>
        /// </example>

        //*******************************************************************
        //*************************************************
        //** Is called every time the  BoundaryRestrictions is tarted
        
        public static void OnBoundaryRestrictionTypeChanged(DependencyObject d,
                                                            DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d)) // For Blend
            {
                var control = d as DormerioEditBox;
                if (control.m_ActivatePropertyChangedCallback)
                {
                    if (e.NewValue == null)
                        throw new System.ArgumentException("DormerioEditBox.OnBoundaryRestrictionTypeChanged,  BoundaryRestrictionType = nullptr");

                    if (!(e.NewValue is BoundaryRestrictionTypeEnum))
                        throw new System.ArgumentException("DormerioEditBox.BoundaryRestrictionType must be type of BoundaryRestrictionTypeEnum.");

                    // The tooltip extension is switched on unconditionally here, even if
                    // IsTooltipExtensionRequired is false. Only the next limit change or tooltip
                    // requirement change resets it.
                    control.m_TooltipExtensionRequiredInRunTime = true;
                    var maxValue = control.MaxValue;
                    var minValue = control.MinValue;
                    // A new restriction type changes how the limits are compared, so the range
                    // check and the tooltip are redone with the current limits. The content is
                    // then validated again.
                    control.CheckMinMaxRange(minValue, maxValue);
                    control.ToolTipExtensionByValidationInfo();
                    ///////////////////////////////////////////////////////////////////////////////////////////
                    // it is forced here because validation has only have been took effect by callback Methode
                    // this takes effect only id both boundaries are known
                    ///////////////////////////////////////////////////////////////////////////////////////////
                    control.ValidationOfContent();
                }
            }
        } // static void OnBoundaryRestrictionTypeChanged

        #region ExternalCallMethods
       
        /// <summary>
        /// Calling this function from outside it will be recognized as an entering because over callstack entering is 
        /// gives the result.
        /// 
        /// This method MUST ONLY BE CALLED FROM OUTSIDE because it sets the internal edit box type to ENTERING !!!!!!!!
        /// </summary>
        /// <param name="ablaufOfParentControl">The ablauf.</param>
        public void SetSpecialValidationRequested(Int32 ablaufOfParentControl)
        {
            // A parent number of 0 or less sets the type but never counts as requested; see
            // IsSpecialValidationRequested.
            this.ExternalValidationType = DormerioEditBox.ExternalValidationTypeEnum.AccordingToTheAblaufNumber;
            m_AblaufOfParentControl = ablaufOfParentControl;
        }

        /// <summary>
        /// Determines whether [is special validation requested] [the specified branch type].
        /// </summary>
        /// <returns><c>true</c> if [is special validation requested] [the specified branch type]; otherwise, <c>false</c>.</returns>
        public Boolean IsSpecialValidationRequested()
        {
            // Both conditions are needed: the external validation type must be
            // AccordingToTheAblaufNumber and the stored number must be positive.
            return (ExternalValidationType ==
                    DormerioEditBox.ExternalValidationTypeEnum.AccordingToTheAblaufNumber &&
                    m_AblaufOfParentControl > 0);
        }

        #region RemoveNativeEvents

        public void RemoveNative_TextChanged_Event()
        {
            // Each Remove method unsubscribes one handler. Calling it again when the handler is
            // already removed has no effect, because removing a delegate that is not subscribed
            // does nothing. Once removed, the box no longer reacts to that event until the handler
            // is attached again.
            this.TextChanged -= new TextChangedEventHandler(TextBox_TextChanged);
        }

        public void RemoveNative_KeyDown_Event()
        {
            this.KeyDown -= new KeyEventHandler(TextBox_KeyDown);
        }

        public void RemoveNative_PreviewKeyDown_Event()
        {
            this.PreviewKeyDown -= new KeyEventHandler(TextBox_PreviewKeyDown);
        }

        public void RemoveNative_GotKeyboardFocus_Event()
        {
            this.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(TextBox_GotKeyboardFocus);
        }

        public void RemoveNative_LostKeyboardFocus_Event()
        {
            this.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(TextBox_LostKeyboardFocus);
        }

        #endregion //RemoveMethods

        /// <summary>
        /// All five native input handlers are detached in one call. Afterwards the box no longer
        /// validates typing, key presses or focus changes on its own.
        /// </summary>
        public void RemoveAllNativeEvents()
        {
            this.RemoveNative_TextChanged_Event();
            this.RemoveNative_KeyDown_Event();
            this.RemoveNative_PreviewKeyDown_Event();
            this.RemoveNative_GotKeyboardFocus_Event();
            this.RemoveNative_LostKeyboardFocus_Event();
        }

        /// <summary>
        /// This operation returns edit box text in transformed unit.
        /// This mehtod is used in cases in which the result has to be provided irrespective of active IsDormerioUnitDisplayedOn
        /// </summary>
        /// <returns>system::string</returns>
        public string GetTextFromEditBox()
        {
            // Returns only the user part of Text, without the unit string, whether or not a unit
            // is displayed.
            return GetUserStringFromTotalStrg(Text);
        }

        #endregion

    } //  public partial class DormerioEditBox
} // namespace BelteTix
