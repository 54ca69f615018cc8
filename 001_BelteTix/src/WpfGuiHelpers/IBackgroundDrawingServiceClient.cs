using System;

namespace WpfGuiHelpers
{
    /// <summary>
    /// A drawer whose drawing BackgroundDrawingService runs on its worker thread. The client draws
    /// into the service's cached device context and returns the callback that shows the result on
    /// the GUI thread.
    /// </summary>
    public interface IBackgroundDrawingServiceClient
    {
        Action<IntPtr> DoBackgroundDrawing(IntPtr TemporaryBitmapCacheDC, int width, int height);
    }
}
