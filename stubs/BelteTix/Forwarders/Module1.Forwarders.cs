// Stand-ins for the CAD host functions that only NativeCallForwarders/* call (the native side of the module's
// forwarders): the unit bridge and string conversions, the font-combo logic of the host's control DLL, the
// text pool, the layer and resource tables of a document, the native context-menu data, the by-layer
// functions and the grid table behind the dialog-draw interface. No host document or font table exists here:
// tables are empty, settings are the host's defaults, and what the forwarders write (font-combo settings, grid
// cells) is kept so that it reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr GetModuleHandleW(string moduleName);

    private static unsafe void CopyToBuffer(string text, char* buffer, int size)
    {
        int length = Math.Min(text.Length, size - 1);
        for (int i = 0; i < length; i++)
            buffer[i] = text[i];
        buffer[length] = '\0';
    }

    private static unsafe bool ParseDouble(char* text, double* value, NumberStyles styles = NumberStyles.Float)
    {
        return text != null && double.TryParse(new string(text), styles, CultureInfo.CurrentCulture, out *value);
    }

    // ---- unit bridge and string conversion ----

    // The unit bridge DLL of the host (its file name is not known here; it is never loaded in this process).
    internal static string GetBridgeName() => "DormerioUnitBridge.dll";

    internal static bool IsDllLoaded(string dllName)
    {
        try
        {
            return GetModuleHandleW(dllName) != IntPtr.Zero;
        }
        catch (DllNotFoundException)
        {
            return false;
        }
    }

    internal static double GetDimensionFactor() => 1.0;

    internal static int GetZollFraction() => 1;

    internal static double RoundValue(double value, int iPrecision, eInputMode inputMode) => Math.Round(value, Math.Max(0, Math.Min(15, iPrecision)));

    // Dates are days since 30.12.1899 (OLE automation date).
    internal static int GetSystemDateValue() => (int)DateTime.Today.ToOADate();

    // A number with an optional fraction ("-2 1/4", "3/8"), as the edit box shows imperial values.
    private static bool ParseFraction(string text, out double value)
    {
        value = 0.0;
        string[] items = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i++)
        {
            string[] ratio = items[i].Split('/');
            double number, denominator = 1.0;
            if (items.Length > 2 || ratio.Length > 2 || (i > 0 && ratio.Length == 1)
                || !double.TryParse(ratio[0], NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                || (ratio.Length == 2 && (!double.TryParse(ratio[1], NumberStyles.None, CultureInfo.CurrentCulture, out denominator) || denominator == 0.0)))
                return false;
            value += (items[0].StartsWith("-") ? -Math.Abs(number) : number) / denominator;
        }
        return items.Length > 0;
    }

    // Feet are marked with ' and inches with " ("5'3 1/2\"", "5'-3\"", "63 1/2"); feet-inch mode gives inches
    // (63.5), feet mode feet (5.2917). An unmarked number is inches in feet-inch mode and feet in feet mode.
    internal static unsafe bool StringToObject(char* text, bool bDimensionFactorOn, int iPrecision, eInputMode inputMode, int iFlags, double* value)
    {
        if (text == null)
            return false;
        string input = new string(text).Trim();
        if (inputMode != eInputMode.FEET_MP_INCH && inputMode != eInputMode.FEET)
            return ParseFraction(input, out *value);

        int feetMark = input.IndexOf('\'');
        bool unmarkedFeet = feetMark < 0 && inputMode == eInputMode.FEET && input.IndexOf('"') < 0;
        string feetText = feetMark >= 0 ? input.Substring(0, feetMark) : (unmarkedFeet ? input : string.Empty);
        string inchText = feetMark >= 0 ? input.Substring(feetMark + 1).Trim().TrimStart('-') : (unmarkedFeet ? string.Empty : input);
        inchText = inchText.Trim().TrimEnd('"').Trim();
        double feet = 0.0, inches = 0.0;
        if ((feetText.Length == 0 && inchText.Length == 0) || (feetText.Length > 0 && !ParseFraction(feetText, out feet))
            || (inchText.Length > 0 && !ParseFraction(inchText, out inches)))
            return false;
        if (feetText.Trim().StartsWith("-"))
            inches = -inches;
        *value = inputMode == eInputMode.FEET ? feet + inches / 12.0 : feet * 12.0 + inches;
        return true;
    }

    internal static unsafe bool AlgebraicStringToDouble(char* text, bool bIgnoreDimFactor, double* value) => ParseDouble(text, value);

    // The precision of a printf format ("%.2f" gives 2), or the given default when it names none.
    internal static int FormatPrecision(string format, int defaultPrecision)
    {
        int dot = format.IndexOf('.');
        int precision = 0, i = dot + 1;
        for (; dot >= 0 && i < format.Length && char.IsDigit(format[i]); i++)
            precision = precision * 10 + (format[i] - '0');
        // printf reads a '.' with no digits after it, as in "%.f", as precision 0, but here i
        // stays at dot + 1, so the default comes back instead and FormatDouble prints 6 decimals
        // where printf prints none.
        return i > dot + 1 ? precision : defaultPrecision;
    }

    // printf "%f" / "%.Nf" (6 decimals unless N is given).
    internal static unsafe void FormatDouble(char* format, double value, bool bIgnoreDimFactor, char* buffer, int size)
    {
        // Only the digits after the first '.' of the format are read, so flags, width and the
        // conversion letter are ignored: for 1.5, "%8.3e" gives "1.500" with no padding and no
        // exponent, unlike printf. The decimal separator also comes from the current culture,
        // while printf in the default C locale always writes '.'.
        CopyToBuffer(value.ToString("F" + FormatPrecision(new string(format), 6), CultureInfo.CurrentCulture), buffer, size);
    }

    internal static unsafe bool StringToDouble_MmOrInch(char* text, double* value) => ParseDouble(text, value);

    internal static unsafe void DoubleToString_MmOrInch(double value, char* buffer, int size)
    {
        CopyToBuffer(value.ToString("0.##", CultureInfo.CurrentCulture), buffer, size);
    }

    internal static unsafe double StringToDouble(char* text, bool bLocalized)
    {
        double value = 0.0;
        return ParseDouble(text, &value, NumberStyles.Float | NumberStyles.AllowThousands) ? value : 0.0;
    }

    // ---- native strings, text pool, language ----

    internal static unsafe void DeleteArray(void* pointer)
    {
        NativeHeap.Free(pointer);
    }

    internal static unsafe char* GetStringBuffer(char* hostString)
    {
        return hostString != null ? hostString : (char*)s_EmptyString;
    }

    private static readonly IntPtr s_EmptyString = Marshal.StringToHGlobalUni(string.Empty);

    internal static int ll_get_language() => 0;

    internal static unsafe void sendGuiMessage(int nTextNr, char* data)
    {
        System.Diagnostics.Trace.WriteLine(string.Format("GUI message {0}: {1}", nTextNr, data != null ? new string(data) : string.Empty));
    }

    // The host's text pool is not here: the title stays empty and the message is the data put in.
    internal static unsafe void getGuiMessageStrings(int nTextNr, char* data, char* title, int titleSize, char* message, int messageSize)
    {
        CopyToBuffer(string.Empty, title, titleSize);
        CopyToBuffer(data != null ? new string(data) : string.Empty, message, messageSize);
    }

    // ---- font-combo logic (block: 0 drop-down items, 4 text number, 8 selected font ID, 12/13/14 vector
    // fonts enabled, true-type fonts enabled, symbol fonts at the end) ----

    internal static unsafe NativeCallForwarders.FontComboGUIAdapter* CreateFontComboGUIAdapter(IFontSelectorControlLogicBridge bridge)
    {
        FontSelectorHandle* handle = (FontSelectorHandle*)NativeHeap.Alloc(8);
        AllocFontSelectorHandle(handle);
        SetFontSelectorBridge(handle, bridge);
        return (NativeCallForwarders.FontComboGUIAdapter*)handle;
    }

    internal static unsafe void DestroyFontComboGUIAdapter(NativeCallForwarders.FontComboGUIAdapter* adapter)
    {
        FreeFontSelectorHandle((FontSelectorHandle*)adapter);
        NativeHeap.Free(adapter);
    }

    internal static unsafe FontComboLogic* CreateFontComboLogic(NativeCallForwarders.FontComboGUIAdapter* adapter)
    {
        byte* logic = (byte*)NativeHeap.Alloc(16);
        for (int i = 0; i < 16; i++)
            logic[i] = 0;
        *(int*)(logic + 8) = -1;
        logic[12] = 1;
        logic[13] = 1;
        return (FontComboLogic*)logic;
    }

    internal static unsafe void DestroyFontComboLogic(FontComboLogic* logic)
    {
        NativeHeap.Free(logic);
    }

    internal static unsafe bool LoadFontList(FontComboLogic* logic, bool bAllTrueType) => false;
    internal static unsafe void EnableVectorFonts(FontComboLogic* logic, bool bEnable) { ((byte*)logic)[12] = (byte)(bEnable ? 1 : 0); }
    internal static unsafe void EnableTrueTypeFonts(FontComboLogic* logic, bool bEnable) { ((byte*)logic)[13] = (byte)(bEnable ? 1 : 0); }
    internal static unsafe bool IsVectorFontsEnabled(FontComboLogic* logic) => ((byte*)logic)[12] != 0;
    internal static unsafe bool IsTrueTypeFontsEnabled(FontComboLogic* logic) => ((byte*)logic)[13] != 0;
    internal static unsafe void SetMoveSymbolFontsToTheEnd(FontComboLogic* logic, bool moveToEnd) { ((byte*)logic)[14] = (byte)(moveToEnd ? 1 : 0); }
    internal static unsafe void SetDropDownItems(FontComboLogic* logic, uint nItems) { *(int*)logic = (int)nItems; }
    internal static unsafe int GetDropDownItems(FontComboLogic* logic) => *(int*)logic;
    internal static unsafe void SetTextNrOnClickOnDisabledFont(FontComboLogic* logic, uint iTextNr) { *(int*)((byte*)logic + 4) = (int)iTextNr; }
    internal static unsafe int GetTextNrOnClickOnDisabledFont(FontComboLogic* logic) => *(int*)((byte*)logic + 4);
    internal static unsafe int GetSelectedFontID(FontComboLogic* logic) => *(int*)((byte*)logic + 8);
    // The font list is empty: no index, name or ID is found.
    internal static unsafe bool IsVectorFont(FontComboLogic* logic, int index) => false;
    internal static unsafe bool IsVectorFont(FontComboLogic* logic, char* fontName) => false;
    internal static unsafe bool IsTrueTypeFont(FontComboLogic* logic, int index) => false;
    internal static unsafe bool IsSeparator(FontComboLogic* logic, int index) => false;
    internal static unsafe bool IsFontDisabled(FontComboLogic* logic, int index) => false;
    internal static unsafe int GetIndexByFontID(FontComboLogic* logic, uint fontID) => -1;
    internal static unsafe int GetIndexByFontName(FontComboLogic* logic, char* fontName) => -1;
    internal static unsafe char* GetFontNameByIndex(FontComboLogic* logic, int index) => null;
    internal static unsafe char* GetFontNameByFontID(FontComboLogic* logic, uint fontID) => null;
    internal static unsafe int GetFontIDByFontName(FontComboLogic* logic, char* fontName) => -1;
    internal static unsafe bool SetSelectedFont(FontComboLogic* logic, uint fontID) => false;
    internal static unsafe bool SetSelectedFont(FontComboLogic* logic, char* fontName) => false;
    internal static unsafe char* GetSelectedFont(FontComboLogic* logic) => null;
    internal static unsafe bool IsVectorFontSelected(FontComboLogic* logic) => false;
    internal static unsafe bool IsTrueTypeFontSelected(FontComboLogic* logic) => false;
    internal static unsafe char* GetFirstInternalTTFont(FontComboLogic* logic) => null;
    internal static unsafe int GetFirstInternalTTFontID(FontComboLogic* logic) => -1;
    internal static unsafe char* GetNotInstalledTTFont(FontComboLogic* logic) => null;
    internal static unsafe int SetCurSel(FontComboLogic* logic, int nSelect) => -1;
    internal static unsafe bool OnNewSelection(FontComboLogic* logic) => false;
    internal static unsafe bool OnSelectionChange(FontComboLogic* logic) => false;
    internal static unsafe int GetItemData(FontComboLogic* logic, int index) => -1;
    internal static unsafe bool IsOpenTrueTypeFont(FontComboLogic* logic, char* fontText) => false;
    internal static unsafe bool IsAdobeTrueTypeFont(FontComboLogic* logic, char* fontText) => false;
    internal static unsafe int GetSingleFontTypeBitmapID(FontComboLogic* logic, uint fontID, char* fontText) => 0;
    internal static bool IsVectorFontID(int fontID) => false;
    internal static bool IsTrueTypeFontID(int fontID) => false;

    // ---- document tables: layers, resources, scales ----

    // The current layer of the host's line attributes (LINE_NOV + LAYER_NR); no document: 0, no layer.
    internal static int klgaln() => 0;
    internal static int GetLayerCount(int docID) => 0;
    internal static int GetLayerIdAt(int docID, int index) => 0;
    internal static unsafe char* GetLayerShortName(int docID, int layerID) => null;
    internal static unsafe char* GetLayerLongName(int docID, int layerID) => null;
    internal static int GetResourceCount(int resourceType, int docID) => 0;
    internal static int GetResourceIdAt(int resourceType, int docID, int index) => 0;
    internal static int GetScaleComboItemAt(int itemIndex) => 0;

    // ---- by-layer functions and export instances ----

    internal static unsafe ILayerFunc* getILayerFunc() => (ILayerFunc*)NativeHeap.Alloc(8);

    internal static unsafe void DestroyGlobalExportInstance(int instanceType, void* instance)
    {
        NativeHeap.Free(instance);
    }

    internal static unsafe bool IsByLayerID(ILayerFunc* layerFunc, int type, int layerNumber, bool bHasOwnByLayer, bool bOwnByLayer) => false;
    internal static unsafe int GetByLayerID(ILayerFunc* layerFunc, ArrayData* arrayData, int type, int layerNumber) => 0;

    // ---- native context-menu data (opaque here: no entries) ----

    internal static unsafe int GetContextMenuItemCount(ContextMenu_t* menuData) => 0;
    internal static unsafe char* GetContextMenuItemText(ContextMenu_t* menuData, int index) => null;
    internal static unsafe int GetContextMenuItemNumber(ContextMenu_t* menuData, int index) => -1;
    internal static unsafe void SetContextMenuSelection(ContextMenu_t* menuData, int number) { }

    // ---- grid table behind the dialog-draw interface: cells by dialog handle, control, row and attribute ----

    private struct GridCell
    {
        public int Value;
        public IntPtr Text;
        public bool Selected;
    }

    private static readonly Dictionary<(int, int, int, int), GridCell> s_GridCells = new Dictionary<(int, int, int, int), GridCell>();
    private static readonly Dictionary<(int, int), int> s_GridLastChangedRow = new Dictionary<(int, int), int>();

    internal static unsafe IDialogDraw* getIDialogDraw() => (IDialogDraw*)NativeHeap.Alloc(8);

    internal static unsafe void releaseIDialogDraw(IDialogDraw* dialogDraw)
    {
        NativeHeap.Free(dialogDraw);
    }

    // The one dialog the stand-in knows; it has no document.
    internal static unsafe int getCurrentDialogHandle(IDialogDraw* dialogDraw) => 1;
    internal static unsafe int getGridControlDocumentID(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId) => 0;

    internal static unsafe int getGridControlRowCount(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId)
    {
        int rows = 0;
        foreach ((int, int, int, int) key in s_GridCells.Keys)
        {
            if (key.Item1 == dialogHandle && key.Item2 == ctrlId)
                rows = Math.Max(rows, key.Item3 + 1);
        }
        return rows;
    }

    internal static unsafe int getGridControlActualRow(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId)
    {
        int row;
        return s_GridLastChangedRow.TryGetValue((dialogHandle, ctrlId), out row) ? row : -1;
    }

    internal static unsafe void getGridControlColumn(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int* ifnr, CGridControlColumnFlags* flags) { }

    internal static unsafe void getGridControlStructData(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row, int type, void* values, bool* bSelected)
    {
        GridCell cell;
        s_GridCells.TryGetValue((dialogHandle, ctrlId, row, type), out cell);
        *(int*)values = cell.Value;
        *bSelected = cell.Selected;
    }

    internal static unsafe char* getGridControlStringData(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row, int type, bool* bSelected)
    {
        GridCell cell;
        s_GridCells.TryGetValue((dialogHandle, ctrlId, row, type), out cell);
        *bSelected = cell.Selected;
        // A cell that was never set holds an empty text.
        return cell.Text != IntPtr.Zero ? (char*)cell.Text : (char*)s_EmptyString;
    }

    internal static unsafe void updateGridControlStructData(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row, int type, void* values, bool bSelected)
    {
        GridCell cell;
        s_GridCells.TryGetValue((dialogHandle, ctrlId, row, type), out cell);
        cell.Value = *(int*)values;
        cell.Selected = bSelected;
        s_GridCells[(dialogHandle, ctrlId, row, type)] = cell;
    }

    internal static unsafe void updateGridControlStringData(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row, int type, char* value, bool bSelected)
    {
        GridCell cell;
        s_GridCells.TryGetValue((dialogHandle, ctrlId, row, type), out cell);
        if (cell.Text != IntPtr.Zero)
            Marshal.FreeHGlobal(cell.Text);
        cell.Text = value != null ? Marshal.StringToHGlobalUni(new string(value)) : IntPtr.Zero;
        cell.Selected = bSelected;
        s_GridCells[(dialogHandle, ctrlId, row, type)] = cell;
    }

    internal static unsafe void setGridLastChange(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row, int type)
    {
        s_GridLastChangedRow[(dialogHandle, ctrlId)] = row;
    }

    internal static unsafe char* getLayerName(IDialogDraw* dialogDraw, ArrayData* gridPtrArrayData, int docID, int layerID) => null;

    // A row is empty while it holds no cell.
    internal static unsafe bool getRowIsEmpty(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row)
    {
        foreach ((int, int, int, int) key in s_GridCells.Keys)
        {
            if (key.Item1 == dialogHandle && key.Item2 == ctrlId && key.Item3 == row)
                return false;
        }
        return true;
    }

    internal static unsafe bool getRowIsDisabled(IDialogDraw* dialogDraw, int dialogHandle, int ctrlId, int row) => false;

    // Attribute limits come from the host's attribute definitions; the defaults the caller set stay.
    internal static unsafe void getAttrParams(IDialogDraw* dialogDraw, int docID, int dlgId, int dialogHandle, int ctrlId, int row, int type, ATTR_INIT_TYPE_t* dataType, double* min, double* max) { }
}
