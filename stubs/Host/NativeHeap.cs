// Stand-in for the CAD host's native heap (C++ operator new/delete), shared by 001's Module1 and 004's
// marshallers: plain blocks from Marshal.AllocHGlobal/FreeHGlobal.
using System;
using System.Runtime.InteropServices;

public static unsafe class NativeHeap
{
    public static void* Alloc(ulong size) => (void*)Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 1UL));

    public static void Free(void* block)
    {
        if (block != null)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }
    }
}
