/*
 * Thin managed wrappers that forward calls to the static Module1 functions, which take raw
 * pointers, and convert between .NET values and those pointers. Strings go in as pinned char
 * pointers. They come back either from fixed 256-char stack buffers or by copying a returned char
 * pointer. Classes that hold native objects (the font combo logic, the dialog-draw and
 * layer-function proxies) release them from Dispose, and some also from a finalizer. Calls end
 * with GC.KeepAlive(this) so the wrapper stays reachable, and its finalizer cannot run, while
 * Module1 still works with its pointers.
 */
using System;

namespace NativeCallForwarders
{
    /// <summary>
    /// The first three methods return neutral values (factor 1.0, fraction 1, the value unrounded)
    /// instead of calling into Module1 when the DLL named by GetBridgeName is not loaded. The other
    /// methods do not make that check.
    /// </summary>
    public class StringConvertForwarder
    {
        public virtual unsafe double GetDimensionFactor()
        {
            if (!Module1.IsDllLoaded(Module1.GetBridgeName()))
                return 1.0;
            double result = Module1.GetDimensionFactor();
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetZollFraction()
        {
            if (!Module1.IsDllLoaded(Module1.GetBridgeName()))
                return 1;
            int result = Module1.GetZollFraction();
            GC.KeepAlive(this);
            return result;
        }

        public unsafe double RoundValue(double value, int iPrecision, eInputMode inputMode)
        {
            if (!Module1.IsDllLoaded(Module1.GetBridgeName()))
                return value;
            return Module1.RoundValue(value, iPrecision, inputMode);
        }

        /// <summary>
        /// The host's date of today as the int a date edit box holds.
        /// </summary>
        public object GetSystemDateValue()
        {
            object result = Module1.GetSystemDateValue();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// A boxed double, or null when the text is no number.
        /// </summary>
        public unsafe object GetObjectFromString(bool bDimensionFactorOn, int iPrecision, eInputMode inputMode, int iFlags, string text)
        {
            // value is returned only when StringToObject reports success, and a failure gives
            // null. Callers can therefore tell bad input apart from a parsed zero.
            double value = 0.0;
            bool bOk;
            // fixed pins the string and passes a pointer to its chars, which .NET keeps
            // null-terminated. A null text gives a null pointer.
            fixed (char* pText = text)
                bOk = Module1.StringToObject(pText, bDimensionFactorOn, iPrecision, inputMode, iFlags, &value);
            GC.KeepAlive(this);
            return bOk ? (object)value : null;
        }

        public unsafe double AlgebraicStringToDouble(string text, bool bIgnoreDimFactor, ref bool bInvalidString)
        {
            // bInvalidString is always overwritten. On failure the returned value is whatever
            // Module1 left in value, or 0.0 if it wrote nothing.
            double value = 0.0;
            fixed (char* pText = text)
                bInvalidString = !Module1.AlgebraicStringToDouble(pText, bIgnoreDimFactor, &value);
            GC.KeepAlive(this);
            return value;
        }

        /// <summary>
        /// Integer input is read without the dimension factor and rounded to the nearest int.
        /// </summary>
        public int AlgebraicStringToInt(string text, ref bool bInvalidString)
        {
            // Math.Round rounds halves to even, so text that evaluates to 2.5 gives 2 and 3.5
            // gives 4.
            return (int)Math.Round(AlgebraicStringToDouble(text, true, ref bInvalidString));
        }

        public unsafe string StringFormat(string format, double value, bool bIgnoreDimFactor)
        {
            // The capacity 256 is passed to FormatDouble, and new string(char*) then copies the
            // chars up to the first null written into the buffer.
            char* buffer = stackalloc char[256];
            fixed (char* pFormat = format)
                Module1.FormatDouble(pFormat, value, bIgnoreDimFactor, buffer, 256);
            GC.KeepAlive(this);
            return new string(buffer);
        }

        /// <summary>
        /// A boxed double in millimetres or inches, as the host measures symbol sizes, or null when the text
        /// is no number.
        /// </summary>
        public unsafe object GetObjectFromString_MmOrInch(string text)
        {
            double value = 0.0;
            bool bOk;
            fixed (char* pText = text)
                bOk = Module1.StringToDouble_MmOrInch(pText, &value);
            GC.KeepAlive(this);
            return bOk ? (object)value : null;
        }

        public unsafe string GetStringFromDouble_MmOrInch(double value)
        {
            char* buffer = stackalloc char[256];
            // Same buffer scheme as StringFormat: 256 chars on the stack, read up to the first
            // null.
            Module1.DoubleToString_MmOrInch(value, buffer, 256);
            GC.KeepAlive(this);
            return new string(buffer);
        }

        public unsafe double StringToDouble(string text, bool bLocalized)
        {
            double result;
            // There is no success flag here, so what an unparsable text yields depends entirely on
            // Module1.StringToDouble.
            fixed (char* pText = text)
                result = Module1.StringToDouble(pText, bLocalized);
            GC.KeepAlive(this);
            return result;
        }
    }

    public sealed partial class FontSelectorControlLogicForwarder : IFontSelectorControlLogicBridge, IDisposable
    {
        private unsafe FontComboGUIAdapter* m_pGuiAdapter;
        /// <summary>
        /// The native font combo logic that all per-instance calls below act on. The KeepAlive
        /// after each call stops the finalizer from running while a call still uses this pointer.
        /// </summary>
        private unsafe FontComboLogic* m_pFontComboLogic;

        public unsafe bool LoadFontList(bool bAllTrueType)
        {
            bool result = Module1.LoadFontList(m_pFontComboLogic, bAllTrueType);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void EnableVectorFonts(bool bEnable)
        {
            Module1.EnableVectorFonts(m_pFontComboLogic, bEnable);
            GC.KeepAlive(this);
        }

        public unsafe void EnableTrueTypeFonts(bool bEnable)
        {
            Module1.EnableTrueTypeFonts(m_pFontComboLogic, bEnable);
            GC.KeepAlive(this);
        }

        public unsafe bool IsVectorFontsEnabled()
        {
            bool result = Module1.IsVectorFontsEnabled(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsTrueTypeFontsEnabled()
        {
            bool result = Module1.IsTrueTypeFontsEnabled(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsVectorFont(int index)
        {
            bool result = Module1.IsVectorFont(m_pFontComboLogic, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsTrueTypeFont(int index)
        {
            bool result = Module1.IsTrueTypeFont(m_pFontComboLogic, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsSeparator(int index)
        {
            bool result = Module1.IsSeparator(m_pFontComboLogic, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsFontDisabled(int index)
        {
            bool result = Module1.IsFontDisabled(m_pFontComboLogic, index);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetIndexByFontID(int fontID)
        {
            // The ID crosses as uint, so a negative int is reinterpreted: -1 arrives as
            // 4294967295. The same applies to the casts in SetSelectedFont,
            // SetTextNrOnClickOnDisabledFont and SetDropDownItems.
            int result = Module1.GetIndexByFontID(m_pFontComboLogic, (uint)fontID);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool SetSelectedFont(int fontID)
        {
            bool result = Module1.SetSelectedFont(m_pFontComboLogic, (uint)fontID);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetSelectedFontID()
        {
            int result = Module1.GetSelectedFontID(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsVectorFontSelected()
        {
            bool result = Module1.IsVectorFontSelected(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsTrueTypeFontSelected()
        {
            bool result = Module1.IsTrueTypeFontSelected(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetFirstInternalTTFontID()
        {
            int result = Module1.GetFirstInternalTTFontID(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetTextNrOnClickOnDisabledFont(int iTextNr)
        {
            Module1.SetTextNrOnClickOnDisabledFont(m_pFontComboLogic, (uint)iTextNr);
            GC.KeepAlive(this);
        }

        public unsafe int GetTextNrOnClickOnDisabledFont()
        {
            int result = Module1.GetTextNrOnClickOnDisabledFont(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetDropDownItems(int nItems)
        {
            Module1.SetDropDownItems(m_pFontComboLogic, (uint)nItems);
            GC.KeepAlive(this);
        }

        public unsafe int GetDropDownItems()
        {
            int result = Module1.GetDropDownItems(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int SetCurSel(int nSelect)
        {
            int result = Module1.SetCurSel(m_pFontComboLogic, nSelect);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SetMoveSymbolFontsToTheEnd(bool moveToEnd)
        {
            Module1.SetMoveSymbolFontsToTheEnd(m_pFontComboLogic, moveToEnd);
            GC.KeepAlive(this);
        }

        public unsafe string GetNotInstalledTTFont()
        {
            // The native result is passed to GetStringBuffer for its chars, and new string copies
            // them into a managed string.
            string result = new string(Module1.GetStringBuffer(Module1.GetNotInstalledTTFont(m_pFontComboLogic)));
            GC.KeepAlive(this);
            return result;
        }

        public bool IsVectorFontID(int fontID)
        {
            // This and IsTrueTypeFontID test an ID alone without touching m_pFontComboLogic, so
            // they give the same answer for any instance.
            bool result = Module1.IsVectorFontID(fontID);
            GC.KeepAlive(this);
            return result;
        }

        public bool IsTrueTypeFontID(int fontID)
        {
            bool result = Module1.IsTrueTypeFontID(fontID);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool OnNewSelection()
        {
            bool result = Module1.OnNewSelection(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool OnSelectionChange()
        {
            bool result = Module1.OnSelectionChange(m_pFontComboLogic);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetItemData(int index)
        {
            int result = Module1.GetItemData(m_pFontComboLogic, index);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization. Both
        /// paths call ReleaseNativeObjects the same way, since Dispose(bool) ignores its flag.
        /// </summary>
        ~FontSelectorControlLogicForwarder()
        {
            Dispose(false);
        }

        protected void Dispose(bool disposing)
        {
            ReleaseNativeObjects();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            // Keeps the object reachable until here, so the finalizer cannot start while
            // Dispose(true) is still releasing.
            GC.KeepAlive(this);
        }
    }

    public class LanguageForwarder
    {
        public int GetLanguage()
        {
            int result = Module1.ll_get_language();
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void SendGuiMessage(int nTextNr, string dataStrg)
        {
            // An empty string is sent as a null pointer as well, so Module1 gets no data rather
            // than an empty text.
            if (string.IsNullOrEmpty(dataStrg))
            {
                Module1.sendGuiMessage(nTextNr, null);
            }
            else
            {
                // The pointer from StringToChar is freed with DeleteArray right after the call. If
                // StringToChar gives null, no message is sent at all.
                char* pStrg = BelteTix.ControlProperty.StringToChar(dataStrg);
                if (pStrg != null)
                {
                    Module1.sendGuiMessage(nTextNr, pStrg);
                    Module1.DeleteArray(pStrg);
                }
            }
        }

        /// <summary>
        /// Fills the title and the message of the host's text nTextNr with dataStrg put in; each is cut to
        /// the capacity of its builder.
        /// </summary>
        public unsafe void GetGuiMessageStrings(int nTextNr, string dataStrg, System.Text.StringBuilder titleStrg, System.Text.StringBuilder messageStrg)
        {
            // The buffers are sized to each builder's Capacity, not its Length, and these sizes
            // are passed so native code knows where to stop. The results are appended, so text
            // already in the builders stays in front.
            char[] title = new char[titleStrg.Capacity];
            char[] message = new char[messageStrg.Capacity];
            fixed (char* pData = dataStrg, pTitle = title, pMessage = message)
            {
                Module1.getGuiMessageStrings(nTextNr, pData, pTitle, title.Length, pMessage, message.Length);
                titleStrg.Append(new string(pTitle));
                messageStrg.Append(new string(pMessage));
            }
            GC.KeepAlive(this);
        }
    }

    public partial class GridForwarder : IDisposable
    {
        /// <summary>
        /// Obtained in the constructor. Dispose(false) leaves it alone, so it is released only
        /// through an explicit Dispose.
        /// </summary>
        protected unsafe IDialogDraw* m_pDialogDrawProxy;

        public unsafe GridForwarder()
        {
            m_pDialogDrawProxy = Module1.getIDialogDraw();
            GC.KeepAlive(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseDialogDrawProxy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    public class PreviewAnimationForwarder
    {
        public bool IsAnimationState(int preview_state)
        {
            // A range test on the enum's numeric values. It is true for ROTATE_LEFT, MIRROR_Y and
            // any value in between, so it depends on the order of the enum members.
            return preview_state >= (int)PreviewAnimation.ROTATE_LEFT &&
                preview_state <= (int)PreviewAnimation.MIRROR_Y;
        }
    }

    public class WpfComboForwarder
    {
        public int GetScaleComboItemAt(int itemIndex)
        {
            int retVal = Module1.GetScaleComboItemAt(itemIndex);

            // Zero and negative values both map to -1, giving callers a single no-item value. For
            // example, 50 stays 50 and 0 becomes -1.
            if (retVal > 0)
                return retVal;
            else
                return -1;
        }

        public int GetActiveLayerNumber()
        {
            return Module1.klgaln();
        }

        /// <summary>
        /// The layer IDs of the document in the host's order.
        /// </summary>
        public System.Collections.Generic.List<int> GetLayerList(int docID)
        {
            System.Collections.Generic.List<int> layerIDs = new System.Collections.Generic.List<int>();
            // The count is asked for once, then one ID is read per index. A count of zero or below
            // gives an empty list, never null.
            int count = Module1.GetLayerCount(docID);
            for (int i = 0; i < count; i++)
                layerIDs.Add(Module1.GetLayerIdAt(docID, i));
            return layerIDs;
        }

        public int GetLayerCount(int docID)
        {
            return Module1.GetLayerCount(docID);
        }

        /// <summary>
        /// The short and the long name of a layer of the document; null when the host gives none.
        /// </summary>
        public unsafe string GetLayerShortName(int docID, int layerID)
        {
            char* pName = Module1.GetLayerShortName(docID, layerID);
            // new string copies the chars up to the first null. The native pointer is not freed
            // here.
            return pName != null ? new string(pName) : null;
        }

        public unsafe string GetLayerLongName(int docID, int layerID)
        {
            char* pName = Module1.GetLayerLongName(docID, layerID);
            return pName != null ? new string(pName) : null;
        }

        /// <summary>
        /// The IDs of the document's resources of one type (line types, pens, hatchings, …).
        /// </summary>
        public System.Collections.Generic.List<int> GetComboListFromResourses(int resourceType, int docID)
        {
            System.Collections.Generic.List<int> resourceIDs = new System.Collections.Generic.List<int>();
            // Same count-then-index walk as GetLayerList, keyed by the resource type as well.
            int count = Module1.GetResourceCount(resourceType, docID);
            for (int i = 0; i < count; i++)
                resourceIDs.Add(Module1.GetResourceIdAt(resourceType, docID, i));
            return resourceIDs;
        }
    }

    public class ByLayerForwarder : IDisposable
    {
        /// <summary>
        /// Released at most once: ReleaseLayerFuncProxy nulls the field right after
        /// DestroyGlobalExportInstance, so a repeated Dispose does nothing.
        /// </summary>
        protected unsafe ILayerFunc* m_pLayerFuncProxy;

        public unsafe ByLayerForwarder()
        {
            m_pLayerFuncProxy = Module1.getILayerFunc();
        }

        /// <summary>
        /// Whether the ID of this type on the layer is the by-layer ID.
        /// </summary>
        public unsafe bool GetIsByLayerID(int type, int layerNumber, bool bHasOwnByLayer, bool bOwnByLayer)
        {
            bool result = Module1.IsByLayerID(m_pLayerFuncProxy, type, layerNumber, bHasOwnByLayer, bOwnByLayer);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The ID of this type (pen, line type, colour) that the layer gives.
        /// </summary>
        public unsafe int GetByLayerID(IntPtr ptrArrayData, int type, int layerNumber)
        {
            // The IntPtr is reinterpreted as an ArrayData pointer without any check, so the caller
            // must pass memory of that layout.
            int result = Module1.GetByLayerID(m_pLayerFuncProxy, (ArrayData*)ptrArrayData.ToPointer(), type, layerNumber);
            GC.KeepAlive(this);
            return result;
        }

        private unsafe void ReleaseLayerFuncProxy()
        {
            ILayerFunc* pLayerFunc = m_pLayerFuncProxy;
            if (pLayerFunc != null)
            {
                Module1.DestroyGlobalExportInstance(35, pLayerFunc);
                m_pLayerFuncProxy = null;
            }
        }

        ~ByLayerForwarder()
        {
            Dispose(false);
        }

        /// <summary>
        /// Unlike GridForwarder, the proxy is released on both paths, including from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            ReleaseLayerFuncProxy();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

    public class ContextMenuForwarder : IDisposable
    {
        /// <summary>
        /// Menu data this class reads the items from and writes the selection back to. This class
        /// never frees it, since Dispose(bool) is empty.
        /// </summary>
        private IntPtr m_MenuDataPointer;

        public ContextMenuForwarder(IntPtr menuDataPointer)
        {
            m_MenuDataPointer = menuDataPointer;
        }

        /// <summary>
        /// Builds the menu from the host's menu data: an entry without text becomes a separator. When the
        /// menu is done, the number of the clicked entry (-1 for none) goes back into the menu data and
        /// the modal loop of ShowMenu ends.
        /// </summary>
        public unsafe BelteTix.NumberedContextMenu CreateContextMenu()
        {
            // pMenuData is captured by the MenuDone handler below, so the menu data must stay
            // valid until the menu is done, not just until this method returns.
            ContextMenu_t* pMenuData = (ContextMenu_t*)m_MenuDataPointer.ToPointer();
            BelteTix.NumberedContextMenu contextMenu = new BelteTix.NumberedContextMenu();
            int count = Module1.GetContextMenuItemCount(pMenuData);
            for (int i = 0; i < count; i++)
            {
                // A null text pointer is passed on as a null string.
                char* pText = Module1.GetContextMenuItemText(pMenuData, i);
                contextMenu.AddNumberedItem(pText != null ? new string(pText) : null, Module1.GetContextMenuItemNumber(pMenuData, i));
            }
            // The menu closes before WPF raises the item's Click (queued at Render priority), so
            // the selection is read once that has run.
            contextMenu.MenuDone += (sender, e) => contextMenu.Dispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                // The selection is written back before the loop quits, so code waiting on ShowMenu
                // finds it already in the menu data.
                Module1.SetContextMenuSelection(pMenuData, contextMenu.SelectedNumber);
                contextMenu.QuitModalLoop();
            }));
            GC.KeepAlive(this);
            return contextMenu;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
