using System;
using System.Linq.Expressions;
using System.Windows.Input;

namespace ObvoNia.MVVM.Commands
{
    /// <summary>
    /// Provides intelligent support for MVVM commands that are able to watch the state of properties and determine if the
    /// command should be available for execution or not (thus making data bindings aware of when to enable/disable, etc.
    /// command controls.
    /// </summary>
    public interface IRelayCommand : ICommand
    {
        /// <summary>
        /// Raises the <see cref="ICommand.CanExecuteChanged"/> event.
        /// </summary>
        void RaiseCanExecuteChanged();

        /// <summary>
        /// Watches a property of a view model to evaluate for command exceution availabilty.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property being watched.</typeparam>
        /// <param name="expression">The property to watch.</param>
        /// <returns>This command instance (thus multiple watch calls can be chained together).</returns>
        IRelayCommand Watch<TProperty>(Expression<Func<TProperty>> expression);

        /// <summary>
        /// Unwatches an MVVM view model property. This watch command source is then removed from the underlying watching sources.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property being observed.</typeparam>
        /// <param name="expression">The property to no longer observe.</param>
        /// <returns>This command instance (thus multiple calls can be chained together).</returns>
        IRelayCommand Unwatch<TProperty>(Expression<Func<TProperty>> expression);

        /// <summary>
        /// Watches the specified event for a command that is not tied to properties but .NET events directly.
        /// </summary>
        /// <param name="id">A unique string ID for this command / event pair.</param>
        /// <param name="addHandler">Add event handler method.</param>
        /// <param name="removeHandler">Remove event handler method.</param>
        IDisposable WatchEvent(string id, Action<EventHandler> addHandler, Action<EventHandler> removeHandler);
    }
}
