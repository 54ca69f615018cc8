/// <summary>
/// Brigde for the FontSelectorControlLogic (which contains the logic-code of the native control from atldormeriocontrols.dll).
/// </summary>
public interface IFontSelectorControlLogicBridge
{
	bool LoadFontList(bool bAllTrueType);
	void EnableVectorFonts(bool bEnable);
	void EnableTrueTypeFonts(bool bEnable);
	/// <summary>
	/// Overloaded by font name and by list index; list indices and font IDs are separate keys, and
	/// the GetIndexBy, GetFontNameBy and GetFontIDBy members convert between them and names.
	/// </summary>
	bool IsVectorFont(string fontName);
	bool IsVectorFont(int index);
	bool IsTrueTypeFont(int index);
	bool IsSeparator(int index);
	bool IsFontDisabled(int index);
	int GetIndexByFontID(int fontID);
	int GetIndexByFontName(string fontName);
	string GetFontNameByIndex(int index);
	string GetFontNameByFontID(int fontID);
	int GetFontIDByFontName(string fontName);
	/// <summary>
	/// Selection can be set either by font ID or by font name, and each overload returns a bool
	/// result.
	/// </summary>
	bool SetSelectedFont(int fontID);
	bool SetSelectedFont(string fontName);
	string GetSelectedFont();
	int GetSelectedFontID();
	bool IsVectorFontSelected();
	bool IsTrueTypeFontSelected();
	string GetFirstInternalTTFont();
	int GetFirstInternalTTFontID();
	void SetTextNrOnClickOnDisabledFont(int iTextNr);
	void SetDropDownItems(int nItems);
	int SetCurSel(int nSelect);
	void SetToolTip(string Text);
	void SetMoveSymbolFontsToTheEnd(bool moveToEnd);
	bool IsVectorFontsEnabled();
	bool IsTrueTypeFontsEnabled();
	string GetNotInstalledTTFont();
	int GetTextNrOnClickOnDisabledFont();
	int GetDropDownItems();
	/// <summary>
	/// ID-based counterparts of IsVectorFont(int) and IsTrueTypeFont(int), which take a list index
	/// instead of a font ID.
	/// </summary>
	bool IsVectorFontID(int fontID);
	bool IsTrueTypeFontID(int fontID);
	bool IsOpenTrueTypeFont(string fontText);
	bool IsAdobeTrueTypeFont(string fontText);
	bool OnNewSelection();
	bool OnSelectionChange();
	int GetItemData(int index);
	int GetSingleFontTypeBitmapID(int fontID, string fontText);
}
