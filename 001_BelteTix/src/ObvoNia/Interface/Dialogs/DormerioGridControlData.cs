/*
 * Keeps an observable collection of row items in step with a grid control held by the host, and
 * passes every cell read and write to it through a GridForwarder. Each call names the grid by the
 * dialog handle taken in the constructor together with the control id. When the forwarder is null,
 * reads return defaults (0, false, an empty string or "FAIL") and writes do nothing. UpdateData
 * resizes the collection to the host's row count and has each item refresh. Attribute numbers map
 * to column names: fixed ones by a switch, all others as "SimpleAttributeN" in the order they are
 * first asked for.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using System.Media;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Media;

using ObvoNia.Utility.UserControls;

using ObvoNia.DormerioEnumsCLI;
using ObvoNia.BelteTixCLI;
using ObvoNia.AttributeEnums;

using Dormerio.Editor.Dialog.NativeCall;
using Dormerio.Editor.Reports;
using Dormerio.Editor.Annotation.Symbol;
using ObvoNia.WPFExtensionMethods;

namespace ObvoNia.Interface.Dialogs
{
	// Represents a collection of all Rows of the Grid (Layers) = DormerioGridControlData
	[DefaultMember("Item")]
	public class DormerioGridControlData : System.Collections.ObjectModel.ObservableCollection<DormerioGridControlDataItem>
	{
		/// <summary>
		/// Read once in the constructor: -1 when there is no forwarder, 0 when the forwarder
		/// answers null. It is the first argument of most host calls.
		/// </summary>
		private int m_DialogHandle;			// = Dialog (Dialog Instance ID);
		/// <summary>
		/// Only getAttrParams passes this on; the other calls name the dialog by m_DialogHandle.
		/// </summary>
		private int m_DlgId;				// = Dormerio Dialog ID
		private int m_CtrlId;				// this == Control

		/// <summary>
		/// Both flags are only stored and returned; nothing in this class reads them.
		/// </summary>
		private bool m_bLayerColumnHasCheckBox;
		private	bool m_bSchichtNrDisplaysAttrValue;

		// The host's current dialog is the one the grid belongs to while it is built.
		public DormerioGridControlData ( int dlgId, int ctrlId, NativeCallForwarders.GridForwarder gridForwarder )
		{
			m_DlgId         = dlgId;
			m_CtrlId        = ctrlId;
			m_GridForwarder = gridForwarder;
			// m_GridForwarder must already be set here, because getCurrentDialogHandle reads it.
			m_DialogHandle  = getCurrentDialogHandle ();
		}

		// Brings the rows to the host's row count and has every row read again. Returns the row the host
		// marks as actual (-1 none, below -1 leave the selection).
		public int UpdateData ()
		{
			int rows = 0;
			// -2 is the result when there is no forwarder or the host answers null, so callers
			// leave the selection unchanged.
			int actualRow = -2;
			if ( m_GridForwarder != null )
			{
				object o = m_GridForwarder.getGridControlRowCount ( m_DialogHandle, m_CtrlId );
				// A null answer counts as zero rows, and the loops below then empty the
				// collection.
				rows = o != null ? (int)o : 0;
				o = m_GridForwarder.getGridControlActualRow ( m_DialogHandle, m_CtrlId );
				actualRow = o != null ? (int)o : -2;
			}
			// Rows are removed from the end so the remaining items keep their indices; e.g. 5
			// items and 3 host rows removes index 4, then index 3. New items get this collection
			// as owner.
			while ( this.Count > rows )
				this.RemoveAt ( this.Count - 1 );
			while ( this.Count < rows )
				this.Add ( new DormerioGridControlDataItem ( this ) );
			// Every item refreshes, old and new alike, since the host data behind any row may have
			// changed.
			foreach ( DormerioGridControlDataItem item in this )
				item.callPropertiesChanged ();
			// GC.KeepAlive keeps this object reachable until this point, so it cannot be collected
			// while a forwarder call is in progress; the same call ends the other methods.
			GC.KeepAlive ( this );
			return actualRow;
		}

		public void SetInitObject ( BelteTix.WpfControlInitObject initObject)
		{
			// Only these two pointers are taken from the init object, and they are stored
			// unchanged for the getters below.
			IntPtr pDormerioStw       = initObject.DormerioStwPointer;
			m_pDormerioStwPointer     = pDormerioStw;
			IntPtr pDormerioArrayData = initObject.DormerioArrayDataPointer;
			m_pDormerioArrayDataPointer = pDormerioArrayData;

			GC.KeepAlive ( this );
		}

		// Not needed for all dialogs
		// only needed for dialogs that use the optional command GetGridPtrArrayData for the grid-cells
		public void	SetGridPtrArrayData ( IntPtr gridPtrArrayData)
		{
			m_pGridPtrArrayData = gridPtrArrayData;
		}

		public IntPtr getDormerioStwPointer ()
		{
			return m_pDormerioStwPointer;
		}

		public IntPtr getDormerioArrayDataPointer ()
		{
			return m_pDormerioArrayDataPointer;
		}

		public IntPtr getGridPtrArrayData ()
		{
			return m_pGridPtrArrayData;
		}

		public int getCurrentDialogHandle()
		{
			int dialogHandle = -1;

			if ( m_GridForwarder != null )
			{
				object o = m_GridForwarder.getCurrentDialogHandle ();
				// A null answer gives 0, while a missing forwarder leaves the -1 set above.
				dialogHandle = o != null ? (int)o : 0;
			}

			GC.KeepAlive ( this );
			return dialogHandle;
		}

		// Layer-Spaltennamens fr den Cb-alle-Klick =  "_" oder "V"
		// Bei bStatus == True, dann ist der Layer-SpaltenName = "V" sonst eben "_"
		public bool	getLayerColumnHasCheckBox ()
		{
			return m_bLayerColumnHasCheckBox;
		}

		public void	setLayerColumnHasCheckBox ( bool bHas )
		{
			m_bLayerColumnHasCheckBox = bHas;
		}

		// Schichtnummer-Spaltenname: zeigt sie den Schichtnummer oder den Attribut-Schichtnummer-Wert an = "S" oder "V"
		// Bei bDisplaysAttrValue == True, dann  ist der SpaltenName = "V" sonst eben "S"
		public bool	getSchichtNrDisplaysAttrValue ()
		{
			return m_bSchichtNrDisplaysAttrValue;
		}

		public void	setSchichtNrDisplaysAttrValue ( bool bDisplaysAttrValue )
		{
			m_bSchichtNrDisplaysAttrValue = bDisplaysAttrValue;
		}

		public int	getGridControlDocumentID()
		{
			if ( m_GridForwarder != null )
			{
				object o = m_GridForwarder.getGridControlDocumentID ( m_DialogHandle, m_CtrlId);
				GC.KeepAlive ( this );
				// 0 is returned both when there is no forwarder and when the answer is null.
				return o != null ? (int)o : 0;
			}
			return 0;
		}

		public unsafe void getNextGridControlColumn ( int * ifnr, CGridControlColumnFlags * flags)
		{
			*ifnr = 0;
			if ( m_GridForwarder != null )
				m_GridForwarder.getGridControlColumn ( m_DialogHandle, m_CtrlId, (IntPtr)ifnr, (IntPtr)flags);
			GC.KeepAlive ( this );
		}

		// Int cells come as struct data of one int; bSelected is the cell's check flag.
		public unsafe int getGridControlData ( int row, AttributNr_t type )
		{
			int value = 0;
			bool bSelected = false;
			// The value buffer is a single int, so this suits only types whose struct data is one
			// int; the check flag is dropped.
			getGridControlStructData ( row, type, &value, &bSelected );
			return value;
		}

		public unsafe bool getGridControlDataCheck ( int row, AttributNr_t type )
		{
			int value = 0;
			bool bSelected = false;
			// Same host call as getGridControlData, but this keeps the check flag and drops the
			// value.
			getGridControlStructData ( row, type, &value, &bSelected );
			return bSelected;
		}

		/// <summary>
		/// values is passed on as a raw pointer, so its size is not checked here; it must be large
		/// enough for the type's struct data.
		/// </summary>
		public unsafe void getGridControlStructData ( int row, AttributNr_t type, void * values, bool * bSelected)
		{
			if ( m_GridForwarder != null )
				m_GridForwarder.getGridControlStructData ( m_DialogHandle, m_CtrlId, row, (int) type, (IntPtr)values, (IntPtr)bSelected);
			GC.KeepAlive ( this );
		}

		public unsafe String getGridControlStringData ( int row, AttributNr_t type, bool * bSelected)
		{
			if ( m_GridForwarder != null )
			{
				// The check flag comes back through bSelected. Without an answer it is left
				// unchanged and an empty string is returned; an answer that is not a string gives
				// null through the as cast.
				object o = m_GridForwarder.getGridControlStringData ( m_DialogHandle, m_CtrlId, row, (int)type, (IntPtr)bSelected);
				if ( o != null )
				{
					GC.KeepAlive ( this );
					return o as String;
				}
			}
			return String.Empty;
		}

		public void	updateGridControlData ( int row, AttributNr_t type, int Value, bool bSelected)
		{
			if ( m_GridForwarder != null )
				m_GridForwarder.updateGridControlData ( m_DialogHandle, m_CtrlId, row, (int)type, (int)Value, bSelected);
			GC.KeepAlive ( this );
		}

		public unsafe void	updateGridControlStructData ( int row, AttributNr_t type, void * values, bool bSelected)
		{
			if ( m_GridForwarder != null )
				m_GridForwarder.updateGridControlStructData ( m_DialogHandle, m_CtrlId, row, (int)type, (IntPtr)values, bSelected);
			GC.KeepAlive ( this );
		}

		public void	updateGridControlStringData ( int row, AttributNr_t type, String Value, bool bSelected)
		{
			if ( m_GridForwarder != null )
				m_GridForwarder.updateGridControlStringData ( m_DialogHandle, m_CtrlId, row, (int)type, Value, bSelected);
			GC.KeepAlive ( this );
		}

		public void	setGridLastChange ( int row, AttributNr_t type )
		{
			if ( m_GridForwarder != null )
				m_GridForwarder.setGridLastChange ( m_DialogHandle, m_CtrlId, row, (int)type);
			GC.KeepAlive ( this );
		}

		// layerID == -1: all layer of current doc
		public String getLayerName ( int layerID)
		{
			if ( m_GridForwarder != null )
			{
				// The document id is fetched again on every call, so the name follows the grid's
				// current document. m_pGridPtrArrayData stays IntPtr.Zero unless
				// SetGridPtrArrayData was called.
				int docID = this.getGridControlDocumentID ();
				object o = m_GridForwarder.getLayerName ( m_pGridPtrArrayData, docID, layerID);
				if ( o != null)
				{
					GC.KeepAlive ( this );
					return o as String;
				}
			}
			return String.Empty;
		}

		public bool	RowIsEmpty ( int row )
		{
		    bool bIsEmpty = false;
			if ( m_GridForwarder != null )
			{
				// A null answer counts as not empty.
				object o = m_GridForwarder.getRowIsEmpty ( m_DialogHandle, m_CtrlId, row );
				if ( o != null )
					bIsEmpty = (bool)o;
			}
			GC.KeepAlive ( this );
		    return bIsEmpty;
		}

		public bool	RowIsDisabled ( int row )
		{
		    bool bRowDisabled = false;
			if ( m_GridForwarder != null )
			{
				// A null answer counts as not disabled.
				object o = m_GridForwarder.getRowIsDisabled ( m_DialogHandle, m_CtrlId, row);
				if ( o != null )
					bRowDisabled = (bool)o;
			}
			GC.KeepAlive ( this );
		    return bRowDisabled;
		}

		public unsafe void getAttrParams ( int DocID, int row, AttributNr_t type, ATTR_INIT_TYPE_t * dataType, double * min, double * max)
		{
		// Set the type to default, none is defined now, and than later try to get a valid Value from Dormerio
			*dataType = ATTR_INIT_TYPE_t.ATTRINIT_DOUBLE;
			*min      = -9999.9999;
			*max      = 99999.999;

			// The host may overwrite any of the three defaults. This is the only call that passes
			// a document id and m_DlgId.
			if ( m_GridForwarder != null )
				m_GridForwarder.getAttrParams ( DocID, m_DlgId, m_DialogHandle, m_CtrlId, row, (int)type, (IntPtr)dataType, (IntPtr)min, (IntPtr)max );
			GC.KeepAlive ( this );
		}

	// SimpleAttribut get/set
		public String getSimpleAttribute ( int row, AttributNr_t type)
		{
			if ( m_GridForwarder != null)
			{
				object o = m_GridForwarder.getSimpleAttribute ( m_DialogHandle, m_CtrlId, row, (int)type);
				if ( o != null )
				{
					GC.KeepAlive ( this );
					return o as String;
				}
			}
			// Unlike the other string getters, the fallback here is the text "FAIL", not an empty
			// string.
			return "FAIL";
		}

		public void	setSimpleAttribute ( int row, AttributNr_t type, String Value)
		{
			if ( m_GridForwarder != null )
				m_GridForwarder.setSimpleAttribute ( m_DialogHandle, m_CtrlId, row, (int)type, Value);
			GC.KeepAlive ( this );
		}

		private String getSimpleAttributeName ( int index)
		{
			// The D format gives the plain index; e.g. index 2 gives "SimpleAttribute2".
			String name = String.Format ( "SimpleAttribute{0:D}", index);
			GC.KeepAlive ( this );
			return name;
		}

		public String getAttributeName ( AttributNr_t ifnr)
		{
			// Fixed attributes get fixed names; note that CONCRETE_GRADE maps to "Text1".
			switch ( (int)ifnr )
			{
				case (int) AttributNr_t.LAYER_NR:		return  "Layer";
				case (int) AttributNr_t.COLOR:			return  "Color";
				case (int) AttributNr_t.LINE_TYPE:		return  "LineType";
				case (int) AttributNr_t.LINE_THICKNESS:	return  "LineThickness";
				case (int) AttributNr_t.CONCRETE_GRADE:	return  "Text1";
				case (int) AttributNr_t.FILE_ID:		return  "FileID";
				case (int) AttributNr_t.BITMAP_FILE_NAME:return  "BitmapPath";
				case (int) AttributNr_t.FILLING:		return  "Filling";
				case (int) AttributNr_t.HATCHING:		return  "Hatching";
				case (int) AttributNr_t.TEXTURE:		return  "Facestyle";
				case (int) AttributNr_t.PATTERN:		return  "Pattern";
				case (int) AttributNr_t.ELK:			return  "EbenenKennung";
				case (int) AttributNr_t.SURFACE_NAME:	return  "SurfacePath";
				case (int) AttributNr_t.SCHICHTNR:		return  "SchichtNr";
				case (int) AttributNr_t.CHARACTER:		return  "Charfeld";
			}
			// Any other number is given a slot in m_SimpleAttr the first time it is asked for.
			// E.g. the first new number gives SimpleAttribute0 and the next new one
			// SimpleAttribute1; asking for the first number again still gives SimpleAttribute0.
			// Entries are never removed, so names depend on the order of the first requests.
			int nCnt = m_SimpleAttr.IndexOf ( (int) ifnr );
			if ( nCnt >= 0)
			{
				return getSimpleAttributeName ( nCnt);
			}
			else
			{
				nCnt = m_SimpleAttr.Count;
				m_SimpleAttr.Add ( (int) ifnr );
				return getSimpleAttributeName ( nCnt);
			}
		}

		public String getAttributeCheckName ( AttributNr_t ifnr  )
		{
			// E.g. COLOR gives "ColorCheck". For an unknown number this also registers a new
			// simple attribute slot.
			String name = getAttributeName ( ifnr) + "Check";
			GC.KeepAlive ( this );
			return name;
		}

		public int getSimpleAttributeId ( int index)
		{
			// This is the reverse of the name mapping: index N gives the attribute number behind
			// "SimpleAttributeN", and an index out of range gives 0.
			if ( index >= 0 && index < m_SimpleAttr.Count)
			{
				int nKey = (int) m_SimpleAttr[index];
				GC.KeepAlive ( this );
				return nKey;
			}
			GC.KeepAlive ( this );
			return 0;
		}

		public bool	CanChangeActualRowTo ( int row )
		{
			// The range is checked against the local Count, which matches the host only after
			// UpdateData. A row the host reports as empty cannot become the actual row.
			if ( row >= 0 && row < this.Count )
				return !RowIsEmpty ( row );
			return false;
		}

		private IntPtr m_pDormerioStwPointer;
		private IntPtr m_pDormerioArrayDataPointer;

		private IntPtr m_pGridPtrArrayData;

		private NativeCallForwarders.GridForwarder m_GridForwarder;

		// SimpleAttributes, e.g. ATTRIBUT3 etc. (in contrast to complex attributes)
		readonly System.Collections.ArrayList m_SimpleAttr = new System.Collections.ArrayList ();
	}
}
