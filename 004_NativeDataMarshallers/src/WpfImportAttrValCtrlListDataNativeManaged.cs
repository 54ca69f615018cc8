using System;
using System.Collections.Generic;

/// <summary>
/// Managed list of value and attribute pairs for the attribute import control
/// </summary>
[MarshallerClassLocation("AldaRa!NativeDataMarshallers.WpfImportAttrValCtrlListMarshaller")]
public class WpfImportAttrValCtrlListDataNativeManaged
{
	/// <summary>
	/// Each entry pairs one CN_DormerioBauteilInfoManaged with one CN_AttribManaged; the constructor
	/// creates the list empty, not null.
	/// </summary>
	public List<Tuple<ObvoNia_AttribDef.CN_DormerioBauteilInfoManaged, ObvoNia_AttribDef.CN_AttribManaged>> m_ValueGuidAttribSetList;

	public WpfImportAttrValCtrlListDataNativeManaged()
	{
		m_ValueGuidAttribSetList = new List<Tuple<ObvoNia_AttribDef.CN_DormerioBauteilInfoManaged, ObvoNia_AttribDef.CN_AttribManaged>>();
	}
}
