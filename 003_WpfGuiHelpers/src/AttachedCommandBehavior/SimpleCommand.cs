using System;
using ObvoNia.MVVM.Commands;

namespace AttachedCommandBehavior
{
    /// <summary>
    /// A command that runs the given action with the command parameter and can always execute.
    /// </summary>
    public class SimpleCommand : RelayCommand<object>
    {
        public SimpleCommand(Action<object> execute)
            : base(execute)
        {
        }
    }
}
