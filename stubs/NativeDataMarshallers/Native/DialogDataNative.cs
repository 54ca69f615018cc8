// Stand-ins for the native forms of the dialog data that 004's marshallers convert (the host's C++ structs).
// Lists of doubles and ints are a bare std::vector<double> / std::vector<int>; the native string list is a
// std::vector of wchar_t* (zero-terminated UTF-16 on the native heap, null for a null string).
using System;

// LRUListDataNative (40 bytes): the IDialogControllerData vtable pointer, then the list and its two settings.
internal unsafe struct LRUListDataNative
{
    public void* __vfptr;
    public std.vector<int> m_List;
    public bool m_Enabled;
    public int m_MaxListSize;
}

// CommonControlsInitInfo: what the common controls are initialised with; the pointers are IStwExport*,
// ArrayData* and IDialogDraw*.
internal unsafe struct CommonControlsInitInfo
{
    public void* m_Stw;
    public int m_DocId;
    public void* m_ptrArrayData;
    public void* m_pDialogDrawProxy;
}

// WpfImportAttrValCtrlListDataNative: the (component info, attribute) pairs, each side a gcroot, i.e. a
// GCHandle to the managed object.
internal struct WpfImportAttrValCtrlListDataNative
{
    public std.vector<std.pair<IntPtr, IntPtr>> m_ValueGuidAttribSetList;
}
