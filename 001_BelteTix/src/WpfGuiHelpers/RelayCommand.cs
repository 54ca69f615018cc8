/*
 * Implements a WPF ICommand that runs either managed delegates or native callbacks held by two
 * owner objects. When the execute owner holds a pointer, CanExecute and Execute go through the
 * native command helper and expose the parameter through CurrentParameter only while that call
 * runs. Otherwise the delegates run with the parameter cast to T. Requery notifications come from
 * CommandManager.RequerySuggested, and Dispose releases both owners, deleting any native callback
 * they hold.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace WpfGuiHelpers
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand<T> : ICommand, IDisposable
    {
        /// <summary>
        /// Used only when the execute owner holds no pointer.
        /// </summary>
        System.Action<T> _execute;
        /// <summary>
        /// Null means the command is always executable on the managed path.
        /// </summary>
        System.Predicate<T> _canExecute;
        object _currentParameter;

        /// <summary>
        /// Hold no native callback when the command relays to managed delegates.
        /// </summary>
        readonly NativeAphOwner m_pExecuteNativeCallback;
        readonly NativeApiOwner m_pCanExecuteNativeCallback;

        /// <summary>
        /// Relays to managed delegates; without canExecute the command is always executable.
        /// </summary>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            // Both owners start empty, so a command built here runs through the delegates.
            _execute = execute;
            _canExecute = canExecute;
            m_pExecuteNativeCallback = new NativeAphOwner();
            m_pCanExecuteNativeCallback = new NativeApiOwner();
        }

        public object CurrentParameter
        {
            get { return this._currentParameter; }
            private set { this._currentParameter = value; }
        }

        /// <summary>
        /// Handlers go straight to CommandManager.RequerySuggested, so WPF requeries CanExecute on
        /// its own triggers; with custom accessors this class cannot raise the event itself.
        /// </summary>
        public virtual event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        ~RelayCommand()
        {
            Dispose(false);
        }

        #region disposer
        /// <summary>
        /// Managed disposal first resets both owners and then disposes them. The nested finally
        /// blocks make each owner's Dispose run even if an earlier step throws. Because the reset
        /// has already nulled the pointers, those Dispose calls delete nothing a second time.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources_RelayCommand();
                }
                finally
                {
                    try
                    {
                        m_pCanExecuteNativeCallback.Dispose();
                    }
                    finally
                    {
                        m_pExecuteNativeCallback.Dispose();
                    }
                }
                return;
            }

            // Finalizer path: only resets the owners, which deletes their native callbacks without
            // calling their Dispose.
            ReleaseUnmanagedResources_RelayCommand();
        }

        public void Dispose()
        {
            Dispose(true);

            // Switches off the finalizer so it does not reset the owners a second time.
            System.GC.SuppressFinalize(this);

            GC.KeepAlive(this);
        }
        
        private void ReleaseManagedResources_RelayCommand()
        {
            ReleaseUnmanagedResources_RelayCommand();
        }

        private unsafe void ReleaseUnmanagedResources_RelayCommand()
        {
            m_pExecuteNativeCallback.Reset(null);
            m_pCanExecuteNativeCallback.Reset(null);

            GC.KeepAlive(this);
        }
        #endregion

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool CanExecute(object parameter)
        {
            // The native path is chosen by the execute pointer alone; a can-execute pointer
            // without an execute pointer is ignored.
            if (m_pExecuteNativeCallback.GetPointer() != null)
            {
                this._currentParameter = parameter;

                // With no native can-execute callback the command counts as executable; otherwise
                // the helper's result decides.
                bool canExecute = m_pCanExecuteNativeCallback.GetPointer() == null ||
                            DormerioMVVM.DormerioExport.CommandsManagedHelper.InvokeNonVoidDelegate(m_pCanExecuteNativeCallback.GetPointer());

                // Cleared afterwards, so CurrentParameter is null outside native calls.
                this._currentParameter = null;

                return canExecute;
            }
            
            bool ret2;
            
            // Without a predicate the command is executable and the parameter is never cast. With
            // a predicate, a parameter that is not a T, or null when T is a value type, makes the
            // cast throw.
            if (_canExecute == null)
                ret2 = true;
            else
                ret2 = _canExecute((T) parameter);
            
            GC.KeepAlive(this);

            return ret2;
        }

        public virtual unsafe void Execute(object parameter)
        {
            if (m_pExecuteNativeCallback.GetPointer() != null)
            {
                this._currentParameter = parameter;

                // Same contract as in CanExecute: the parameter is visible through
                // CurrentParameter only while this call runs.
                DormerioMVVM.DormerioExport.CommandsManagedHelper.InvokeVoidDelegate(
                m_pExecuteNativeCallback.GetPointer());

                this._currentParameter = null;
            }

            else _execute((T) parameter);
            
            // Keeps the command reachable until the call ends, so its finalizer cannot delete the
            // callbacks in the middle of a call.
            GC.KeepAlive(this);
        }
    }
}
