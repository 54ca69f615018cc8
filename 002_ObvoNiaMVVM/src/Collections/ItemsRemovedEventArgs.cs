using System;
using System.Collections.Generic;

namespace ObvoNia.MVVM.Collections
{
    /// <summary>
    /// Provides the data for the <see cref="BindableCollection{T}.ItemsRemoved"/> event.
    /// </summary>
    /// <typeparam name="T">The type of the items that are in the collection.</typeparam>
    public sealed class ItemsRemovedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets the items that are removed from the collection.
        /// </summary>
        public ICollection<T> Items { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemsRemovedEventArgs{T}"/> class.
        /// </summary>
        /// <param name="items">The items that are removed.</param>
        public ItemsRemovedEventArgs(ICollection<T> items)
        {
            // The collection is stored by reference. Handlers see the same collection the raiser
            // passed, not a copy.
            Items = items;
        }
    }
}
