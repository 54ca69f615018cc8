// Stand-in for the global functions of the host's mixed-mode dialogs module (the holder class ObvoNia_WPFDialogs,
// the same role as 001's Module1): C++ operator new/delete over the shared native heap, and the constructor of
// the native LRUListDataNative.
internal static unsafe class ObvoNia_WPFDialogs
{
    internal static void* @new(ulong size) => NativeHeap.Alloc(size);

    internal static void @delete(void* block, ulong size) => NativeHeap.Free(block);

    internal static void @delete(void* block) => NativeHeap.Free(block);

    // In place, as the native constructor: no vtable in the stand-in, an empty list, disabled, m_MaxListSize 0.
    internal static LRUListDataNative* ConstructLRUListDataNative(LRUListDataNative* self)
    {
        *self = default(LRUListDataNative);
        return self;
    }
}
