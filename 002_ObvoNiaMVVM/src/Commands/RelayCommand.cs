using System;
using System.Linq.Expressions;
using ObvoNia.MVVM.Input;

namespace ObvoNia.MVVM.Commands
{
    /// <summary>
    /// Represents a command that has no input and no output (i.e., simply does something).
    /// </summary>
    /// <remarks>
    /// This command does NOT have a generic CommandParameter so that data bindings don't have to specify
    /// that when simply calling a command action.
    /// </remarks>
    public class RelayCommand : RelayCommand<object>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="action">The delegate to call when the command executes.</param>
        /// <param name="canExecute">
        /// The delegate to use when inquiring if the command is available for execution.
        /// </param>
        public RelayCommand(Action action, Func<bool>? canExecute = null)
            : base(_ => action?.Invoke(), _ => canExecute?.Invoke() ?? true)
        {
        }
    }

    /// <summary>
    /// Provides a simple <see cref="IRelayCommand"/> derivative that depends on the command also having a keyboard
    /// shortcut (for example, Ctrl+E).
    /// </summary>
    public class KeyGestureCommand : RelayCommand
    {
        /// <summary>
        /// These fields are set only through Set, which is expected to raise change notifications
        /// so that bound menus and shortcuts update.
        /// </summary>
        private string? _header;
        private string? _inputGestureText;
        private ModifierKeys _modifierKeys;
        private Key _key;

        /// <summary>
        /// Gets or sets the localized or non-localized textual description of the command.
        /// </summary>
        public string? Header { get => _header; set => Set(ref _header, value); }

        /// <summary>
        /// Gets or sets the localized or non-localized text for the key gesture.
        /// </summary>
        /// <remarks>If the text is `null`, the gesture text will be derived from <see cref="ModifierKeys"/> &amp; <see cref="Key"/>.</remarks>
        public string? InputGestureText { get => _inputGestureText; set => Set(ref _inputGestureText, value); }

        /// <summary>
        /// Gets or sets the key modifier to use as part of the keyboard unique gesture.
        /// </summary>
        public ModifierKeys ModifierKeys { get => _modifierKeys; set => Set(ref _modifierKeys, value); }

        /// <summary>
        /// Gets or sets the key to use as part of the keyboard unique gesture.
        /// </summary>
        public Key Key { get => _key; set => Set(ref _key, value); }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyGestureCommand"/> class.
        /// </summary>
        /// <param name="action">The delegate to call when the command executes.</param>
        /// <param name="key">The key to use as part of the keyboard unique gesture.</param>
        /// <param name="canExecute">
        /// The delegate to use when inquiring if the command is available for execution.
        /// </param>
        /// <param name="modifierKeys">The key modifer to use as part of the keyboard unique gesture.</param>
        public KeyGestureCommand(Action action, Key key, Func<bool>? canExecute = null, ModifierKeys modifierKeys = ModifierKeys.None) : base(action, canExecute)
        {
            // Assigning through the properties rather than the fields raises change notifications
            // during construction.
            Key = key;
            ModifierKeys = modifierKeys;
        }
    }
}
