using System;
using System.ComponentModel;

namespace ObvoNia.MVVM.ViewModel
{
    /// <summary>
    /// Provides support for MVVM view models that also need to dynamically provide type descriptor support
    /// in addition to standard <see cref="INotifyPropertyChanged"/> support.
    /// </summary>
    /// <remarks>
    /// The key reason for a bindable type descriptor is to provide run-time determination of the type's properties,
    /// instead of the conventional compile time determination with reflection.
    /// </remarks>
    public abstract class BindableCustomTypeDescriptor : Bindable, ICustomTypeDescriptor
    {
#pragma warning disable
        /// <inheritdoc />
        public virtual AttributeCollection GetAttributes() => AttributeCollection.Empty;

        /// <inheritdoc />
        public virtual string? GetClassName() => null;

        /// <inheritdoc />
        public virtual string? GetComponentName() => null;

        /// <inheritdoc />
        public virtual TypeConverter GetConverter() => new TypeConverter();

        /// <inheritdoc />
        public virtual EventDescriptor? GetDefaultEvent() => null;

        /// <inheritdoc />
        public virtual PropertyDescriptor? GetDefaultProperty() => null;

        /// <inheritdoc />
        public virtual object? GetEditor(Type editorBaseType) => null;

        /// <inheritdoc />
        public virtual EventDescriptorCollection GetEvents() => EventDescriptorCollection.Empty;

        /// <inheritdoc />
        public virtual EventDescriptorCollection GetEvents(Attribute[]? attributes) => EventDescriptorCollection.Empty;

        /// <inheritdoc />
        public virtual PropertyDescriptorCollection GetProperties() => PropertyDescriptorCollection.Empty;

        /// <inheritdoc />
        public virtual PropertyDescriptorCollection GetProperties(Attribute[]? attributes) => PropertyDescriptorCollection.Empty;

        /// <inheritdoc />
        public virtual object? GetPropertyOwner(PropertyDescriptor? pd) => null;
#pragma warning restore
    }
}
