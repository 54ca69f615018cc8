/*
 * Relays PropertyChanged notifications of a managed object to a native callback. The constructor
 * hands the callback pointer to a NativePointerHolder and subscribes to the object. Each change
 * then calls CommandsManagedHelper.InvokePropertyChangedDelegate with the callback and the
 * property name. Teardown, shared by Dispose and the finalizer, releases the callback through the
 * holder and unsubscribes; Dispose also disposes the holder afterwards.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace WpfGuiHelpers
{
    //=====================================================================================
    public partial class PropertyChangeToNativeForwarder : IDisposable
    {
        //=====================================================================================
        // Observes pManagedObjectToObserve and passes each property change on to the native
        // callback, which the forwarder owns from here on.
        internal unsafe PropertyChangeToNativeForwarder(INotifyPropertyChanged pManagedObjectToObserve, std2.NativeBuffer* pNativeCallback)
        {
            m_pNativeCallback = new NativePointerHolder();
            // The holder releases the callback from here on, so the caller must not release it as
            // well.
            m_pNativeCallback.Reset(pNativeCallback);
            m_pManagedObjectToObserve = pManagedObjectToObserve;
            // A null object is allowed: nothing is subscribed, and the forwarder only holds the
            // callback.
            if (m_pManagedObjectToObserve != null)
            {
                m_pManagedObjectToObserve.PropertyChanged += onPropertyChanged;
            }
        }

        //=====================================================================================
        unsafe void onPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            std2.NativeBuffer* pNativeCallback = m_pNativeCallback.GetPointer();
            // After teardown the holder returns null, so a change raised late calls nothing
            // native.
            if (pNativeCallback != null)
            {
                DormerioMVVM.DormerioExport.CommandsManagedHelper.InvokePropertyChangedDelegate(pNativeCallback, e.PropertyName);
            }
            GC.KeepAlive(this);
        }

        //=====================================================================================
        ~PropertyChangeToNativeForwarder()
        {
            Dispose(false);
        }

        //=====================================================================================
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool pIsDisposing)
        {
            if (pIsDisposing)
            {
                try
                {
                    // The finally block disposes the holder even when onDispose throws.
                    onDispose();
                }
                finally
                {
                    ((IDisposable)m_pNativeCallback).Dispose();
                }
            }
            else
            {
                onFinalize();
            }
        }

        //=====================================================================================
        public void Dispose()
        {
            Dispose(true);
            // Teardown has already run, so the finalizer is not needed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        //=====================================================================================
        void onDispose()
        {
            onFinalize();
        }

        //=====================================================================================
        void onFinalize()
        {
            // The callback is released and nulled before unsubscribing, so a change arriving
            // between the two steps finds no callback.
            m_pNativeCallback.Reset();
            if (m_pManagedObjectToObserve != null)
            {
                // Unsubscribing removes the observed object's reference to this forwarder, so the
                // object no longer keeps it alive.
                m_pManagedObjectToObserve.PropertyChanged -= onPropertyChanged;
            }

            m_pManagedObjectToObserve = null;
        }

        //=====================================================================================
        INotifyPropertyChanged m_pManagedObjectToObserve;

        //=====================================================================================
        // [h] observable also used as a function pointer wrapper internally!
        readonly NativePointerHolder m_pNativeCallback;
    }
}
