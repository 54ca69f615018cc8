/*
 * Wraps a native std2.BbmHandle or std2.BbnHandle pointer in a disposable managed object that owns
 * it. Whatever pointer is held is first cleared with the matching Module1 ClearAndFree call and
 * then freed with Module1.delete. Dispose() and the finalizer both go through Dispose(bool), which
 * takes the path that nulls the field on explicit disposal and the path that leaves it during
 * finalization. Reset swaps in a new pointer and frees the old one, so each instance owns at most
 * one native object at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using std2;

internal class BbmHandle : IDisposable
{
    /// <summary>
    /// The owned native object; null means nothing is held, and every release path then skips the
    /// clear-and-free.
    /// </summary>
    unsafe private std2.BbmHandle* m_ptr;

    unsafe private void ReleasePointer()
    {
        std2.BbmHandle* ptr = m_ptr;
        if (ptr != null)
        {
            Module1.ClearAndFreeBbm(ptr);
            Module1.delete((void*)ptr, 16ul);
        }
        // Nulling the field makes a second Dispose() call a no-op instead of freeing the same
        // block twice.
        m_ptr = null;
    }

    unsafe private void ReleasePointerOnFinalize()
    {
        std2.BbmHandle* ptr = m_ptr;
        if (ptr != null)
        {
            Module1.ClearAndFreeBbm(ptr);
            Module1.delete((void*)ptr, 16ul);
        }
        // Keeps this object reachable until the native free has finished.
        GC.KeepAlive(this);
    }

    ~BbmHandle()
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
        // The native object is already freed, so the finalizer must not run and release it again.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    unsafe public BbmHandle()
    {
        m_ptr = null;
    }

    unsafe public void Reset(std2.BbmHandle* ptr)
    {
        std2.BbmHandle* oldptr = m_ptr;
        // Passing the pointer already held does nothing, so the object in use is never freed. For
        // example, calling Reset(p) twice keeps p alive.
        if (ptr != oldptr)
        {
            if (oldptr != null)
            {
                Module1.ClearAndFreeBbm(oldptr);
                Module1.delete((void*)oldptr, 16ul);
            }
            m_ptr = ptr;
        }
    }

    unsafe public void Reset()
    {
        // Frees the held object and leaves the handle empty, but unlike Dispose() the handle can
        // still take a new pointer afterwards.
        Reset(null);
    }
}

internal class BbnHandle : IDisposable
{
    unsafe private std2.BbnHandle* m_ptr;

    unsafe private void ReleasePointer()
    {
        std2.BbnHandle* ptr = m_ptr;
        if (ptr != null)
        {
            Module1.ClearAndFreeBbn(ptr);
            Module1.delete((void*)ptr, 16ul);
        }
        m_ptr = null;
    }

    unsafe private void ReleasePointerOnFinalize()
    {
        std2.BbnHandle* ptr = m_ptr;
        if (ptr != null)
        {
            Module1.ClearAndFreeBbn(ptr);
            Module1.delete((void*)ptr, 16ul);
        }
        GC.KeepAlive(this);
    }

    ~BbnHandle()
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
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    unsafe public BbnHandle()
    {
        m_ptr = null;
    }

    unsafe public std2.BbnHandle* GetPointer()
    {
        // Returns the raw pointer without giving up ownership. It stays valid only until the next
        // Reset or disposal.
        return m_ptr;
    }

    unsafe public void Reset(std2.BbnHandle* ptr)
    {
        std2.BbnHandle* oldptr = m_ptr;
        if (ptr != oldptr)
        {
            if (oldptr != null)
            {
                Module1.ClearAndFreeBbn(oldptr);
                Module1.delete((void*)oldptr, 16ul);
            }
            m_ptr = ptr;
        }
    }

    unsafe public void Reset()
    {
        Reset(null);
    }
}
