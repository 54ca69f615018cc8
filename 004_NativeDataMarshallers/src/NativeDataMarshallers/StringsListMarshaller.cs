/*
 * Converts between StringsListManaged and a native std::vector of pointers to null-terminated
 * UTF-16 strings. ConvertFromNative reads each pointer with Marshal.PtrToStringUni.
 * ConvertToNativeWithUpdate frees the strings already in the vector, allocates a fresh buffer for
 * each managed string and assigns the new pointer array.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for list of strings
	/// </summary>
	public class StringsListMarshaller : IElsatraNativeDataMarshaller
	{
		public virtual unsafe System.Object ConvertFromNative(void* pNativeData)
		{
			if (pNativeData == null)
			{
				return null;
			}
			std.vector<IntPtr>* pData = (std.vector<IntPtr>*)pNativeData;
			StringsListManaged pManagedData = new StringsListManaged();
			for (IntPtr* pString = pData->_Myfirst; pString != pData->_Mylast; pString++)
			{
				pManagedData.StringsList.Add(Marshal.PtrToStringUni(*pString));
			}
			return pManagedData;
		}

		/// <summary>
		/// A null input or any other type yields null.
		/// </summary>
		public virtual unsafe void* ConvertToNative(System.Object pManagedData)
		{
			if (!(pManagedData is StringsListManaged))
				return null;

			std.vector<IntPtr>* pData = (std.vector<IntPtr>*)ObvoNia_WPFDialogs.@new((ulong)sizeof(std.vector<IntPtr>));
			*pData = default(std.vector<IntPtr>);
			// The vector was zeroed just before, so the free loop in ConvertToNativeWithUpdate
			// sees _Myfirst equal to _Mylast and frees nothing.
			ConvertToNativeWithUpdate(pManagedData, (void*)pData);
			return (void*)pData;
		}

		/// <summary>
		/// Frees the strings the native list holds and copies the managed ones in; a null target or
		/// another type changes nothing.
		/// </summary>
		public virtual unsafe void ConvertToNativeWithUpdate(System.Object pManagedData, void* pNativeData)
		{
			StringsListManaged pList = pManagedData as StringsListManaged;
			if (pList == null || pNativeData == null)
				return;

			std.vector<IntPtr>* pData = (std.vector<IntPtr>*)pNativeData;
			// The old strings are freed before assign overwrites their pointers; otherwise those
			// buffers would become unreachable.
			for (IntPtr* pString = pData->_Myfirst; pString != pData->_Mylast; pString++)
			{
				ObvoNia_WPFDialogs.@delete((void*)*pString);
			}
			IntPtr[] strings = new IntPtr[pList.StringsList.Count];
			for (int i = 0; i < strings.Length; i++)
			{
				string value = pList.StringsList[i];
				// A null string leaves its slot as IntPtr.Zero, which ConvertFromNative reads back
				// as null through PtrToStringUni.
				if (value != null)
				{
					// The buffer holds Length + 1 chars. For example, "ab" takes 3 chars, or 6
					// bytes, and the last char is the terminator.
					char* pString = (char*)ObvoNia_WPFDialogs.@new((ulong)(value.Length + 1) * sizeof(char));
					for (int c = 0; c < value.Length; c++)
					{
						pString[c] = value[c];
					}
					pString[value.Length] = '\0';
					strings[i] = (IntPtr)pString;
				}
			}
			fixed (IntPtr* pStrings = strings)
			{
				pData->assign(pStrings, pStrings + strings.Length);
			}
		}
	}
}
