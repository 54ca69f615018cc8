// Stand-in for the host's IProgressNotifierWrapper interface (global namespace): the disposable progress
// notifier that 004's ProgressNotifierWrapper implements. No other member is used.
using System;

public interface IProgressNotifierWrapper : IDisposable
{
}
