// Stand-ins for the CAD host's native enums (C++ enums of its dialog, attribute, unit and view layers). Member
// names are the ones the code uses; AttributNr_t carries the attribute numbers that
// DormerioGridControlDataItem.cs reads directly, the other values only need to differ.
public enum AllWIN_ActionType { ALLWIN_RIGHT_CLICK, AllWIN_ACTION_CHANGED, allwin_noaction, allwin_contextmenue, allwin_ok, ClickButton, AWin_ChangeInPopupList, ActionType_TextChanged, ChangePreviewView, ClickInEditor, RightClickInMask }
public enum AllWIN_TypeItem { TYPE_DOUBLE_LISTBOX, AllWIN_NONE, T_COMBOBOX, AllWIN_DORMERIOANIMATION, AllWIN_TypeItem_COMBO, WIN_TYPE_ITEM_RADIOBUTTON, AllWIN_TYPE_MASK_LISTBOX_ITEM, AllWIN_TypeItem_SLIDER, allwin_gridcontrol, ALLWIN_LABEL, AllWIN_TypeItem_TAB, TypeSpine, WIN_TYPE_ITEM_GROUPBOX, WIN_TYPE_ITEM_SIZE_COMBOBOX, T_STRING, T_REAL, TYPE_BUTTON, PreviewEdit, PreviewEditDynamic, AllWIN_TypeItem_SCROLLBAR, TypeButton, WIN_TYPE_ITEM_CHECKBOX, WIN_TYPE_ITEM_LABEL }
public enum AttributNr_t { FILE_ID = 4, ELK = 94, FILLING = 121, HATCHING = 124, TEXTURE = 125, PATTERN = 126, LAYER_NR = 141, SCHICHTNR = 210, BITMAP_FILE_NAME = 333, SURFACE_NAME = 334, LINE_TYPE = 345, LINE_THICKNESS = 346, COLOR = 347, CHARACTER = 371, CONCRETE_GRADE = 501, anzFacestylesFlaecheneinflussvermassung, anzgegebenNemMaskeParaItem, anzNemMaske_IfcKonfigOrdnerListItem }
public enum PaletteDockType_t { PaletteAsWindow }
public enum _GeneratedImageIdEnum { eGeneratedImage_Example_1, eGeneratedImage_Example_2 }
public enum _MeasurementUnitTypeEnum { iUnitTypeLongitudinalMM, iUnitTypeLongitudinalCM, iUnitTypeLongitudinalDM, iUnitTypeLongitudinalM, iUnitTypeLongitudinalKM, iUnitTypeLongitudinalINCH, iUnitTypeLongitudinalFEET, iUnitTypeAreaMM, iUnitTypeAreaCM, iUnitTypeAreaDM, iUnitTypeAreaM, iUnitTypeAreaKM, iUnitTypeAreaINCH, iUnitTypeAreaFEET, iUnitTypeVolumeMM, iUnitTypeVolumeCM, iUnitTypeVolumeDM, iUnitTypeVolumeM, iUnitTypeVolumeKM, iUnitTypeVolumeINCH, iUnitTypeVolumeFEET, iUnitTypeAngleDEG, iUnitTypeAngleRAD, iUnitTypeAngleGON, iUnitTypeGradientAngle, iUnitTypeGradientRatio, iUnitTypeGradientPercent, iUnitTypeGradientPromille }
public enum bzpkt_positionen { BZPKT_NONE, BZPKT_TOP_LEFT, BZPKT_TOP_CENTER, BZPKT_TOP_RIGHT, BZPKT_CENTER_LEFT, BZPKT_CENTER, BZPKT_CENTER_RIGHT, BZPKT_BOTTOM_LEFT, BZPKT_BOTTOM_CENTER, BZPKT_BOTTOM_RIGHT }
public enum eInputMode { DECIMAL, FEET_MP_INCH, FEET, eInputModeFitPrecision }
// iProjType has the host's numbers, which UniDataViewControl.SetViewFromInt and Module1.GetProjectionResourceId read.
public enum iProjType { eGIVEN360 = -3, eGIVEN180, eABOVE, eAXONO = 1, eFROMFILE, eBACK0, eLEFT0, eRIGHT0, eUSER, eFRONT0, eBELOW, eNODRAW }
namespace Dormerio.DataGeneral.ArrayLocking
{
    public enum UnlockType { ReadWriteAndMenuBar }
}

// The host's number formatter (its unit, precision and separator settings), handed to the unit functions of Module1.
namespace Dormerio.Formatter
{
    public enum AngleUnits { ANGLEUNITS_DEGREE }
    public enum CountPerLengthUnits { MM, FT }
    public enum DecimalPrecision { DECIMALPR_ONE }
    public enum DecimalSeparator { DECIMALSEPARATOR_COMMA }
    public enum DensityUnits { KG_M3, LB_FT3 }
    public enum FractionPrecision { IGNORE, BIT, INCH, INCH_BIT2, INCH_BIT4, INCH_BIT8, INCH_BIT16, INCH_BIT32, INCH_BIT64, FRACTIONPR_ERROR64 }
    public enum ImperialRounding { None, Down, Up }
    public enum ImperialSeparator { IMPERIALSEPARATOR_NONE }
    public enum InclinationUnits { INCLINATIONUNITS_PERMILLE }
    public enum LengthAreatUnits { MM_2, INCH2FT }
    public enum LengthUnits { LENGTHUNITS_FEETINCH }
    public enum LoadUnits { MM, LB_IN }
    public enum ResultType { RESULTTYPE_FIXDIGITS }
    public enum UnitSuffix { UNITSUFFIX_NONE, SUFFIX_NO, SUFFIX_YES }
    public enum WeightUnits { KG, TON, POUND, USTON }
}
