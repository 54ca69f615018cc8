/*
 * Declares the enum types nested in the partial ControlProperty class: button styles, data types,
 * dimension factor types, displayed dimension and unit types, number format types and text frame
 * types.
 */
using System;

using System.Windows;

using ObvoNia_WPF_Essentials;

namespace BelteTix
{
	/// <summary>
	/// Property definition for controls
	/// </summary>
	public partial class ControlProperty : DependencyObject
	{
		#region Types

		/// <summary>
		/// Enum data type
		/// </summary>
		public enum ButtonStyleEnum
		{
			BStyle_Undefined,
			BStyle_19th,
			BStyle_Method,
			BStyle_Std,
			/// <summary>
			/// The explicit 4 is the same value this member would get implicitly after Undefined 0,
			/// 19th 1, Method 2 and Std 3.
			/// </summary>
			BStyle_Text = 4
		}

		/// <summary>
		/// Enum data type
		/// </summary>
		public enum DataTypeEnum
		{
			/// <summary>
			/// Values are implicit, running from Undefined 0 to RsrcString 11, so inserting a
			/// member renumbers every member after it.
			/// </summary>
			DType_Undefined,
			DType_String,
			DType_Int,
			DType_Real,
			DType_Date,
			DType_WStrg,
			DType_RPtr,
			DType_IPtr,
			DType_ByteVec,
			DType_STRgVec,
			DType_Enum,
			DType_RsrcString
		}

		// Definition of dimension factor types
		public enum DimensionFactorTypeEnum
		{
			DimensionFactorType_Undefined = -1,
			DimensionFactorType_Length,
			DimensionFactorType_Area,
			DimensionFactorType_Volume,
			/// <summary>
			/// Length, Area and Volume take 0 to 2, and the explicit 4 here leaves 3 unassigned;
			/// Currency through CountPerLength then run 5 to 10.
			/// </summary>
			DimensionFactorType_Angle = 4,
			DimensionFactorType_Currency,
			DimensionFactorType_Weight,
			DimensionFactorType_LengthArea,
			DimensionFactorType_Load,
			DimensionFactorType_Density,
			DimensionFactorType_CountPerLength
		}

		// Definition of displayed dimension types
		public enum DisplayedDimensionTypeEnum
		{
			/// <summary>
			/// Starting at -1 makes mm 0, which gives the inline counts: m 3, m2 10, m3 19, in2ft
			/// 29.
			/// </summary>
			DimType_No = -1,
			DimType_mm,
			DimType_cm,
			DimType_dm,
			DimType_m,				// = 3
			DimType_Dm,
			DimType_hm,
			DimType_km,
			DimType_mm2,
			DimType_cm2,
			DimType_dm2,
			DimType_m2,				// = 10
			DimType_Dm2,
			DimType_hm2,
			DimType_km2,
			DimType_inch2,
			DimType_foot2,
			DimType_mm3,
			DimType_cm3,
			DimType_dm3,
			DimType_m3,				// = 19
			DimType_Dm3,
			DimType_hm3,
			DimType_km3,
			DimType_inch3,
			DimType_foot3,
			DimType_Deg,
			DimType_Rad,
			DimType_Gon,
			DimType_cm2m,
			DimType_in2ft,			// = 29
			DimType_kNm2,
			DimType_lbft2,
			DimType_kgm3,
			DimType_lbft3,
			DimType_Stkm,
			DimType_PcsFt,
			/// <summary>
			/// Currency and unit-suffix members share this numbering, continuing from 36 up to 45.
			/// </summary>
			UnitType_FromDormerio,
			UnitType_Euro,
			UnitType_Turkey_Lira,
			UnitType_British_Pound,	// = 39
			UnitType_Swiss_Franc,
			UnitType_US_Dollar,
			UnitType_UserDefinedCurrency,
			UnitType_UserDefined,
			UnitSuffix_eNone,
			UnitSuffix_eFromDimensionUnits  // = 45
		}

		// Definition of format types
		public enum FormatTypeEnum
		{
			/// <summary>
			/// With Undefined at -1, Float is 0 and NemKote is 13.
			/// </summary>
			FormatType_Undefined = -1,
			FormatType_Float,
			FormatType_NemFloat,
			FormatType_Exponent,
			FormatType_Kote,
			FormatType_Currency,
			FormatType_Feet,
			FormatType_Inch,
			FormatType_Integer,
			FormatType_Short,
			FormatType_Text,
			FormatType_Date,
			FormatType_NemAngle,
			FormatType_Weight,
			FormatType_NemKote
		}

		/// <summary>
		/// Enum-t√≠pus
		/// </summary>
		public enum TextFrameTypeEnum
		{
			TextFrameType_NoFrame = 0,
			TextFrameType_Underline,
			TextFrameType_Rectangle,
			TextFrameType_Rounded
		}
		#endregion
	}
 }
