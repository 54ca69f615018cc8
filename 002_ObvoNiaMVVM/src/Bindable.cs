using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ObvoNia.MVVM
{
    /// <summary>
    /// Base class of MVVM view models: raises <see cref="PropertyValueChanging"/> with the old and new value
    /// before a property changes and <see cref="PropertyChanged"/> after it has changed.
    /// </summary>
    public abstract class Bindable : INotifyPropertyChanged, INotifyPropertyValueChanging
    {
        /// <inheritdoc />
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <inheritdoc />
        public event EventHandler<PropertyValueChangingEventArgs>? PropertyValueChanging;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets a property's backing field and raises the change notifications when the value differs.
        /// </summary>
        /// <returns>`true` if the value changed; otherwise, `false`.</returns>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            PropertyValueChanging?.Invoke(this, new PropertyValueChangingEventArgs(propertyName!, field, value));
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
