using System;

using System.Windows;
using System.Windows.Controls;

using System.Windows.Media.Animation;


using System.Xml.Serialization;

using Dormerio.Base;




namespace BelteTix
{
    /// <summary>
    /// <para><b>Description: </b> Contains data types for control appearance and behaviour during runtime</para>
    /// </summary>
    // ***********************************************************
    public partial class ControlProperty : DependencyObject
    {
        #region -Enumerations------------------------------------------------------
        public enum BMK_DataTypeEnum : int
        {
            BMK_DataType_Undefined        = -1,
            BMK_DataType_Empty            = 0,
            BMK_DataType_Character        = 1,
            BMK_DataType_Short            = 2,
            BMK_DataType_Long             = 3,
            BMK_DataType_Float            = 4,
            BMK_DataType_Double           = 5,
            BMK_DataType_NEM_REAL_t       = 6,
            BMK_DataType_Allow_Animation  = 7,
            BMK_DataType_User_Defined     = 8,
            BMK_DataType_AnimationPreview = 9,
            BMK_DataType_23392            = 10,
        }
        #endregion

        // ------------------------------------------------------------------ Property values ------------------------------------------------------------------ 
 
#region Property tests
//-------------------------------------------------------------
protected override bool ShouldSerializeProperty        (DependencyProperty dp) 
{
    // Not initialized: only the additional info may be serialized
    if (!IsInitialized)
    {
        if (BP_AdditionalInfo.IsInitialized)
        {
            if (dp.Name == "BP_AdditionalInfo")          return true;
            return BP_AdditionalInfo.ShouldSerializeAdditionalProperty(dp);
        }
        return false;
    }

    ControlProperty cp = new ControlProperty();
    cp.InitByDefault();

    // Not serialized
    if (dp.Name == "IsAutomaticUnitConversionRequired")  return false;
    if (dp.Name == "FolgeIsOutOfRange")                  return false;
    if (dp.Name == "DisplayedSVal")                      return false;
    if (dp.Name == "DisplayedDVal")                      return false;
    if (dp.Name == "DisplayedIVal")                      return false;

    // Always serialized
    if (dp.Name == "IsInitialized")                      return true;

    // Differs from the default for this dependency property.
    if (dp.Name == "NextControlANr")                     {if (NextControlANr       != cp.NextControlANr)       return true; else return false;}
    if (dp.Name == "NextControlBNr")                     {if (NextControlBNr       != cp.NextControlBNr)       return true; else return false;}
    if (dp.Name == "ButtonAttribute")                    {if (ButtonAttribute      != cp.ButtonAttribute)      return true; else return false;}
    if (dp.Name == "ButtonAttributeCustomNumber")        {if (ButtonAttributeCustomNumber != cp.ButtonAttributeCustomNumber)return true; else return false;}
    if (dp.Name == "DimensionIsDisplayedOn")             {if (DimensionIsDisplayedOn      != cp.DimensionIsDisplayedOn) return true; else return false;}
    if (dp.Name == "NullIsNotDisplayedOn")               {if (DataType             == DataTypeEnum.DType_Real){if (NullIsNotDisplayedOn    != cp.NullIsNotDisplayedOn) return true; else return false;} else return false;}
    if (dp.Name == "InvisibleText1IsDisplayedOn")        {if (InvisibleText1       == null) return false; else {if (InvisibleText1IsDisplayedOn != cp.InvisibleText1IsDisplayedOn)return true; else return false;}}

    if (dp.Name == "ButtonStyle")                        {if (ButtonStyle          != cp.ButtonStyle)          return true; else return false;}
    if (dp.Name == "DisplayedDimensionType")             {if (DimensionIsDisplayedOn)   {if (DisplayedDimensionType != cp.DisplayedDimensionType)return true; else return false;} else return false;}
 
    // The value does not equal the dependency property's default value.
    if (dp.Name == "DataType")                           {if (DataType             != cp.DataType)             return true; else return false;}
    if (dp.Name == "TextFrameType")                      {if (TextFrameType        != cp.TextFrameType)        return true; else return false;}
    if (dp.Name == "TextAlignmentType")                  {return true;}
    if (dp.Name == "BoundedMethodsKey")                  {return false;}
    if (dp.Name == "BMK_Length")                         {return BMK_Length > 0;}
    if (dp.Name == "BMK_DataType")                       {if (BMK_Length > 0)    {if (BMK_DataType         != cp.BMK_DataType)          return true; else return false;} else return false;}
    if (dp.Name == "BMK_DataLength")                     {if (BMK_Length > 1)    {if (BMK_DataLength       != cp.BMK_DataLength)        return true; else return false;} else return false;}
    if (dp.Name == "BMK_InitialisFunctionNr")            {if (BMK_Length > 2)    {if (BMK_InitialisFunctionNr != cp.BMK_InitialisFunctionNr) return true; else return false;} else return false;}
    if (dp.Name == "BMK_ActionFunctionNr")               {if (BMK_Length > 3)    {if (BMK_ActionFunctionNr != cp.BMK_ActionFunctionNr)   return true; else return false;} else return false;}
    if (dp.Name == "BMK_ResponseFunctionNr")             {if (BMK_Length > 4)    {if (BMK_ResponseFunctionNr != cp.BMK_ResponseFunctionNr) return true; else return false;} else return false;}
    if (dp.Name == "BMK_TimeValidityIndex")              {if (BMK_Length > 5)    {if (BMK_TimeValidityIndex != cp.BMK_TimeValidityIndex)  return true; else return false;} else return false;}
    if (dp.Name == "BMK_FunctionRunTypeNr")              {if (BMK_Length > 6)    {if (BMK_FunctionRunTypeNr != cp.BMK_FunctionRunTypeNr)  return true; else return false;} else return false;}
    if (dp.Name == "BMK_DrawMethodNumber")               {if (BMK_Length > 7)    {if (BMK_DrawMethodNumber != cp.BMK_DrawMethodNumber)    return true; else return false;} else return false;}

    if (dp.Name == "TailText")                           {if (TailText             == null) return false; else return true;}
    if (dp.Name == "Label")                              {if (Label                == null) return false; else return true;}
    if (dp.Name == "InvisibleText1")                     {if (InvisibleText1       == null) return false; else return true;}
    if (dp.Name == "InvisibleText2")                     {if (InvisibleText2       == null) return false; else return true;}

    if (dp.Name == "FrontTextSequence")                  {if (FrontTextSequence    == null) return false; else return true;}
    if (dp.Name == "EndTextSequence")                    {if (EndTextSequence      == null) return false; else return true;}

    if (dp.Name == "FormatType")                         {if (FormatType           != cp.FormatType)           return true; else return false;}

    if (dp.Name == "IsDimensionFactorOn")                {if (IsDimensionFactorOn  != cp.IsDimensionFactorOn)  return true; else return false;}
    if (dp.Name == "DimensionFactorType")                
    {
        if (IsDimensionFactorOn == true)
        {
            if (DimensionFactorType == DimensionFactorTypeEnum.DimensionFactorType_Undefined)
                 DimensionFactorType = DimensionFactorTypeEnum.DimensionFactorType_Length;
            return true;
        }
        else 
            return false;
    }

    if (dp.Name == "TextLength")                         {return (FormatType       != FormatTypeEnum.FormatType_Undefined);}
    if (dp.Name == "Precision")                          {return (FormatType       != FormatTypeEnum.FormatType_Undefined);}
    if (dp.Name == "ImperialPrecision")                  {return (FormatType       != FormatTypeEnum.FormatType_Undefined);}

    if (dp.Name == "MinValue")                           {return (MinValue         != null);}
    if (dp.Name == "MaxValue")                           {return (MaxValue         != null);}

    if (dp.Name == "DefaultValue")                       {return (DefaultValue     != null);}
    
    if (dp.Name == "AlgebraicSignOn")                    {if (AlgebraicSignOn      == cp.AlgebraicSignOn)      return false; else return true;}
    if (dp.Name == "SuperscriptSignOn")                  {if (SuperscriptSignOn    == cp.SuperscriptSignOn)    return false; else return true;}
    if (dp.Name == "RemoveEndingZeroOn")                 {if (RemoveEndingZeroOn   == cp.RemoveEndingZeroOn)   return false; else return true;}

    if (dp.Name == "BP_AdditionalInfo")                  {if (BP_AdditionalInfo.IsInitialized)     return true; else return false;}

    // otherwise
    bool retval = BP_AdditionalInfo.ShouldSerializeAdditionalProperty(dp);
    return retval;
}

protected void SetControlProperty                      (ControlProperty cSettings) 
{
    // Numerical values: 
    if ( cSettings.IsInitialized)
    {
        this.m_ablaufNum     = cSettings.m_ablaufNum;
        this.m_bereichNum    = cSettings.m_bereichNum;
        this.TextLength      = cSettings.TextLength;
        this.Precision       = cSettings.Precision;
        this.ImperialPrecision = cSettings.ImperialPrecision;
 
        this.NextControlANr  = cSettings.NextControlANr;
        this.NextControlBNr  = cSettings.NextControlBNr;

        this.AlgebraicSignOn = cSettings.AlgebraicSignOn;
        this.SuperscriptSignOn = cSettings.SuperscriptSignOn;
        this.RemoveEndingZeroOn= cSettings.RemoveEndingZeroOn;

        // Enumerated strategy values: 
        this.FormatType      = cSettings.FormatType;
        this.ButtonStyle     = cSettings.ButtonStyle;

        this.ButtonAttribute = cSettings.ButtonAttribute;
        this.ButtonAttributeCustomNumber = cSettings.ButtonAttributeCustomNumber;

        this.DisplayedDimensionType = cSettings.DisplayedDimensionType;
        
        this.DataType        = cSettings.DataType;
        this.TextFrameType   = cSettings.TextFrameType;
        this.TextAlignmentType = cSettings.TextAlignmentType;

        this.DimensionFactorType = cSettings.DimensionFactorType;

        // ------------ Boolean:  
        this.IsDimensionFactorOn  = cSettings.IsDimensionFactorOn;
        this.IsInitialized        = cSettings.IsInitialized;
        this.NullIsNotDisplayedOn = cSettings.NullIsNotDisplayedOn;
        this.DimensionIsDisplayedOn  = cSettings.DimensionIsDisplayedOn;
        this.InvisibleText1IsDisplayedOn = cSettings.InvisibleText1IsDisplayedOn;

        // ------------ boundet methods key:  
        if (cSettings.BMK_Length > 0)
        {
            BMK_Length                   = cSettings.BMK_Length;
            BMK_DataType                 = cSettings.BMK_DataType;
            BMK_DataLength               = cSettings.BMK_DataLength;

            BMK_InitialisFunctionNr      = cSettings.BMK_InitialisFunctionNr;
            BMK_ActionFunctionNr         = cSettings.BMK_ActionFunctionNr;
            BMK_ResponseFunctionNr       = cSettings.BMK_ResponseFunctionNr;
            BMK_TimeValidityIndex        = cSettings.BMK_TimeValidityIndex;
            BMK_FunctionRunTypeNr        = cSettings.BMK_FunctionRunTypeNr;
            BMK_DrawMethodNumber         = cSettings.BMK_DrawMethodNumber;
        }
        else if (cSettings.BoundedMethodsKey != null)
        {
            this.BoundedMethodsKey = new int[8];
            for (int k = 0; k < 8; k++) this.BoundedMethodsKey[k] = cSettings.BoundedMethodsKey[k];
            
            BMK_Length                   = (int)8;
            BMK_DataType                 = cSettings.ConvertBKMDataTypeFromDormerio(cSettings.BoundedMethodsKey[0]);
            BMK_DataLength               = cSettings.BoundedMethodsKey[1];

            BMK_InitialisFunctionNr      = cSettings.BoundedMethodsKey[2];
            BMK_ActionFunctionNr         = cSettings.BoundedMethodsKey[3];
            BMK_ResponseFunctionNr       = cSettings.BoundedMethodsKey[4];
            BMK_TimeValidityIndex        = cSettings.BoundedMethodsKey[5];
            BMK_FunctionRunTypeNr        = cSettings.BoundedMethodsKey[6];
            BMK_DrawMethodNumber         = cSettings.BoundedMethodsKey[7];
        }
        else if (BMK_DataType           > 0
              || BMK_DataLength         > 0
              || BMK_InitialisFunctionNr> 0
              || BMK_ActionFunctionNr   > 0
              || BMK_ResponseFunctionNr > 0
              || BMK_TimeValidityIndex  > 0
              || BMK_FunctionRunTypeNr  > 0
              || BMK_DrawMethodNumber   > 0
            )
        {
            BMK_Length         = 8;
        }
        // ------------ String:  
        if (cSettings.TailText != null)
            this.TailText = cSettings.TailText;
        
        if (cSettings.Label != null)
            this.Label = cSettings.Label;
        
        if (cSettings.InvisibleText1 != null)
            this.InvisibleText1 = cSettings.InvisibleText1;
        
        if (cSettings.InvisibleText2 != null)
            this.InvisibleText2 = cSettings.InvisibleText2;
        
        if (cSettings.FrontTextSequence != null)
            this.FrontTextSequence = cSettings.FrontTextSequence;
        
        if (cSettings.EndTextSequence != null)
            this.EndTextSequence = cSettings.EndTextSequence;

        if (cSettings.DisplayedSVal   != null)
           this.DisplayedSVal = cSettings.DisplayedSVal;

        if (cSettings.MinValue != null)
        {
            MinValue = new object();
            MinValue = cSettings.MinValue;
        }
        
        if (cSettings.MaxValue != null)
        {
            MaxValue = new object();
            MaxValue = cSettings.MaxValue;
        }

        if (cSettings.DefaultValue != null)
        {
            DefaultValue = new object();
            DefaultValue = cSettings.DefaultValue;
        }
        
        if (cSettings.DisplayedDVal != null)
        {
            DisplayedDVal= new object();
            DisplayedDVal= cSettings.DisplayedDVal;
        }
        
        if (cSettings.DisplayedIVal != null)
        {
            DisplayedIVal= new object();
            DisplayedIVal= cSettings.DisplayedIVal;
        }
    }
    else
    {
        this.IsInitialized          = false;
    }
    
    //----- BP_AdditionalInfo:
    this.BP_AdditionalInfo.SetAdditionalInfo(cSettings.BP_AdditionalInfo);

}
                                                       #endregion
}}
