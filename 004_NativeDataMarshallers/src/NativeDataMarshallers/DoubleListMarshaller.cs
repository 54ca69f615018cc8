using System;
using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for list of Double (std::vector<double>)
	/// </summary>
	public class DoubleListMarshaller : IElsatraNativeDataMarshaller
	{
		public virtual unsafe System.Object ConvertFromNative(void* pNativeData)
		{
			if (pNativeData == null)
			{
				return null;
			}
			std.vector<double>* pData = (std.vector<double>*)pNativeData;
			DoubleListManaged pManagedData = new DoubleListManaged();
			for (double* pValue = pData->_Myfirst; pValue != pData->_Mylast; pValue++)
			{
				pManagedData.DoubleList.Add(*pValue);
			}
			return pManagedData;
		}

		/// <summary>
		/// A null input or any other type yields null.
		/// </summary>
		public virtual unsafe void* ConvertToNative(System.Object pManagedData)
		{
			if (!(pManagedData is DoubleListManaged))
				return null;

			std.vector<double>* pData = (std.vector<double>*)ObvoNia_WPFDialogs.@new((ulong)sizeof(std.vector<double>));
			*pData = default(std.vector<double>);
			ConvertToNativeWithUpdate(pManagedData, (void*)pData);
			return (void*)pData;
		}

		/// <summary>
		/// Replaces the elements of the native vector; a null target or another type changes nothing.
		/// </summary>
		public virtual unsafe void ConvertToNativeWithUpdate(System.Object pManagedData, void* pNativeData)
		{
			DoubleListManaged pList = pManagedData as DoubleListManaged;
			if (pList == null || pNativeData == null)
				return;

			double[] values = pList.DoubleList.ToArray();
			fixed (double* pValues = values)
			{
				((std.vector<double>*)pNativeData)->assign(pValues, pValues + values.Length);
			}
		}
	}
}
