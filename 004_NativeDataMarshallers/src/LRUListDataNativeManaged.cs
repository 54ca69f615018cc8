/*
 * Managed copy of a native LRU record, holding an int list, an enabled flag and a size limit,
 * converted by LRUListDataNativeMarshaller.
 */
using System.Collections.Generic;

/// <summary>
/// Managed LRU list data
/// </summary>
[MarshallerClassLocation("AldaRa!NativeDataMarshallers.LRUListDataNativeMarshaller")]
public class LRUListDataNativeManaged
{
	public List<int> m_List;
	public bool m_Enabled = false;
	public int m_MaxListSize = 0;

	public LRUListDataNativeManaged()
	{
		m_List = new List<int>();
	}
}
