using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for list of integers (std::vector<int>)
	/// </summary>
	public class IntListMarshaller : IElsatraNativeDataMarshaller
	{
		public virtual unsafe System.Object ConvertFromNative(void* pNativeData)
		{
			if (pNativeData == null)
			{
				return null;
			}
			std.vector<int>* pData = (std.vector<int>*)pNativeData;
			IntegersListManaged pManagedData = new IntegersListManaged();
			for (int* pValue = pData->_Myfirst; pValue != pData->_Mylast; pValue++)
			{
				pManagedData.IntsList.Add(*pValue);
			}
			return pManagedData;
		}

		/// <summary>
		/// A null input or any other type yields null.
		/// </summary>
		public virtual unsafe void* ConvertToNative(System.Object pManagedData)
		{
			if (!(pManagedData is IntegersListManaged))
				return null;

			std.vector<int>* pData = (std.vector<int>*)ObvoNia_WPFDialogs.@new((ulong)sizeof(std.vector<int>));
			*pData = default(std.vector<int>);
			ConvertToNativeWithUpdate(pManagedData, (void*)pData);
			return (void*)pData;
		}

		/// <summary>
		/// Replaces the elements of the native vector; a null target or another type changes nothing.
		/// </summary>
		public virtual unsafe void ConvertToNativeWithUpdate(System.Object pManagedData, void* pNativeData)
		{
			IntegersListManaged pList = pManagedData as IntegersListManaged;
			if (pList == null || pNativeData == null)
				return;

			int[] values = pList.IntsList.ToArray();
			fixed (int* pValues = values)
			{
				((std.vector<int>*)pNativeData)->assign(pValues, pValues + values.Length);
			}
		}
	}
}
