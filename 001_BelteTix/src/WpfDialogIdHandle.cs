/*
 * Owns a native WpfDialogID pointer and frees it with Module1.delete when the handle is disposed,
 * finalized or given a new pointer through Reset. It uses the same Dispose(bool) split between
 * explicit disposal and finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

internal class WpfDialogIdHandle : IDisposable
{
    unsafe private WpfDialogID* m_ptr;

    unsafe private void ReleasePointer()
    {
        Module1.delete((void*)m_ptr, 12ul);
        // Clearing the field leaves the handle empty after explicit disposal.
        m_ptr = null;
    }

    unsafe private void ReleasePointerOnFinalize()
    {
        Module1.delete((void*)m_ptr, 12ul);
        GC.KeepAlive(this);
    }

    ~WpfDialogIdHandle()
    {
        Dispose(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        if (disposing)
        {
            this.ReleasePointer();
        }
        else
        {
            this.ReleasePointerOnFinalize();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Stops the finalizer from freeing the pointer a second time after Dispose().
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    unsafe public WpfDialogIdHandle()
    {
        m_ptr = null;
    }

    unsafe public WpfDialogID* GetPointer()
    {
        return m_ptr;
    }

    unsafe public void Reset(WpfDialogID* ptr)
    {
        WpfDialogID* oldptr = m_ptr;
        // A reset to the pointer already held is skipped, so the live object is not freed.
        if (ptr != oldptr)
        {
            Module1.delete((void*)oldptr, 12ul);
            m_ptr = ptr;
        }
    }
}
