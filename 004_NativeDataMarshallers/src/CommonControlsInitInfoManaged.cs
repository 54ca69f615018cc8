/*
 * Managed mirror of three native pointers and an int id, copied field by field by
 * CommonControlsInitInfoMarshaller.
 */
using System;

/// <summary>
/// Managed CommonControlsInitInfo
/// </summary>
[MarshallerClassLocation("AldaRa!NativeDataMarshallers.CommonControlsInitInfoMarshaller")]
public class CommonControlsInitInfoManaged
{
	public IntPtr m_Stw;
	public int m_DocId;
	public IntPtr m_ptrArrayData;
	public IntPtr m_pDialogDrawProxy;

	public CommonControlsInitInfoManaged()
	{
	}
}
