using System;
using System.Threading.Tasks;

namespace ObvoNia.MVVM
{
    /// <summary>
    /// Provides messaging with the UI dispatcher from an ViewModel/Model.
    /// </summary>
    /// <remarks>
    /// This interface is an abstraction of the WPF `Dispatcher` class, which can then be leveraged outside of the
    /// WPF platform in compliance with the MVVM.
    /// </remarks>
    public interface IUIDispatcher
    {
        /// <summary>
        /// Determines whether the calling thread is this dispatcher's thread.
        /// </summary>
        /// <returns>
        /// `true` if the calling thread is the thread associated with this dispatcher; otherwise, `false`.
        /// </returns>
        /// <remarks>This method is often used with non-UI code to ensure that some operation is being called on the UI thread.</remarks>
        bool CheckAccess();

        /// <summary>
        /// Executes the specified delegate synchronously on the thread the dispatcher is associated with.
        /// </summary>
        /// <param name="action">The delegate to invoke.</param>
        /// <param name="priority">
        /// The queue priority for the operation specified.
        /// </param>
        void Invoke(Action action, UIDispatcherPriority priority = UIDispatcherPriority.Normal);

        /// <summary>
        /// Executes the specified delegate asynchronously on the thread the dispatcher is associated with.
        /// </summary>
        /// <param name="action">The delegate to invoke.</param>
        /// <param name="priority">
        /// The queue priority for the operation specified.
        /// </param>
        Task InvokeAsync(Action action, UIDispatcherPriority priority = UIDispatcherPriority.Normal);

        /// <summary>
        /// Executes the specified delegate with the specified arguments synchronously on the thread the dispatcher is associated with.
        /// </summary>
        /// <param name="func">The delegate to invoke.</param>
        /// <param name="priority">
        /// The queue priority for the operation specified.
        /// </param>
        /// <returns>The return value from the delegate being invoked or `null` if the delegate has no return value.</returns>
        T? Invoke<T>(Func<T> func, UIDispatcherPriority priority = UIDispatcherPriority.Normal);

        /// <summary>
        /// Executes the specified delegate with the specified arguments synchronously on the thread the dispatcher is associated with.
        /// </summary>
        /// <param name="func">The delegate to invoke.</param>
        /// <param name="priority">
        /// The queue priority for the operation specified.
        /// </param>
        /// <returns>The return value from the delegate being invoked or `null` if the delegate has no return value.</returns>
        Task<T?> InvokeAsync<T>(Func<T> func, UIDispatcherPriority priority = UIDispatcherPriority.Normal);
    }
}
