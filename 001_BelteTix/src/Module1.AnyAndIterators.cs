/*
 * Helpers that read and write native memory blocks backing dialog data, callback lists, visuals,
 * tuples, vectors, lists and type-erased values, mostly by treating the first eight bytes of a
 * block as a raw pointer or scalar. Managed objects reach native storage through GCHandle slots:
 * an Alloc method writes the handle's pointer into the slot, Get and Set methods rebuild the
 * handle from it, and a Free method releases the handle and zeroes the slot, so these calls must
 * run in that order. Iterators, tuple heads and smart-pointer slots are single words that are
 * read, copied or exchanged. Destroy helpers release fixed-size blocks, and node arrays are sized
 * at 40 bytes per node. Conversion of dialog data goes through a marshaller chosen from the value
 * and a fallback.
 */
using System;
using System.Collections.Generic;
using std2;
using boost;
using ATL;
using System.Security;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Media;
using Dormerio.DataGeneral.ArrayLocking;

internal partial class Module1
{
    /// <summary>
    /// Null input yields null without consulting a marshaller; otherwise ResolveMarshaller picks
    /// one from the native value and the fallback, and a null pick also yields null rather than
    /// throwing.
    /// </summary>
    internal static unsafe object ConvertFromNativeData(IDialogControllerData* pNativeData, IElsatraNativeDataMarshaller pFallbackMarshaller)
    {
        if (pNativeData == null) return null;
        IElsatraNativeDataMarshaller marshaller = ResolveMarshaller(pNativeData, pFallbackMarshaller);
        if (marshaller != null) return marshaller.ConvertFromNative(pNativeData);
        return null;
    }

    /// <summary>
    /// Works like ConvertFromNativeData in the managed-to-native direction: the marshaller's result
    /// is reinterpreted as IDialogControllerData*, and both a null input and an unresolved
    /// marshaller return a null pointer.
    /// </summary>
    internal static unsafe IDialogControllerData* ConvertToNativeData(object pManagedData, IElsatraNativeDataMarshaller pFallbackMarshaller)
    {
        if (pManagedData == null) return null;
        IElsatraNativeDataMarshaller marshaller = ResolveMarshaller(pManagedData, pFallbackMarshaller);
        if (marshaller != null) return (IDialogControllerData*)marshaller.ConvertToNative(pManagedData);
        return null;
    }

    /// <summary>
    /// Copies the eight-byte value that t0 points at into the tuple, unlike the TupleLayout28 and
    /// TupleLayout32 overloads, which store the address t0 itself.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout60* InitTuple(boost.tuples.TupleLayout60* self, void** t0)
    {
        *(long*)self = (long)*(long*)t0;
        return self;
    }

    /// <summary>
    /// The clear tag only selects this overload and is never read; ackp works on the same block
    /// viewed as bfx.
    /// </summary>
    internal static unsafe bfh* InitClearedFunction(bfh* self, bfh.clear_type* clearTag)
    {
        ackp((bfx*)self);
        return self;
    }

    /// <summary>
    /// Two iterators are equal when their stored element addresses match; the owning container is
    /// not compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(SizedBlock66* self, SizedBlock66* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Advances by eight bytes, the width of one any* element, so an iterator at address 1000 moves
    /// to 1008.
    /// </summary>
    internal static unsafe SizedBlock66* IteratorIncrement(SizedBlock66* self)
    {
        *(long*)self = (long)*(long*)self + 8L;
        return self;
    }

    /// <summary>
    /// Returns the address of the current element slot, not the any* stored in it.
    /// </summary>
    internal static unsafe any** IteratorDereference(SizedBlock66* self)
    {
        return (any**)(long)*(long*)self;
    }

    /// <summary>
    /// A zeroed iterator compares equal through IteratorEquals only to another zeroed one.
    /// </summary>
    internal static unsafe SizedBlock66* InitIterator(SizedBlock66* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// The slot owns its DialogFrameworkFunctionArgs: a nonzero pointer is torn down by ahgo and
    /// then its 24-byte block is freed, in the same order and size as DeleteFunctionArgs; a zero
    /// slot is left alone, and the slot itself is not cleared afterwards.
    /// </summary>
    internal static unsafe void DestroyFunctionArgsPointer(cjg* self)
    {
        DialogFrameworkFunctionArgs* args;
        ulong address = (ulong)*(long*)self;
        if (address != 0ul)
        {
            args = (DialogFrameworkFunctionArgs*)address;
            ahgo(args);
            delete(args, 24ul);
        }
    }

    /// <summary>
    /// GetReturnValue and ReturnValueArrow both return the raw pointer held in the slot without
    /// changing ownership; a slot set by InitReturnValuePointer yields null.
    /// </summary>
    internal static unsafe IDialogFrameworkReturnValue* GetReturnValue(cjh* self)
    {
        return (IDialogFrameworkReturnValue*)(long)*(long*)self;
    }

    internal static unsafe IDialogFrameworkReturnValue* ReturnValueArrow(cjh* self)
    {
        return (IDialogFrameworkReturnValue*)(long)*(long*)self;
    }

    /// <summary>
    /// Shares DestroyUnlockGuardCore with the guard's deleting destructor, which additionally frees
    /// the 16-byte block.
    /// </summary>
    internal static unsafe void DestroyUnlockGuard(ArrayReadWriteAndMenuBarUnlockGuard* self)
    {
        DestroyUnlockGuardCore((cra*)self);
    }

    /// <summary>
    /// Stores the address of the caller's WindowHandle* rather than its value, so the tuple reads
    /// through to the caller's variable and that variable must outlive the tuple.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout28* InitTuple(boost.tuples.TupleLayout28* self, WindowHandle** t0)
    {
        *(long*)self = (long)t0;
        return self;
    }

    /// <summary>
    /// Same address-storing pattern as the WindowHandle overload: the tuple holds the address of
    /// the caller's bool, not a copy.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout32* InitTuple(boost.tuples.TupleLayout32* self, bool* t0)
    {
        *(long*)self = (long)t0;
        return self;
    }

    /// <summary>
    /// The element value sits 28 bytes past the start of the node the iterator points at; a node at
    /// 1000 has its value at 1028. Both ListIteratorArrow overloads use the same offset.
    /// </summary>
    internal static unsafe cjl* ListIteratorValue(cjk* self)
    {
        return (cjl*)((long)*(long*)self + 28L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(cjm* self, cjm* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Only the first byte is read as a set flag; ResetHandle clears that byte and leaves the rest
    /// of the block untouched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsHandleSet(NativeHandle8C* self)
    {
        return (byte)*(sbyte*)self != 0;
    }

    internal static unsafe NativeHandle8C* ResetHandle(NativeHandle8C* self)
    {
        *(sbyte*)self = 0;
        return self;
    }

    /// <summary>
    /// ahxi performs the lookup, and the node pointer it returns becomes the result iterator, which
    /// is returned so the call can be chained; the key is passed by address, not copied.
    /// </summary>
    internal static unsafe cjk* FindByKey(cjn* self, cjk* result, uint* _Keyval)
    {
        *(long*)result = (long)ahxi(self, _Keyval);
        return result;
    }

    /// <summary>
    /// The map's first word is the head pointer written by InitListHead, so the begin iterator
    /// starts from that node.
    /// </summary>
    internal static unsafe cjk* MapBegin(cjn* self, cjk* result)
    {
        *(long*)result = (long)*(long*)self;
        return result;
    }

    /// <summary>
    /// The same address is passed both as the list storage and as its allocator; GetListStorage,
    /// GetListAllocator, ListStorage and ListAllocator reinterpret the map the same way with no
    /// offset.
    /// </summary>
    internal static unsafe void DestroyMap(cjn* self)
    {
        ahxj((std2.cjt*)self, (std2.cka*)self);
    }

    internal static unsafe IDialogNativeControllerStrategy* GetStrategy(cjp* self)
    {
        return (IDialogNativeControllerStrategy*)(long)*(long*)self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the slot's pointer and casts its target; the slot must have been
    /// filled by AllocCallbackList, and the result is null until SetCallbackList stores a list.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe List<DialogCallbackHelper> GetCallbackList(cjq* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        return (List<DialogCallbackHelper>)target.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe List<DialogCallbackHelper> GetCallbackListConst(cjq* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        return (List<DialogCallbackHelper>)target.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle in place, so the slot's pointer stays the same
    /// and no second handle is created.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe cjq* SetCallbackList(cjq* self, List<DialogCallbackHelper> t)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        target.Target = (object)t;
        return self;
    }

    /// <summary>
    /// Releases the handle and then zeroes the slot; a later Get or Set on the same slot rebuilds a
    /// handle from zero, which GCHandle rejects with an exception instead of reaching a freed
    /// handle.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeCallbackList(cjq* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        target.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal handle with no target, so the slot holds a live handle before any list
    /// exists; SetCallbackList fills it later, and FreeCallbackList releases it.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static unsafe cjq* AllocCallbackList(cjq* self)
    {
        IntPtr pValue = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)pValue.ToPointer();
        return self;
    }

    /// <summary>
    /// The Visual slot follows the callback-list pattern, except that AllocVisual supplies the
    /// target at allocation time; the normal handle keeps the Visual reachable until FreeVisual
    /// runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Visual GetVisual(cjr* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        return (Visual)target.Target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe cjr* SetVisual(cjr* self, Visual t)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        target.Target = (object)t;
        return self;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void FreeVisual(cjr* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        target.Free();
        *(long*)self = 0L;
    }

    internal static unsafe cjr* AllocVisual(cjr* self, Visual t)
    {
        IntPtr pValue = (IntPtr)GCHandle.Alloc(t);
        *(long*)self = (long)pValue.ToPointer();
        return self;
    }

    /// <summary>
    /// Reads the dialog through the handle written by AllocDialog; a handle whose target is null
    /// returns null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IDormerioWpfDialog GetDialog(DialogGcHandle* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        return (IDormerioWpfDialog)target.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IDormerioWpfDialog GetDialogConst(DialogGcHandle* self)
    {
        IntPtr intPtr = new IntPtr((long)*(long*)self);
        GCHandle target = (GCHandle)intPtr;
        return (IDormerioWpfDialog)target.Target;
    }

    /// <summary>
    /// The normal handle keeps the dialog reachable for as long as it stays allocated, independent
    /// of any managed references.
    /// </summary>
    internal static unsafe DialogGcHandle* AllocDialog(DialogGcHandle* self, IDormerioWpfDialog t)
    {
        IntPtr pValue = (IntPtr)GCHandle.Alloc(t);
        *(long*)self = (long)pValue.ToPointer();
        return self;
    }

    /// <summary>
    /// The vector's first word is its data start; VectorBegin copies the same word into an
    /// iterator, and IteratorIncrement then walks it in eight-byte steps.
    /// </summary>
    internal static unsafe any** GetVectorData(ary* self)
    {
        return (any**)(long)*(long*)self;
    }

    internal static unsafe SizedBlock66* VectorBegin(ary* self, SizedBlock66* result)
    {
        *(long*)result = (long)*(long*)self;
        return result;
    }

    internal static unsafe void DestroyVector(ary* self)
    {
        ahrg(self);
    }

    /// <summary>
    /// Bit 0 of flags decides whether the 8-byte block is also freed after DestroyArrayLock: with
    /// flags 0 the object is only destroyed, and with flags 1 it is destroyed and freed. The
    /// pointer is returned in both cases, so callers must not dereference it after a freeing call.
    /// </summary>
    internal static unsafe void* DeletingDestructor(cdf* self, uint flags)
    {
        DestroyArrayLock(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 8ul);
        }
        return self;
    }

    internal static unsafe void* DeletingDestructor(ArrayReadWriteAndMenuBarUnlockGuard* self, uint flags)
    {
        DestroyUnlockGuardCore((cra*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 16ul);
        }
        return self;
    }

    /// <summary>
    /// Only the node pointer is stored; the list argument is ignored, as in the cjm and cjz
    /// overloads.
    /// </summary>
    internal static unsafe cjk* InitIterator(cjk* self, cjs* node, std2.cjt* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// IteratorEquals on cjm compares only this stored node address, so iterators built from
    /// different lists over the same node compare equal.
    /// </summary>
    internal static unsafe cjm* InitIterator(cjm* self, cjs* node, std2.cjt* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe cjl* PointerTo(cjl* _Val)
    {
        return _Val;
    }

    internal static unsafe void CheckCompatible(SizedBlock66* self, SizedBlock66* _Right)
    {
    }

    /// <summary>
    /// The container argument is ignored; the iterator is just the element address _Parg, the same
    /// form VectorBegin produces.
    /// </summary>
    internal static unsafe SizedBlock66* InitIterator(SizedBlock66* self, any** _Parg, _Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// The deleter lives at the pair's own address, so the cast applies no offset;
    /// GetReturnValueDeleter and GetStrategyDeleter follow the same layout.
    /// </summary>
    internal static unsafe cjw* GetFunctionArgsDeleter(cjv* self)
    {
        return (cjw*)self;
    }

    /// <summary>
    /// A null pointer is skipped; otherwise ahgo tears the object down before its 24-byte block is
    /// freed, the same order DestroyFunctionArgsPointer uses.
    /// </summary>
    internal static unsafe void DeleteFunctionArgs(cjw* self, DialogFrameworkFunctionArgs* _Ptr)
    {
        if (_Ptr != null)
        {
            ahgo(_Ptr);
            delete(_Ptr, 24ul);
        }
    }

    internal static unsafe cjy* GetReturnValueDeleter(cjx* self)
    {
        return (cjy*)self;
    }

    internal static unsafe cjl* ListIteratorArrow(cjk* self)
    {
        return (cjl*)((long)*(long*)self + 28L);
    }

    internal static unsafe cjz* InitIterator(cjz* self, cjs* _Pnode, std2.cjt* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std2.cjt* GetListStorage(cjn* self)
    {
        return (std2.cjt*)self;
    }

    internal static unsafe std2.cka* GetListAllocator(cjn* self)
    {
        return (std2.cka*)self;
    }

    internal static unsafe ckf* GetStrategyDeleter(cke* self)
    {
        return (ckf*)self;
    }

    /// <summary>
    /// With bit 0 of flags set, the 24-byte block is freed after ahgo; otherwise the object is only
    /// torn down and the memory stays with the caller.
    /// </summary>
    internal static unsafe void* DeletingDestructor(DialogFrameworkFunctionArgs* self, uint flags)
    {
        ahgo(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 24ul);
        }
        return self;
    }

    internal static unsafe cjl* ListIteratorArrow(cjm* self)
    {
        return (cjl*)((long)*(long*)self + 28L);
    }

    internal static unsafe std2.cka* GetNodeAllocator(NativeRecord107* self)
    {
        return (std2.cka*)self;
    }

    /// <summary>
    /// The result of ahxp becomes the list's first word, which MapBegin later reads as the starting
    /// node.
    /// </summary>
    internal static unsafe void InitListHead(cjn* self)
    {
        *(long*)self = ahxp((std2.cka*)self);
    }

    internal static unsafe auf* GetVectorAllocator(ary* self)
    {
        return (auf*)self;
    }

    internal static unsafe auf* GetRecordAllocator(NativeRecord059* self)
    {
        return (auf*)self;
    }

    /// <summary>
    /// Each AnyCast overload delegates to its own helper and returns that helper's result
    /// unchanged, so a null result passes straight through to the caller.
    /// </summary>
    internal static unsafe bool* AnyCastBool(any* operand)
    {
        return awjp(operand);
    }

    internal static unsafe int* AnyCastInt(any* operand)
    {
        return awjq(operand);
    }

    internal static unsafe float* AnyCastFloat(any* operand)
    {
        return awjr(operand);
    }

    internal static unsafe double* AnyCastDouble(any* operand)
    {
        return awjs(operand);
    }

    internal static unsafe NativeValue* AnyCastNativeValue(any* operand)
    {
        return awjt(operand);
    }

    internal static unsafe DialogControllerDataWrapper* AnyCastDataWrapper(any* operand)
    {
        return awju(operand);
    }

    internal static unsafe cjp* InitStrategyPointer(cjp* self, IDialogNativeControllerStrategy* _Ptr)
    {
        *(long*)self = (long)_Ptr;
        return self;
    }

    /// <summary>
    /// TupleHead and GetTupleElement read the tuple's first word as the address of its element, so
    /// they match tuples built by storing an address, as the cko initializer does.
    /// </summary>
    internal static unsafe bool* TupleHead(boost.tuples.ckh* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// Each SetDataValue overload forwards the id and value to ahjo and returns its flag unchanged;
    /// the static type of the value picks the overload, so passing 1 selects the int version and
    /// 1.0f the float version.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetDataValue(DialogNativeController* self, char* dataId, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        return ahjo(self, dataId, value);
    }

    internal static unsafe bool* TupleHead(boost.tuples.cki* self)
    {
        return (bool*)(long)*(long*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetDataValue(DialogNativeController* self, char* dataId, int value)
    {
        return ahjo(self, dataId, value);
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckj* self)
    {
        return (bool*)(long)*(long*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetDataValue(DialogNativeController* self, char* dataId, float value)
    {
        return ahjo(self, dataId, value);
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckk* self)
    {
        return (bool*)(long)*(long*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetDataValue(DialogNativeController* self, char* dataId, double value)
    {
        return ahjo(self, dataId, value);
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckl* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckm* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckn* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.bve* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe WindowHandle** TupleHead(boost.tuples.cko* self)
    {
        return (WindowHandle**)(long)*(long*)self;
    }

    internal static unsafe IDormerioWpfDialogNativeController.ShowModalResult_t* TupleHead(boost.tuples.ckp* self)
    {
        return (IDormerioWpfDialogNativeController.ShowModalResult_t*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckq* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// A null result from ahkv means no value and is reported as false with *value untouched; a
    /// non-null result is unboxed, which needs the boxed type to be exactly bool, so a boxed int
    /// throws InvalidCastException rather than converting.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDataValue(DialogNativeController* self, char* dataId, bool* value)
    {
        object obj = ahkv(self, dataId, false, null);
        if (obj != null)
        {
            *value = (bool)obj;
            return true;
        }
        return false;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckr* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// Unboxing to int succeeds only for a boxed int; a boxed double such as 2.0 throws instead of
    /// giving 2, and *value is written only on success.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDataValue(DialogNativeController* self, char* dataId, int* value)
    {
        object obj = ahkv(self, dataId, false, null);
        if (obj != null)
        {
            *value = (int)obj;
            return true;
        }
        return false;
    }

    internal static unsafe bool* TupleHead(boost.tuples.cks* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// Same contract as the other GetDataValue overloads; a boxed int 3 passed here throws, because
    /// unboxing to float does not widen.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDataValue(DialogNativeController* self, char* dataId, float* value)
    {
        object obj = ahkv(self, dataId, false, null);
        if (obj != null)
        {
            *value = (float)obj;
            return true;
        }
        return false;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckt* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// Same rule for double: a boxed float is rejected rather than widened.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetDataValue(DialogNativeController* self, char* dataId, double* value)
    {
        object obj = ahkv(self, dataId, false, null);
        if (obj != null)
        {
            *value = (double)obj;
            return true;
        }
        return false;
    }

    internal static unsafe bool* TupleHead(boost.tuples.cku* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckv* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckw* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// A zeroed slot reads back as null from GetReturnValue and ReturnValueArrow.
    /// </summary>
    internal static unsafe cjh* InitReturnValuePointer(cjh* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.ckx* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.cky* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe int* TupleHead(boost.tuples.ckz* self)
    {
        return (int*)(long)*(long*)self;
    }

    internal static unsafe int* TupleHead(boost.tuples.cla* self)
    {
        return (int*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.clb* self)
    {
        return (bool*)(long)*(long*)self;
    }

    internal static unsafe uint* AnyCastUInt(any* operand)
    {
        return awjv(operand);
    }

    internal static unsafe sbyte** AnyCastString(any* operand)
    {
        return awjw(operand);
    }

    internal static unsafe char** AnyCastWideString(any* operand)
    {
        return awjx(operand);
    }

    /// <summary>
    /// Unlike the other casts, this reads the eight-byte value at the address aidr returns and
    /// hands back that stored pointer, not the address of the slot.
    /// </summary>
    internal static unsafe void* AnyCastPointer(any* operand)
    {
        return (void*)(long)*(long*)aidr(operand);
    }

    internal static unsafe _GUID* AnyCastGuid(any* operand)
    {
        return awjy(operand);
    }

    /// <summary>
    /// The wrapped interface pointer is the wrapper's first word; HeldDataWrapper and
    /// AnyCastDataWrapper reach the wrapper, and this reads the pointer out of it.
    /// </summary>
    internal static unsafe IDialogControllerData* GetWrappedData(DialogControllerDataWrapper* self)
    {
        return (IDialogControllerData*)(long)*(long*)self;
    }

    internal static unsafe bool* TupleHead(boost.tuples.clc* self)
    {
        return (bool*)(long)*(long*)self;
    }

    /// <summary>
    /// Stores the pointer as given; DestroyFunctionArgsPointer later tears down and frees whatever
    /// this slot holds.
    /// </summary>
    internal static unsafe cjg* InitFunctionArgsPointer(cjg* self, DialogFrameworkFunctionArgs* _Ptr)
    {
        *(long*)self = (long)_Ptr;
        return self;
    }

    /// <summary>
    /// The element is stored inline, so the tuple's own address is the element's address; the other
    /// TupleHead overloads instead dereference the first word.
    /// </summary>
    internal static unsafe void** TupleHead(boost.tuples.TupleLayout05* self)
    {
        return (void**)self;
    }

    /// <summary>
    /// Stores the new pointer and returns the old one so the caller can dispose of it: a slot
    /// holding A exchanged with B ends up holding B and returns A. The source _New_val is left as
    /// it was.
    /// </summary>
    internal static unsafe IDialogFrameworkReturnValue* ExchangeReturnValue(IDialogFrameworkReturnValue** _Val, IDialogFrameworkReturnValue** _New_val)
    {
        long num = (long)*(long*)_Val;
        *(long*)_Val = (long)*(long*)_New_val;
        return (IDialogFrameworkReturnValue*)num;
    }

    /// <summary>
    /// Stores the address of t1 as the cko element, which TupleHead and GetTupleElement for cko
    /// read back; the null_type arguments only fill unused positions.
    /// </summary>
    internal static unsafe boost.tuples.cko* InitTuple(boost.tuples.cko* self, WindowHandle** t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
    {
        *(long*)self = (long)t1;
        return self;
    }

    /// <summary>
    /// Every Forward overload returns its argument unchanged and does no other work.
    /// </summary>
    internal static unsafe TreeLink* Forward(TreeLink* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// AddressOf and PointerTo likewise return their argument as given.
    /// </summary>
    internal static unsafe SizedBlock95* AddressOf(SizedBlock95* _Val)
    {
        return _Val;
    }

    internal static unsafe cjl* AddressOf(cjl* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.cjt* AddressOf(std2.cjt* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyRange(any** _First, any** _Last, auf* _Al)
    {
    }

    /// <summary>
    /// Both ReleaseStorage overloads hand their block to ahyf viewed as StdLayout68.
    /// </summary>
    internal static unsafe void ReleaseStorage(clg* self)
    {
        ahyf((StdLayout68*)self);
    }

    internal static unsafe std2.cjt* ListStorage(cjn* self)
    {
        return (std2.cjt*)self;
    }

    /// <summary>
    /// Nodes are 40 bytes each, and the limit is the largest count whose byte size fits in 64 bits:
    /// 461168601842738790 times 40 is 18446744073709551600, while one more node would pass 2^64.
    /// Larger counts go to aaad before the multiplication.
    /// </summary>
    internal static unsafe std2.cjs* AllocateNodes(std2.cka* self, ulong _Count)
    {
        if (_Count > 461168601842738790ul)
        {
            aaad();
        }
        ulong num = _Count * 40ul;
        void* ptr;
        // Requests of 4096 bytes or more go to aaop, and smaller nonzero ones go to @new: 100
        // nodes need 4000 bytes and take @new, 103 nodes need 4120 and take aaop, and zero nodes
        // return null without allocating.
        if (num >= 4096ul)
        {
            ptr = aaop(num);
        }
        else if (num != 0ul)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = null;
        }
        return (cjs*)ptr;
    }

    internal static unsafe void ReleaseStorage(clj* self)
    {
        ahyf((StdLayout68*)self);
    }

    internal static unsafe void InitPlaceholder(clf* self, void* argument)
    {
    }

    /// <summary>
    /// Returns the same limit AllocateNodes checks, so a count within it keeps the node byte size
    /// inside 64 bits.
    /// </summary>
    internal static unsafe ulong ListMaxSize(cjn* self)
    {
        return 461168601842738790ul;
    }

    internal static unsafe std2.cka* ListAllocator(cjn* self)
    {
        return (std2.cka*)self;
    }

    /// <summary>
    /// Same bound as ListMaxSize; the allocator passed in is not read.
    /// </summary>
    internal static unsafe ulong AllocatorMaxSize(std2.cka* allocator)
    {
        return 461168601842738790ul;
    }

    internal static unsafe std2.cka* NodeAllocator(NativeRecord107* self)
    {
        return (std2.cka*)self;
    }

    /// <summary>
    /// The any's first word points at its held object, and the value sits eight bytes into that
    /// object; these readers do no type check, so the caller must already know the held type.
    /// </summary>
    internal static unsafe bool* HeldBool(any* operand)
    {
        return (bool*)((long)*(long*)operand + 8L);
    }

    internal static unsafe int* HeldInt(any* operand)
    {
        return (int*)((long)*(long*)operand + 8L);
    }

    internal static unsafe float* HeldFloat(any* operand)
    {
        return (float*)((long)*(long*)operand + 8L);
    }

    internal static unsafe double* HeldDouble(any* operand)
    {
        return (double*)((long)*(long*)operand + 8L);
    }

    internal static unsafe NativeValue* HeldNativeValue(any* operand)
    {
        return (NativeValue*)((long)*(long*)operand + 8L);
    }

    internal static unsafe DereferencedValue* HeldDereferencedValue(any* operand)
    {
        return (DereferencedValue*)((long)*(long*)operand + 8L);
    }

    internal static unsafe DialogControllerDataWrapper* HeldDataWrapper(any* operand)
    {
        return (DialogControllerDataWrapper*)((long)*(long*)operand + 8L);
    }

    /// <summary>
    /// Copies the pointer out of source without clearing it, so afterwards both locations hold the
    /// same address.
    /// </summary>
    internal static unsafe cke* InitStrategyPair(cke* self, _Zero_then_variadic_args_t tag, IDialogNativeControllerStrategy** source)
    {
        *(long*)self = (long)*(long*)source;
        return self;
    }

    internal static unsafe q.__l5.cgo* Forward(q.__l5.cgo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe em.__l2.cgq* Forward(em.__l2.cgq* _Arg)
    {
        return _Arg;
    }

    internal static unsafe eh.__l2.cgs* Forward(eh.__l2.cgs* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ei.__l2.cgu* Forward(ei.__l2.cgu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ej.__l2.cgw* Forward(ej.__l2.cgw* _Arg)
    {
        return _Arg;
    }

    internal static unsafe eg.__l2.cgy* Forward(eg.__l2.cgy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ek.__l2.cha* Forward(ek.__l2.cha* _Arg)
    {
        return _Arg;
    }

    internal static unsafe el.__l2.chc* Forward(el.__l2.chc* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckh* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.cki* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckj* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckk* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckl* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckm* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckn* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe dj.__l2.che* Forward(dj.__l2.che* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.bve* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe dh.__l2.chf* Forward(dh.__l2.chf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe WindowHandle** GetTupleElement(boost.tuples.cko* tuple)
    {
        return (WindowHandle**)(long)*(long*)tuple;
    }

    internal static unsafe ed.__l2.chh* Forward(ed.__l2.chh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe IDormerioWpfDialogNativeController.ShowModalResult_t* GetTupleElement(boost.tuples.ckp* tuple)
    {
        return (IDormerioWpfDialogNativeController.ShowModalResult_t*)(long)*(long*)tuple;
    }

    internal static unsafe dt.__l2.chp* Forward(dt.__l2.chp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe dm.__l2.chr* Forward(dm.__l2.chr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe dn.__l2.cht* Forward(dn.__l2.cht* _Arg)
    {
        return _Arg;
    }

    internal static unsafe dq.__l2.chv* Forward(dq.__l2.chv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ds.__l2.chx* Forward(ds.__l2.chx* _Arg)
    {
        return _Arg;
    }

    internal static unsafe dr.__l2.chz* Forward(dr.__l2.chz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe du.__l2.cib* Forward(du.__l2.cib* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckq* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckr* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.cks* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckt* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.cku* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckv* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckw* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    /// <summary>
    /// Starts the pair with a null return value, as InitReturnValuePointer does.
    /// </summary>
    internal static unsafe cjx* InitReturnValuePair(cjx* self, _Zero_then_variadic_args_t tag)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe dv.__l2.cid* Forward(dv.__l2.cid* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.ckx* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe ec.__l2.cif* Forward(ec.__l2.cif* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.cky* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe di.__l2.cih* Forward(di.__l2.cih* _Arg)
    {
        return _Arg;
    }

    internal static unsafe df.__l2.cii* Forward(df.__l2.cii* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ef.__l2.cij* Forward(ef.__l2.cij* _Arg)
    {
        return _Arg;
    }

    internal static unsafe dg.__l2.cik* Forward(dg.__l2.cik* _Arg)
    {
        return _Arg;
    }

    internal static unsafe dw.__l2.cil* Forward(dw.__l2.cil* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* GetTupleElement(boost.tuples.ckz* tuple)
    {
        return (int*)(long)*(long*)tuple;
    }

    internal static unsafe dz.__l2.cin* Forward(dz.__l2.cin* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* GetTupleElement(boost.tuples.cla* tuple)
    {
        return (int*)(long)*(long*)tuple;
    }

    internal static unsafe ee.__l2.cip* Forward(ee.__l2.cip* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.clb* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    internal static unsafe de.__l2.cir* Forward(de.__l2.cir* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* GetTupleElement(boost.tuples.clc* tuple)
    {
        return (bool*)(long)*(long*)tuple;
    }

    /// <summary>
    /// Copies the function-args pointer from source, which is not cleared, so both locations then
    /// hold the same address.
    /// </summary>
    internal static unsafe cjv* InitFunctionArgsPair(cjv* self, _Zero_then_variadic_args_t tag, DialogFrameworkFunctionArgs** source)
    {
        *(long*)self = (long)*(long*)source;
        return self;
    }

    internal static unsafe dk.__l2.ciz* Forward(dk.__l2.ciz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ea.__l2.cja* Forward(ea.__l2.cja* _Arg)
    {
        return _Arg;
    }

    internal static unsafe eb.__l2.cjb* Forward(eb.__l2.cjb* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void** GetTupleElement(boost.tuples.TupleLayout05* tuple)
    {
        return (void**)tuple;
    }

    /// <summary>
    /// Unlike the other tuple initializers, this copies the four-byte int value itself, so later
    /// changes to *t1 are not seen through the tuple.
    /// </summary>
    internal static unsafe boost.tuples.cln* InitTuple(boost.tuples.cln* self, int* t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
    {
        *(int*)self = *t1;
        return self;
    }

    /// <summary>
    /// Copies the WindowHandle* value that t1 points at, whereas the cko overload stores the
    /// address t1; clz therefore keeps a snapshot of the handle.
    /// </summary>
    internal static unsafe boost.tuples.clz* InitTuple(boost.tuples.clz* self, WindowHandle** t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
    {
        *(long*)self = (long)*(long*)t1;
        return self;
    }

    internal static unsafe uint* Forward(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the key's address, not the key, so the key must stay alive while this pointer is in
    /// use.
    /// </summary>
    internal static unsafe cmi* InitKeyPointer(cmi* self, uint* key)
    {
        *(long*)self = (long)key;
        return self;
    }

    /// <summary>
    /// Releases exactly one node through aimq.
    /// </summary>
    internal static unsafe void DeallocateNode(std2.cka* _Al, cjs* _Ptr)
    {
        aimq(_Al, _Ptr, 1ul);
    }

    internal static unsafe ckb* Forward(ckb* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the node pointer value from source into _Obj; source is unchanged.
    /// </summary>
    internal static unsafe void ConstructNodePointer(cjs** _Obj, cjs** source)
    {
        *(long*)_Obj = (long)*(long*)source;
    }

    internal static unsafe void DestroyNodePointer(cjs** _Obj)
    {
    }

    internal static unsafe void DestroyValue(std2.cka* allocator, cjl* _Ptr)
    {
    }

    /// <summary>
    /// Same exchange pattern as ExchangeReturnValue, applied to list nodes: _Val receives the
    /// pointer stored at _New_val, and its previous node is returned.
    /// </summary>
    internal static unsafe cjs* ExchangeNodePointer(cjs** _Val, void** _New_val)
    {
        long num = (long)*(long*)_Val;
        *(long*)_Val = (long)*(long*)_New_val;
        return (cjs*)num;
    }

    internal static unsafe std2.cjt* PointerTo(std2.cjt* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The 24-byte block is freed only when _Dealloc is true; with false nothing happens, and the
    /// StdLayout19 and StdLayout08 overloads behave the same way.
    /// </summary>
    internal static unsafe void ReleaseNode(StdLayout20* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 24ul);
        }
    }

    internal static unsafe void ReleaseNode(StdLayout19* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 24ul);
        }
    }

    internal static unsafe void ReleaseNode(StdLayout08* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 24ul);
        }
    }
}
