using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WpfGuiHelpers
{
    public partial class BackgroundDrawingService
    {
        /// <summary>
        /// Queues a drawing of the client at the given size. A client that is still waiting keeps
        /// its place and takes the newer size. The result is shown on the thread of the first request.
        /// </summary>
        public static void RequestDrawing(IBackgroundDrawingServiceClient client, int width, int height)
        {
            ensureStarted();
            lock (m_pRequestsAccessSpinLock)
            {
                DrawingRequest request;
                if (!m_DrawingRequestsRegistry.TryGetValue(client, out request))
                {
                    request = new DrawingRequest();
                    m_DrawingRequestsRegistry.Add(client, request);
                    m_DrawingRequestsQueue.Add(client);
                }
                request.Width = width;
                request.Height = height;
            }
            m_pWorkItemsAvailableEvent.Set();
        }

        // Runs on the GUI thread: the worker starts with the first request.
        private static void ensureStarted()
        {
            if (m_pBackgroundWorker != null)
                return;
            m_DrawingRequestsRegistry = new Dictionary<IBackgroundDrawingServiceClient, DrawingRequest>();
            m_DrawingRequestsQueue = new List<IBackgroundDrawingServiceClient>();
            // The boxed lock guards the registry and the queue.
            m_pRequestsAccessSpinLock = new SpinLock(false);
            m_pWorkItemsAvailableEvent = new AutoResetEvent(false);
            m_pGuiThreadDispatcher = Dispatcher.CurrentDispatcher;
            m_pBackgroundWorker = new BackgroundWorker();
            m_pBackgroundWorker.DoWork += new DoWorkEventHandler(doWork);
            m_pBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Draws the queued requests one after the other into the shared bitmap cache. Each result is
        /// shown synchronously on the GUI thread, so the cache is not drawn over while it is copied.
        /// </summary>
        private static void doWork(object sender, DoWorkEventArgs e)
        {
            for (;;)
            {
                m_pWorkItemsAvailableEvent.WaitOne();
                for (;;)
                {
                    IBackgroundDrawingServiceClient client;
                    int width, height;
                    lock (m_pRequestsAccessSpinLock)
                    {
                        if (m_DrawingRequestsQueue.Count == 0)
                            break;
                        client = m_DrawingRequestsQueue[0];
                        m_DrawingRequestsQueue.RemoveAt(0);
                        DrawingRequest request = m_DrawingRequestsRegistry[client];
                        m_DrawingRequestsRegistry.Remove(client);
                        width = request.Width;
                        height = request.Height;
                    }
                    IntPtr cacheDC = prepareBitmapCache(width, height);
                    Action<IntPtr> showResult = client.DoBackgroundDrawing(cacheDC, width, height);
                    if (showResult != null)
                        m_pGuiThreadDispatcher.Invoke(showResult, cacheDC);
                }
            }
        }

        /// <summary>
        /// The cache bitmap is made again only when the size changes.
        /// </summary>
        private static unsafe IntPtr prepareBitmapCache(int width, int height)
        {
            if (m_pTemporaryBitmapCacheDC == null)
                m_pTemporaryBitmapCacheDC = Module1.CreateCompatibleCDC();
            if (m_pTemporaryBitmapCacheSize == null)
            {
                m_pTemporaryBitmapCacheSize = (CSize*)Module1.@new(8ul);
                *(long*)m_pTemporaryBitmapCacheSize = 0;
            }
            int* size = (int*)m_pTemporaryBitmapCacheSize;
            if (m_pTemporaryBitmapCache == null || size[0] != width || size[1] != height)
            {
                if (m_pTemporaryBitmapCache != null)
                    Module1.DeleteCBitmap(m_pTemporaryBitmapCacheDC, m_pTemporaryBitmapCache);
                m_pTemporaryBitmapCache = Module1.CreateCBitmapInDC(m_pTemporaryBitmapCacheDC, width, height);
                size[0] = width;
                size[1] = height;
            }
            return new IntPtr(m_pTemporaryBitmapCacheDC);
        }
    }

    public partial class BitmapFileDrawer
    {
        /// <summary>
        /// Draws the picture for an image. With background drawing the first picture comes from
        /// BackgroundDrawingService: the default image is shown until the service reports back, and
        /// its report (drawCachedBitmap) copies the drawn picture in. Later pictures are drawn here.
        /// Nothing is drawn while the image is switched off.
        /// </summary>
        public virtual unsafe bool DrawItem(IntPtr pDestinationDC, int width, int height, Image pImageToDraw)
        {
            if (!m_DisplayImage)
                return false;
            if (m_TemporaryBitmapCacheDC != IntPtr.Zero)
            {
                Module1.CopyCDC((CDC*)pDestinationDC.ToPointer(), (CDC*)m_TemporaryBitmapCacheDC.ToPointer(), width, height);
                m_bInitialBackgroundDrawingWasCompleted = true;
            }
            else if (m_IsBackgroundDrawing && !m_bInitialBackgroundDrawingWasCompleted)
            {
                BackgroundDrawingService.RequestDrawing(this, width, height);
                DrawDefaultImage((CDC*)pDestinationDC.ToPointer(), width, height);
            }
            else if (!DrawToDC(pDestinationDC, width, height))
            {
                DrawDefaultImage((CDC*)pDestinationDC.ToPointer(), width, height);
            }
            return true;
        }

        /// <summary>
        /// Draws the bitmap file scaled to the size; false when there is no file or it cannot be
        /// drawn.
        /// </summary>
        protected virtual unsafe bool DrawToDC(IntPtr pDC, int width, int height)
        {
            if (String.IsNullOrEmpty(m_BitmapFileFullPath))
                return false;
            return Module1.DrawBitmapFileToDC((CDC*)pDC.ToPointer(), m_BitmapFileFullPath, width, height);
        }

        protected virtual unsafe void DrawDefaultImage(CDC* pDC, int width, int height)
        {
            Module1.DrawDefaultImageToDC(pDC, width, height);
        }
    }

    public partial class ArrayDataDrawer
    {
        /// <summary>
        /// Draws the selected range of the array data in the projection; false without data or
        /// while a drawing of this drawer is running.
        /// </summary>
        protected override unsafe bool DrawToDC(IntPtr pDC, int width, int height)
        {
            if (isDrawing || ArrayDataPtr == IntPtr.Zero)
                return false;
            isDrawing = true;
            try
            {
                return Module1.DrawArrayDataToDC((CDC*)pDC.ToPointer(), width, height, (ArrayData*)ArrayDataPtr.ToPointer(),
                                                 ArraySelectionStart, ArraySelectionEnd, AnsichtDataPtr, Projection);
            }
            finally
            {
                isDrawing = false;
            }
        }
    }
}
