/*
 * Wraps two kinds of native tree objects, a TreeLink and a TreeRoot, in owner classes that delete
 * the held object when it is replaced, reset or disposed. Both classes follow one pattern:
 * Reset(ptr) adopts a new pointer after destroying the old one, GetPointer lends the pointer
 * without giving up ownership, and Dispose or the finalizer tears the object down. Teardown calls
 * the matching Module1 destroy routine and then Module1.delete. Each owner starts empty, so
 * disposing one that never received a pointer does nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

/// <summary>
/// Owns a native tree link and deletes it when it is reset or disposed.
/// </summary>
internal unsafe class NativeAphOwner : IDisposable
{
    /// <summary>
    /// The single owned native link; null means nothing is owned.
    /// </summary>
    std2.TreeLink* m_ptr;

    public NativeAphOwner()
    {
        m_ptr = null;
    }

    ~NativeAphOwner()
    {
        // Finalizer path: the owner was never disposed, so the native link is still deleted here.
        Dispose(false);
    }

    #region disposer
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseManagedResources();
        }
        else
        {
            ReleaseUnmanagedResources();
        }
    }

    public void Dispose()
    {
        // Dispose(true) releases the link and nulls the pointer, so a second Dispose finds nothing
        // to delete.
        Dispose(true);

        // The link is already gone, so the finalizer is switched off.
        GC.SuppressFinalize(this);

        // Keeps this object reachable until Dispose returns, so its finalizer cannot run while the
        // release is still in progress.
        GC.KeepAlive(this);
    }

    private void ReleaseManagedResources()
    {
        std2.TreeLink* current = m_ptr;
        if (current != null)
        {
            // Teardown runs the node destroy routine first and only then frees the memory;
            // reversing the two calls would touch freed memory.
            Module1.DestroyTreeNodeBase((std2.TreeNodeBase*)current);
            Module1.delete((void*)current, 64ul);
        }
        // Clearing the pointer turns a later Dispose or Reset into a no-op instead of a second
        // delete of the same link.
        m_ptr = null;
    }

    private void ReleaseUnmanagedResources()
    {
        std2.TreeLink* current = m_ptr;
        if (current != null)
        {
            Module1.DestroyTreeNodeBase((std2.TreeNodeBase*)current);
            Module1.delete((void*)current, 64ul);
        }

        // Keeps the owner alive until the release above has finished.
        GC.KeepAlive(this);
    }
    #endregion

    /// <summary>
    /// Only lends the pointer: the owner still deletes it later, so callers must not free it
    /// themselves.
    /// </summary>
    public std2.TreeLink* GetPointer()
    {
        return m_ptr;
    }

    /// <summary>
    /// Takes ownership of ptr. Passing the pointer already held does nothing, so a link still in
    /// use is not deleted; any other value deletes the current link first. Example: holding A,
    /// Reset(B) destroys A and keeps B, and a second Reset(B) leaves B untouched.
    /// </summary>
    public void Reset(std2.TreeLink* ptr)
    {
        std2.TreeLink* current = m_ptr;
        if (ptr != current)
        {
            if (current != null)
            {
                Module1.DestroyTreeNodeBase((std2.TreeNodeBase*)current);
                Module1.delete((void*)current, 64ul);
            }
            m_ptr = ptr;
        }
    }

    public void Reset()
    {
        // Deletes the held link and leaves the owner empty.
        Reset(null);
    }
}

/// <summary>
/// Owns a native tree root and deletes it when it is reset or disposed.
/// </summary>
internal unsafe class NativeApiOwner : IDisposable
{
    /// <summary>
    /// Same ownership rules as NativeAphOwner, but for a TreeRoot, which is destroyed through
    /// DestroyTreeNodeHead instead of DestroyTreeNodeBase.
    /// </summary>
    std2.TreeRoot* m_ptr;

    public NativeApiOwner()
    {
        m_ptr = null;
    }

    ~NativeApiOwner()
    {
        Dispose(false);
    }

    #region disposer
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseManagedResources();
        }
        else
        {
            ReleaseUnmanagedResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);

        GC.SuppressFinalize(this);

        GC.KeepAlive(this);
    }

    private void ReleaseManagedResources()
    {
        std2.TreeRoot* current = m_ptr;
        if (current != null)
        {
            Module1.DestroyTreeNodeHead((std2.TreeNodeHead*)current);
            Module1.delete((void*)current, 64ul);
        }
        // Nulling the pointer keeps a repeated Dispose or Reset from deleting the root twice.
        m_ptr = null;
    }

    private void ReleaseUnmanagedResources()
    {
        std2.TreeRoot* current = m_ptr;
        if (current != null)
        {
            Module1.DestroyTreeNodeHead((std2.TreeNodeHead*)current);
            Module1.delete((void*)current, 64ul);
        }

        GC.KeepAlive(this);
    }
    #endregion

    public std2.TreeRoot* GetPointer()
    {
        return m_ptr;
    }

    /// <summary>
    /// Adopts ptr; the pointer already held is ignored, and any other value releases the current
    /// root first.
    /// </summary>
    public void Reset(std2.TreeRoot* ptr)
    {
        std2.TreeRoot* current = m_ptr;
        if (ptr != current)
        {
            if (current != null)
            {
                Module1.DestroyTreeNodeHead((std2.TreeNodeHead*)current);
                Module1.delete((void*)current, 64ul);
            }
            m_ptr = ptr;
        }
    }

    public void Reset()
    {
        Reset(null);
    }
}
