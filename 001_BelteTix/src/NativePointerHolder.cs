/*
 * Holds at most one std2.NativeBuffer pointer and releases it when it is replaced or disposed.
 * Releasing means passing it, cast to std2.NativeBase*, to Module1.abci and then to Module1.delete
 * with size 64. Reset swaps in a new pointer, Dispose releases the pointer and clears the field,
 * and the finalizer releases it when Dispose was never called.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

// [h] this is a managed replacement for cli::auto_ptr<T>
internal unsafe class NativePointerHolder : IDisposable
{
    /// <summary>
    /// A null value means nothing is held. GetPointer returns it and keeps holding it.
    /// </summary>
    std2.NativeBuffer* m_ptr;

    void onDispose()
    {
        std2.NativeBuffer* ptr = m_ptr;
        if (ptr != null)
        {
            Module1.abci((std2.NativeBase*)ptr);

            // [m] imitate implicit destructor call
            Module1.delete(ptr, 64uL);
        }

        // [m] mock the operator=(0)
        m_ptr = null;
    }

    void onFinalize()
    {
        std2.NativeBuffer* ptr = m_ptr;
        if (ptr != null)
        {
            Module1.abci((std2.NativeBase*)ptr);

            // [m] imitate implicit destructor call
            Module1.delete(ptr, 64uL);
        }

        GC.KeepAlive(this);
    }

    ~NativePointerHolder()
    {
        Dispose(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool pIsDisposing)
    {
        if (pIsDisposing)
        {
            onDispose();
        }
        else
        {
            onFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Dispose has already released the pointer, so the finalizer must not release it a second
        // time.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    // [h] replace the auto-generated ctor, we can default-construct the auto_ptr
    public NativePointerHolder()
    {
        m_ptr = null;
    }

    public std2.NativeBuffer* GetPointer()
    {
        return m_ptr;
    }

    // [h] (see std::auto_ptr<T>::reset)
    public void Reset(std2.NativeBuffer* ptr)
    {
        std2.NativeBuffer* item = m_ptr;
        // Resetting to the pointer already held does nothing, so the call cannot release a pointer
        // the caller wants kept.
        if (ptr != item)
        {
            std2.NativeBuffer* ptr2 = item;
            if (ptr2 != null)
            {
                Module1.abci((std2.NativeBase*)ptr2);
                Module1.delete(ptr2, 64uL);
            }

            m_ptr = ptr;
        }
    }

    public void Reset()
    {
        Reset(null);
    }
}
