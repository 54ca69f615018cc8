/*
 * Connects native palette structures with managed WPF objects, with the connecting done by small
 * pointer helpers that copy 8-byte or 4-byte values between raw slots. Managed objects such as
 * view models, HwndSource, Page and Visual stacks are carried in 8-byte slots that hold a
 * GCHandle. Each slot type uses the same sequence: Alloc stores an empty handle, Set gives it a
 * target, Get reads the target back, and Free releases the handle and zeroes the slot. Sized
 * allocators guard against byte-count overflow before choosing between aaop and @new.
 * HandlePaletteKeyDown decides whether a key press stays with the focused WPF element or goes to
 * the shared PaletteKeyDownRegistration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using boost;
using ATL;
using WpfGuiHelpers;
using WpfControlsInterfaces;

internal unsafe partial class Module1 {
    /// <summary>
    /// Returns its argument unchanged, so a null pointer comes back as null.
    /// </summary>
    internal static unsafe std2.NativeRecord025* ForwardCzpPointer(std2.NativeRecord025* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the 8-byte strategy pointer stored at _This_arg into the first 8 bytes of tuple. The
    /// tag parameter is never read and only selects this overload.
    /// </summary>
    internal static unsafe std2.DfbTuple* CopyStrategyPointerToDfb(std2.DfbTuple* tuple, std2._Exact_args_t tag, PaletteStrategyForNativeController** _This_arg) {
        *(long*)tuple = *(long*)_This_arg;
        return tuple;
    }

    /// <summary>
    /// Copies one int from value into _Ptr. The allocator is not used.
    /// </summary>
    internal static unsafe void AssignIntThroughPointer(std2.BksAllocator* allocator, int* _Ptr, int* value) {
        _Ptr[0] = value[0];
    }

    /// <summary>
    /// Returns its argument unchanged, as ForwardCzpPointer does.
    /// </summary>
    internal static unsafe std2.NativeRecord025* ForwardCzpPointerAlt(std2.NativeRecord025* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Writes key into the first 4 bytes of assoc. The uint-to-int cast keeps the bit pattern, so
    /// 0xFFFFFFFF is stored as -1 with the same bits.
    /// </summary>
    internal static unsafe CAssoc* SetAssocKey(CAssoc* assoc, uint key) {
        *(int*)assoc = (int)key;
        return assoc;
    }

    /// <summary>
    /// Writes keyval into the first 4 bytes of pair, keeping its bit pattern the same way
    /// SetPairKeyValue's neighbour SetAssocKey does.
    /// </summary>
    internal static unsafe CPair* SetPairKeyValue(CPair* pair, uint keyval) {
        *(int*)pair = (int)keyval;
        return pair;
    }

    /// <summary>
    /// Compares two uint values by address and returns the result as an int, 1 or 0, rather than a
    /// bool.
    /// </summary>
    internal static unsafe int ArePointeeValuesEqual(uint* pElement1, uint* pElement2) {
        // Both pointers are checked before either is dereferenced. AfxThrowInvalidArgException
        // throws, so the comparison below runs only when both pointers are non-null.
        if (pElement1 == null || pElement2 == null) {
            AfxThrowInvalidArgException();
        }

        return (*pElement1 == *pElement2) ? 1 : 0;
    }

    /// <summary>
    /// Copies the 8-byte strategy pointer at _Arg into the first 8 bytes of block, like
    /// CopyStrategyPointerToDfb but without a tag.
    /// </summary>
    internal static unsafe std2.SizedBlock01* CopyStrategyPointerToDfl(std2.SizedBlock01* block, PaletteStrategyForNativeController** _Arg) {
        *(long*)block = *(long*)_Arg;
        return block;
    }

    /// <summary>
    /// Copies the int at value into _Location and returns _Location so the call can be chained.
    /// </summary>
    internal static unsafe int* AssignIntAndReturn(int* _Location, int* value) {
        *(int*)_Location = *(int*)value;
        return _Location;
    }

    /// <summary>
    /// Treats a short read as an error. When apgl's result is not exactly nCount, an archive
    /// exception with cause code 3 is thrown, so callers either get all nCount bytes or do not
    /// return normally.
    /// </summary>
    internal static unsafe void ReadArchiveExactly(CArchive* archive, void* lpBuf, uint nCount) {
        if (apgl(archive, lpBuf, nCount) != nCount) {
            AfxThrowArchiveException(3, null);
        }
    }

    /// <summary>
    /// Forwards to the Win32 GetMessageW. It returns nonzero for an ordinary message, 0 for WM_QUIT
    /// and -1 on error, so callers must not treat the result as a plain bool.
    /// </summary>
    internal static unsafe int GetMessage(tagMSG* lpMsg, WindowHandle* hWnd, uint wMsgFilterMin, uint wMsgFilterMax) {
        return GetMessageW(lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax);
    }

    /// <summary>
    /// The placement delete partner of PlacementNew. It frees nothing, because placement new never
    /// allocated anything.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place, ae.__clr_placement_new_t tag)
    {
    }
    /// <summary>
    /// Placement new: returns _Where without allocating. The size argument is ignored, so the
    /// caller must already own at least that much memory at _Where.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, ae.__clr_placement_new_t tag) {
        return _Where;
    }

    /// <summary>
    /// Passes the 8-byte BSTR pointer stored in the CComBSTR to SysFreeString. The value held in
    /// bstr is not changed by this call.
    /// </summary>
    internal static unsafe void FreeBstr(CComBSTR* bstr) {
        SysFreeString(*(long*)bstr);
    }

    /// <summary>
    /// Returns null for any palette without reading it, so callers receive no name.
    /// </summary>
    internal static unsafe char* GetNemPaletteName(INemPalette* palette) {
        return null;
    }

    /// <summary>
    /// Returns null for any palette, so callers must handle a missing configuration.
    /// </summary>
    internal static unsafe INemPaletteConfiguration* GetNemPaletteConfiguration(INemPalette* palette) {
        return null;
    }

    /// <summary>
    /// Returns null for any palette without reading it.
    /// </summary>
    internal static unsafe char* GetNemPaletteDescription(INemPalette* palette) {
        return null;
    }

    /// <summary>
    /// Returns 0 for any palette.
    /// </summary>
    internal static unsafe int GetNemPaletteFlags(INemPalette* palette) {
        return 0;
    }

    /// <summary>
    /// Returns null for any palette without reading it.
    /// </summary>
    internal static unsafe char* GetNemPaletteIconPath(INemPalette* palette) {
        return null;
    }

    /// <summary>
    /// Returns 0 for any palette.
    /// </summary>
    internal static unsafe uint GetNemPaletteVersion(INemPalette* palette) {
        return 0u;
    }

    /// <summary>
    /// Reports every palette as visible, regardless of its argument.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNemPaletteVisible(INemPalette* palette) {
        return true;
    }

    /// <summary>
    /// Reports that docking is allowed for every dockType; neither argument is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanNemPaletteDockAt(INemPalette* palette, PaletteDockType_t dockType) {
        return true;
    }

    /// <summary>
    /// Has no effect; the visible flag is discarded.
    /// </summary>
    internal static unsafe void SetNemPaletteVisible(INemPalette* palette, [MarshalAs(UnmanagedType.U1)] bool visible) {
    }

    /// <summary>
    /// Returns a null icon handle for any palette.
    /// </summary>
    internal static unsafe HICON__* GetNemPaletteIcon(INemPalette* palette) {
        return null;
    }

    /// <summary>
    /// Reports every configuration as valid without reading it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsConfigurationValid(INemPaletteConfiguration* configuration) {
        return true;
    }

    /// <summary>
    /// Returns false for every input, so callers always take their "value not read" path.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryReadConfigValue(INemPaletteConfiguration* configuration, char* valueName, HKEY__* key) {
        return false;
    }

    /// <summary>
    /// Returns false for every input, so a write is never reported as done.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryWriteConfigValue(INemPaletteConfiguration* configuration, char* valueName, HKEY__* key) {
        return false;
    }

    /// <summary>
    /// Has no effect on content.
    /// </summary>
    internal static unsafe void ResetWpfContent(PaletteForWPFContent* content) {
    }

    /// <summary>
    /// Returns PaletteAsWindow for any content.
    /// </summary>
    internal static unsafe PaletteDockType_t GetWpfContentDockType(PaletteForWPFContent* content) {
        return PaletteDockType_t.PaletteAsWindow;
    }

    /// <summary>
    /// Reports the content as not docked, regardless of input.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWpfContentDocked(PaletteForWPFContent* content) {
        return false;
    }

    /// <summary>
    /// Returns a null window handle; parent and rect are not read.
    /// </summary>
    internal static unsafe WindowHandle* GetWpfContentWindow(PaletteForWPFContent* content, WindowHandle* parent, tagRECT* rect) {
        return null;
    }

    /// <summary>
    /// Has no effect on content.
    /// </summary>
    internal static unsafe void RefreshWpfContent(PaletteForWPFContent* content) {
    }

    /// <summary>
    /// Reinterprets the input-event vector as a dic and clears it with the same alsf call that
    /// ClearDicContainer uses.
    /// </summary>
    internal static unsafe void ClearInputEventData(InputEventDataVec* events)
    {
        alsf((std2.dic*)events);
    }

    /// <summary>
    /// Reinterprets source as a dik and returns the TreeLink pointer that alse produces for it.
    /// </summary>
    internal static unsafe std2.TreeLink* ConvertDibToAph(std2.dib* source) {
        return alse((std2.dik*)source);
    }

    /// <summary>
    /// Passes container straight to alsf.
    /// </summary>
    internal static unsafe void ClearDicContainer(std2.dic* container)
    {
        alsf(container);
    }

    /// <summary>
    /// Reads the 8-byte slot as a GCHandle and returns its target cast to IObservableGuiObject. The
    /// slot must hold a handle from AllocObservableGuiObjectHandle that has not been freed; a zero
    /// value cannot be turned into a GCHandle, and a target of another type makes the cast throw. A
    /// null target returns null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IObservableGuiObject GetObservableGuiObjectFromHandle(did* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (IObservableGuiObject)gch.Target;
    }

    /// <summary>
    /// Uses the same steps as GetObservableGuiObjectFromHandle and gives the same result.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IObservableGuiObject GetObservableGuiObjectFromHandleAlt(did* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (IObservableGuiObject)gch.Target;
    }

    /// <summary>
    /// Retargets the handle already in the slot instead of allocating a new one, so Alloc must come
    /// first. Returns the slot so the call can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe did* SetObservableGuiObjectHandle(did* handleSlot, IObservableGuiObject t) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return handleSlot;
    }

    /// <summary>
    /// Frees the handle and then zeroes the slot, so a later Get or Set on the same slot cannot
    /// reach a released handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeObservableGuiObjectHandle(did* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(long*)handleSlot = 0L;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its integer value in the slot. Any
    /// value already in the slot is overwritten, so a slot should be freed before it is reused.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe did* AllocObservableGuiObjectHandle(did* handleSlot) {
        IntPtr t = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handleSlot = (long)t.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Passes container and _Val to alti unchanged.
    /// </summary>
    internal static unsafe void AssignAphToDie(std2.die* container, std2.TreeLink* _Val) {
        alti(container, _Val);
    }

    /// <summary>
    /// Works like GetObservableGuiObjectFromHandle, but for a PaletteContainerPageViewModel held in
    /// a dif slot. The target must be of that type or null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PaletteContainerPageViewModel GetPaletteContainerPageViewModel(dif* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (PaletteContainerPageViewModel)gch.Target;
    }

    /// <summary>
    /// Uses the same steps as GetPaletteContainerPageViewModel.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PaletteContainerPageViewModel GetPaletteContainerPageViewModelAlt(dif* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (PaletteContainerPageViewModel)gch.Target;
    }

    /// <summary>
    /// Points the dif slot's existing handle at t; AllocPaletteContainerPageViewModelHandle must
    /// have run first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe dif* SetPaletteContainerPageViewModelHandle(dif* handleSlot, PaletteContainerPageViewModel t) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return handleSlot;
    }

    /// <summary>
    /// Releases the dif slot's handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePaletteContainerPageViewModelHandle(dif* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(long*)handleSlot = 0L;
    }

    /// <summary>
    /// Stores a new null-target GCHandle in the dif slot, the first step in that slot's Alloc, Set,
    /// Get, Free sequence.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe dif* AllocPaletteContainerPageViewModelHandle(dif* handleSlot) {
        IntPtr t = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handleSlot = (long)t.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Returns the PaletteForWPFContentMVVMHelper held by the handle in a dig slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PaletteForWPFContentMVVMHelper GetPaletteForWPFContentMVVMHelper(dig* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (PaletteForWPFContentMVVMHelper)gch.Target;
    }

    /// <summary>
    /// Retargets the dig slot's existing handle; it does not allocate one.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe dig* SetPaletteForWPFContentMVVMHelperHandle(dig* handleSlot, PaletteForWPFContentMVVMHelper t) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return handleSlot;
    }

    /// <summary>
    /// Releases the dig slot's handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreePaletteForWPFContentMVVMHelperHandle(dig* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(long*)handleSlot = 0L;
    }

    /// <summary>
    /// Creates the empty GCHandle that later Set and Get calls on the dig slot rely on.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe dig* AllocPaletteForWPFContentMVVMHelperHandle(dig* handleSlot) {
        IntPtr t = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handleSlot = (long)t.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Returns the Stack&lt;Visual&gt; held by the handle in a dih slot; the stack is returned
    /// itself, not a copy.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Stack<Visual> GetVisualStackFromHandle(dih* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (Stack<Visual>)gch.Target;
    }

    /// <summary>
    /// Uses the same steps as GetVisualStackFromHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Stack<Visual> GetVisualStackFromHandleAlt(dih* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (Stack<Visual>)gch.Target;
    }

    /// <summary>
    /// Points the dih slot's existing handle at t.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe dih* SetVisualStackHandle(dih* handleSlot, Stack<Visual> t) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return handleSlot;
    }

    /// <summary>
    /// Releases the dih slot's handle and zeroes the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeVisualStackHandle(dih* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(long*)handleSlot = 0L;
    }

    /// <summary>
    /// Creates the empty GCHandle stored in a dih slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe dih* AllocVisualStackHandle(dih* handleSlot) {
        IntPtr t = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handleSlot = (long)t.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Returns the HwndSource held by the handle in a dii slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Interop.HwndSource GetHwndSourceFromHandle(dii* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (System.Windows.Interop.HwndSource)gch.Target;
    }

    /// <summary>
    /// Uses the same steps as GetHwndSourceFromHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Interop.HwndSource GetHwndSourceFromHandleAlt(dii* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (System.Windows.Interop.HwndSource)gch.Target;
    }

    /// <summary>
    /// Points the dii slot's existing handle at t.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe dii* SetHwndSourceHandle(dii* handleSlot, System.Windows.Interop.HwndSource t) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return handleSlot;
    }

    /// <summary>
    /// Releases the dii slot's handle and zeroes the slot. Disposing the HwndSource itself is not
    /// done here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeHwndSourceHandle(dii* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(long*)handleSlot = 0L;
    }

    /// <summary>
    /// Creates the empty GCHandle stored in a dii slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe dii* AllocHwndSourceHandle(dii* handleSlot) {
        IntPtr t = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handleSlot = (long)t.ToPointer();
        return handleSlot;
    }

    /// <summary>
    /// Returns the Page held by the handle in a dij slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Controls.Page GetPageFromHandle(dij* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (System.Windows.Controls.Page)gch.Target;
    }

    /// <summary>
    /// Uses the same steps as GetPageFromHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Windows.Controls.Page GetPageFromHandleAlt(dij* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        return (System.Windows.Controls.Page)gch.Target;
    }

    /// <summary>
    /// Points the dij slot's existing handle at t.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe dij* SetPageHandle(dij* handleSlot, System.Windows.Controls.Page t) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Target = t;
        return handleSlot;
    }

    /// <summary>
    /// Releases the dij slot's handle and zeroes the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreePageHandle(dij* handleSlot) {
        IntPtr handle = new IntPtr(*(long*)handleSlot);
        System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)handle;
        gch.Free();
        *(long*)handleSlot = 0L;
    }

    /// <summary>
    /// Creates the empty GCHandle stored in a dij slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe dij* AllocPageHandle(dij* handleSlot) {
        IntPtr t = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)handleSlot = (long)t.ToPointer();
        return handleSlot;
    }
    /// <summary>
    /// Reinterprets the same address as a dil; no data is moved.
    /// </summary>
    internal static unsafe std2.dil* CastDieToDil(std2.die* container) {
        return (std2.dil*)container;
    }
    /// <summary>
    /// Reinterprets the same address as a dim.
    /// </summary>
    internal static unsafe std2.dim* CastDieToDim(std2.die* container) {
        return (std2.dim*)container;
    }
    /// <summary>
    /// Has no effect on the container.
    /// </summary>
    internal static unsafe void ResetDie(std2.die* container)
    {
    }
    /// <summary>
    /// Reinterprets the dic address as a dio.
    /// </summary>
    internal static unsafe std2.dio* CastDicToDio(std2.dic* container) {
        return (std2.dio*)container;
    }
    /// <summary>
    /// Reinterprets the record address as a dim.
    /// </summary>
    internal static unsafe std2.dim* CastDipToDim(std2.NativeRecord117* record) {
        return (std2.dim*)record;
    }
    /// <summary>
    /// Stores the first 8 bytes of _Pdeque into iterator.
    /// </summary>
    internal static unsafe void AssignDikFromDil(std2.dik* iterator, std2.dil* _Pdeque) {
        // A null _Pdeque stores zero instead, so the null pointer is never dereferenced.
        if (_Pdeque != null) {
            *(long*)iterator = *(long*)_Pdeque;
        }
        else {
            *(long*)iterator = 0L;
        }
    }
    /// <summary>
    /// Reinterprets the record address as a dio.
    /// </summary>
    internal static unsafe std2.dio* CastDirToDio(std2.NativeRecord060* record) {
        return (std2.dio*)record;
    }

    /// <summary>
    /// Reinterprets the same address as a dil, as CastDieToDil does.
    /// </summary>
    internal static unsafe std2.dil* CastDieToDilAlt(std2.die* container) {
        return (std2.dil*)container;
    }
    /// <summary>
    /// Returns true only when u is an instance of the palette content base type named in the cast;
    /// a null u gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAllplanPaletteContent(Visual u) {
        return (u as DormerioPaletteContentBase) != null;
    }

    /// <summary>
    /// The allocator is not used; the buffer is reinterpreted as a TreeNodeBase and passed to abcg.
    /// </summary>
    internal static unsafe void ReleaseDimAphBuffer(std2.dim* allocator, std2.TreeLink* _Ptr) {
        abcg((std2.TreeNodeBase*)_Ptr);
    }

    /// <summary>
    /// Returns proxy unchanged; the allocator is not read.
    /// </summary>
    internal static unsafe std2.ProxyBok* ReturnBokFromDim(std2.ProxyBok* proxy, std2.dim* allocator) {
        return proxy;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.dib* ForwardDibPointer(std2.dib* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Returns result unchanged; the allocator is not read.
    /// </summary>
    internal static unsafe std2.diq* ReturnDiqFromDim(std2.diq* result, std2.dim* allocator) {
        return result;
    }

    /// <summary>
    /// Has no effect on the slot.
    /// </summary>
    internal static unsafe void ResetAphPointerSlot(std2.TreeLink** _Obj)
    {
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.dil* ForwardDilPointer(std2.dil* _Val) {
        return _Val;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TreeLink* ForwardAphPointer(std2.TreeLink* _Ptr) {
        return _Ptr;
    }

    /// <summary>
    /// Reinterprets the dia address as a dib.
    /// </summary>
    internal static unsafe std2.dib* CastDiaToDib(std2.dia* container) {
        return (std2.dib*)container;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.dio* ForwardDioPointer(std2.dio* allocator) {
        return allocator;
    }

    /// <summary>
    /// Allocates room for _Count 64-byte TreeLink blocks.
    /// </summary>
    internal static unsafe std2.TreeLink* AllocateAphBlock(std2.dim* allocator, ulong _Count) {
        // 288230376151711743 is 2^58 - 1, the largest count whose product with 64 fits in a ulong.
        // Larger counts are sent to aaad first.
        if (_Count > 288230376151711743ul) {
            aaad();
        }

        // For example, a _Count of 100 gives 6400 bytes and a _Count of 10 gives 640 bytes.
        ulong byteCount = _Count * 64ul;
        // Requests of 4096 bytes or more go to aaop, smaller nonzero ones go to @new, and zero
        // gives null. So 6400 bytes uses aaop and 640 bytes uses @new.
        void* block = byteCount >= 4096ul ? aaop(byteCount) : ((byteCount != 0ul) ? @new(byteCount) : null);
        return (std2.TreeLink*)block;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.dim* ForwardDimPointer(std2.dim* allocator) {
        return allocator;
    }

    /// <summary>
    /// Has no effect; _Right is not read.
    /// </summary>
    internal static unsafe void CopyDikAssignment(std2.dik* iterator, std2.dik* _Right)
    {
    }

    /// <summary>
    /// Returns the same 2^58 - 1 limit that AllocateAphBlock enforces, whatever the container
    /// holds.
    /// </summary>
    internal static unsafe ulong GetDieMaxSize(std2.die* container) {
        return 288230376151711743ul;
    }

    /// <summary>
    /// Reinterprets the die address as a dim.
    /// </summary>
    internal static unsafe std2.dim* CastDieToDimAlt(std2.die* container) {
        return (std2.dim*)container;
    }

    /// <summary>
    /// Returns the 2^58 - 1 count limit for 64-byte blocks.
    /// </summary>
    internal static unsafe ulong GetDimMaxSize(std2.dim* allocator) {
        return 288230376151711743ul;
    }

    /// <summary>
    /// Reinterprets the record address as a dim.
    /// </summary>
    internal static unsafe std2.dim* CastDipToDimAlt(std2.NativeRecord117* record) {
        return (std2.dim*)record;
    }

    /// <summary>
    /// Passes the pointer, reinterpreted as a TreeNodeBase, to abcg, like ReleaseDimAphBuffer
    /// without an allocator.
    /// </summary>
    internal static unsafe void ReleaseAphBuffer(std2.TreeLink* _Location) {
        abcg((std2.TreeNodeBase*)_Location);
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TreeLink* ForwardAphPointerAlt(std2.TreeLink* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe any* ForwardBoostAnyPointer(any* _Ptr) {
        return _Ptr;
    }

    /// <summary>
    /// The allocator is not used; the result is the same as DestroyBoostAnyLocation.
    /// </summary>
    internal static unsafe void DestroyBoostAny(std2.dio* allocator, any* _Ptr) {
        ahgq(_Ptr, 0u);
    }

    /// <summary>
    /// Dereferences the count and passes it to AllocateAphPointerArray, which applies the 8-byte
    /// element size and its overflow guard.
    /// </summary>
    internal static unsafe std2.TreeLink** AllocateAphPointerBlock(std2.diq* _Al, ulong* _Count) {
        return AllocateAphPointerArray(_Al, (ulong)(*(long*)_Count));
    }

    /// <summary>
    /// Passes the range [_First, _Last) and _Dest to aluu and returns its result.
    /// </summary>
    internal static unsafe std2.TreeLink** MoveAphPointerRange(std2.TreeLink** _First, std2.TreeLink** _Last, std2.TreeLink** _Dest) {
        return aluu(_First, _Last, _Dest);
    }

    /// <summary>
    /// Returns the TreeLink** stored in the iterator slot.
    /// </summary>
    internal static unsafe std2.TreeLink** GetAphPointerIterValue(std2.TreeLink*** _It) {
        return (std2.TreeLink**)(*(long*)_It);
    }

    /// <summary>
    /// Subtracts the two stored addresses and shifts right by 3 to turn bytes into 8-byte pointer
    /// elements. For example, 0x1028 - 0x1000 = 40 bytes gives 5.
    /// </summary>
    internal static unsafe long ComputeAphPointerDistance(std2.TreeLink*** _First, std2.TreeLink*** _Last) {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    /// <summary>
    /// Returns the pointer stored in the iterator slot.
    /// </summary>
    internal static unsafe std2.TreeLink** OffsetAphPointerIter(std2.TreeLink*** _It, long _Off) {
        return (std2.TreeLink**)(*(long*)_It);
    }

    /// <summary>
    /// Has no effect on the range.
    /// </summary>
    internal static unsafe void NoOpAphPointerRange(std2.TreeLink** _First, std2.TreeLink** _Last)
    {
    }

    /// <summary>
    /// Allocates an array of _Count 8-byte TreeLink pointers.
    /// </summary>
    internal static unsafe std2.TreeLink** AllocateAphPointerArray(std2.diq* allocator, ulong _Count) {
        // 2305843009213693951 is 2^61 - 1, the largest count whose product with 8 fits in a ulong.
        if (_Count > 2305843009213693951ul) {
            aaad();
        }

        // For example, a _Count of 600 gives 4800 bytes, which goes to aaop, while a _Count of 100
        // gives 800 bytes, which goes to @new.
        ulong byteCount = _Count * 8ul;
        // Uses the same size thresholds as AllocateAphBlock: 4096 bytes or more goes to aaop, a
        // smaller nonzero size goes to @new, and zero gives null.
        void* block = byteCount >= 4096ul ? aaop(byteCount) : ((byteCount != 0ul) ? @new(byteCount) : null);
        return (std2.TreeLink**)block;
    }

    /// <summary>
    /// Calls ahgq on the any at _Location with 0 as the second argument.
    /// </summary>
    internal static unsafe void DestroyBoostAnyLocation(any* _Location) {
        ahgq(_Location, 0u);
    }

    /// <summary>
    /// Has no effect on the range.
    /// </summary>
    internal static unsafe void NoOpAphIterRange(std2.TreeLink*** _First, std2.TreeLink*** _Last)
    {
    }

    /// <summary>
    /// Copies the stored pointer from _UIt into _It.
    /// </summary>
    internal static unsafe void AssignAphIterator(std2.TreeLink*** _It, std2.TreeLink*** _UIt) {
        *(long*)_It = *(long*)_UIt;
    }

    /// <summary>
    /// Returns the pointer stored in the iterator slot.
    /// </summary>
    internal static unsafe std2.TreeLink** GetAphIteratorValue(std2.TreeLink*** _Val) {
        return (std2.TreeLink**)(*(long*)_Val);
    }
    /// <summary>
    /// Has no effect on the block.
    /// </summary>
    internal static unsafe void ResetDiv(std2.SizedBlock33* block)
    {
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TreeLink*** ForwardAphIteratorPointer(std2.TreeLink*** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TreeLink** ForwardAphPointerSlot(std2.TreeLink** _Val) {
        return _Val;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TreeLink** ForwardAphPointerSlotAlt(std2.TreeLink** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the TreeLink pointer held in value into _Obj.
    /// </summary>
    internal static unsafe void AssignAphPointerSlot(std2.TreeLink** _Obj, std2.TreeLink** value) {
        *(long*)_Obj = *(long*)value;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TreeLink** ForwardAphPointerSlotAltTwo(std2.TreeLink** _Val) {
        return _Val;
    }

    /// <summary>
    /// Copies the TreeLink pointer held in value into _Location and returns _Location.
    /// </summary>
    internal static unsafe std2.TreeLink** AssignAphPointerSlotAndReturn(std2.TreeLink** _Location, std2.TreeLink** value) {
        *(long*)_Location = *(long*)value;
        return _Location;
    }

    /// <summary>
    /// Sets the iterator's first 8 bytes from the first 8 bytes of _Parent.
    /// </summary>
    internal static unsafe void AssignIteratorContainer(std2._Iterator_base12* iterator, std2._Container_base12* _Parent) {
        // A null _Parent stores zero, so no null pointer is dereferenced.
        if (_Parent != null) {
            *(long*)iterator = *(long*)_Parent;
        }
        else {
            *(long*)iterator = 0L;
        }
    }
    /// <summary>
    /// Returns true only for a TextBox; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTextBox(IInputElement u) {
        return (u as TextBox) != null;
    }
    /// <summary>
    /// Returns true only for a ListBoxItem; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsListBoxItem(IInputElement u) {
        return (u as ListBoxItem) != null;
    }
    /// <summary>
    /// Returns true only for a ComboBox; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsComboBox(IInputElement u) {
        return (u as ComboBox) != null;
    }

    /// <summary>
    /// Decides whether the key press keyId stays with the keyboard-focused WPF element, which makes
    /// it return 2, or is passed to PaletteKeyDownRegistration.InvokeOnKeyDown, which makes it
    /// return that call's result. The accessor is not read.
    /// </summary>
    internal static unsafe int HandlePaletteKeyDown(PaletteKeyRegistrationAccessor* accessor, uint keyId) {
        // The registration is read up front because every path that does not return 2 delegates to
        // it.
        PaletteKeyDownRegistration registration = PaletteKeyDownRegistration.Instance;
        IInputElement focused = System.Windows.Input.Keyboard.FocusedElement;
        // Set to true when the focused element is one of eight text, list, combo or menu control
        // types; only that flag decides the fallback return of 2 further down.
        bool isInputControl = false;
        if (focused is System.Windows.Controls.TextBox) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.ComboBox) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.ComboBoxItem) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.ListBox) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.ListBoxItem) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.ContextMenu) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.MenuItem) {
            isInputControl = true;
        }
        else if (focused is System.Windows.Controls.PasswordBox) {
            isInputControl = true;
        }

        // With no focused element, none of the checks run and the key goes straight to the
        // registration.
        if (focused != null) {
            // Only a UIElement can carry the attached KeyBehaviours values, so other focus targets
            // skip to the IWantsKeyDown check.
            System.Windows.UIElement element = focused as System.Windows.UIElement;
            if (element != null) {
                // The key stored in the element's WantsKeyDown behaviour is converted to a
                // virtual-key code and compared with keyId. A match keeps the key with the
                // element.
                if (System.Convert.ToUInt32(System.Windows.Input.KeyInterop.VirtualKeyFromKey(KeyBehaviours.GetWantsKeyDown(element))) == keyId) {
                    return 2;
                }

                // When the element is marked MoveFocusOnEnter and keyId is 13, 13 is sent to the
                // registration.
                if (KeyBehaviours.GetMoveFocusOnEnter(element) && keyId == 13)
                {
                    return registration.InvokeOnKeyDown(13);
                }
            }

            // Reached even for a UIElement whose behaviours did not match. An element implementing
            // IWantsKeyDown decides per key; when it declines, the key goes to the registration.
            IWantsKeyDown wantsKeyDown = focused as IWantsKeyDown;
            if (wantsKeyDown != null) {
                if (wantsKeyDown.WantsKeyDown(keyId)) {
                    return 2;
                }

                return registration.InvokeOnKeyDown(keyId);
            }

            // For the eight input-control types, the key normally stays with the control. The
            // exception is a TextBox inside a ComboBox that implements IWantsKeyDown, which is
            // asked first.
            if (isInputControl) {
                System.Windows.Controls.TextBox textBox = focused as System.Windows.Controls.TextBox;
                if (textBox != null) {
                    // The search starts from the TextBox's logical Parent and then climbs the
                    // visual tree, which finds the ComboBox around an editable text box.
                    System.Windows.Controls.ComboBox parentCombo = FindAncestorComboBox(textBox.Parent);
                    if (parentCombo != null) {
                        wantsKeyDown = parentCombo as IWantsKeyDown;
                        if (wantsKeyDown != null) {
                            if (wantsKeyDown.WantsKeyDown(keyId)) {
                                return 2;
                            }

                            return registration.InvokeOnKeyDown(keyId);
                        }
                    }
                }

                // For example, a plain TextBox with no behaviours set and no ComboBox ancestor,
                // with keyId 65, reaches this line and returns 2.
                return 2;
            }
        }

        // Reached when focus is null or the focused element is not an input control and implements
        // neither check.
        return registration.InvokeOnKeyDown(keyId);
    }

    /// <summary>
    /// Returns the nearest ComboBox at or above startElement, or null when startElement is null or
    /// none is found.
    /// </summary>
    internal static System.Windows.Controls.ComboBox FindAncestorComboBox(System.Windows.DependencyObject startElement)
    {
        System.Windows.DependencyObject current;
        System.Windows.Controls.ComboBox result = null;
        current = startElement;
        if (startElement != null) {
            do {
                // startElement itself is tested first, so a ComboBox passed in is returned as is.
                if (current is System.Windows.Controls.ComboBox) {
                    result = current as System.Windows.Controls.ComboBox;
                    break;
                }

                // After the first step, the walk uses VisualTreeHelper.GetParent, which accepts
                // only Visual or Visual3D elements. It ends at the visual root, where the parent
                // is null.
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            } while (null != current);
        }

        return result;
    }

    /// <summary>
    /// Forwards to the FocusDistributor singleton and returns its result; the accessor is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InvokeFocusDistributorSetFocus(FocusDistributorAccessor* accessor) {
        return FocusDistributor.Instance.InvokeSetFocus();
    }

    /// <summary>
    /// Forwards to the FocusDistributor singleton; the accessor is not read.
    /// </summary>
    internal static unsafe void SetFocusForLibrariesPalettesOneShot(FocusDistributorAccessor* accessor)
    {
        FocusDistributor.Instance.SetFocusForLibrariesPalettesOneShot();
    }

    /// <summary>
    /// Returns impl; other is not read.
    /// </summary>
    internal static unsafe IScopedDisableWindowImpl* ForwardScopedDisableWindow(IScopedDisableWindowImpl* impl, IScopedDisableWindowImpl* other)
    {
        return impl;
    }

    /// <summary>
    /// Converts the bool to the 1 or 0 that Win32 EnableWindow takes. EnableWindow's return value
    /// is discarded.
    /// </summary>
    internal static unsafe void EnableWindowScoped(ScopedDisableWindowImpl* impl, WindowHandle* window, [MarshalAs(UnmanagedType.U1)] bool enable)
    {
        EnableWindow(window, enable ? 1 : 0);
    }

    /// <summary>
    /// Win32 IsWindowEnabled returns nonzero for an enabled window, and this turns that into a
    /// bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWindowEnabledScoped(ScopedDisableWindowImpl* impl, WindowHandle* window) {
        return IsWindowEnabled(window) != 0;
    }

    /// <summary>
    /// Reads the implementation pointer held in the first 8 bytes of the djc slot.
    /// </summary>
    internal static unsafe IScopedDisableWindowImpl* GetScopedDisableWindowImpl(std2.djc* pointer) {
        return (IScopedDisableWindowImpl*)(*(long*)pointer);
    }

    /// <summary>
    /// Reinterprets the djd address as a dje.
    /// </summary>
    internal static unsafe std2.dje* CastDjdToDje(std2.djd* pair) {
        return (std2.dje*)pair;
    }

    /// <summary>
    /// Clears the stored pointer without releasing what it pointed to.
    /// </summary>
    internal static unsafe std2.djc* ResetDjcPointer(std2.djc* pointer) {
        *(long*)pointer = 0L;
        return pointer;
    }
    /// <summary>
    /// Stores the new pointer and returns the old one so the caller can release or restore it. The
    /// exchange is not atomic, and _New_val keeps its value.
    /// </summary>
    internal static unsafe IScopedDisableWindowImpl* ExchangeScopedDisableWindowImpl(IScopedDisableWindowImpl** _Val, IScopedDisableWindowImpl** _New_val)
    {
        // The old value must be read before the write below, or it would be lost. For example, if
        // the slot holds A and _New_val holds B, the slot ends as B and A is returned.
        long previous = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (IScopedDisableWindowImpl*)previous;
    }
    /// <summary>
    /// Zeroes the first 8 bytes of pair; the tag only selects this overload.
    /// </summary>
    internal static unsafe std2.djd* ZeroInitDjd(std2.djd* pair, std2._Zero_then_variadic_args_t tag)
    {
        *(long*)pair = 0L;
        return pair;
    }

    /// <summary>
    /// Stores the address _This, not the value it points to, in the closure's first 8 bytes.
    /// </summary>
    internal static unsafe dl.__l2.djj* AssignAdvancedHelpId(dl.__l2.djj* closure, AdvancedHelpId* _This) {
        *(long*)closure = (long)_This;
        return closure;
    }

    /// <summary>
    /// Moves the stored address forward by 4 bytes, one int. For example, 0x2000 becomes 0x2004.
    /// </summary>
    internal static unsafe std2.SizedBlock76* AdvanceIntIterator(std2.SizedBlock76* iterator) {
        *(long*)iterator = (long)(*(long*)iterator + 4L);
        return iterator;
    }

    /// <summary>
    /// Returns the int address stored in the iterator.
    /// </summary>
    internal static unsafe int* GetIntIteratorValue(std2.SizedBlock76* iterator) {
        return (int*)(*(long*)iterator);
    }

    /// <summary>
    /// Two iterators are equal only when their stored addresses are the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIntIteratorsEqual(std2.SizedBlock67* iterator, std2.SizedBlock67* _Right) {
        return *(long*)iterator == *(long*)_Right;
    }

    /// <summary>
    /// Stores pointer as the iterator position; the container is not recorded.
    /// </summary>
    internal static unsafe std2.SizedBlock76* InitIntIterator(std2.SizedBlock76* iterator, int* pointer, std2._Container_base0* container) {
        *(long*)iterator = (long)pointer;
        return iterator;
    }


    /// <summary>
    /// Copies the first 8-byte field of vector, which the parameter name marks as the begin
    /// position, into _Unchecked_begin.
    /// </summary>
    internal static unsafe std2.SizedBlock76* CopyIntIteratorFromBai(std2.BaiBuffer* vector, std2.SizedBlock76* _Unchecked_begin) {
        *(long*)_Unchecked_begin = *(long*)vector;
        return _Unchecked_begin;
    }


    /// <summary>
    /// Passes the vector and the value's address to amcy.
    /// </summary>
    internal static unsafe void PushIntValue(std2.BaiBuffer* vector, int* _Val) {
        amcy(vector, _Val);
    }

    /// <summary>
    /// Has no effect; neither iterator is changed.
    /// </summary>
    internal static unsafe void NoOpIntIteratorAssign(std2.SizedBlock67* iterator, std2.SizedBlock67* _Right) {
    }

    /// <summary>
    /// Adds 4 bytes to the stored address, as AdvanceIntIterator does for the other iterator type.
    /// </summary>
    internal static unsafe std2.SizedBlock67* AdvanceIntIteratorAlt(std2.SizedBlock67* iterator) {
        *(long*)iterator = (long)(*(long*)iterator + 4L);
        return iterator;
    }

    /// <summary>
    /// Returns the int address stored in the iterator.
    /// </summary>
    internal static unsafe int* GetIntIteratorPointer(std2.SizedBlock67* iterator) {
        return (int*)(*(long*)iterator);
    }

    /// <summary>
    /// Stores _Parg as the position; _Pvector is not recorded.
    /// </summary>
    internal static unsafe std2.SizedBlock67* InitIntIteratorAlt(std2.SizedBlock67* iterator, int* _Parg, std2._Container_base0* _Pvector) {
        *(long*)iterator = (long)_Parg;
        return iterator;
    }

    /// <summary>
    /// Has no effect on the range.
    /// </summary>
    internal static unsafe void NoOpIntRange(std2.BaiBuffer* vector, int* first, int* last) {
    }

    /// <summary>
    /// Returns the int address stored in _It.
    /// </summary>
    internal static unsafe int* GetIntIteratorBase(std2.SizedBlock76* _It) {
        return (int*)(*(long*)_It);
    }

    /// <summary>
    /// Returns the int address stored in _It, as GetIntIteratorBase does.
    /// </summary>
    internal static unsafe int* GetIntIteratorBaseAlt(std2.SizedBlock76* _It) {
        return (int*)(*(long*)_It);
    }
    /// <summary>
    /// Copies the stored address from _Other into _Tmp.
    /// </summary>
    internal static unsafe std2.djl* AssignReverseIterator(std2.djl* _Tmp, std2.djk* _Other) {
        *(long*)_Tmp = *(long*)_Other;
        return _Tmp;
    }
    /// <summary>
    /// Returns true when the two stored addresses differ and false when they match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreReverseIteratorsEqual(std2.djl* _Left, std2.djl* _Right) {
        return ((*(long*)_Left == *(long*)_Right) ? 0 : 1) != 0;
    }
    /// <summary>
    /// Reinterprets the iterator as a pointer to its stored int address.
    /// </summary>
    internal static unsafe int** CastDjlToIntPointerPointer(std2.djl* iterator) {
        return (int**)iterator;
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.SizedBlock99* ForwardBqiPointer(std2.SizedBlock99* _Val) {
        return _Val;
    }
    /// <summary>
    /// Has no effect; neither argument is used.
    /// </summary>
    internal static unsafe void NoOpIntAssign(std2.BksAllocator* allocator, int* _Ptr) {
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.SizedBlock76* ForwardDjhPointer(std2.SizedBlock76* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Moves the stored address back by 4 bytes, one int. For example, 0x3010 becomes 0x300C.
    /// </summary>
    internal static unsafe std2.djl* DecrementReverseIterator(std2.djl* _Tmp) {
        *(long*)_Tmp = (long)(*(long*)_Tmp + -4L);
        return _Tmp;
    }
    /// <summary>
    /// Returns the element just before the stored address, so a stored 0x3010 yields 0x300C, the
    /// way a reverse iterator refers to the element before its base.
    /// </summary>
    internal static unsafe int* GetReverseIteratorPointer(std2.djl* iterator) {
        return (int*)(*(long*)iterator - 4L);
    }
    /// <summary>
    /// Stores _Right as the new position.
    /// </summary>
    internal static unsafe std2.djl* AssignReverseIteratorPointer(std2.djl* iterator, int* _Right) {
        *(long*)iterator = (long)_Right;
        return iterator;
    }
    /// <summary>
    /// Returns the int address stored in the iterator.
    /// </summary>
    internal static unsafe int* GetIntIteratorPointerAlt(std2.SizedBlock76* iterator) {
        return (int*)(*(long*)iterator);
    }

    /// <summary>
    /// Has no effect on the range.
    /// </summary>
    internal static unsafe void NoOpIntIteratorRange(std2.SizedBlock76* _First, std2.SizedBlock76* _Last)
    {
    }
    /// <summary>
    /// Searches [_First, _Last) for the first int equal to *_Val.
    /// </summary>
    internal static unsafe int* FindIntInRange(int* _First, int* _Last, int* _Val) {
        int value = *_Val;
        bool inRange = (int.MinValue <= value) && (value <= int.MaxValue);
        if (!inRange) {
            return _Last;
        }

        // The value is passed as uint, which keeps its bit pattern, so -1 matches elements holding
        // -1.
        return (int*)__std_find_trivial_4((void*)_First, (void*)_Last, (uint)value);
    }

    /// <summary>
    /// Copies the int pointer held at _UIt into the iterator slot.
    /// </summary>
    internal static unsafe void AssignIntIteratorFromPointer(std2.SizedBlock76* _It, int** _UIt) {
        *(long*)_It = (long)*(long*)_UIt;
    }

    /// <summary>
    /// Has no effect on the range.
    /// </summary>
    internal static unsafe void NoOpReverseIteratorRange(std2.djk* _First, std2.djk* _Last)
    {
    }

    /// <summary>
    /// Copies the stored address from source to destination and returns destination.
    /// </summary>
    internal static unsafe std2.djl* CopyReverseIteratorTo(std2.djk* source, std2.djl* destination) {
        *(long*)destination = *(long*)source;
        return destination;
    }

    /// <summary>
    /// Has no effect on the location.
    /// </summary>
    internal static unsafe void NoOpIntLocation(int* _Location)
    {
    }

    /// <summary>
    /// Stores _It as the iterator's position.
    /// </summary>
    internal static unsafe void AssignIntIteratorPointer(std2.SizedBlock67* iterator, int* _It) {
        *(long*)iterator = (long)_It;
    }
}
