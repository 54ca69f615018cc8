/*
 * Converts between WpfImportAttrValCtrlListDataNativeManaged and a native struct whose
 * m_ValueGuidAttribSetList vector holds pairs of GCHandle values cast to IntPtr. Native code
 * carries opaque handles to managed objects rather than copies. ConvertToNativeWithUpdate frees
 * the handles a list already holds, then allocates one handle per tuple item. ConvertFromNative
 * resolves each handle to its Target without freeing it.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for WpfImportAttrValCtrlListDataNativeManaged
	/// </summary>
	public class WpfImportAttrValCtrlListMarshaller : IElsatraNativeDataMarshaller
	{
		public virtual unsafe System.Object ConvertFromNative(void* pNativeData)
		{
			if (pNativeData == null)
			{
				return null;
			}
			std.vector<std.pair<IntPtr, IntPtr>>* pList = &((WpfImportAttrValCtrlListDataNative*)pNativeData)->m_ValueGuidAttribSetList;
			WpfImportAttrValCtrlListDataNativeManaged pManagedData = new WpfImportAttrValCtrlListDataNativeManaged();
			for (std.pair<IntPtr, IntPtr>* pPair = pList->_Myfirst; pPair != pList->_Mylast; pPair++)
			{
				// GCHandle.FromIntPtr throws on IntPtr.Zero, and each cast throws if a handle's
				// target is not of the expected type.
				pManagedData.m_ValueGuidAttribSetList.Add(Tuple.Create(
					(ObvoNia_AttribDef.CN_DormerioBauteilInfoManaged)GCHandle.FromIntPtr(pPair->first).Target,
					(ObvoNia_AttribDef.CN_AttribManaged)GCHandle.FromIntPtr(pPair->second).Target));
			}
			return pManagedData;
		}

		/// <summary>
		/// A null input or any other type yields null.
		/// </summary>
		public virtual unsafe void* ConvertToNative(System.Object pManagedData)
		{
			if (!(pManagedData is WpfImportAttrValCtrlListDataNativeManaged))
				return null;

			WpfImportAttrValCtrlListDataNative* pData = (WpfImportAttrValCtrlListDataNative*)ObvoNia_WPFDialogs.@new((ulong)sizeof(WpfImportAttrValCtrlListDataNative));
			*pData = default(WpfImportAttrValCtrlListDataNative);
			// The zeroed struct starts with an empty vector, so this first fill frees no handles.
			ConvertToNativeWithUpdate(pManagedData, (void*)pData);
			return (void*)pData;
		}

		/// <summary>
		/// Frees the handles the native list holds and stores a new pair of handles per entry; a null
		/// target or another type changes nothing.
		/// </summary>
		public virtual unsafe void ConvertToNativeWithUpdate(System.Object pManagedData, void* pNativeData)
		{
			WpfImportAttrValCtrlListDataNativeManaged pManagedList = pManagedData as WpfImportAttrValCtrlListDataNativeManaged;
			if (pManagedList == null || pNativeData == null)
				return;

			std.vector<std.pair<IntPtr, IntPtr>>* pList = &((WpfImportAttrValCtrlListDataNative*)pNativeData)->m_ValueGuidAttribSetList;
			for (std.pair<IntPtr, IntPtr>* pPair = pList->_Myfirst; pPair != pList->_Mylast; pPair++)
			{
				// Both handles of each old pair are released before assign drops them; without
				// this their targets would stay rooted.
				GCHandle.FromIntPtr(pPair->first).Free();
				GCHandle.FromIntPtr(pPair->second).Free();
			}
			std.pair<IntPtr, IntPtr>[] pairs = new std.pair<IntPtr, IntPtr>[pManagedList.m_ValueGuidAttribSetList.Count];
			for (int i = 0; i < pairs.Length; i++)
			{
				// GCHandle.Alloc with the default Normal type keeps each item alive without
				// pinning it.
				pairs[i].first = GCHandle.ToIntPtr(GCHandle.Alloc(pManagedList.m_ValueGuidAttribSetList[i].Item1));
				pairs[i].second = GCHandle.ToIntPtr(GCHandle.Alloc(pManagedList.m_ValueGuidAttribSetList[i].Item2));
			}
			fixed (std.pair<IntPtr, IntPtr>* pPairs = pairs)
			{
				pList->assign(pPairs, pPairs + pairs.Length);
			}
		}
	}
}
