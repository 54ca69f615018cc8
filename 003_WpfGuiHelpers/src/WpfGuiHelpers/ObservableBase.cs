using System.Runtime.CompilerServices;
using System.Threading;
using ObvoNia.MVVM;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Base of the control property holders and view models: raises PropertyChanged for a name or,
    /// without one, for the calling property. When a change is not to be told immediately, it is
    /// posted to the current synchronization context (on the WPF thread, its dispatcher), so bindings
    /// read the value after the caller has finished; with no context it is told at once.
    /// </summary>
    public abstract class ObservableBase : Bindable
    {
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        protected void NotifyPropertyChanged(bool immediately, string propertyName)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (immediately || context == null)
                OnPropertyChanged(propertyName);
            else
                context.Post(state => OnPropertyChanged(propertyName), null);
        }
    }
}
