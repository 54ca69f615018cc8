/*
 * Provides flat static helpers over raw native memory for the containers behind dialog handling.
 * They allocate node records, list records, 32-byte entries and 12-byte dialog IDs, destroy
 * objects and optionally free them, and do cursor and iterator arithmetic. Cursors, iterators,
 * references and tuples are handled as one leading pointer word: the Init and Set helpers write
 * it, and the compare, step and value-address helpers read it, so a cursor must be initialised
 * before it is stepped or dereferenced. Each allocator checks the count against a per-type limit
 * that keeps the byte product inside 64 bits, uses aaop for 4096 bytes or more and @new below
 * that, and returns null for zero. Frees go through delete to NativeHeap.Free after the matching
 * destroy routine has run, and several members only pass an argument through, reinterpret a
 * pointer, do nothing, or read and set manager fields.
 */
#pragma warning disable 1591

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std2;

internal partial class Module1
{
    /// <summary>
    /// Both delete overloads hand the pointer to NativeHeap.Free. This overload accepts a size but
    /// does not use it, so callers that pass 0x40 or 0x138 free memory the same way as a call
    /// without a size.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* pointer, ulong size) => NativeHeap.Free(pointer);
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* pointer) => NativeHeap.Free(pointer);

    /// <summary>
    /// Writes zero into only the first byte of the cell and leaves any following bytes as they
    /// were. It returns the same pointer so the call can be chained.
    /// </summary>
    internal static unsafe ari* ClearByteCell(ari* cell)
    {
        *(sbyte*)cell = 0;
        return cell;
    }
    /// <summary>
    /// Forwards the handle to abop with a zero 64-bit argument and changes nothing else.
    /// </summary>
    internal static unsafe void ResetHandle(DereferencedValue* _Ptr)
    {
        abop(_Ptr, 0ul);
    }
    /// <summary>
    /// Stores only the node pointer, in the first 8 bytes of the iterator. The list argument is not
    /// recorded, so the iterator carries no link back to its list.
    /// </summary>
    internal static unsafe NodeIterator* InitNodeIterator(NodeIterator* iterator, NodeRecord* node, NodeLink* list)
    {
        *(NodeRecord**)iterator = node;
        return iterator;
    }
    /// <summary>
    /// Uses the same one-word layout as InitNodeIterator, for list records. The list pointer is
    /// dropped and the iterator is returned for chaining.
    /// </summary>
    internal static unsafe ListIterator* InitListIterator(ListIterator* iterator, ListRecord* node, ListLink* list)
    {
        *(ListRecord**)iterator = node;
        return iterator;
    }
    /// <summary>
    /// Runs abci on the head first, and only then frees the 64-byte (0x40) block when bit 0 of
    /// flags is set. The order matters because freeing first would hand abci released memory. The
    /// original pointer is returned in both cases: with flags 0 the caller gets back a destroyed
    /// but still allocated object, and with flags 1 an address that no longer refers to live
    /// storage.
    /// </summary>
    internal static unsafe void* DisposeTreeHead(NativeBuffer* head, uint flags)
    {
        abci((NativeBase*) head);
        if ((flags & 1) != 0)
        {
            delete((void*) head, (ulong)0x40);
        }
        return (void*) head;
    }
    /// <summary>
    /// Follows the same pattern as DisposeTreeHead, with abch in place of abci: destroy, then free
    /// 0x40 bytes only if flags bit 0 is set. Only bit 0 is tested, so flags 2, for example, frees
    /// nothing.
    /// </summary>
    internal static unsafe void* DisposeTreeRoot(TreeRoot* root, uint flags)
    {
        abch((TreeNodeHead*) root);
        if ((flags & 1) != 0)
        {
            delete((void*) root, (ulong)0x40);
        }
        return (void*) root;
    }
    /// <summary>
    /// Tree link variant of the destroy-then-optionally-free pattern, calling abcg. The flag rule
    /// and the returned pointer behave as in DisposeTreeHead.
    /// </summary>
    internal static unsafe void* DisposeTreeLink(TreeLink* link, uint flags)
    {
        abcg((TreeNodeBase*) link);
        if ((flags & 1) != 0)
        {
            delete((void*) link, (ulong)0x40);
        }
        return (void*) link;
    }
    /// <summary>
    /// Writes the node pointer into the first word and ignores the list pointer, matching
    /// InitNodeIterator.
    /// </summary>
    internal static unsafe NodeRef* InitNodeRef(NodeRef* reference, NodeRecord* node, NodeLink* list)
    {
        *(NodeRecord**)reference = node;
        return reference;
    }
    internal static unsafe ListIteratorRef* InitListRef(ListIteratorRef* reference, ListRecord* node, ListLink* list)
    {
        *(ListRecord**)reference = node;
        return reference;
    }
    /// <summary>
    /// Destroy-only counterparts of the Dispose helpers. They call the same abci, abch and abcg
    /// routines but never free the storage, so the caller keeps ownership of the memory.
    /// </summary>
    internal static unsafe void DestroyTreeHead(NativeBuffer* head)
    {
        abci((NativeBase*) head);
    }
    internal static unsafe void DestroyTreeRoot(TreeRoot* root)
    {
        abch((TreeNodeHead*) root);
    }
    internal static unsafe void DestroyTreeLink(TreeLink* link)
    {
        abcg((TreeNodeBase*) link);
    }
    /// <summary>
    /// DestroyTreeNodeBase, DestroyTreeNodeHead and DestroyTreeNodeTail make the same three calls
    /// but take the base types directly, so no cast is needed at the call site.
    /// </summary>
    internal static unsafe void DestroyTreeNodeBase(TreeNodeBase* node)
    {
        abcg(node);
    }
    internal static unsafe void DestroyTreeNodeHead(TreeNodeHead* node)
    {
        abch(node);
    }
    internal static unsafe void DestroyTreeNodeTail(NativeBase* node)
    {
        abci(node);
    }
    internal static unsafe ValueHolder* PassThroughValueHolder(ValueHolder* _Val)
    {
        return _Val;
    }
    internal static unsafe ValueRef* PassThroughValueRef(ValueRef* _Val)
    {
        return _Val;
    }
    internal static unsafe ValueRef* PassThroughPointerRef(ValueRef* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Reads the first 8 bytes of the iterator as a record address and adds 28 bytes to reach the
    /// value area; a record at 0x1000 yields 0x101C. The iterator must already hold a record
    /// pointer, as set by InitListIterator, because no null check happens before the addition.
    /// </summary>
    internal static unsafe ValueRef* GetListIteratorHead(ListIterator* iterator)
    {
        return (ValueRef*)(*(long*)iterator + 28L);
    }
    /// <summary>
    /// Applies the same 28-byte offset through a list reference, whose first word is set by
    /// InitListRef.
    /// </summary>
    internal static unsafe ValueRef* GetListRefHead(ListIteratorRef* reference)
    {
        return (ValueRef*)(*(long*)reference + 28L);
    }
    /// <summary>
    /// Keeps only the node pointer; the list pointer is discarded.
    /// </summary>
    internal static unsafe NodeListPair* InitNodeListPair(NodeListPair* pair, ListRecord* _Pnode, ListLink* _Plist)
    {
        *(ListRecord**)pair = _Pnode;
        return pair;
    }
    /// <summary>
    /// Moves the cursor's stored address back by _Off elements of 12 bytes each, so _Off 3
    /// subtracts 36 bytes. A negative _Off moves it forward. The 12-byte stride matches the element
    /// size used by AllocateDialogArray.
    /// </summary>
    internal static unsafe SizedBlock65* StepCursorBack(SizedBlock65* cursor, long _Off)
    {
        *(long*)cursor += _Off * (long)-12L;
        return cursor;
    }
    /// <summary>
    /// One-step form of StepCursorBack, subtracting exactly 12 bytes from the stored address.
    /// </summary>
    internal static unsafe SizedBlock65* DecrementCursor(SizedBlock65* _Val)
    {
        *(long*)_Val += (long)-12L;
        return _Val;
    }
    /// <summary>
    /// Records only the element address. The container pointer is ignored, so the cursor holds no
    /// link back to its container.
    /// </summary>
    internal static unsafe SizedBlock65* InitCursorWithContainer(SizedBlock65* cursor, WpfDialogID* _Parg, _Container_base0* _Pvector)
    {
        *(WpfDialogID**)cursor = _Parg;
        return cursor;
    }
    /// <summary>
    /// Node values start 32 bytes into a node record, against 28 for list records in
    /// GetListIteratorHead; a node at 0x2000 yields 0x2020.
    /// </summary>
    internal static unsafe ValueHolder* GetNodeValueAddress(NodeIterator* _Val)
    {
        return (ValueHolder*)(*(long*)_Val + 32L);
    }
    internal static unsafe NodeCursor* InitNodeCursor(NodeCursor* cursor, NodeRecord* _Pnode, NodeLink* _Plist)
    {
        *(NodeRecord**)cursor = _Pnode;
        return cursor;
    }
    internal static unsafe ValueAsz* CastToSequenceNode(TreeBase* _Pvector)
    {
        return (ValueAsz*) _Pvector;
    }
    internal static unsafe void NoOpTreeRange(TreeBase* _Al, WpfDialogID* first, WpfDialogID* last)
    {
    }
    /// <summary>
    /// Copies the first 8-byte word of the tree object into the target. Nothing that word points to
    /// is copied.
    /// </summary>
    internal static unsafe SizedBlock75* CopyPointerValue(TreeBase* _Pvector, SizedBlock75* target)
    {
        *(long*)target = *(long*)_Pvector;
        return target;
    }
    internal static unsafe NodeLink* CastToNodeLink(SequenceBase* _Pvector)
    {
        return (NodeLink*) _Pvector;
    }
    internal static unsafe NodeAllocator* CastToAllocNode(SequenceBase* _Pvector)
    {
        return (NodeAllocator*) _Pvector;
    }
    internal static unsafe void NoOpListLink(ListLink* _Al, ListRecord* _Ptr)
    {
    }
    internal static unsafe ListLink* CastToListLink(ListBase* _Pvector)
    {
        return (ListLink*) _Pvector;
    }
    internal static unsafe ListLink* CastToListHead(ListBase* _Pvector)
    {
        return (ListLink*) _Pvector;
    }
    internal static unsafe ListAllocator* CastToListTail(ListBase* _Pvector)
    {
        return (ListAllocator*) _Pvector;
    }
    internal static unsafe void NoOpDisposeBase(DisposableBase* _Al)
    {
    }
    internal static unsafe NodeBlock* CastToRangeNode(IteratorSource* _Pvector)
    {
        return (NodeBlock*) _Pvector;
    }
    internal static unsafe IteratorAtn* CastToPairNode(PairBase* _Alty)
    {
        return (IteratorAtn*) _Alty;
    }
    /// <summary>
    /// Forward counterpart of StepCursorBack: adds _Off times 12 bytes, so _Off 2 moves a stored
    /// address of 0x3000 to 0x3018.
    /// </summary>
    internal static unsafe SizedBlock65* AdvanceCursor(SizedBlock65* cursor, long _Off)
    {
        *(long*)cursor += _Off * 12L;
        return cursor;
    }
    /// <summary>
    /// Uses the same 32-byte value offset as GetNodeValueAddress, read through a NodeRef whose
    /// first word is the node address.
    /// </summary>
    internal static unsafe ValueHolder* GetNodeRefValue(NodeRef* _Pvector)
    {
        return (ValueHolder*)(*(long*)_Pvector + 32L);
    }
    internal static unsafe ValueAsz* CastToNodeHolderBase(NativeRecord056* _Pvector)
    {
        return (ValueAsz*) _Pvector;
    }
    internal static unsafe NodeAllocator* CastToAllocHolderBase(NativeRecord096* _Pvector)
    {
        return (NodeAllocator*) _Pvector;
    }
    /// <summary>
    /// Calls abfn on the same object viewed as a NodeAllocator and writes the result over the first
    /// 8 bytes. abfn runs before the store, so it still sees the old first word.
    /// </summary>
    internal static unsafe void ResetAllocFromRef(SequenceBase* _Pvector)
    {
        *(long*)_Pvector = (long)abfn((NodeAllocator*) _Pvector);
    }
    internal static unsafe ListAllocator* CastToBlockNode(NativeRecord106* _Pvector)
    {
        return (ListAllocator*) _Pvector;
    }
    /// <summary>
    /// List counterpart of ResetAllocFromRef, using abfo. The call also completes before the first
    /// word is overwritten.
    /// </summary>
    internal static unsafe void ResetListLink(ListBase* _Pvector)
    {
        *(long*)_Pvector = (long)abfo((ListAllocator*) _Pvector);
    }
    internal static unsafe NodeBlock* CastToFrameNode(NativeRecord090* _Pvector)
    {
        return (NodeBlock*) _Pvector;
    }
    internal static unsafe NodeArrayPtr* AllocateNodeArray(NodeBlock* _Al, ulong _Count)
    {
        void* _Ptr;
        ulong _Bytes;
        if (_Count > 576460752303423487ul)
        {
            aaad();
        }
        if ((_Bytes = _Count << 5) >= 0x1000L)
        {
            _Ptr = aaop(_Bytes);
        }
        else
        {
            _Ptr = (_Bytes != 0L) ? @new(_Bytes) : ((void*) 0L);
        }
        return (NodeArrayPtr*) _Ptr;
    }
    internal static unsafe IteratorAtn* CastToStorageNode(NativeRecord118* _Pvector)
    {
        return (IteratorAtn*) _Pvector;
    }
    internal static unsafe void NoOpAdvanceCursor(SizedBlock65* _First, long _Off)
    {
    }
    /// <summary>
    /// Two cursors are equal when their first 8 bytes, the stored node address, match. No other
    /// state is compared.
    /// </summary>
    internal static unsafe bool AreCursorsEqual(NodeCursor* _Left, NodeCursor* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }
    internal static unsafe NodeWrapper* InitNodeWrapper(NodeWrapper* wrapper, NodeRecord* node, NodeLink* list)
    {
        *(NodeRecord**)wrapper = node;
        return wrapper;
    }
    internal static unsafe void NoOpBindNodeLink(NodeLink* _Al, NodeRecord* _Ptr)
    {
    }
    /// <summary>
    /// Returns true for any object whose runtime type is string, including an empty string. Null
    /// gives false because the as cast yields null.
    /// </summary>
    internal static unsafe bool IsStringValue(object obj)
    {
        return obj as string != null;
    }
    internal static unsafe WpfDialogID* PassThroughDialogPtr(WpfDialogID* _Left)
    {
        return _Left;
    }
    /// <summary>
    /// Compares only the leading 8-byte words, so the two operands may be different types as long
    /// as both start with an address.
    /// </summary>
    internal static unsafe bool AreKeyRefsDifferent(KeyRef* _Left, ValueBase* _Right)
    {
        return *(long*)_Left != *(long*)_Right;
    }
    /// <summary>
    /// Returns the template pointer stored in the reference's first word, without checking it for
    /// null.
    /// </summary>
    internal static unsafe ALLWIN_DlgItemTemplate* GetFirstDlgItem(DlgItemRef* _Left)
    {
        return *(ALLWIN_DlgItemTemplate**)_Left;
    }
    internal static unsafe DlgItemRef* PassThroughDlgRef(DlgItemRef* _Left)
    {
        return _Left;
    }
    internal static unsafe WpfDialogID* PassThroughDialogAddress(WpfDialogID* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe void NoOpDestroyDialog(ValueAsz* _Al, WpfDialogID* _Ptr)
    {
    }
    internal static unsafe SizedBlock92* PassThroughAvqValue(SizedBlock92* _Val)
    {
        return _Val;
    }
    internal static unsafe ValueHolder* PassThroughValueHolderB(ValueHolder* _Val)
    {
        return _Val;
    }
    internal static unsafe ValueRef* PassThroughValueRefB(ValueRef* _Val)
    {
        return _Val;
    }
    internal static unsafe ValueRef* PassThroughValueRefC(ValueRef* _Val)
    {
        return _Val;
    }
    internal static unsafe void NoOpDestroyItemRange(ItemRef* _First, ItemRef* _Last, IteratorAtn* _Al)
    {
    }
    internal static unsafe SizedBlock75* PassThroughPointerValue(SizedBlock75* _Left)
    {
        return _Left;
    }
    internal static unsafe void NoOpDestroyDialogRange(WpfDialogID* _First, WpfDialogID* _Last, ValueAsz* _Al)
    {
    }
    internal static unsafe NodeLink* PassThroughNodeLink(NodeLink* _Val)
    {
        return _Val;
    }
    internal static unsafe NodeCursor* PassThroughNodeCursor(NodeCursor* _It)
    {
        return _It;
    }
    internal static unsafe ListLink* PassThroughListLink(ListLink* _Val)
    {
        return _Val;
    }
    internal static unsafe ListLink* PassThroughListLinkB(ListLink* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Copies the 8-byte pointer value from _Source to _Obj, after which both locations refer to
    /// the same array. Nothing is freed or counted.
    /// </summary>
    internal static unsafe void AssignNodeArrayPtr(NodeArrayPtr** _Obj, NodeArrayPtr** _Source)
    {
        *(long*)_Obj = *(long*)_Source;
    }
    /// <summary>
    /// Hands the pointer to abgu with a fixed count of 1.
    /// </summary>
    internal static unsafe void DeallocateNodeBlock(NodeBlock* _Al, NodeArrayPtr* _Ptr)
    {
        abgu(_Al, _Ptr, 1ul);
    }
    /// <summary>
    /// Swaps two pointer slots with three assignments. If both arguments are the same slot, the
    /// value is unchanged.
    /// </summary>
    internal static unsafe void SwapInitDataPointers(AllWinHostedControlInitData** _Left, AllWinHostedControlInitData** _Right)
    {
        AllWinHostedControlInitData* tmp;
        tmp = *_Left;
        *_Left = *_Right;
        *_Right = tmp;
    }
    /// <summary>
    /// Same swap for reference-count pointers. No counts are adjusted; the two pointers simply
    /// trade places.
    /// </summary>
    internal static unsafe void SwapRefCountPointers(_Ref_count_base** _Left, _Ref_count_base** _Right)
    {
        _Ref_count_base* tmp;
        tmp = *_Left;
        *_Left = *_Right;
        *_Right = tmp;
    }
    /// <summary>
    /// Passes the record pointer to abkl with a fixed count of 1.
    /// </summary>
    internal static unsafe void DeallocateNodes(NodeAllocator* _Al, NodeRecord* _Ptr)
    {
        abkl(_Al, _Ptr, 1ul);
    }
    /// <summary>
    /// DestroyNodeHeadA and DestroyNodeHeadC both reach abhd through the StdLayout67 view.
    /// DestroyNodeHeadB and DestroyNodeBaseC both reach abhe through StdLayout61.
    /// </summary>
    internal static unsafe void DestroyNodeHeadA(NodeHeadA* _Left)
    {
        abhd((StdLayout67*) _Left);
    }
    internal static unsafe void DestroyNodeHeadB(NodeHeadB* _Left)
    {
        abhe((StdLayout61*) _Left);
    }
    /// <summary>
    /// Does the same first-word read as GetFirstDlgItem, for a holder rather than a reference.
    /// </summary>
    internal static unsafe ALLWIN_DlgItemTemplate* GetFirstDlgTemplate(DlgItemHolder* _Left)
    {
        return *(ALLWIN_DlgItemTemplate**)_Left;
    }
    internal static unsafe SizedBlock75* CastToPointerValue(ValueBase* _Left)
    {
        return (SizedBlock75*) _Left;
    }
    internal static unsafe SizedBlock65* CastToKeyNode(KeyRef* _Left)
    {
        return (SizedBlock65*) _Left;
    }
    /// <summary>
    /// Compares only the stored element address, the same rule as AreCursorsEqual but for the
    /// 12-byte cursor type.
    /// </summary>
    internal static unsafe bool AreCursorsSame(SizedBlock65* _Left, SizedBlock65* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }
    internal static unsafe NodeLink* CastToNodeLinkB(SequenceBase* _Pvector)
    {
        return (NodeLink*) _Pvector;
    }
    internal static unsafe NodeSlot* CastToNodeSlot(SequenceBase* _Pvector)
    {
        return (NodeSlot*) _Pvector;
    }
    internal static unsafe NodeRecord* AllocateNodeRecords(NodeAllocator* _Al, ulong _Count)
    {
        void* _Ptr;
        ulong _Bytes;
        if (_Count > 329406144173384850ul)
        {
            aaad();
        }
        if ((_Bytes = _Count * 56UL) >= 0x1000L)
        {
            _Ptr = aaop(_Bytes);
        }
        else
        {
            _Ptr = (_Bytes != 0L) ? @new(_Bytes) : ((void*) 0L);
        }
        return (NodeRecord*) _Ptr;
    }
    internal static unsafe ListRecord* AllocateListRecords(ListAllocator* _Al, ulong _Count)
    {
        void* _Ptr;
        ulong _Bytes;
        if (_Count > 461168601842738790ul)
        {
            aaad();
        }
        if ((_Bytes = _Count * 40UL) >= 0x1000L)
        {
            _Ptr = aaop(_Bytes);
        }
        else
        {
            _Ptr = (_Bytes != 0L) ? @new(_Bytes) : ((void*) 0L);
        }
        return (ListRecord*) _Ptr;
    }
    /// <summary>
    /// Returns, whatever the argument, the same constant that AllocateNodeArray and
    /// GetIteratorAllocBytes use as their count limit.
    /// </summary>
    internal static unsafe ulong GetMaxBlockCount(IteratorSource* _Pvector)
    {
        return 576460752303423487ul;
    }
    internal static unsafe NodeBlock* PassThroughNodeBlock(NodeBlock* _Pvector)
    {
        return _Pvector;
    }
    /// <summary>
    /// The slot argument is unused. abzx decides equality, receiving the left pointer and the right
    /// dialog ID passed by value.
    /// </summary>
    internal static unsafe bool AreDialogIdsEqual(NodeSlot* _Obj, WpfDialogID* _Left, WpfDialogID* _Right)
    {
        return abzx(_Left, *_Right);
    }
    internal static unsafe ValueAsz* PassThroughAszNode(ValueAsz* _Pvector)
    {
        return _Pvector;
    }
    internal static unsafe void DestroyNodeHeadC(NodeHeadC* _Left)
    {
        abhd((StdLayout67*) _Left);
    }
    internal static unsafe void DestroyNodeBaseC(NodeBaseC* _Left)
    {
        abhe((StdLayout61*) _Left);
    }
    internal static unsafe void NoOpCopyCursor(SizedBlock65* _Val, SizedBlock65* _Right)
    {
    }
    internal static unsafe NodeSlot* CastToNodeSlotFromAvu(AtbHolder* _Left)
    {
        return (NodeSlot*) _Left;
    }
    /// <summary>
    /// GetMaxNodeCount, GetMaxListCount and the matching allocator overloads return the limits
    /// enforced in AllocateNodeRecords and AllocateListRecords. A size check against them therefore
    /// agrees with the allocation guard.
    /// </summary>
    internal static unsafe ulong GetMaxNodeCount(SequenceBase* _Pvector)
    {
        return 329406144173384850ul;
    }
    internal static unsafe ulong GetMaxListCount(ListBase* _Pvector)
    {
        return 461168601842738790ul;
    }
    internal static unsafe NodeBlock* CastToNodeBlock(IteratorSource* _Pvector)
    {
        return (NodeBlock*) _Pvector;
    }
    internal static unsafe ulong GetMaxNodeBlockCount(NodeBlock* _Al)
    {
        return 576460752303423487ul;
    }
    internal static unsafe NodeAllocator* CastToNodeAllocator(SequenceBase* _Pvector)
    {
        return (NodeAllocator*) _Pvector;
    }
    internal static unsafe ulong GetMaxNodeAllocCount(NodeAllocator* _Al)
    {
        return 329406144173384850ul;
    }
    internal static unsafe ListAllocator* CastToListAllocator(ListBase* _Pvector)
    {
        return (ListAllocator*) _Pvector;
    }
    internal static unsafe ulong GetMaxListAllocCount(ListAllocator* _Al)
    {
        return 461168601842738790ul;
    }
    internal static unsafe NodeBlock* CastToNodeBlockFromFrame(NativeRecord090* _Pvector)
    {
        return (NodeBlock*) _Pvector;
    }
    internal static unsafe NodeAllocator* CastToNodeAllocatorFromHolder(NativeRecord096* _Pvector)
    {
        return (NodeAllocator*) _Pvector;
    }
    internal static unsafe ListAllocator* CastToListAllocatorFromBlock(NativeRecord106* _Pvector)
    {
        return (ListAllocator*) _Pvector;
    }
    /// <summary>
    /// Reinterprets the value holder as a dialog ID at the same address. No offset is applied,
    /// unlike GetNodeValueAddress.
    /// </summary>
    internal static unsafe WpfDialogID* CastToDialogId(ValueHolder* _Val)
    {
        return (WpfDialogID*) _Val;
    }
    internal static unsafe WpfDialogID* DereferenceDialogId(WpfDialogID** _Obj)
    {
        return *_Obj;
    }
    internal static unsafe void NoOpDialogLocation(WpfDialogID* _Location)
    {
    }
    internal static unsafe WpfDialogID* PassThroughDialogArg(WpfDialogID* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Stores the dialog pointer in the tuple's first word, where GetTupleFirst reads it back.
    /// </summary>
    internal static unsafe TupleFirst* SetTupleFirst(TupleFirst* tuple, WpfDialogID* value)
    {
        *(WpfDialogID**)tuple = value;
        return tuple;
    }
    internal static unsafe void DeallocateNodeArray(NodeAllocator* _Al, NodeRecord* _Ptr)
    {
        abkl(_Al, _Ptr, 1ul);
    }
    internal static unsafe ItemRef* PassThroughItemRef(ItemRef* _Arg)
    {
        return _Arg;
    }
    internal static unsafe TupleSecond* SetTupleSecond(TupleSecond* tuple, ItemRef* value)
    {
        *(ItemRef**)tuple = value;
        return tuple;
    }
    /// <summary>
    /// Stores the new pointer in *_Obj and returns the pointer it replaced. The source slot is left
    /// as it was, so afterwards both slots hold the new value.
    /// </summary>
    internal static unsafe ListRecord* ExchangeListRecordPointer(ListRecord** _Obj, ListRecord** _New_val)
    {
        ListRecord* tmp;
        tmp = *_Obj;
        *_Obj = *_New_val;
        return tmp;
    }
    /// <summary>
    /// DeallocateListRecords and DeallocateListArray both pass a fixed count of 1 to abkq.
    /// </summary>
    internal static unsafe void DeallocateListRecords(ListAllocator* _Al, ListRecord* _Ptr)
    {
        abkq(_Al, _Ptr, 1ul);
    }
    internal static unsafe void DeallocateListArray(ListAllocator* _Al, ListRecord* _Ptr)
    {
        abkq(_Al, _Ptr, 1ul);
    }
    internal static unsafe DlgItemRef* PassThroughDlgItemRef(DlgItemRef* _Left)
    {
        return _Left;
    }
    internal static unsafe void NoOpDestroyCursorRange(NodeCursor* _First, NodeCursor* _Last)
    {
    }
    internal static unsafe NodeSlot* PassThroughNodeSlot(NodeSlot* _Arg)
    {
        return _Arg;
    }
    internal static unsafe AtdBase* PassThroughAtdBase(AtdBase* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NodeArrayPtr** PassThroughNodeArrayPtr(NodeArrayPtr** _Obj)
    {
        return _Obj;
    }
    internal static unsafe NodeArrayPtr** PassThroughNodeArrayPtrB(NodeArrayPtr** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Copies the pointer word and returns the destination, so assignments can be chained.
    /// </summary>
    internal static unsafe NodeArrayPtr** AssignNodeArrayAt(NodeArrayPtr** _Location, NodeArrayPtr** _Source)
    {
        *(long*)_Location = *(long*)_Source;
        return _Location;
    }
    internal static unsafe void NoOpNodeArrayPtr(NodeArrayPtr** _Obj)
    {
    }
    internal static unsafe void AssignNodeRecordPointer(NodeRecord** _Obj, NodeRecord** _Source)
    {
        *(long*)_Obj = *(long*)_Source;
    }
    internal static unsafe void AssignListRecordPointer(ListRecord** _Obj, ListRecord** _Source)
    {
        *(long*)_Obj = *(long*)_Source;
    }
    internal static unsafe AllWinHostedControlInitData** PassThroughInitDataPointer(AllWinHostedControlInitData** _Arg)
    {
        return _Arg;
    }
    internal static unsafe _Ref_count_base** PassThroughRefCountPointer(_Ref_count_base** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Node-record form of ExchangeListRecordPointer: stores the new value, then returns the old
    /// one.
    /// </summary>
    internal static unsafe NodeRecord* ExchangeNodeRecordPointer(NodeRecord** _Obj, NodeRecord** _New_val)
    {
        NodeRecord* tmp;
        tmp = *_Obj;
        *_Obj = *_New_val;
        return tmp;
    }
    internal static unsafe void NoOpDestroyNodeValue(NodeAllocator* _Al, ValueHolder* _Ptr)
    {
    }
    internal static unsafe void AssignNodeArrayPtrB(NodeArrayPtr** _Obj, NodeArrayPtr** _Source)
    {
        *(long*)_Obj = *(long*)_Source;
    }
    internal static unsafe DlgItemRef* PassThroughDlgItemValue(DlgItemRef* _Val)
    {
        return _Val;
    }
    internal static unsafe void NoOpListRecordPointer(ListRecord** _Obj)
    {
    }
    internal static unsafe void NoOpDestroyListValue(ListAllocator* _Al, ValueRef* _Ptr)
    {
    }
    /// <summary>
    /// Takes the new value from an untyped slot by copying its raw 8 bytes. A null in *_New_val
    /// stores null and still returns the previous record pointer.
    /// </summary>
    internal static unsafe ListRecord* ExchangeListVoidPointer(ListRecord** _Obj, void** _New_val)
    {
        ListRecord* tmp;
        tmp = *_Obj;
        *(long*)_Obj = *(long*)_New_val;
        return tmp;
    }
    internal static unsafe void NoOpNodeRecordPointer(NodeRecord** _Obj)
    {
    }
    internal static unsafe NodeRecord* ExchangeNodeVoidPointer(NodeRecord** _Obj, void** _New_val)
    {
        NodeRecord* tmp;
        tmp = *_Obj;
        *(long*)_Obj = *(long*)_New_val;
        return tmp;
    }
    internal static unsafe NodeLink* PassThroughNodeLinkValue(NodeLink* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Gives the byte size for _Count 40-byte list records, under the same limit as
    /// AllocateListRecords; 10 records give 400.
    /// </summary>
    internal static ulong GetListAllocBytes(ulong _Count)
    {
        if (_Count > 461168601842738790ul)
        {
            aaad();
        }
        return _Count * 40UL;
    }
    /// <summary>
    /// Swaps two template pointers without touching the templates themselves.
    /// </summary>
    internal static unsafe void SwapDlgItemTemplatePointers(ALLWIN_DlgItemTemplate** _Left, ALLWIN_DlgItemTemplate** _Right)
    {
        ALLWIN_DlgItemTemplate* tmp;
        tmp = *_Left;
        *_Left = *_Right;
        *_Right = tmp;
    }
    /// <summary>
    /// Acts only when the holder's first word is non-null: aauj runs on the template first, then
    /// the 0x138-byte block is released. The holder's own slot is not cleared, so it still holds
    /// the old address afterwards.
    /// </summary>
    internal static unsafe void DestroyDlgItemBlock(DlgItemBlockHolder* _Left)
    {
        ALLWIN_DlgItemTemplate* _Ptr;
        if ((_Ptr = *(ALLWIN_DlgItemTemplate**)_Left) != null)
        {
            aauj(_Ptr);
            delete((void*) _Ptr, (ulong)0x138);
        }
    }
    /// <summary>
    /// Overwrites the holder's pointer without releasing any template it held before. That earlier
    /// template stays allocated unless it is released elsewhere.
    /// </summary>
    internal static unsafe DlgItemBlockHolder* SetDlgItemBlockPointer(DlgItemBlockHolder* holder, ALLWIN_DlgItemTemplate* _Ptr_)
    {
        *(ALLWIN_DlgItemTemplate**)holder = _Ptr_;
        return holder;
    }
    /// <summary>
    /// Returns the same limit as AllocateDialogArray; 1537228672809129301 times 12 is 2^64 minus 4.
    /// </summary>
    internal static unsafe ulong GetMaxDlgItemCount(TreeBase* _Pvector)
    {
        return 1537228672809129301ul;
    }
    internal static unsafe NodeAllocator* PassThroughNodeAllocator(NodeAllocator* _Pvector)
    {
        return _Pvector;
    }
    internal static unsafe AtdBase* CastToAtdFromList(ListBase* _Pvector)
    {
        return (AtdBase*) _Pvector;
    }
    internal static unsafe ListAllocator* PassThroughListAllocator(ListAllocator* _Pvector)
    {
        return _Pvector;
    }
    /// <summary>
    /// Unlike DestroyDlgItemBlock, there is no null check: aauj always runs on _Val. The 0x138-byte
    /// free follows only when flags bit 0 is set, and the pointer is returned either way.
    /// </summary>
    internal static unsafe void* DisposeDlgItemTemplate(ALLWIN_DlgItemTemplate* _Val, uint flags)
    {
        aauj(_Val);
        if ((flags & 1) != 0)
        {
            delete((void*) _Val, (ulong)0x138);
        }
        return (void*) _Val;
    }
    internal static unsafe void NoOpDestroyDlgBlock(DlgBlockBase* _Left)
    {
    }
    internal static unsafe ValueAsz* CastToAszFromTree(TreeBase* _Pvector)
    {
        return (ValueAsz*) _Pvector;
    }
    internal static unsafe AtdBase* CastToAtdFromHolder(AtdHolder* _Left)
    {
        return (AtdBase*) _Left;
    }
    internal static unsafe ulong GetMaxDlgCount(ValueAsz* _Al)
    {
        return 1537228672809129301ul;
    }
    internal static unsafe ValueAsz* CastToAszFromHolder(NativeRecord056* _Pvector)
    {
        return (ValueAsz*) _Pvector;
    }
    internal static unsafe NodeRecord** PassThroughNodeRecordPtr(NodeRecord** _Arg)
    {
        return _Arg;
    }
    internal static unsafe WpfDialogID* PassThroughDialogValue(WpfDialogID* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Reads the count through the pointer before forwarding, so the caller's count variable is not
    /// modified.
    /// </summary>
    internal static unsafe WpfDialogID* AllocateDialogsFromCount(ValueAsz* _Al, ulong* _Count)
    {
        return AllocateDialogArray(_Al, *(ulong*)_Count);
    }
    internal static unsafe WpfDialogID* DereferenceDialogIterator(WpfDialogID** _It)
    {
        return *_It;
    }
    internal static unsafe TupleFirst* SetTupleFirstThis(TupleFirst* tuple, WpfDialogID* _This_arg)
    {
        *(WpfDialogID**)tuple = _This_arg;
        return tuple;
    }
    internal static unsafe TupleFirst* PassThroughTupleFirst(TupleFirst* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// The allocator argument is not used. The target address, piecewise tag and both argument
    /// tuples go to abms unchanged.
    /// </summary>
    internal static unsafe void ConstructNodeAt(NodeAllocator* _Al, ValueHolder* _Ptr, piecewise_construct_t* _Ptag, TupleFirst* _Arg1, ConstructTag* _Arg2)
    {
        abms(_Ptr, _Ptag, _Arg1, _Arg2);
    }
    internal static unsafe void AssignNodeRecordPointerB(NodeRecord** _Obj, NodeRecord** _Source)
    {
        *(long*)_Obj = *(long*)_Source;
    }
    internal static unsafe NodeRecord** PassThroughNodeRecordPtrB(NodeRecord** _Arg)
    {
        return _Arg;
    }
    internal static unsafe NodeRecord** PassThroughNodeRecordPtrC(NodeRecord** _Arg)
    {
        return _Arg;
    }
    internal static unsafe ItemRef* CastToItemRef(ValueRef* _Val)
    {
        return (ItemRef*) _Val;
    }
    internal static unsafe TupleSecond* SetTupleSecondThis(TupleSecond* tuple, ItemRef* _This_arg)
    {
        *(ItemRef**)tuple = _This_arg;
        return tuple;
    }
    internal static unsafe TupleSecond* PassThroughTupleSecond(TupleSecond* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// List-node counterpart of ConstructNodeAt, forwarding to abmv in the same argument order.
    /// </summary>
    internal static unsafe void ConstructListNodeAt(ListAllocator* _Al, ValueRef* _Ptr, piecewise_construct_t* _Ptag, TupleSecond* _Arg1, ConstructTag* _Arg2)
    {
        abmv(_Ptr, _Ptag, _Arg1, _Arg2);
    }
    internal static unsafe void AssignListRecordPointerB(ListRecord** _Obj, ListRecord** _Source)
    {
        *(long*)_Obj = *(long*)_Source;
    }
    internal static unsafe ListRecord** PassThroughListRecordPtr(ListRecord** _Arg)
    {
        return _Arg;
    }
    internal static unsafe ListRecord** PassThroughListRecordPtrB(ListRecord** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Forwards to abmy with the destination first and the source second. The block allocator is
    /// not used.
    /// </summary>
    internal static unsafe void ConstructDlgItemAt(NodeBlock* _Al, DlgItemRef* _Ptr, DlgItemRef* _Val)
    {
        abmy(_Ptr, _Val);
    }
    internal static unsafe NodeRecord** PassThroughNodeRecordPtrD(NodeRecord** _Obj)
    {
        return _Obj;
    }
    internal static unsafe NodeRecord** AssignNodeRecordAndReturn(NodeRecord** _Location, NodeRecord** _Source)
    {
        *(long*)_Location = *(long*)_Source;
        return _Location;
    }
    internal static unsafe ListRecord** PassThroughListRecordPtrC(ListRecord** _Obj)
    {
        return _Obj;
    }
    internal static unsafe ListRecord** AssignListRecordAndReturn(ListRecord** _Location, ListRecord** _Source)
    {
        *(long*)_Location = *(long*)_Source;
        return _Location;
    }
    internal static unsafe void NoOpDestroyValueHolder(ValueHolder* _Location)
    {
    }
    internal static unsafe NodeArrayPtr** PassThroughNodeArrayPtrC(NodeArrayPtr** _Arg)
    {
        return _Arg;
    }
    internal static unsafe NodeArrayPtr** AssignNodeArrayAndReturn(NodeArrayPtr** _Location, NodeArrayPtr** _Source)
    {
        *(long*)_Location = *(long*)_Source;
        return _Location;
    }
    internal static unsafe void NoOpDestroyValueRef(ValueRef* _Location)
    {
    }
    internal static unsafe ALLWIN_DlgItemTemplate** PassThroughDlgTemplatePtr(ALLWIN_DlgItemTemplate** _Arg)
    {
        return _Arg;
    }
    internal static unsafe void NoOpDestroyAyeBase(SizedBlock37* _Al)
    {
    }
    internal static unsafe WpfDialogID* AllocateDialogArray(ValueAsz* _Al, ulong _Count)
    {
        void* _Ptr;
        ulong _Bytes;
        if (_Count > 1537228672809129301ul)
        {
            aaad();
        }
        if ((_Bytes = _Count * 12UL) >= 0x1000L)
        {
            _Ptr = aaop(_Bytes);
        }
        else
        {
            _Ptr = (_Bytes != 0L) ? @new(_Bytes) : ((void*) 0L);
        }
        return (WpfDialogID*) _Ptr;
    }
    internal static unsafe WpfDialogID* PassThroughDialogAddressB(WpfDialogID* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// The exact-args tag only selects this overload; just the pointer is stored.
    /// </summary>
    internal static unsafe TupleFirst* ConstructTupleFirst(TupleFirst* tuple, _Exact_args_t exactArgs, WpfDialogID* _This_arg)
    {
        *(WpfDialogID**)tuple = _This_arg;
        return tuple;
    }
    internal static unsafe NodeRecord** AssignNodeRecordPointerC(NodeRecord** _Location, NodeRecord** _Source)
    {
        *(long*)_Location = *(long*)_Source;
        return _Location;
    }
    internal static unsafe TupleSecond* ConstructTupleSecond(TupleSecond* tuple, _Exact_args_t exactArgs, ItemRef* _This_arg)
    {
        *(ItemRef**)tuple = _This_arg;
        return tuple;
    }
    internal static unsafe ListRecord** PassThroughListRecordPtrD(ListRecord** _Arg)
    {
        return _Arg;
    }
    internal static unsafe ListRecord** AssignListRecordPointerC(ListRecord** _Location, ListRecord** _Source)
    {
        *(long*)_Location = *(long*)_Source;
        return _Location;
    }
    /// <summary>
    /// Gives the byte count for dialog IDs, under the same guard as AllocateDialogArray; 5 IDs give
    /// 60 bytes.
    /// </summary>
    internal static ulong GetDialogAllocBytes(ulong _Count)
    {
        if (_Count > 1537228672809129301ul)
        {
            aaad();
        }
        return _Count * 12UL;
    }
    internal static unsafe WpfDialogID* PassThroughDialogAddressC(WpfDialogID* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Stores the pointer in the holder's first word and returns the holder for chaining.
    /// </summary>
    internal static unsafe SizedBlock04* SetAzwPointer(SizedBlock04* holder, WpfDialogID* _Arg)
    {
        *(WpfDialogID**)holder = _Arg;
        return holder;
    }
    internal static unsafe SizedBlock22* SetAzxPointer(SizedBlock22* holder, ItemRef* _Arg)
    {
        *(ItemRef**)holder = _Arg;
        return holder;
    }
    /// <summary>
    /// Reads back what SetTupleFirst, SetTupleFirstThis or ConstructTupleFirst stored.
    /// GetTupleSecond does the same for ItemRef tuples.
    /// </summary>
    internal static unsafe WpfDialogID* GetTupleFirst(TupleFirst* _Tuple)
    {
        return *(WpfDialogID**)_Tuple;
    }
    internal static unsafe ItemRef* GetTupleSecond(TupleSecond* _Tuple)
    {
        return *(ItemRef**)_Tuple;
    }
    internal static unsafe TupleFirst* PassThroughTupleFirstB(TupleFirst* _Val)
    {
        return _Val;
    }
    internal static unsafe TupleSecond* PassThroughTupleSecondB(TupleSecond* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Returns null for any counter and type, without reading either argument.
    /// </summary>
    internal static unsafe void* ReturnNullTypeInfo(_Ref_count_base* counter, type_info* typeInfo)
    {
        return null;
    }
    internal static unsafe ConstructTag* PassThroughConstructTag(ConstructTag* tag, _Exact_args_t exactArgs)
    {
        return tag;
    }
    internal static unsafe void NoOpRefCount(_Ref_count_base* counter)
    {
    }
    internal static unsafe bool* PassThroughBoolPtr(bool* _Arg)
    {
        return _Arg;
    }
    internal static unsafe piecewise_construct_t* PassThroughPiecewiseTag(piecewise_construct_t* _Arg)
    {
        return _Arg;
    }
    internal static unsafe ConstructTag* PassThroughConstructTagB(ConstructTag* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Gives the byte count for 56-byte node records, under the AllocateNodeRecords limit; 3
    /// records give 168.
    /// </summary>
    internal static ulong GetNodeAllocBytes(ulong _Count)
    {
        if (_Count > 329406144173384850ul)
        {
            aaad();
        }
        return _Count * 56UL;
    }
    internal static unsafe _Zero_then_variadic_args_t* PassThroughZeroArgsTag(_Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }
    internal static unsafe ConstructTag* PassThroughConstructTagC(ConstructTag* _Arg)
    {
        return _Arg;
    }
    internal static unsafe int* PassThroughIntPtr(int* _Arg)
    {
        return _Arg;
    }
    internal static unsafe sbyte* PassThroughSBytePtr(sbyte* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Swaps two single bytes through a temporary.
    /// </summary>
    internal static unsafe void SwapSBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte tmp;
        tmp = *(sbyte*)_Left;
        *(sbyte*)_Left = *(sbyte*)_Right;
        *(sbyte*)_Right = tmp;
    }
    /// <summary>
    /// Gives the byte count for 32-byte entries by shifting left by 5, under the same limit as
    /// AllocateNodeArray; 4 entries give 128.
    /// </summary>
    internal static ulong GetIteratorAllocBytes(ulong _Count)
    {
        if (_Count > 576460752303423487ul)
        {
            aaad();
        }
        return _Count << 5;
    }
    internal static unsafe void NoOpIteratorBase(_Iterator_base0* iterator, void* owner)
    {
    }
    /// <summary>
    /// Returns _Where unchanged and reads neither the size nor the tag. The caller supplies the
    /// storage and is responsible for its size.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, ce.__clr_placement_new_t tag)
    {
        return _Where;
    }
    /// <summary>
    /// Zeroes the first 8-byte word, after which IsFunctionEmpty reports true for the same object.
    /// </summary>
    internal static unsafe boost.function_base* ClearFunctionBase(boost.function_base* _Left)
    {
        *(long*)_Left = 0L;
        return _Left;
    }
    internal static unsafe bool IsFunctionEmpty(boost.function_base* _Left)
    {
        return *(long*)_Left == 0L;
    }
    /// <summary>
    /// Tests bit 0 of the first word, so a stored value of 0x11 has the flag and 0x10 does not. An
    /// object cleared by ClearFunctionBase never has it.
    /// </summary>
    internal static unsafe bool HasFunctionFlag(boost.function_base* _Left)
    {
        return (((byte)(*(ulong*)_Left)) & 1) != 0;
    }
    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal static unsafe INativeHandlerForWpfICommand* GetNullHandler(IDialogControllerData* _Left)
    {
        return null;
    }
    /// <summary>
    /// Forwards to NativeFlushDumpStream and returns the same stream so calls can be chained.
    /// </summary>
    internal static unsafe Dormerio.Diagnostic.DumpStream* FlushDumpStream(Dormerio.Diagnostic.DumpStream* _Pvector)
    {
        NativeFlushDumpStream(_Pvector);
        return _Pvector;
    }
    internal static unsafe char* PassThroughCharPtr(char* p)
    {
        return p;
    }
    /// <summary>
    /// Returns 1 whatever timeout is passed, and leaves *result untouched.
    /// </summary>
    internal static unsafe int ReturnSyncSuccess(CSyncObject* syncObject, int timeout, int* result)
    {
        return 1;
    }
    internal static unsafe void UnlockSingleLock(CSingleLock* _Pmtx)
    {
        NativeUnlockSingleLock(_Pmtx);
    }
    /// <summary>
    /// Exposes hqy as an unsigned value through an explicit cast, with no range check.
    /// </summary>
    internal static unsafe uint GetManagerFlags(CWPFDialogsManager* manager)
    {
        return (uint)manager->hqy;
    }
    internal static unsafe WindowHandle* GetManagerWindow(CWPFDialogsManager* manager)
    {
        return manager->hqx;
    }
    /// <summary>
    /// Sets hqw to true. None of these helpers resets it, so IsManagerDirty keeps reporting true
    /// after the first call unless other code clears hqw.
    /// </summary>
    internal static unsafe void MarkManagerDirty(CWPFDialogsManager* manager)
    {
        manager->hqw = true;
    }
    internal static unsafe bool IsManagerDirty(CWPFDialogsManager* manager)
    {
        return manager->hqw;
    }
    internal static unsafe void DestroyToolbarItemA(NativeBlock24A* _Left)
    {
        acnw((IteratorArt*) _Left);
    }
    internal static unsafe void DestroyToolbarItemB(NativeBlock24B* _Left)
    {
        acnu((IteratorArs*) _Left);
    }
    internal static unsafe void DestroyToolbarItemC(NativeBlock24C* _Left)
    {
        acns((IteratorArr*) _Left);
    }
    internal static unsafe void DestroyToolbarItemD(NativeBlock24D* _Left)
    {
        acnq((IteratorArq*) _Left);
    }
    internal static unsafe void DestroyToolbarItemE(NativeBlock24E* _Left)
    {
        acno((IteratorArp*) _Left);
    }
    internal static unsafe void DestroyToolbarItemF(NativeBlock24F* _Left)
    {
        acnm((IteratorAro*) _Left);
    }
    internal static unsafe void DestroyToolbarItemG(NativeBlock24G* _Left)
    {
        acnk((IteratorArn*) _Left);
    }
    internal static unsafe void DestroyToolbarItemH(NativeBlock24H* _Left)
    {
        acni((IteratorArm*) _Left);
    }
    internal static unsafe void DestroyToolbarItemI(NativeBlock24I* _Left)
    {
        acni((IteratorArm*) _Left);
    }
    internal static unsafe void DestroyToolbarItemJ(NativeBlock24J* _Left)
    {
        acng((IteratorArl*) _Left);
    }
    internal static unsafe void DestroyToolbarItemK(NativeBlock24K* _Left)
    {
        acne((IteratorArk*) _Left);
    }
    internal static unsafe void DestroyToolbarItemL(NativeBlock24L* _Left)
    {
        acnc((IteratorArj*) _Left);
    }
    internal static unsafe void DestroyToolbarItemM(NativeBlock24M* _Left)
    {
        acnk((IteratorArn*) _Left);
    }
    /// <summary>
    /// Takes no action with any of its arguments.
    /// </summary>
    internal static unsafe void NoOpToolbarAttach(CWPFToolbarManager* manager, WindowHandle* hostWindow, ViewFrames.IVFrame* viewFrame, ViewFrames.IVFrameZoomStackWrapper* viewFrameZoomStack)
    {
    }
    /// <summary>
    /// Returns 0, and SetToolbarZoom discards its height, so a value set through one is never
    /// returned by the other.
    /// </summary>
    internal static unsafe double GetToolbarZoom(CWPFToolbarManager* manager)
    {
        return 0d;
    }
    internal static unsafe void SetToolbarZoom(CWPFToolbarManager* manager, double height)
    {
    }
}
