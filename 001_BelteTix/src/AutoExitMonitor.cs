using System.Threading;

///	<remarks>
///
/// Encapsulate the handling of threadsafe lock
///
/// Helper to always be threadsafe
///
/// Not using Lock (or variant) because IDosposable with return; did not yield the desired results.
///
/// </remarks>
class AutoExitMonitor: System.IDisposable
{
    object m_LockedResource;

    public AutoExitMonitor(object resourceToLock)
    {
        // The lock is taken before the field is stored, so if Enter throws, Dispose has no lock to
        // release.
        Monitor.Enter(resourceToLock);

        m_LockedResource = resourceToLock;
    }

    public void Dispose()
    {
        // Dispose must run on the thread that entered, and only once, or Exit throws.
        Monitor.Exit(m_LockedResource);
    }
}
