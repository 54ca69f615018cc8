/*
 * Bridges managed callers to native font-combo logic and to native grid cell access.
 * FontSelectorControlLogicForwarder creates a GUI adapter that holds the forwarder, then a font
 * logic built on that adapter. Its queries pin any name argument with fixed, call a Module1
 * function with the logic pointer and copy returned character buffers into strings. GridForwarder
 * sends each cell read or write through its dialog-draw proxy, turning IntPtr arguments into typed
 * pointers for the native side. Each native call is followed by GC.KeepAlive(this), so the
 * forwarder stays reachable until the call has returned.
 */
using System;

namespace NativeCallForwarders
{
    public sealed partial class FontSelectorControlLogicForwarder
    {
        /// <summary>
        /// The combo box that receives the text passed to SetToolTip; it is null until
        /// SetMasterSelectorControl is called.
        /// </summary>
        private System.Windows.Controls.ComboBox m_MasterSelectorControl;

        /// <summary>
        /// The GUI adapter holds this forwarder as the bridge the native font logic calls back into; the
        /// logic works on the adapter.
        /// </summary>
        public unsafe FontSelectorControlLogicForwarder()
        {
            // The adapter is created first because the logic is built on it.
            m_pGuiAdapter = Module1.CreateFontComboGUIAdapter(this);
            m_pFontComboLogic = Module1.CreateFontComboLogic(m_pGuiAdapter);
        }

        public void SetMasterSelectorControl(System.Windows.Controls.ComboBox masterSelectorControl)
        {
            m_MasterSelectorControl = masterSelectorControl;
        }

        /// <summary>
        /// The pointers are cleared, so Dispose followed by the finalizer frees nothing twice.
        /// </summary>
        private unsafe void ReleaseNativeObjects()
        {
            // The logic is destroyed before the adapter it was created with, the reverse of the
            // constructor's order.
            if (m_pFontComboLogic != null)
            {
                Module1.DestroyFontComboLogic(m_pFontComboLogic);
                m_pFontComboLogic = null;
            }
            if (m_pGuiAdapter != null)
            {
                Module1.DestroyFontComboGUIAdapter(m_pGuiAdapter);
                m_pGuiAdapter = null;
            }
        }

        public unsafe bool IsVectorFont(string fontName)
        {
            bool result;
            // fixed pins the string and gives a pointer to its characters for the duration of the
            // native call; a null fontName gives a null pointer.
            fixed (char* pFontName = fontName)
                result = Module1.IsVectorFont(m_pFontComboLogic, pFontName);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetIndexByFontName(string fontName)
        {
            int result;
            fixed (char* pFontName = fontName)
                result = Module1.GetIndexByFontName(m_pFontComboLogic, pFontName);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe string GetFontNameByIndex(int index)
        {
            // The buffer handed back by the native side is copied into a managed string, up to its
            // first null character.
            string result = new string(Module1.GetStringBuffer(Module1.GetFontNameByIndex(m_pFontComboLogic, index)));
            GC.KeepAlive(this);
            return result;
        }

        public unsafe string GetFontNameByFontID(int fontID)
        {
            // The id is cast to uint for the native call, so a negative fontID arrives as a large
            // unsigned value; for example, -1 becomes 4294967295.
            string result = new string(Module1.GetStringBuffer(Module1.GetFontNameByFontID(m_pFontComboLogic, (uint)fontID)));
            GC.KeepAlive(this);
            return result;
        }

        public unsafe int GetFontIDByFontName(string fontName)
        {
            int result;
            fixed (char* pFontName = fontName)
                result = Module1.GetFontIDByFontName(m_pFontComboLogic, pFontName);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool SetSelectedFont(string fontName)
        {
            bool result;
            fixed (char* pFontName = fontName)
                result = Module1.SetSelectedFont(m_pFontComboLogic, pFontName);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe string GetSelectedFont()
        {
            string result = new string(Module1.GetStringBuffer(Module1.GetSelectedFont(m_pFontComboLogic)));
            GC.KeepAlive(this);
            return result;
        }

        public unsafe string GetFirstInternalTTFont()
        {
            string result = new string(Module1.GetStringBuffer(Module1.GetFirstInternalTTFont(m_pFontComboLogic)));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The tool tip belongs to the combo box the logic serves.
        /// </summary>
        public void SetToolTip(string Text)
        {
            // Without a master combo box the text is dropped.
            if (m_MasterSelectorControl != null)
                m_MasterSelectorControl.ToolTip = Text;
        }

        public unsafe bool IsOpenTrueTypeFont(string fontText)
        {
            bool result;
            fixed (char* pFontText = fontText)
                result = Module1.IsOpenTrueTypeFont(m_pFontComboLogic, pFontText);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe bool IsAdobeTrueTypeFont(string fontText)
        {
            bool result;
            fixed (char* pFontText = fontText)
                result = Module1.IsAdobeTrueTypeFont(m_pFontComboLogic, pFontText);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same uint cast of fontID as in GetFontNameByFontID, with the font text pinned alongside
        /// it.
        /// </summary>
        public unsafe int GetSingleFontTypeBitmapID(int fontID, string fontText)
        {
            int result;
            fixed (char* pFontText = fontText)
                result = Module1.GetSingleFontTypeBitmapID(m_pFontComboLogic, (uint)fontID, pFontText);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Reads and writes the cells of a host grid (rows × attribute numbers) through the host's dialog-draw
    /// interface. Results come boxed, and null when the host gives no value.
    /// </summary>
    public partial class GridForwarder
    {
        private unsafe void ReleaseDialogDrawProxy()
        {
            // Clearing the pointer after release makes a second call do nothing.
            if (m_pDialogDrawProxy != null)
            {
                Module1.releaseIDialogDraw(m_pDialogDrawProxy);
                m_pDialogDrawProxy = null;
            }
        }

        public unsafe object getCurrentDialogHandle()
        {
            object result = Module1.getCurrentDialogHandle(m_pDialogDrawProxy);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe object getGridControlDocumentID(int dialogHandle, int ctrlId)
        {
            object result = Module1.getGridControlDocumentID(m_pDialogDrawProxy, dialogHandle, ctrlId);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe object getGridControlRowCount(int dialogHandle, int ctrlId)
        {
            object result = Module1.getGridControlRowCount(m_pDialogDrawProxy, dialogHandle, ctrlId);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The row the host marks as actual: a row index, -1 for none, below -1 to leave the selection.
        /// </summary>
        public unsafe object getGridControlActualRow(int dialogHandle, int ctrlId)
        {
            object result = Module1.getGridControlActualRow(m_pDialogDrawProxy, dialogHandle, ctrlId);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void getGridControlColumn(int dialogHandle, int ctrlId, IntPtr ifnr, IntPtr flags)
        {
            // The IntPtr arguments are only reinterpreted as int* and CGridControlColumnFlags*.
            // The memory behind them belongs to the caller and must stay valid for the call.
            Module1.getGridControlColumn(m_pDialogDrawProxy, dialogHandle, ctrlId, (int*)ifnr.ToPointer(), (CGridControlColumnFlags*)flags.ToPointer());
            GC.KeepAlive(this);
        }

        public unsafe void getGridControlStructData(int dialogHandle, int ctrlId, int row, int type, IntPtr values, IntPtr bSelected)
        {
            // values goes on as an untyped pointer, so its layout is left to the native side;
            // bSelected must point to a bool.
            Module1.getGridControlStructData(m_pDialogDrawProxy, dialogHandle, ctrlId, row, type, values.ToPointer(), (bool*)bSelected.ToPointer());
            GC.KeepAlive(this);
        }

        public unsafe object getGridControlStringData(int dialogHandle, int ctrlId, int row, int type, IntPtr bSelected)
        {
            char* pValue = Module1.getGridControlStringData(m_pDialogDrawProxy, dialogHandle, ctrlId, row, type, (bool*)bSelected.ToPointer());
            GC.KeepAlive(this);
            // A null buffer from the host becomes null; otherwise its characters are copied before
            // returning.
            return pValue != null ? new string(pValue) : null;
        }

        public unsafe void updateGridControlData(int dialogHandle, int ctrlId, int row, int type, int value, bool bSelected)
        {
            // The single int is passed by address to the struct-update entry point. &value points
            // at this method's own parameter, which is valid only during the call.
            Module1.updateGridControlStructData(m_pDialogDrawProxy, dialogHandle, ctrlId, row, type, &value, bSelected);
            GC.KeepAlive(this);
        }

        public unsafe void updateGridControlStructData(int dialogHandle, int ctrlId, int row, int type, IntPtr values, bool bSelected)
        {
            Module1.updateGridControlStructData(m_pDialogDrawProxy, dialogHandle, ctrlId, row, type, values.ToPointer(), bSelected);
            GC.KeepAlive(this);
        }

        public unsafe void updateGridControlStringData(int dialogHandle, int ctrlId, int row, int type, string value, bool bSelected)
        {
            // The string is pinned only while the native update runs.
            fixed (char* pValue = value)
                Module1.updateGridControlStringData(m_pDialogDrawProxy, dialogHandle, ctrlId, row, type, pValue, bSelected);
            GC.KeepAlive(this);
        }

        public unsafe void setGridLastChange(int dialogHandle, int ctrlId, int row, int type)
        {
            Module1.setGridLastChange(m_pDialogDrawProxy, dialogHandle, ctrlId, row, type);
            GC.KeepAlive(this);
        }

        public unsafe object getLayerName(IntPtr gridPtrArrayData, int docID, int layerID)
        {
            // gridPtrArrayData is reinterpreted as an ArrayData pointer, and a null name from the
            // host gives null.
            char* pName = Module1.getLayerName(m_pDialogDrawProxy, (ArrayData*)gridPtrArrayData.ToPointer(), docID, layerID);
            GC.KeepAlive(this);
            return pName != null ? new string(pName) : null;
        }

        public unsafe object getRowIsEmpty(int dialogHandle, int ctrlId, int row)
        {
            object result = Module1.getRowIsEmpty(m_pDialogDrawProxy, dialogHandle, ctrlId, row);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe object getRowIsDisabled(int dialogHandle, int ctrlId, int row)
        {
            object result = Module1.getRowIsDisabled(m_pDialogDrawProxy, dialogHandle, ctrlId, row);
            GC.KeepAlive(this);
            return result;
        }

        public unsafe void getAttrParams(int docID, int dlgId, int dialogHandle, int ctrlId, int row, int type, IntPtr dataType, IntPtr min, IntPtr max)
        {
            Module1.getAttrParams(m_pDialogDrawProxy, docID, dlgId, dialogHandle, ctrlId, row, type, (ATTR_INIT_TYPE_t*)dataType.ToPointer(), (double*)min.ToPointer(), (double*)max.ToPointer());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Simple attributes are string cells.
        /// </summary>
        public unsafe object getSimpleAttribute(int dialogHandle, int ctrlId, int row, int type)
        {
            // A local flag gives the string read the bool pointer it needs; the selection state
            // written there is not returned, only the string.
            bool bSelected = false;
            return getGridControlStringData(dialogHandle, ctrlId, row, type, (IntPtr)(&bSelected));
        }

        public void setSimpleAttribute(int dialogHandle, int ctrlId, int row, int type, string value)
        {
            // Writes through this method always pass true as the selection flag.
            updateGridControlStringData(dialogHandle, ctrlId, row, type, value, true);
        }
    }
}
