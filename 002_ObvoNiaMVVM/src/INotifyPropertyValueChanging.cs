using System;

namespace ObvoNia.MVVM
{
    /// <summary>
    /// Notifies clients that a individual property will be changed.
    /// </summary>
    /// <remarks>
    /// In traditional WPF applications and the MVVM, the standard <see cref="System.ComponentModel.INotifyPropertyChanging"/>
    /// interface notifies when a property is about to change. This new interface is distinct from the standard in that
    /// this one reports both the old and new values of the target property before it is really changed. This extra level of
    /// reporting might be useful when source integration needs to be performed or other MVVM systems need to perceive both
    /// old and new values of a property being changed.
    /// </remarks>
    public interface INotifyPropertyValueChanging
    {
        /// <summary>
        /// Occurs whenever an underlying property is about to be changed.
        /// </summary>
        event EventHandler<PropertyValueChangingEventArgs>? PropertyValueChanging;
    }
}
