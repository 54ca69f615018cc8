/*
 * Holds low-level helpers for native structures that are handled as raw pointers, plus WPF and
 * reflection helpers. Most pointer helpers return their argument, copy or swap one pointer-sized
 * slot, or store a node pointer in an iterator's first field; the node-list helpers add allocation
 * size checks and node lookup. The WPF helpers test element types and select list or combo items
 * by a logical index that skips separator items. The marshaller helpers turn a "module!class"
 * location string, taken from a managed type's attribute or from native data, into an
 * IElsatraNativeDataMarshaller, and use the caller's fallback when no instance results.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Media;
using ATL;
using BelteTix;
using boost;
using boost.detail;
using boost.exception_detail;
using boost.typeindex;
using std2;
using std2.filesystem;
using System.Windows.Controls;
using System.Windows;
using WpfGuiHelpers;
using EvleVio;
    internal partial class Module1
    {
        /// <summary>
        /// Returns the given slot address unchanged. Like the other ReturnXxx helpers here, it
        /// performs no copy and no null check, so the caller gets back exactly what it passed.
        /// </summary>
        internal static unsafe WpfDialogID** ReturnDialogIdPointer(WpfDialogID** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Copies only the dialog-id pointer stored in source into the slot at _Obj. The
        /// WpfDialogID it points to is not copied, so both slots then share one object. Nothing is
        /// returned, unlike AssignDialogIdSlot.
        /// </summary>
        internal static unsafe void CopyDialogIdPointer(WpfDialogID** _Obj, WpfDialogID** source)
        {
            *_Obj = *source;
        }

        /// <summary>
        /// This is the first of a run of typed pass-through helpers that return their pointer
        /// unchanged. None of them reads or checks the memory behind it.
        /// </summary>
        internal static unsafe std2.bff* ReturnBffPointer2(std2.bff* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bfd* ReturnBfdPointer2(std2.bfd* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bfb* ReturnBfbPointer2(std2.bfb* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bez* ReturnBezPointer2(std2.bez* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bex* ReturnBexPointer2(std2.bex* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bev* ReturnBevPointer2(std2.bev* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bet* ReturnBetPointer2(std2.bet* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.ber* ReturnBerPointer2(std2.ber* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bep* ReturnBepPointer2(std2.bep* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.ben* ReturnBenPointer2(std2.ben* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bel* ReturnBelPointer2(std2.bel* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.azk* ReturnAzkPointer(std2.azk* value)
        {
            return value;
        }

        internal static unsafe std2.azl* ReturnAzlPointer(std2.azl* value)
        {
            return value;
        }

        internal static unsafe std2.azm* ReturnAzmPointer(std2.azm* value)
        {
            return value;
        }

        internal static unsafe std2.azn* ReturnAznPointer(std2.azn* value)
        {
            return value;
        }

        internal static unsafe std2.azo* ReturnAzoPointer(std2.azo* value)
        {
            return value;
        }

        internal static unsafe std2.azp* ReturnAzpPointer(std2.azp* value)
        {
            return value;
        }

        internal static unsafe std2.azq* ReturnAzqPointer(std2.azq* value)
        {
            return value;
        }

        internal static unsafe std2.azr* ReturnAzrPointer(std2.azr* value)
        {
            return value;
        }

        internal static unsafe std2.azs* ReturnAzsPointer(std2.azs* value)
        {
            return value;
        }

        internal static unsafe std2.azt* ReturnAztPointer(std2.azt* value)
        {
            return value;
        }

        internal static unsafe std2.azu* ReturnAzuPointer(std2.azu* value)
        {
            return value;
        }

        /// <summary>
        /// Treats the tuple's first pointer-sized field as an int* and returns it. Together with
        /// the three readers below, this relies on the pointer being stored at offset zero of the
        /// tuple.
        /// </summary>
        internal static unsafe int* ReadIntPointerFromTuple(std2.bsf* _Tuple)
        {
            return *(int**)_Tuple;
        }

        internal static unsafe std2.DereferencedValue* ReadPfPointerFromTuple(std2.TagPointerBox* _Tuple)
        {
            return *(std2.DereferencedValue**)_Tuple;
        }

        internal static unsafe WpfDialogID* ReadDialogIdFromTuple(std2.bsj* _Tuple)
        {
            return *(WpfDialogID**)_Tuple;
        }

        internal static unsafe _GUID* ReadGuidFromTuple(std2.bsm* _Tuple)
        {
            return *(_GUID**)_Tuple;
        }

        /// <summary>
        /// Returns value unchanged and ignores _Arg.
        /// </summary>
        internal static unsafe std2.caf* ReturnCafPointer(std2.caf* value, std2.TupleBnh* _Arg)
        {
            return value;
        }

        /// <summary>
        /// Writes the int pointer held in *_Arg into the first pointer-sized field of target. It
        /// returns target so the result can be used in a chained expression.
        /// </summary>
        internal static unsafe std2.SizedBlock17* AssignIntPointer(std2.SizedBlock17* target, int** _Arg)
        {
            *(int**)target = *_Arg;
            return target;
        }

        internal static unsafe WpfDialogID** ReturnDialogIdSlot(WpfDialogID** _Val)
        {
            return _Val;
        }

        /// <summary>
        /// Copies the pointer, not the pointee, from source into _Location and returns _Location.
        /// </summary>
        internal static unsafe WpfDialogID** AssignDialogIdSlot(WpfDialogID** _Location, WpfDialogID** source)
        {
            *_Location = *source;
            return _Location;
        }

        internal static unsafe std2.bsf* ReturnBsfPointer(std2.bsf* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.TagPointerBox* ReturnBshPointer(std2.TagPointerBox* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bsj* ReturnBsjPointer(std2.bsj* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bsm* ReturnBsmPointer(std2.bsm* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.bub* ReturnBubPointer(std2.bub* value)
        {
            return value;
        }

        /// <summary>
        /// Only t1 is used: its pointer is stored in the tuple's first field. The nine null_type
        /// arguments fill the unused tuple positions and are never read.
        /// </summary>
        internal static unsafe boost.tuples.TupleLayout05* InitTupleFromPointer(boost.tuples.TupleLayout05* tuple, void** t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
        {
            *(void**)tuple = *t1;
            return tuple;
        }

        internal static unsafe std2.vd* ReturnVdPointer(std2.vd* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Returns true for any pair of arguments. The pointed-to values are not compared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool AreVdEqual(std2.vd* _Lhs, std2.vd* _Rhs)
        {
            return true;
        }

        internal static int GetMaxIntValue()
        {
            return int.MaxValue;
        }

        /// <summary>
        /// Nulls the first pointer-sized field of the container base, which leaves it pointing at
        /// nothing. The return value is the same address, for chaining.
        /// </summary>
        internal static unsafe std2._Container_base12* ClearContainerBase(std2._Container_base12* container)
        {
            *(void**)container = null;
            return container;
        }

        /// <summary>
        /// Converts an element count into a byte size for 64-byte elements and rejects counts whose
        /// byte size would not fit in a ulong.
        /// </summary>
        internal static ulong ComputeBufferSizeBytes(ulong _Count)
        {
            // The bound times 64 is 18446744073709551552, which is just under 2^64. Any larger
            // count would wrap around, so it goes to ThrowBadArrayNewLength instead.
            if (_Count > 288230376151711743)
            {
                ThrowBadArrayNewLength();
            }
            // For example, a count of 3 gives 192 bytes.
            return _Count * 64;
        }

        internal static unsafe int* ReturnIntPointer(int* _Arg)
        {
            return _Arg;
        }

        internal static unsafe int* ReturnConstIntPointer(int* _Arg)
        {
            return _Arg;
        }

        internal static unsafe void ResetContainerBase(std2._Container_base12* container)
        {
        }

        internal static unsafe std2.DereferencedValue* ReturnPfPointer(std2.DereferencedValue* _Arg)
        {
            return _Arg;
        }

        internal static boost.tuples.null_type CreateNullType()
        {
            boost.tuples.null_type value = default(boost.tuples.null_type);
            return value;
        }

        internal static unsafe ATL.IAtlStringMgr* GetStringManager()
        {
            return AfxGetStringManager();
        }

        internal static unsafe void delete(void* pointer, void* place, bl.__clr_placement_new_t tag)
        {
        }

        /// <summary>
        /// Stores the raw character pointer as the iterator's only state. The string container
        /// argument is accepted but not recorded, so the iterator does not know which string it
        /// belongs to.
        /// </summary>
        internal static unsafe std2.lk* InitStringFromPointer(std2.lk* iterator, char* _Parg, std2._Container_base0* _Pstring)
        {
            *(char**)iterator = _Parg;
            return iterator;
        }

        internal static unsafe std2.xy* InitStringFromChars(std2.xy* iterator, char* chars, std2._Container_base0* container)
        {
            *(char**)iterator = chars;
            return iterator;
        }

        internal static unsafe char* ReturnCharPointer(char* _Ptr)
        {
            return _Ptr;
        }

        internal static unsafe std2.DereferencedValue* ReturnPfValuePointer(std2.DereferencedValue* _Val)
        {
            return _Val;
        }

        internal static unsafe void SwapXpContainers(std2.xp* _Left, std2.xp* _Right)
        {
        }

        /// <summary>
        /// Copy-assigns one value into another through a tidy-then-copy pair and returns target.
        /// </summary>
        internal static unsafe std2.DereferencedValue* AssignPfFromOther(std2.DereferencedValue* target, std2.DereferencedValue* _Right)
        {
            // The self-assignment guard is needed because TidyDereferencedValue releases target's
            // contents first. When both pointers are equal, that would destroy the data
            // CopyDereferencedValue is about to read.
            if (target != _Right)
            {
                TidyDereferencedValue(target);
                CopyDereferencedValue(target, _Right);
            }
            return target;
        }

        /// <summary>
        /// Treats the CRect's storage as a tagRECT for CopyRect and then returns the CRect pointer
        /// for chaining.
        /// </summary>
        internal static unsafe CRect* CopyRectFromStruct(CRect* rect, tagRECT* lpSrcRect)
        {
            CopyRect((tagRECT*)rect, lpSrcRect);
            return rect;
        }

        /// <summary>
        /// Placement form: no memory is allocated. The caller's existing address is returned as is,
        /// and the size and tag are ignored.
        /// </summary>
        internal static unsafe void* PlacementNew(ulong size, void* _Where, bl.__clr_placement_new_t tag)
        {
            return _Where;
        }

        internal static unsafe boost.exception_detail.error_info_base* ReadErrorInfoBase(rh* holder)
        {
            return *(boost.exception_detail.error_info_base**)holder;
        }

        internal static unsafe void SwapVdContainers(std2.vd* _Left, std2.vd* _Right)
        {
        }

        internal static unsafe sbyte** ReturnSbytePointerSlot(sbyte** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// A classic three-step swap through a temporary. The strings the pointers refer to are
        /// untouched; only the two slots exchange contents.
        /// </summary>
        internal static unsafe void SwapSbytePointers(sbyte** _Left, sbyte** _Right)
        {
            sbyte* _Tmp = *_Left;
            *_Left = *_Right;
            *_Right = _Tmp;
        }

        internal static unsafe ulong* ReturnUlongPointer(ulong* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Swaps two ulong values in place through a temporary.
        /// </summary>
        internal static unsafe void SwapUlongValues(ulong* _Left, ulong* _Right)
        {
            ulong _Tmp = *_Left;
            *_Left = *_Right;
            *_Right = _Tmp;
        }

        /// <summary>
        /// CopyKt runs only when the two pointers differ, so assigning a value to itself leaves it
        /// untouched.
        /// </summary>
        internal static unsafe void AssignKtIfDifferent(std2.kt* target, std2.kt* _Right)
        {
            if (target != _Right)
            {
                CopyKt(target, _Right);
            }
        }

        /// <summary>
        /// Looks up _Keyval in the map with FindNodeByKey and stores the resulting node pointer as
        /// the iterator's position. The iterator is then compared with others by that node address.
        /// </summary>
        internal static unsafe std2.sd* InitSdFromTypeInfo(std2.sf* map, std2.sd* iterator, boost.exception_detail.type_info_* _Keyval)
        {
            *(std2.wv**)iterator = FindNodeByKey(map, _Keyval);
            return iterator;
        }

        internal static unsafe boost.exception_detail.error_info_base** ReturnErrorInfoSlot(boost.exception_detail.error_info_base** _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Swaps the two error-info pointers held in the slots. Ownership of the objects moves with
        /// the pointers, and no reference counts are changed.
        /// </summary>
        internal static unsafe void SwapErrorInfoPointers(boost.exception_detail.error_info_base** _Left, boost.exception_detail.error_info_base** _Right)
        {
            boost.exception_detail.error_info_base* _Tmp = *_Left;
            *_Left = *_Right;
            *_Right = _Tmp;
        }

        /// <summary>
        /// Reads the type_info_ pointer kept in the first field of the single-element tuple that
        /// ConstructAckFromTypeInfo and the AssignAck helpers fill in.
        /// </summary>
        internal static unsafe boost.exception_detail.type_info_* ReadTypeInfoFromTuple(std2.ack* _Tuple)
        {
            return *(boost.exception_detail.type_info_**)_Tuple;
        }

        internal static unsafe std2.ack* ReturnAckPointer(std2.ack* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// The allocator is not used here. Construction of the node's key and value from the
        /// piecewise argument tuples is forwarded entirely to ConstructNodeValue.
        /// </summary>
        internal static unsafe void ConstructPiecewiseElement(std2.xa* allocator, std2.se* _Ptr, std2.piecewise_construct_t* piecewise, std2.ack* keyArgs, std2.ConstructTag* valueArgs)
        {
            ConstructNodeValue(_Ptr, piecewise, keyArgs, valueArgs);
        }

        internal static unsafe std2.ack* ReturnAckPointerAlt(std2.ack* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Stores the type-info pointer in the block's first field and returns the block.
        /// </summary>
        internal static unsafe std2.SizedBlock06* SetTypeInfoPointer(std2.SizedBlock06* block, boost.exception_detail.type_info_* _Arg)
        {
            *(boost.exception_detail.type_info_**)block = _Arg;
            return block;
        }

        /// <summary>
        /// The exact-args tag only chooses this overload. Like the two assign helpers below, it
        /// writes the type-info pointer into the tuple's first field.
        /// </summary>
        internal static unsafe std2.ack* ConstructAckFromTypeInfo(std2.ack* tuple, std2._Exact_args_t tag, boost.exception_detail.type_info_* _This_arg)
        {
            *(boost.exception_detail.type_info_**)tuple = _This_arg;
            return tuple;
        }

        internal static unsafe std2.ack* AssignAckTypeInfo(std2.ack* tuple, boost.exception_detail.type_info_* _This_arg)
        {
            *(boost.exception_detail.type_info_**)tuple = _This_arg;
            return tuple;
        }

        internal static unsafe std2.ack* AssignAckTypeInfoAlt(std2.ack* tuple, boost.exception_detail.type_info_* typeInfo)
        {
            *(boost.exception_detail.type_info_**)tuple = typeInfo;
            return tuple;
        }

        /// <summary>
        /// Tidies the value with a zero second argument to TidyKt.
        /// </summary>
        internal static unsafe void ResetKt(std2.kt* value)
        {
            TidyKt(value, 0ul);
        }

        /// <summary>
        /// Copies the first pointer-sized field of the list into the iterator, so the iterator
        /// starts at whatever node the list stores there.
        /// </summary>
        internal static unsafe std2.sd* CopySdFromSf(std2.sf* source, std2.sd* iterator)
        {
            *(void**)iterator = *(void**)source;
            return iterator;
        }

        /// <summary>
        /// Delegates to ResetWzIterator, reading the same memory as a wz iterator, and returns the
        /// original pointer.
        /// </summary>
        internal static unsafe std2.sd* ResetSdNode(std2.sd* iterator)
        {
            ResetWzIterator((std2.wz*)iterator);
            return iterator;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool AreSdEqual(std2.sd* iterator, std2.sd* _Right)
        {
            // Two iterators are equal when they hold the same node address. The elements those
            // nodes contain are never compared.
            return *(void**)iterator == *(void**)_Right;
        }

        internal static unsafe void* GetNullAdbPointer(adb* deleter, type_info* typeInfo)
        {
            return null;
        }

        internal static unsafe void* GetNullAdbPointerForType(adb* deleter, type_info* typeInfo)
        {
            return null;
        }

        internal static unsafe void* GetNullAdbPointerPlain(adb* deleter)
        {
            return null;
        }

        internal static unsafe sp_any_pointer* SetAnyPointerFromErrorInfo(sp_any_pointer* anyPointer, boost.exception_detail.error_info_base* errorInfo)
        {
            return anyPointer;
        }

        internal static unsafe sp_any_pointer* SetAnyPointerFromRh(sp_any_pointer* anyPointer, rh* holder)
        {
            return anyPointer;
        }

        internal static unsafe boost.exception_detail.error_info_base* ReadErrorInfoBaseFromRh(rh* holder)
        {
            return *(boost.exception_detail.error_info_base**)holder;
        }

        internal static unsafe boost.exception_detail.type_info_* CastRlToTypeInfo(std2.rl* _Val)
        {
            return (boost.exception_detail.type_info_*)_Val;
        }

        internal static unsafe std2.ww* ReturnWwPointer(std2.ww* _Val)
        {
            return _Val;
        }

        internal static unsafe std2.ww* CastSfToWw(std2.sf* list)
        {
            return (std2.ww*)list;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool AreTypeInfoEqual(std2.xb* comparer, boost.exception_detail.type_info_* _Left, boost.exception_detail.type_info_* _Right)
        {
            return CompareTypeInfo(_Left, _Right);
        }

        internal static unsafe std2.xb* CastAbjToXb(std2.abj* value)
        {
            return (std2.xb*)value;
        }

        internal static unsafe std2.xb* CastSfToXb(std2.sf* list)
        {
            return (std2.xb*)list;
        }

        internal static unsafe boost.exception_detail.type_info_* CastSeToTypeInfo(std2.se* _Val)
        {
            return (boost.exception_detail.type_info_*)_Val;
        }

        /// <summary>
        /// Gives the same element-count ceiling that AllocateNodeArray enforces, whatever allocator
        /// is passed.
        /// </summary>
        internal static unsafe ulong GetMaxAllocCount(std2.xa* allocator)
        {
            return 329406144173384850;
        }

        internal static unsafe std2.xa* CastXzToXa(std2.NativeRecord101* record)
        {
            return (std2.xa*)record;
        }

        internal static unsafe std2.xa* CastSfToXa(std2.sf* list)
        {
            return (std2.xa*)list;
        }

        internal static unsafe ulong GetMaxAllocCountFromSf(std2.sf* list)
        {
            return 329406144173384850;
        }

        /// <summary>
        /// Exchange semantics: the slot receives the new node pointer read from _New_val, and the
        /// pointer it held before is returned so the caller can still release or reuse it.
        /// </summary>
        internal static unsafe std2.wv* ExchangeWvPointer(std2.wv** _Val, void** _New_val)
        {
            std2.wv* _Old = *_Val;
            *_Val = *(std2.wv**)_New_val;
            return _Old;
        }

        internal static unsafe boost.exception_detail.type_info_* ReturnTypeInfoPointer(boost.exception_detail.type_info_* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Transfers the count pointer from r to target and then nulls r. Afterwards only target
        /// refers to the shared count, and no reference count changes hands.
        /// </summary>
        internal static unsafe boost.detail.shared_count* MoveSharedCount(boost.detail.shared_count* target, boost.detail.shared_count* r)
        {
            *(void**)target = *(void**)r;
            *(void**)r = null;
            return target;
        }

        internal static unsafe rh* ReturnRhPointer(rh* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.wv** AssignWvSlot(std2.wv** _Location, std2.wv** source)
        {
            *_Location = *source;
            return _Location;
        }

        internal static unsafe std2.wv** ReturnWvSlot(std2.wv** _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignWvSlotVoid(std2.wv** _Obj, std2.wv** source)
        {
            *_Obj = *source;
        }

        internal static unsafe void ResetAbvNode(std2.abv* node)
        {
            TidyStdLayout64((std2.StdLayout64*)node);
        }

        internal static unsafe std2.wv** ReturnWvSlotAlt(std2.wv** _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.acn* ReturnAcnPointer(std2.acn* _Arg)
        {
            return _Arg;
        }

        internal static unsafe bool* ReturnBoolPointer(bool* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Only the node pointer becomes the iterator's state. The list argument here and in the
        /// two helpers below is not stored.
        /// </summary>
        internal static unsafe std2.wz* InitWzFromNode(std2.wz* iterator, std2.wv* _Pnode, std2.ww* _Plist)
        {
            *(std2.wv**)iterator = _Pnode;
            return iterator;
        }

        internal static unsafe std2.sd* InitSdFromNode(std2.sd* iterator, std2.wv* node, std2.ww* list)
        {
            *(std2.wv**)iterator = node;
            return iterator;
        }

        internal static unsafe std2.acn* InitAcnFromNode(std2.acn* iterator, std2.wv* node, std2.ww* list)
        {
            *(std2.wv**)iterator = node;
            return iterator;
        }

        internal static unsafe std2.rl* ReturnRlPointer(std2.rl* _Arg)
        {
            return _Arg;
        }

        internal static unsafe rh* ReturnRhPointerAlt(rh* _Arg)
        {
            return _Arg;
        }

        internal static unsafe boost.exception_detail.type_info_* ReturnTypeInfoPointerAlt(boost.exception_detail.type_info_* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.se* ReturnSeValue(std2.se* _Val)
        {
            return _Val;
        }

        internal static unsafe std2.se* ReturnSeValueAlt(std2.se* _Val)
        {
            return _Val;
        }

        /// <summary>
        /// The element value is stored 32 bytes into the node the iterator points at. Adding 32 to
        /// the node address therefore yields the element, both here and in GetSeFromSdAlt.
        /// </summary>
        internal static unsafe std2.se* GetSeFromSd(std2.sd* iterator)
        {
            return (std2.se*)(*(byte**)iterator + 32);
        }

        internal static unsafe std2.se* GetSeFromSdAlt(std2.sd* iterator)
        {
            return (std2.se*)(*(byte**)iterator + 32);
        }

        internal static unsafe std2.xb* ReturnXbPointer(std2.xb* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std2.xa* ReturnXaPointer(std2.xa* allocator)
        {
            return allocator;
        }

        /// <summary>
        /// Allocates raw, uninitialised storage for _Count 56-byte nodes. The storage route depends
        /// on the byte size, and nothing is constructed in it.
        /// </summary>
        internal static unsafe std2.wv* AllocateNodeArray(std2.xa* allocator, ulong _Count)
        {
            // The bound times 56 is 18446744073709551600, just under 2^64, so any larger count
            // would make the byte size wrap. Such counts go to ThrowBadArrayNewLength instead.
            if (_Count > 329406144173384850)
            {
                ThrowBadArrayNewLength();
            }
            ulong _Bytes = _Count * 56;
            void* _Ptr;
            // Requests of 4096 bytes or more go through AllocateLargeBlock, and smaller non-zero
            // ones through @new. For example, 100 nodes need 5600 bytes and take the large path,
            // while 10 nodes need 560 bytes and use @new.
            if (_Bytes >= 4096)
            {
                _Ptr = AllocateLargeBlock(_Bytes);
            }
            else if (_Bytes != 0)
            {
                _Ptr = @new(_Bytes);
            }
            else
            {
                // A zero count yields a null pointer rather than a zero-length allocation.
                _Ptr = null;
            }
            return (std2.wv*)_Ptr;
        }

        internal static unsafe std2.wv** AssignWvSlotFrom(std2.wv** _Location, std2.wv** source)
        {
            *_Location = *source;
            return _Location;
        }

        internal static unsafe std2.wv** ReturnWvSlotVal(std2.wv** _Val)
        {
            return _Val;
        }

        internal static unsafe std2.wv** ReturnWvSlotArg(std2.wv** _Arg)
        {
            return _Arg;
        }

        internal static unsafe void AssignWvSlotVoidB(std2.wv** _Obj, std2.wv** source)
        {
            *_Obj = *source;
        }

        /// <summary>
        /// The list's own address is reinterpreted as its allocator, and the head node bought from
        /// it is stored in the list's first field. A list must go through this before iterators are
        /// built from that field.
        /// </summary>
        internal static unsafe void InitSfFromXa(std2.sf* list)
        {
            *(std2.wv**)list = BuyHeadNode((std2.xa*)list);
        }

        internal static unsafe std2.ww* ReturnWwValue(std2.ww* _Val)
        {
            return _Val;
        }

        internal static unsafe std2.ww* CastSfToWwB(std2.sf* list)
        {
            return (std2.ww*)list;
        }

        internal static unsafe void DestroyNodeFromSe(std2.xa* allocator, std2.se* _Ptr)
        {
            DestroyNodeValue(_Ptr);
        }

        internal static unsafe std2.se* ReturnSeValueB(std2.se* _Val)
        {
            return _Val;
        }

        /// <summary>
        /// Same exchange as ExchangeWvPointer, but the new value comes from a typed node slot.
        /// </summary>
        internal static unsafe std2.wv* ExchangeWvValue(std2.wv** _Val, std2.wv** _New_val)
        {
            std2.wv* _Old = *_Val;
            *_Val = *_New_val;
            return _Old;
        }

        internal static unsafe void NoOpWvSlot(std2.wv** _Obj)
        {
        }

        /// <summary>
        /// Releases exactly one node through DeallocateNodes with a count of 1, which matches a
        /// single-node allocation.
        /// </summary>
        internal static unsafe void DeallocateNode(std2.xa* _Al, std2.wv* _Ptr)
        {
            DeallocateNodes(_Al, _Ptr, 1ul);
        }

        internal static unsafe std2.xa* CastXzToXaB(std2.NativeRecord101* record)
        {
            return (std2.xa*)record;
        }

        internal static unsafe std2.xa* CastSfToXaC(std2.sf* list)
        {
            return (std2.xa*)list;
        }

        /// <summary>
        /// The tree is tidied as a list via TidySf, reading the same memory under the list layout.
        /// </summary>
        internal static unsafe void ClearRj(std2.rj* tree)
        {
            TidySf((std2.sf*)tree);
        }

        internal static unsafe std2.kt* AssignKtValue(std2.kt* target, std2.kt* _Right)
        {
            return CopyAssignKt(target, _Right);
        }

        internal static unsafe std2.kt* ReturnKtValue(std2.kt* _Val)
        {
            return _Val;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool AreGuidsEqual(_GUID* guidOne, _GUID* guidOther)
        {
            // IsEqualGUID reports equality as a non-zero int, which is narrowed here to a bool.
            int value = IsEqualGUID(guidOne, guidOther) != 0 ? 1 : 0;
            return (sbyte)value != 0;
        }

        [SpecialName]
        internal static unsafe path* AssignPath(path* target, path* source)
        {
            // Both paths are reinterpreted as DereferencedValue so that AssignPathValue does the
            // copy. The target is returned, which matches assignment-operator use.
            AssignPathValue((std2.DereferencedValue*)target, (std2.DereferencedValue*)source);
            return target;
        }

        /// <summary>
        /// Returns true only when the element is a FrameworkElement whose topmost logical parent is
        /// a CNemMaskeWpfWindow. Any other object, including null, gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsCNemMaskeWpfWindowParent(object elementToExamine)
        {
            bool result = false;
            if (elementToExamine is FrameworkElement frameworkElement)
            {
                // FindTopMostParent follows the logical tree upward, so the element may be nested
                // at any depth inside the window.
                if (WpfGuiHelpers.DormerioLogicalTreeHelper.FindTopMostParent(frameworkElement) is CNemMaskeWpfWindow)
                {
                    result = true;
                }
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsElsatraMaskeWindow(FrameworkElement element)
        {
            return element is CNemMaskeWpfWindow;
        }

        [SpecialName]
        internal static unsafe std2.yh* AssignYh(std2.yh* target, std2.yh* source)
        {
            return target;
        }

        [SpecialName]
        internal static unsafe std2.yi* AssignYi(std2.yi* target, std2.yi* source)
        {
            return target;
        }

        /// <summary>
        /// Converts EqualRect's non-zero result into exactly 1, and anything else into 0.
        /// </summary>
        internal static unsafe int CheckRectEqual(CRect* rectangle, tagRECT* rect)
        {
            return EqualRect((tagRECT*)rectangle, rect) != 0 ? 1 : 0;
        }

        internal static unsafe int UnionRectInto(CRect* rectangle, tagRECT* lpRect1, tagRECT* lpRect2)
        {
            return UnionRect((tagRECT*)rectangle, lpRect1, lpRect2);
        }

        internal static unsafe long SendMessage(WindowHandle* hWnd, uint Msg, ulong wParam, long lParam)
        {
            return SendMessageW(hWnd, Msg, wParam, lParam);
        }

        internal static unsafe int DeleteFile(char* lpFileName)
        {
            return DeleteFileW(lpFileName);
        }

        internal static unsafe void* PlacementNew(ulong size, void* _Where, bq.__clr_placement_new_t tag)
        {
            return _Where;
        }

        /// <summary>
        /// Returns null when the pointer is null. Otherwise it returns an image built on an empty
        /// GeometryGroup drawn with a black pen 2.0 wide; the memory behind the pointer is never
        /// read.
        /// </summary>
        internal static unsafe System.Windows.Media.DrawingImage BuildGeometryDrawingImage(void* pGeometryPrimitives)
        {
            DrawingImage drawingImg = null;

            if (pGeometryPrimitives != default(void*))
            {
                var geometryOfGroup = new GeometryGroup();
                var drawGeo = new GeometryDrawing();
                drawGeo.Geometry = geometryOfGroup;
                var pen = new Pen(Brushes.Black, 2.0);
                // Freezing makes the pen read-only before it is attached to the drawing.
                pen.Freeze();
                drawGeo.Pen = pen;

                drawingImg = new DrawingImage(drawGeo);
            }

            return drawingImg;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDependencyObjectConsumer(IWpfControlInitObjectConsumer consumer)
        {
            return consumer is DependencyObject;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDormerioButtonControl(ContentControl control)
        {
            return control is DormerioButton;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsCanvas(object element)
        {
            return element is Canvas;
        }

        /// <summary>
        /// Selects an item in a DormerioAdaptiveListBox or a ComboBox by a logical index that
        /// counts only non-separator items, then maps it to the real item position. Out-of-range
        /// indexes are ignored, and -1 clears the selection.
        /// </summary>
        internal static void SelectListItemByIndex(object control, int index, [MarshalAs(UnmanagedType.U1)] bool select)
        {
            // Items that are not DormerioItemsControlItemBase always count. Base items count only
            // when they are not separators (SeparatorType Undefined).
            bool IsCountedItem(object item)
            {
                var itemBase = item as BelteTix.DormerioItemsControlItemBase;
                return itemBase == null || itemBase.SeparatorType == BelteTix.DormerioItemsControlItemBase.SeparatorTypeEnum.None;
            }

            var dormerioAdaptiveListBox = control as BelteTix.DormerioAdaptiveListBox;
            if (dormerioAdaptiveListBox != null)
            {
                // The upper check uses the raw item count, which includes separators. A logical
                // index can pass this check and still fail to match any item; the loop then runs
                // to the end.
                if (index < -1 || index >= dormerioAdaptiveListBox.Items.Count)
                {
                    return;
                }
                // Clearing with -1 applies only in single-selection mode. In other modes the call
                // returns and changes nothing.
                if (index == -1)
                {
                    if (dormerioAdaptiveListBox.SelectionMode == SelectionMode.Single)
                    {
                        dormerioAdaptiveListBox.SelectedIndex = -1;
                    }
                    return;
                }
                var listIndex = -1;
                var listPosition = 0;
                // Example: for items [A, separator, B] and index 1, A raises listIndex to 0, the
                // separator leaves it at 0, and B raises it to 1, so the loop stops at
                // listPosition 2. The loop breaks right after a counted item raises listIndex to
                // index, so it never stops on a separator.
                for (; listPosition < dormerioAdaptiveListBox.Items.Count; listPosition++)
                {
                    if (IsCountedItem(dormerioAdaptiveListBox.Items[listPosition]))
                    {
                        listIndex++;
                    }
                    if (listIndex == index)
                    {
                        break;
                    }
                }
                // When no position matched, the code falls through to the ComboBox branch below,
                // which returns unless the control is also a ComboBox.
                if (listPosition < dormerioAdaptiveListBox.Items.Count)
                {
                    // In single mode the item is always selected and the select argument is
                    // ignored. In other modes only Dormerio base items change, and select decides
                    // whether they are selected or cleared.
                    if (dormerioAdaptiveListBox.SelectionMode == SelectionMode.Single)
                    {
                        dormerioAdaptiveListBox.SelectedIndex = listPosition;
                        if (dormerioAdaptiveListBox.Items[listPosition] is BelteTix.DormerioItemsControlItemBase selectedItem)
                        {
                            selectedItem.IsSelected = true;
                        }
                    }
                    else if (dormerioAdaptiveListBox.Items[listPosition] is BelteTix.DormerioItemsControlItemBase toggledItem)
                    {
                        toggledItem.IsSelected = select;
                    }
                    return;
                }
            }

            var comboBox = control as ComboBox;
            // Non-combo controls and out-of-range indexes return without changing anything.
            if (comboBox == null || index < -1 || index >= comboBox.Items.Count)
            {
                return;
            }
            if (index == -1)
            {
                // Unlike the list box, a combo box is cleared by -1 in every case.
                comboBox.SelectedIndex = -1;
                return;
            }
            // Uses the same separator-skipping count as the list box loop above.
            var comboIndex = -1;
            var comboPosition = 0;
            for (; comboPosition < comboBox.Items.Count; comboPosition++)
            {
                if (IsCountedItem(comboBox.Items[comboPosition]))
                {
                    comboIndex++;
                }
                if (comboIndex == index)
                {
                    break;
                }
            }
            // The logical index matched no counted item, so the selection is left unchanged.
            if (comboPosition >= comboBox.Items.Count)
            {
                return;
            }
            comboBox.SelectedIndex = comboPosition;
            // Both Dormerio items and plain ComboBoxItem containers get IsSelected set. Other data
            // items rely on SelectedIndex alone.
            if (comboBox.Items[comboPosition] is BelteTix.DormerioItemsControlItemBase comboItemBase)
            {
                comboItemBase.IsSelected = true;
            }
            else if (comboBox.Items[comboPosition] is ComboBoxItem comboBoxItem)
            {
                comboBoxItem.IsSelected = true;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsComboBoxItem(object item)
        {
            return item is ComboBoxItem;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsWpfInPlaceList(ComboBox comboBox)
        {
            return comboBox is WPFInPlaceList;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDormerioByLayerComboBox(ComboBox comboBox)
        {
            return comboBox is DormerioByLayerComboBox;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsTextBlock(object element)
        {
            return element is TextBlock;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDormerioTextItem(object item)
        {
            return item is BelteTix.DormerioItemsControlTextItem;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsButton(System.Windows.FrameworkElement element)
        {
            return element is Button;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsStandardDialogBar(DependencyObject element)
        {
            return element is DormerioStandardDialogBar;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsElsatraMaskeWpfControl(object element)
        {
            return element is INemMaskeWpfControl;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsListBoxItem(object item)
        {
            return item is ListBoxItem;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsElsatraMaskeDependencyObject(INemMaskeWpfControl control)
        {
            return control is DependencyObject;
        }

        internal static unsafe void delete(void* pointer, void* place, db.__clr_placement_new_t tag)
        {
        }

        internal static unsafe void* PlacementNew(ulong size, void* _Where, db.__clr_placement_new_t tag)
        {
            return _Where;
        }

        /// <summary>
        /// Stores the type_info pointer as the type index's only field. GetStlTypeIndexData below
        /// reads it back from the same offset.
        /// </summary>
        internal static unsafe stl_type_index* SetStlTypeIndex(stl_type_index* typeIndex, type_info* data)
        {
            *(type_info**)typeIndex = data;
            return typeIndex;
        }

        internal static unsafe type_info* GetStlTypeIndexData(stl_type_index* typeIndex)
        {
            return *(type_info**)typeIndex;
        }

        internal static unsafe std2.ary* CastToDialogFrameworkArgs(DialogFrameworkFunctionArgs* args)
        {
            return (std2.ary*)args;
        }

        /// <summary>
        /// Returns the same pointer. No conversion or copy takes place.
        /// </summary>
        internal static unsafe char* ToWideString(char* p)
        {
            return p;
        }

        internal static unsafe void ResetCgnNode(std2.cgn* node)
        {
            TidyCgnNode((std2.cjt*)node, (std2.cka*)node);
        }

        /// <summary>
        /// Turns the null-terminated wide string dataId into a managed member name. If
        /// bInvokeMethod is true, it calls that member with pFunctionCallArgs; otherwise it reads
        /// the member and ignores pFunctionCallArgs.
        /// </summary>
        internal static unsafe object ReadOrInvokeMember(object pObjToOperateOn, char* dataId, [MarshalAs(UnmanagedType.U1)] bool bInvokeMethod, object[] pFunctionCallArgs)
        {
            if (bInvokeMethod)
            {
                return ReflectionHelper.CallMemberFunctionWithPackedParams(pObjToOperateOn, new string(dataId), pFunctionCallArgs);
            }
            return ReflectionHelper.Read(pObjToOperateOn, new string(dataId));
        }

        /// <summary>
        /// Nulls the value's first pointer field and returns the same address. ResetBfx below does
        /// the same for its type.
        /// </summary>
        internal static unsafe boost.bfh* ResetBfh(boost.bfh* value)
        {
            *(void**)value = null;
            return value;
        }

        internal static unsafe boost.bfx* ResetBfx(boost.bfx* value)
        {
            *(void**)value = null;
            return value;
        }

        /// <summary>
        /// Creates a marshaller from a location of the form "module!class". A null or empty
        /// location gives null.
        /// </summary>
        internal static IElsatraNativeDataMarshaller CreateMarshallerFromLocation(string marshallerClassLocation)
        {
            if (string.IsNullOrEmpty(marshallerClassLocation))
            {
                return null;
            }
            // The split is at the first '!'. For example, "Mod!Ns.Cls" gives the module "Mod" and
            // the class "Ns.Cls". A string with no '!' makes IndexOf return -1, and Substring(0,
            // -1) then throws ArgumentOutOfRangeException.
            var separatorIndex = marshallerClassLocation.IndexOf('!');
            var moduleName = marshallerClassLocation.Substring(0, separatorIndex);
            marshallerClassLocation = marshallerClassLocation.Substring(separatorIndex + 1);
            // LooselyCoupledCaller receives the module and class names and creates the instance. A
            // null result from GetInstanceCreated leads to a null return.
            var pInstance = new LooselyCoupledCaller(moduleName, marshallerClassLocation).GetInstanceCreated();
            // A created instance that does not implement IElsatraNativeDataMarshaller makes this
            // cast throw InvalidCastException instead of returning null.
            return pInstance != null ? (IElsatraNativeDataMarshaller)pInstance : null;
        }

        /// <summary>
        /// Picks the marshaller for a managed object from the MarshallerClassLocationAttribute on
        /// its runtime type. It falls back to pFallbackMarshaller when there is no attribute or no
        /// instance is created.
        /// </summary>
        internal static IElsatraNativeDataMarshaller ResolveMarshaller(object pManagedData, IElsatraNativeDataMarshaller pFallbackMarshaller)
        {
            // Null data returns null itself, not the fallback.
            if (pManagedData == null)
            {
                return null;
            }
            var elsatraNativeDataMarshaller = default(IElsatraNativeDataMarshaller);
            // With inherit set to false, only attributes declared directly on the runtime type
            // count, and only the first one found is used.
            var attributes = pManagedData.GetType().GetCustomAttributes(typeof(MarshallerClassLocationAttribute), inherit: false);
            if (attributes.Length != 0)
            {
                elsatraNativeDataMarshaller = CreateMarshallerFromLocation(((MarshallerClassLocationAttribute)attributes[0]).GetClassLocationString());
            }
            // The fallback also covers an attribute whose location is empty, because
            // CreateMarshallerFromLocation returns null for that.
            return elsatraNativeDataMarshaller ?? pFallbackMarshaller;
        }

        /// <summary>
        /// Resolves the marshaller for native data from the location the host gives for it. As for
        /// managed data, the caller's fallback is used when there is none or creation produced no
        /// instance.
        /// </summary>
        internal static unsafe IElsatraNativeDataMarshaller ResolveMarshaller(IDialogControllerData* pNativeData, IElsatraNativeDataMarshaller pFallbackMarshaller)
        {
            // A null location from the native data skips creation entirely. A non-null one is
            // copied into a managed string and parsed the same way as the attribute location.
            char* location = GetMarshallerClassLocation(pNativeData);
            return (location != null ? CreateMarshallerFromLocation(new string(location)) : null) ?? pFallbackMarshaller;
        }
    }
