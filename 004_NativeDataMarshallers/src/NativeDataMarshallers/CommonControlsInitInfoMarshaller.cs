/*
 * Copies a CommonControlsInitInfo struct to and from CommonControlsInitInfoManaged, turning each
 * void* field into an IntPtr and back. ConvertToNative allocates the struct with
 * ObvoNia_WPFDialogs.@new and fills it through ConvertToNativeWithUpdate, so both directions share
 * one field mapping. The returned block is not freed here.
 */
using System;
using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for CommonControlsInitInfo
	/// </summary>
	public class CommonControlsInitInfoMarshaller : IElsatraNativeDataMarshaller
	{
		public virtual unsafe System.Object ConvertFromNative(void* pNativeData)
		{
			if (pNativeData == null)
			{
				return null;
			}
			CommonControlsInitInfo* pData = (CommonControlsInitInfo*)pNativeData;
			CommonControlsInitInfoManaged pManagedData = new CommonControlsInitInfoManaged();
			// Pointers are copied as plain addresses; the managed object neither copies nor keeps
			// alive the data they point at.
			pManagedData.m_Stw = (IntPtr)pData->m_Stw;
			pManagedData.m_DocId = pData->m_DocId;
			pManagedData.m_ptrArrayData = (IntPtr)pData->m_ptrArrayData;
			pManagedData.m_pDialogDrawProxy = (IntPtr)pData->m_pDialogDrawProxy;
			return pManagedData;
		}

		/// <summary>
		/// A null input or any other type yields null.
		/// </summary>
		public virtual unsafe void* ConvertToNative(System.Object pManagedData)
		{
			if (!(pManagedData is CommonControlsInitInfoManaged))
				return null;

			// No default-initialisation happens here; the mapped fields are set only by the
			// ConvertToNativeWithUpdate call that follows.
			CommonControlsInitInfo* pData = (CommonControlsInitInfo*)ObvoNia_WPFDialogs.@new((ulong)sizeof(CommonControlsInitInfo));
			ConvertToNativeWithUpdate(pManagedData, (void*)pData);
			return (void*)pData;
		}

		/// <summary>
		/// A null target or another type changes nothing.
		/// </summary>
		public virtual unsafe void ConvertToNativeWithUpdate(System.Object pManagedData, void* pNativeData)
		{
			CommonControlsInitInfoManaged pInfo = pManagedData as CommonControlsInitInfoManaged;
			if (pInfo == null || pNativeData == null)
				return;

			CommonControlsInitInfo* pData = (CommonControlsInitInfo*)pNativeData;
			pData->m_Stw = (void*)pInfo.m_Stw;
			pData->m_DocId = pInfo.m_DocId;
			pData->m_ptrArrayData = (void*)pInfo.m_ptrArrayData;
			pData->m_pDialogDrawProxy = (void*)pInfo.m_pDialogDrawProxy;
		}
	}
}
