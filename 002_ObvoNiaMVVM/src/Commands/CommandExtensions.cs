using System.Windows.Input;

namespace ObvoNia.MVVM.Commands
{
    /// <summary>
    /// Provides useful extension methods for <see cref="ICommand"/>.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>
        /// Tries to execute the command and indicates if it was possible to do so.
        /// </summary>
        /// <param name="command">The commad.</param>
        /// <param name="parameter">A parameter for the command, if the command can use it.</param>
        /// <returns>`true` if the command was executed; otherwise, `false`.</returns>
        /// <remarks>
        /// This is similar to executing a command on the basis of whether or not the command is enabled. However, it doesn't
        /// require double code to check the command and then execute the command.
        /// </remarks>
        public static bool TryExecute(this ICommand command, object? parameter = null)
        {
            // If CanExecute returns false, Execute is never called and the parameter is ignored.
            if (command.CanExecute(parameter))
            {
                // Execute is called with the same parameter that was just checked. State may still
                // change between the two calls.
                command.Execute(parameter);
                return true;
            }

            // False means only that the command was unavailable. Any exception thrown by Execute
            // still propagates to the caller.
            return false;
        }
    }
}
