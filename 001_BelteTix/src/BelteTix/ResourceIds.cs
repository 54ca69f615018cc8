namespace BelteTix
{
    /// <summary>
    /// What a control needs in its WpfControlInitObject (RequiresResourcesAttribute); the values
    /// are bits that DormerioDialog ORs together and checks.
    /// </summary>
    public static class ResourceTypes
    {
        public const int DocumentID = 1;
        public const int StwPointer = 2;
        public const int ArrayDataPointer = 4;
    }

    /// <summary>
    /// Kinds of document resources the combo boxes list. A control names its kind in
    /// RequiresResourcesAttribute, so each value carries the DocumentID bit (these lists are read
    /// from the document); the kind number sits above the three ResourceTypes bits.
    /// </summary>
    public static class ResourceTypeEnum
    {
        public const int ColorResource = (1 << 3) | ResourceTypes.DocumentID;
        public const int PenResource = (2 << 3) | ResourceTypes.DocumentID;
        public const int LineThicknessResource = (3 << 3) | ResourceTypes.DocumentID;
        public const int LineTypeResource = (4 << 3) | ResourceTypes.DocumentID;
        public const int LineRotationResource = (5 << 3) | ResourceTypes.DocumentID;
        public const int PatternResource = (6 << 3) | ResourceTypes.DocumentID;
        public const int HatchingResource = (7 << 3) | ResourceTypes.DocumentID;
        public const int SymbolResource = (8 << 3) | ResourceTypes.DocumentID;
    }

    /// <summary>
    /// Resource dictionaries of the dialog styles a control needs; they need nothing from the
    /// init object, so the three ResourceTypes bits are clear.
    /// </summary>
    public static class Dialog_DE_ResourceDictionary
    {
        public const int DLGLineType = 1 << 8;
        public const int DLGStyleControlTreeview = 2 << 8;
    }

    public static class LineTypes_DE_ResourceDictionary
    {
        public const int EDLinetypesResource = 3 << 8;
    }

    /// <summary>
    /// Bitmap ids of the host executable.
    /// </summary>
    public static class ResIdBitmapManager
    {
        public const int ID_Bitmap_RefPoint_TopLeft = 0x28C7;
        public const int ID_Bitmap_RefPoint_TopCenter = 0x28CF;
        public const int ID_Bitmap_RefPoint_TopRight = 0x28C5;
        public const int ID_Bitmap_RefPoint_CenterLeft = 0x28CD;
        public const int ID_Bitmap_RefPoint_CenterCenter = 0x28C9;
        public const int ID_Bitmap_RefPoint_CenterRight = 0x28D1;
        public const int ID_Bitmap_RefPoint_BottomLeft = 0x28C3;
        public const int ID_Bitmap_RefPoint_BottomCenter = 0x28CB;
        public const int ID_Bitmap_RefPoint_BottomRight = 0x28C1;
    }
}
