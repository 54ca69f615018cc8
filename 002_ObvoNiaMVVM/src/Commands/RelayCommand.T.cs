using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ObvoNia.Essentials;
using ObvoNia.Essentials.Extensions;

namespace ObvoNia.MVVM.Commands
{
    /// <summary>
    /// Represents a command with a typed parameter whose availability follows watched view-model properties and events.
    /// </summary>
    /// <typeparam name="T">The type of the command parameter.</typeparam>
    public class RelayCommand<T> : Bindable, IRelayCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool>? _canExecute;
        private readonly Dictionary<string, IDisposable> _watches = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand{T}"/> class.
        /// </summary>
        /// <param name="execute">The delegate to call when the command executes.</param>
        /// <param name="canExecute">The delegate to use when inquiring if the command is available for execution.</param>
        public RelayCommand(Action<T> execute, Func<T, bool>? canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        /// <inheritdoc />
        public event EventHandler? CanExecuteChanged;

        /// <inheritdoc />
        public bool CanExecute(object? parameter) => _canExecute?.Invoke((T)parameter!) ?? true;

        /// <inheritdoc />
        public void Execute(object? parameter) => _execute((T)parameter!);

        /// <inheritdoc />
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <inheritdoc />
        public IRelayCommand Watch<TProperty>(Expression<Func<TProperty>> expression)
        {
            var key = expression.ToString();
            if (!_watches.ContainsKey(key))
            {
                var caller = expression.GetCaller();
                var observer = PropertyObserver.FromExpression(expression, caller, RaiseCanExecuteChanged).First();
                observer.Bind(caller).Evaluate(immediate: false);
                _watches.Add(key, observer);
            }

            return this;
        }

        /// <inheritdoc />
        public IRelayCommand Unwatch<TProperty>(Expression<Func<TProperty>> expression)
        {
            var key = expression.ToString();
            if (_watches.TryGetValue(key, out var observer))
            {
                observer.Dispose();
                _watches.Remove(key);
            }

            return this;
        }

        /// <inheritdoc />
        public IDisposable WatchEvent(string id, Action<EventHandler> addHandler, Action<EventHandler> removeHandler)
        {
            if (_watches.TryGetValue(id, out var previous))
            {
                previous.Dispose();
            }

            EventHandler handler = (_, _) => RaiseCanExecuteChanged();
            addHandler(handler);
            var token = new DisposableAction(() =>
            {
                removeHandler(handler);
                _watches.Remove(id);
            });
            _watches[id] = token;
            return token;
        }
    }
}
