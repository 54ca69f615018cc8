/*
 * Supports image controls that draw through native code. BitmapFileDrawer and its subclass
 * ArrayDataDrawer keep one image's settings and raise VisualAspectsChanged whenever a setting that
 * affects the picture changes. DoBackgroundDrawing draws into the handle it is given and returns a
 * callback; when the callback is invoked, it exposes its handle in m_TemporaryBitmapCacheDC while
 * the event runs. BackgroundDrawingService holds only static state, and
 * WpfOwnerDrawFunctionSupport owns two native buffers that ClearData frees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Threading;

namespace WpfGuiHelpers
{
    public partial class BackgroundDrawingService
    {
        /// <summary>
        /// Holds the size of one drawing request.
        /// </summary>
        private class DrawingRequest
        {
            private int width;
            private int height;

            public int Width
            {
                get { return width; }
                set { width = value; }
            }

            public int Height
            {
                get { return height; }
                set { height = value; }
            }
        }

        /// <summary>
        /// All of these fields are static, so every instance shares one registry, queue and cache,
        /// and the dictionary keeps at most one DrawingRequest per client.
        /// </summary>
        private static Dictionary<IBackgroundDrawingServiceClient, DrawingRequest> m_DrawingRequestsRegistry;
        private static List<IBackgroundDrawingServiceClient> m_DrawingRequestsQueue;
        private static BackgroundWorker m_pBackgroundWorker;
        private static ValueType m_pRequestsAccessSpinLock;
        private static AutoResetEvent m_pWorkItemsAvailableEvent;
        /// <summary>
        /// The cache pointers start as null.
        /// </summary>
        private static unsafe CBitmap* m_pTemporaryBitmapCache = null;
        private static unsafe CDC* m_pTemporaryBitmapCacheDC = null;
        private static unsafe CSize* m_pTemporaryBitmapCacheSize = null;
        private static Dispatcher m_pGuiThreadDispatcher;
    }

    public partial class BitmapFileDrawer : IDormerioImageDrawer, IBackgroundDrawingServiceClient
    {
        private String m_BitmapFileFullPath;
        private IntPtr m_TemporaryBitmapCacheDC;
        private Boolean m_DisplayImage;
        private Boolean m_IsBackgroundDrawing;
        private Boolean m_bInitialBackgroundDrawingWasCompleted;

        public virtual event Action VisualAspectsChanged;

        protected virtual void RaiseVisualAspectsChanged()
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null delegate to invoke.
            Action handler = VisualAspectsChanged;

            if (handler != null)
                handler();
        }

        /// <summary>
        /// The handle is stored only while the handlers run and is reset to IntPtr.Zero afterwards,
        /// so at any other time the field is zero.
        /// </summary>
        private void drawCachedBitmap(IntPtr TemporaryBitmapCacheDC)
        {
            m_TemporaryBitmapCacheDC = TemporaryBitmapCacheDC;
            RaiseVisualAspectsChanged();
            m_TemporaryBitmapCacheDC = IntPtr.Zero;
        }

        /// <summary>
        /// A new drawer starts with the image shown, no background drawing and no background
        /// drawing completed yet.
        /// </summary>
        public BitmapFileDrawer()
        {
            m_DisplayImage = true;
            m_IsBackgroundDrawing = false;
            m_bInitialBackgroundDrawingWasCompleted = false;
        }

        public void SetBitmapFile(String bitmapFileFullPath)
        {
            m_BitmapFileFullPath = bitmapFileFullPath;
            RaiseVisualAspectsChanged();
        }

        public virtual String GetBitmapFile()
        {
            return m_BitmapFileFullPath;
        }

        public void DisplayImage(bool displayImage)
        {
            m_DisplayImage = displayImage;
            RaiseVisualAspectsChanged();
        }

        /// <summary>
        /// Unlike the other setters, this one raises no event.
        /// </summary>
        public void BackgroundDrawing(bool isBackgroundDrawing)
        {
            m_IsBackgroundDrawing = isBackgroundDrawing;
        }

        /// <summary>
        /// If DrawToDC reports failure, the default image is drawn into the same handle at the same
        /// size. The returned delegate is drawCachedBitmap bound to this instance, for the caller
        /// to invoke with a handle later.
        /// </summary>
        public virtual unsafe Action<IntPtr> DoBackgroundDrawing(IntPtr TemporaryBitmapCacheDC, int width, int height)
        {
            CDC* pTemporaryBitmapCacheDC = (CDC*)TemporaryBitmapCacheDC.ToPointer();

            if (!DrawToDC(TemporaryBitmapCacheDC, width, height))
                DrawDefaultImage(pTemporaryBitmapCacheDC, width, height);

            return new Action<IntPtr>(drawCachedBitmap);
        }
    }


    public partial class ArrayDataDrawer : BitmapFileDrawer
    {
        public ArrayDataDrawer() : base()
        {
            isDrawing = false;
        }

        /// <summary>
        /// All fields are written before the event, so handlers see a complete set; the
        /// four-argument overload below sets AnsichtDataPtr to IntPtr.Zero.
        /// </summary>
        public void SetParams(int arraySelectionStart, int arraySelectionEnd, IntPtr arrayData, IntPtr ansichtData, int projection)
        {
            ArraySelectionStart = arraySelectionStart;
            ArraySelectionEnd = arraySelectionEnd;
            ArrayDataPtr = arrayData;
            AnsichtDataPtr = ansichtData;
            Projection = projection;
            RaiseVisualAspectsChanged();
        }

        public void SetParams(int arraySelectionStart, int arraySelectionEnd, IntPtr arrayData, int projection)
        {
            ArraySelectionStart = arraySelectionStart;
            ArraySelectionEnd = arraySelectionEnd;
            ArrayDataPtr = arrayData;
            AnsichtDataPtr = IntPtr.Zero;
            Projection = projection;
            RaiseVisualAspectsChanged();
        }

        private int ArraySelectionStart;
        private int ArraySelectionEnd;
        private int Projection;
        private IntPtr ArrayDataPtr;
        private IntPtr AnsichtDataPtr;
        private Boolean isDrawing;
    }


    public class WpfOwnerDrawFunctionSupport : IDisposable
    {
        /// <summary>
        /// Allocates 8 bytes through Module1.@new and zeroes them as one 64-bit value; ClearData
        /// frees the same 8 bytes.
        /// </summary>
        public unsafe WpfOwnerDrawFunctionSupport()
        {
            m_pOwnerDrawFunctions = null;
            m_pOwnerDrawFunctions = (REDRAWFUNCTION*)Module1.@new(8ul);
            *(long*)m_pOwnerDrawFunctions = 0;
            m_NemBinaryRawData = null;
        }

        ~WpfOwnerDrawFunctionSupport()
        {
            Dispose(false);
        }

        /// <summary>
        /// Frees both buffers and sets both fields to null; it runs both from Dispose and from the
        /// finalizer.
        /// </summary>
        public unsafe void ClearData()
        {
            Module1.delete((void*)m_pOwnerDrawFunctions, 8ul);
            Module1.aowx((void*)m_NemBinaryRawData);
            m_pOwnerDrawFunctions = null;
            m_NemBinaryRawData = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches do the same thing, so explicit disposal and finalization free the
            // native memory alike.
            if (disposing)
            {
                ClearData();
            }
            else
            {
                ClearData();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose keeps the finalizer from running
            // ClearData a second time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        public unsafe REDRAWFUNCTION* m_pOwnerDrawFunctions;
        public unsafe float* m_NemBinaryRawData;
    }

}
