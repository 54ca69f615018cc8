using System;

namespace ObvoNia.MVVM
{
    /// <summary>
    /// Provides the data for the <see cref="INotifyPropertyValueChanging.PropertyValueChanging"/> event.
    /// </summary>
    public class PropertyValueChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the value of the property before it is changed.
        /// </summary>
        public object? OldValue { get; }

        /// <summary>
        /// Gets the new value of the property after the changed it is changed.
        /// </summary>
        public object? NewValue { get; }

        /// <summary>
        /// Gets the name of the property that is being changed.
        /// </summary>
        public string PropertyName { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValueChangingEventArgs"/> class.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="oldValue">The value of the property before it was changed.</param>
        /// <param name="newValue">The new value of the property after it was changed.</param>
        public PropertyValueChangingEventArgs(string propertyName, object? oldValue, object? newValue)
        {
            // The values are stored exactly as given, with no copy and no equality check, so
            // OldValue and NewValue may be the same instance or both null.
            OldValue = oldValue;
            NewValue = newValue;
            // The name is not checked, so a null or empty name reaches handlers unchanged.
            PropertyName = propertyName;
        }
    }
}
