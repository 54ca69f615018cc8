/*
 * Converts between LRUListDataNativeManaged and a native LRUListDataNative holding an int vector
 * m_List, an enabled flag and a max size. ConvertToNative allocates 40 bytes, runs the native
 * constructor on them, then fills the object through ConvertToNativeWithUpdate. ConvertFromNative
 * walks the vector from _Myfirst to _Mylast and copies the two scalars.
 */
using System;
using System.Runtime.ConstrainedExecution;


namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for LRUListDataNativeManaged
	/// </summary>
	public class LRUListDataNativeMarshaller : IElsatraNativeDataMarshaller
	{
		public virtual unsafe void* ConvertToNative(System.Object pManagedData)
		{
			if (pManagedData == null)
			{
				return null;
			}
			if (!(pManagedData is LRUListDataNativeManaged))
				return null;

			LRUListDataNative* pData;
			// The size 40 is passed both to @new here and to @delete in the finally block, so the
			// two values must stay in step.
			LRUListDataNative* pMemory = (LRUListDataNative*)ObvoNia_WPFDialogs.@new(40UL);
			// constructed turns true only after the constructor call returns, so if it throws, the
			// finally block frees the raw 40 bytes and the exception propagates. On success the
			// memory is kept.
			bool constructed = false;
			try
			{
				if (pMemory != null)
				{
					pData = ObvoNia_WPFDialogs.ConstructLRUListDataNative(pMemory);
				}
				else
				{
					// A null allocation gives a null pData, which ConvertToNativeWithUpdate
					// ignores, so null is returned.
					pData = null;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					ObvoNia_WPFDialogs.@delete((void*)pMemory, 40UL);
				}
			}
			ConvertToNativeWithUpdate(pManagedData, (void*)pData);
			return (void*)pData;
		}

		public virtual unsafe System.Object ConvertFromNative(void* pNativeData)
		{
			if (pNativeData == null)
			{
				return null;
			}
			LRUListDataNative* pData = (LRUListDataNative*)pNativeData;
			LRUListDataNativeManaged pManagedData = new LRUListDataNativeManaged();
			// An empty vector has _Myfirst equal to _Mylast, which leaves m_List empty.
			for (int* pValue = pData->m_List._Myfirst; pValue != pData->m_List._Mylast; pValue++)
			{
				pManagedData.m_List.Add(*pValue);
			}
			pManagedData.m_Enabled = pData->m_Enabled;
			pManagedData.m_MaxListSize = pData->m_MaxListSize;
			return pManagedData;
		}

		/// <summary>
		/// Copies m_List, m_Enabled and m_MaxListSize into the native object; a null target (the
		/// allocation in ConvertToNative gave none) or another type changes nothing.
		/// </summary>
		public virtual unsafe void ConvertToNativeWithUpdate(System.Object pManagedData, void* pNativeData)
		{
			LRUListDataNativeManaged pLRUList = pManagedData as LRUListDataNativeManaged;
			if (pLRUList == null || pNativeData == null)
				return;

			LRUListDataNative* pData = (LRUListDataNative*)pNativeData;
			int[] values = pLRUList.m_List.ToArray();
			fixed (int* pValues = values)
			{
				pData->m_List.assign(pValues, pValues + values.Length);
			}
			pData->m_Enabled = pLRUList.m_Enabled;
			pData->m_MaxListSize = pLRUList.m_MaxListSize;
		}
	}
}
