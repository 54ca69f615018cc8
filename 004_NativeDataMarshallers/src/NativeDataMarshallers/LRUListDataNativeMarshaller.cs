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
			// Any other type yields null, the same as a null input.
			if (!(pManagedData is LRUListDataNativeManaged))
				return null;

			LRUListDataNative* pData;
			LRUListDataNative* pMemory = (LRUListDataNative*)ObvoNia_WPFDialogs.@new(40UL);
			// Stays false only if construction throws; the finally block then frees the raw
			// 40-byte block so it does not leak.
			bool constructed = false;
			try
			{
				if (pMemory != null)
				{
					pData = ObvoNia_WPFDialogs.ConstructLRUListDataNative(pMemory);
				}
				else
				{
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
	}
}
