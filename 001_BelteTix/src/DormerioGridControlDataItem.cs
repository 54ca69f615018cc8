/*
 * Exposes one row of a DormerioGridControlData table as properties for data binding, with change
 * notification through INotifyPropertyChanged. Each property is tied to a fixed attribute number
 * and forwards its reads and writes to the grid data. The row index is the item's current
 * position, which Row() looks up at call time. Most value properties pair with a ...Check property
 * that reads or sets a separate flag on the same cell. Each setter that writes to the grid data
 * then raises PropertyChanged with the name the grid data gives for that attribute.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ObvoNia.Interface.Dialogs;

public partial class DormerioGridControlDataItem : INotifyPropertyChanged
{
	/// <summary>
	/// Grid data that holds this item's row, set once in the constructor. The forwarding methods
	/// near the end check it for null, but the attribute helpers call it directly, so they need a
	/// non-null grid.
	/// </summary>
	protected DormerioGridControlData m_gridData;
	public DormerioGridControlDataItem(DormerioGridControlData gridData)
	{
		m_gridData = gridData;
	}

	/// <summary>
	/// Marshals the bool as one byte, as on the other bool getters and setters here. The row is
	/// looked up at call time, so the result follows the item's current position.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsEmpty()
	{
		bool result = default(bool);
		result = m_gridData.RowIsEmpty(Row());
		// Keeps this item reachable until the grid call has returned, as it does after other grid
		// calls in this class.
		GC.KeepAlive(this);
		return result;
	}



	/// <summary>
	/// Raised only through RaisePropertyChanged. It is virtual, so derived classes can override the
	/// accessors.
	/// </summary>
	public virtual event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// The int property reads or writes the cell value, and the matching Check property reads or
	/// writes that cell's flag. Writing the int also sends true as the flag (see setIntAttribute).
	/// </summary>
	public int LineThickness
	{
		get
		{
			return getIntAttribute((AttributNr_t)346);
		}
		set
		{
			setIntAttribute((AttributNr_t)346, value);
		}
	}
	public bool LineThicknessCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)346);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)346, value);
		}
	}
	public int LineType
	{
		get
		{
			return getIntAttribute((AttributNr_t)345);
		}
		set
		{
			setIntAttribute((AttributNr_t)345, value);
		}
	}
	public bool LineTypeCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)345);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)345, value);
		}
	}
	public int Color
	{
		get
		{
			return getIntAttribute((AttributNr_t)347);
		}
		set
		{
			setIntAttribute((AttributNr_t)347, value);
		}
	}
	public bool ColorCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)347);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)347, value);
		}
	}
	/// <summary>
	/// The getter reads the layer's text cell. The setter only raises a change notification for
	/// attribute 141 and stores nothing, which makes bindings read that column again.
	/// </summary>
	public string Layer
	{
		get
		{
			return getStringAttribute((AttributNr_t)141);
		}
		set
		{
			string attributeName = getAttributeName((AttributNr_t)141);
			RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
		}
	}
	public int Hatching
	{
		get
		{
			return getIntAttribute((AttributNr_t)124);
		}
		set
		{
			setIntAttribute((AttributNr_t)124, value);
		}
	}
	public bool HatchingCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)124);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)124, value);
		}
	}
	public int Pattern
	{
		get
		{
			return getIntAttribute((AttributNr_t)126);
		}
		set
		{
			setIntAttribute((AttributNr_t)126, value);
		}
	}

	public bool PatternCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)126);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)126, value);
		}
	}
	public int Filling
	{
		get
		{
			return getIntAttribute((AttributNr_t)121);
		}
		set
		{
			setIntAttribute((AttributNr_t)121, value);
		}
	}

	public bool FillingCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)121);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)121, value);
		}
	}
	public string BitmapPath
	{
		get
		{
			return getStringAttribute((AttributNr_t)333);
		}
		set
		{
			string attributeName = getAttributeName((AttributNr_t)333);
			RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
		}
	}

	public int Facestyle
	{
		get
		{
			return getIntAttribute((AttributNr_t)125);
		}
		set
		{
			setIntAttribute((AttributNr_t)125, value);
		}
	}
	public bool FacestyleCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getIntAttributeCheck((AttributNr_t)125);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setIntAttributeCheck((AttributNr_t)125, value);
		}
	}
	public string SurfacePath
	{
		get
		{
			return getStringAttribute((AttributNr_t)334);
		}
		set
		{
			string attributeName = getAttributeName((AttributNr_t)334);
			RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
		}
	}
	public int SchichtNr
	{
		get
		{
			// When the grid asks for it, the value of attribute 210 is shown. Otherwise the result
			// is a 1-based row number. Example: the item at index 2 returns 3. With no grid, Row()
			// gives 0, so the result is 1.
			if (m_gridData != null && m_gridData.getSchichtNrDisplaysAttrValue())
			{
				GC.KeepAlive(this);
				return getIntAttribute((AttributNr_t)210);
			}
			return (Row() + 1);
		}
		set
		{
		}
	}
	public string Charfeld
	{
		get
		{
			return getStringAttribute((AttributNr_t)371);
		}
		set
		{
			setStringAttribute((AttributNr_t)371, value);
		}
	}

	public bool CharfeldCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getStringAttributeCheck((AttributNr_t)371);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setStringAttributeCheck((AttributNr_t)371, value);
		}
	}

	public int EbenenKennung
	{
		get
		{
			// Folds attribute 94 into one of three fixed results: below 1 gives 8535, exactly 1
			// gives 8536, and 2 or more gives 8537. Example: 0 and -3 both give 8535, and 5 gives
			// 8537.
			int kennung = getIntAttribute((AttributNr_t)94);
			if (kennung >= 1)
			{
				if (kennung >= 2)
				{
					return 8537;
				}
				return 8536;
			}
			return 8535;
		}
		set
		{
		}
	}

	public string Text1
	{
		get
		{
			return getStringAttribute((AttributNr_t)501);
		}
		set
		{
			setStringAttribute((AttributNr_t)501, value);
		}
	}

	public bool Text1Check
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return getStringAttributeCheck((AttributNr_t)501);
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			setStringAttributeCheck((AttributNr_t)501, value);
		}
	}


	/// <summary>
	/// Assignments are ignored, and the value always comes from attribute 4.
	/// </summary>
	public int FileID
	{
		get
		{
			return getIntAttribute((AttributNr_t)4);
		}
		set { }
	}

	/// <summary>
	/// The slot index is first turned into an attribute number by the grid data. Which attributes
	/// SimpleAttribute0 to SimpleAttribute7 show therefore depends on the grid, not on numbers
	/// fixed in this class.
	/// </summary>
	private string getSimpleAttribute(int index)
	{
		AttributNr_t ifnr;
		int rowIndex = Row();
		ifnr = (AttributNr_t)m_gridData.getSimpleAttributeId(index);
		string simpleAttribute = m_gridData.getSimpleAttribute(rowIndex, ifnr);
		GC.KeepAlive(this);
		return simpleAttribute;
	}
	/// <summary>
	/// Writes through the grid's setSimpleAttribute, which takes no check flag. The change event
	/// carries the name of the mapped attribute, not the name SimpleAttributeN.
	/// </summary>
	private void setSimpleAttribute(int index, string Value)
	{
		AttributNr_t ifnr;
		string attributeName;
		int rowIndex = Row();
		ifnr = (AttributNr_t)m_gridData.getSimpleAttributeId(index);
		m_gridData.setSimpleAttribute(rowIndex, ifnr, Value);
		attributeName = getAttributeName(ifnr);
		RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
	}
	public string SimpleAttribute0
	{
		get
		{
			return getSimpleAttribute(0);
		}
		set
		{
			setSimpleAttribute(0, value);
		}
	}
	public string SimpleAttribute1
	{
		get
		{
			return getSimpleAttribute(1);
		}
		set
		{
			setSimpleAttribute(1, value);
		}
	}
	public string SimpleAttribute2
	{
		get
		{
			return getSimpleAttribute(2);
		}
		set
		{
			setSimpleAttribute(2, value);
		}
	}
	public string SimpleAttribute3
	{
		get
		{
			return getSimpleAttribute(3);
		}
		set
		{
			setSimpleAttribute(3, value);
		}
	}
	public string SimpleAttribute4
	{
		get
		{
			return getSimpleAttribute(4);
		}
		set
		{
			setSimpleAttribute(4, value);
		}
	}
	public string SimpleAttribute5
	{
		get
		{
			return getSimpleAttribute(5);
		}
		set
		{
			setSimpleAttribute(5, value);
		}
	}
	public string SimpleAttribute6
	{
		get
		{
			return getSimpleAttribute(6);
		}
		set
		{
			setSimpleAttribute(6, value);
		}
	}
	public string SimpleAttribute7
	{
		get
		{
			return getSimpleAttribute(7);
		}
		set
		{
			setSimpleAttribute(7, value);
		}
	}
	public string SimpleAttribute8
	{
		get
		{
			return "FAIL";
		}
		set
		{
		}
	}

	/// <summary>
	/// Copies the delegate to a local first. A handler removed on another thread between the null
	/// test and the call then cannot cause a call on null.
	/// </summary>
	protected virtual void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChanged;
		if (propertyChangedEventHandler != null)
		{
			propertyChangedEventHandler(sender, e);
		}
	}
	/// <summary>
	/// Lets derived code announce a change for an attribute number without writing a value.
	/// </summary>
	protected void callPropertyChanged(AttributNr_t ifnr)
	{
		string attributeName = getAttributeName(ifnr);
		RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
	}
	protected int getIntAttribute(AttributNr_t ifnr)
	{
		int gridControlData = m_gridData.getGridControlData(Row(), ifnr);
		GC.KeepAlive(this);
		return gridControlData;
	}
	protected void setIntAttribute(AttributNr_t ifnr, int value)
	{
		string attributeName;
		// Sends true as the check flag together with the new value.
		m_gridData.updateGridControlData(Row(), ifnr, value, true);
		attributeName = getAttributeName(ifnr);
		RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
	}
	[return: MarshalAs(UnmanagedType.U1)]
	protected bool getIntAttributeCheck(AttributNr_t ifnr)
	{
		bool gridControlDataCheck = default(bool);
		gridControlDataCheck = m_gridData.getGridControlDataCheck(Row(), ifnr);
		GC.KeepAlive(this);
		return gridControlDataCheck;
	}
	protected void setIntAttributeCheck(AttributNr_t ifnr, [MarshalAs(UnmanagedType.U1)] bool bValue)
	{
		// Reads the current value and writes it back with the new flag, so only the flag changes.
		// Row() is taken once, so both grid calls use the same row.
		int rowIndex = Row();
		string attributeName;
		int gridControlData = m_gridData.getGridControlData(rowIndex, ifnr);
		m_gridData.updateGridControlData(rowIndex, ifnr, gridControlData, bValue);
		attributeName = getAttributeName(ifnr);
		RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
	}
	/// <summary>
	/// The grid writes the check flag into the local bSelected, and this method drops it. Taking
	/// the address of a local needs this unsafe context.
	/// </summary>
	protected unsafe string getStringAttribute(AttributNr_t ifnr)
	{
		bool bSelected = false;
		string gridControlStringData = m_gridData.getGridControlStringData(Row(), ifnr, &bSelected);
		GC.KeepAlive(this);
		return gridControlStringData;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	protected unsafe bool getStringAttributeCheck(AttributNr_t ifnr)
	{
		// Does the opposite of getStringAttribute: the text is dropped and only the flag written
		// into bSelected is returned. bSelected starts false, so false is returned if the grid
		// call leaves it unset.
		bool bSelected = false;
		m_gridData.getGridControlStringData(Row(), ifnr, &bSelected);
		GC.KeepAlive(this);
		return bSelected;
	}
	/// <summary>
	/// As for int attributes, the text is written back unchanged with the new check flag.
	/// </summary>
	protected unsafe void setStringAttributeCheck(AttributNr_t ifnr, [MarshalAs(UnmanagedType.U1)] bool bValue)
	{
		bool bSelected = false;
		string attributeName;
		int rowIndex = Row();
		string gridControlStringData = m_gridData.getGridControlStringData(rowIndex, ifnr, &bSelected);
		m_gridData.updateGridControlStringData(rowIndex, ifnr, gridControlStringData, bValue);
		attributeName = getAttributeName(ifnr);
		RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
	}
	protected void setStringAttribute(AttributNr_t ifnr, string Value)
	{
		string attributeName;
		// As with ints, writing the text also sends true as the check flag.
		m_gridData.updateGridControlStringData(Row(), ifnr, Value, true);
		attributeName = getAttributeName(ifnr);
		RaisePropertyChanged(this, new PropertyChangedEventArgs(attributeName));
	}
	/// <summary>
	/// Found with IndexOf on every call rather than stored, so it follows the item when rows before
	/// it are inserted or removed. Without a grid the result is 0.
	/// </summary>
	public int Row()
	{
		int result = 0;
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			result = gridData.IndexOf(this);
		}
		return result;
	}
	/// <summary>
	/// This and the forwarding methods below return the grid's value, or 0, IntPtr.Zero or false
	/// when no grid is set. In both cases GC.KeepAlive runs before returning.
	/// </summary>
	public int getGridControlDocumentID()
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			int gridControlDocumentID = gridData.getGridControlDocumentID();
			GC.KeepAlive(this);
			return gridControlDocumentID;
		}
		GC.KeepAlive(this);
		return 0;
	}
	public nint getDormerioStwPointer()
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			nint dormerioStwPointer = gridData.getDormerioStwPointer();
			GC.KeepAlive(this);
			return dormerioStwPointer;
		}
		GC.KeepAlive(this);
		return IntPtr.Zero;
	}
	public nint getDormerioArrayDataPointer()
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			nint dormerioArrayDataPointer = gridData.getDormerioArrayDataPointer();
			GC.KeepAlive(this);
			return dormerioArrayDataPointer;
		}
		GC.KeepAlive(this);
		return IntPtr.Zero;
	}
	public nint getGridPtrArrayData()
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			nint gridPtrArrayData = gridData.getGridPtrArrayData();
			GC.KeepAlive(this);
			return gridPtrArrayData;
		}
		GC.KeepAlive(this);
		return IntPtr.Zero;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public bool getLayerColumnHasCheckBox()
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			bool layerColumnHasCheckBox = gridData.getLayerColumnHasCheckBox();
			GC.KeepAlive(this);
			return layerColumnHasCheckBox;
		}
		GC.KeepAlive(this);
		return false;
	}
	/// <summary>
	/// Raises a single notification with string.Empty as the name instead of one notification per
	/// attribute.
	/// </summary>
	public void callPropertiesChanged()
	{
		RaisePropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
	}
	/// <summary>
	/// Supplies the name used in every attribute change event of this class.
	/// </summary>
	public string getAttributeName(AttributNr_t ifnr)
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			string attributeName = gridData.getAttributeName(ifnr);
			GC.KeepAlive(this);
			return attributeName;
		}
		GC.KeepAlive(this);
		return "";
	}
	public string getAttributeCheckName(AttributNr_t ifnr)
	{
		DormerioGridControlData gridData = m_gridData;
		if (gridData != null)
		{
			string attributeCheckName = gridData.getAttributeCheckName(ifnr);
			GC.KeepAlive(this);
			return attributeCheckName;
		}
		GC.KeepAlive(this);
		return "";
	}
	/// <summary>
	/// The outputs are written through the caller's pointers only when a grid is set. Otherwise
	/// they keep whatever the caller stored there. The current row is passed along with the
	/// request.
	/// </summary>
	public unsafe void getAttrParams(int DocID, AttributNr_t type, ATTR_INIT_TYPE_t* dataType, double* min, double* max)
	{
		if (m_gridData != null)
		{
			m_gridData.getAttrParams(DocID, Row(), type, dataType, min, max);
		}
		GC.KeepAlive(this);
	}
}
