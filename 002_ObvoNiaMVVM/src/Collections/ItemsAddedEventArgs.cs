using System;
using System.Collections.Generic;

namespace ObvoNia.MVVM.Collections
{
    /// <summary>
    /// Provides the data for the <see cref="BindableCollection{T}.ItemsAdded"/> event.
    /// </summary>
    /// <typeparam name="T">The type of the items that are in the collection.</typeparam>
    public sealed class ItemsAddedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets the items that are added to the collection.
        /// </summary>
        public ICollection<T> Items { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemsAddedEventArgs{T}"/> class.
        /// </summary>
        /// <param name="items">The items that are added.</param>
        public ItemsAddedEventArgs(ICollection<T> items)
        {
            // The collection is stored by reference. Handlers see the same collection the raiser
            // passed, not a copy.
            Items = items;
        }
    }
}
