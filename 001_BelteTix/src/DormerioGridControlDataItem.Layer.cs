using System.Runtime.InteropServices;

public partial class DormerioGridControlDataItem
{
	/// <summary>
	/// The row's layer (attribute 141), read by the by-layer combo boxes of the grid. It is read again
	/// whenever the grid refreshes its rows.
	/// </summary>
	public int LayerNumber
	{
		get { return getIntAttribute(AttributNr_t.LAYER_NR); }
	}

	/// <summary>
	/// Whether the row's layer is set (the check of attribute 141).
	/// </summary>
	public bool LayerNumberCheck
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get { return getIntAttributeCheck(AttributNr_t.LAYER_NR); }
	}
}
