using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ObvoNia.MVVM.Collections
{
    /// <summary>
    /// Represents a data collection that can be data-bound in the MVVM (that is, a collection that supports the synchronization of
    /// changes between the UI and non-UI threads).
    /// </summary>
    /// <typeparam name="T">The type of item that is contained in the collection.</typeparam>
    public class BindableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Occurs when items are added to the collection.
        /// </summary>
        /// <remarks>
        /// This event will be dispatched following the UI dispatcher's rules and available in the <see cref="Platform"/>.
        /// </remarks>
        public event EventHandler<ItemsAddedEventArgs<T>>? ItemsAdded;

        /// <summary>
        /// Occurs when items are removed from the collection.
        /// </summary>
        /// <remarks>
        /// This event will be dispatched following the UI dispatcher's rules and available in the <see cref="Platform"/>.
        /// </remarks>
        public event EventHandler<ItemsRemovedEventArgs<T>>? ItemsRemoved;

        /// <summary>
        /// Occurs when things are removed from the collection by clearing its contents all all at once. The event arguments 
        /// will contain no items.
        /// </summary>
        /// <remarks>
        /// This event will be dispatched following the UI dispatcher's rules and available in the <see cref="Platform"/>.
        /// </remarks>
        public event EventHandler? ItemsCleared;

        /// <summary>
        /// This is read on every dispatch, so a dispatcher configured after the collection is
        /// created still takes effect.
        /// </summary>
        private static IUIDispatcher? Dispatcher => Platform.Dispatcher;

        /// <summary>
        /// The lock guards only Execute. AddRange, RemoveRange, Reset and single-item changes do
        /// not take it.
        /// </summary>
        private readonly object _syncLock = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableCollection{T}"/> class.
        /// </summary>
        public BindableCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableCollection{T}"/> class given an existing collection
        /// of items.
        /// </summary>
        /// <param name="collection">The collection of items to initialize this collection with.</param>
        public BindableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Executes a particular action or callback against the list of items and properly synchronizes the
        /// collection state afterwards and broadcast appropriate change notifications.
        /// </summary>
        /// <param name="itemsAction">The action to invoke against the items of this collection.</param>
        /// <remarks>
        /// This method must always be used when leveraging a presentation control that performs sorting ability (like
        /// most user controls that support sorting of the underlying presentation collection).
        /// </remarks>
        public virtual void Execute(Action<IList<T>>? itemsAction)
        {
            lock (_syncLock)
            {
                // The snapshot lets the change be computed by comparison afterwards. Except uses
                // set semantics, so duplicates and reordering go unreported; swapping two items
                // gives no added or removed events, only the reset.
                T[] snapshot = Items.ToArray();
                itemsAction?.Invoke(Items);

                T[] removedItems = snapshot.Except(Items).ToArray();
                OnRemoved(removedItems);

                T[] addedItems = Items.Except(snapshot).ToArray();
                OnAdded(addedItems);

                // A reset is always raised, even if the action changed nothing, so bound views
                // re-read the whole list.
                OnReset();
            }
        }

        /// <summary>
        /// Adds the elements of the specified collection to the end of the collection.
        /// </summary>
        /// <param name="range">
        /// The collection whose elements should be added to the end of the collection.
        /// </param>
        /// <remarks>
        /// The `range` collection cannot be `null`, but can contain elements that are `null`, 
        /// if type `T` is a reference type. Unless the items are deferred, the change notification
        /// is immediate. Using this method results in one change notification.
        /// </remarks>
        public virtual void AddRange(IEnumerable<T> range)
        {
            // The items are copied to an array once, so a lazy sequence is enumerated a single
            // time. A null range throws here.
            CheckReentrancy();
            T[] items = range.ToArray();
            // An empty range returns early, so no Added event and no reset is raised.
            if (!items.Any())
            {
                return;
            }

            ((List<T>)Items).AddRange(items);

            // The whole batch is reported in one Added event followed by one reset, instead of one
            // notification per item.
            OnAdded(items);
            OnReset();
        }

        /// <summary>
        /// Removes the whole list of items from the collection among those are present in the collection.
        /// </summary>
        /// <param name="range">The collection whose elements that should be removed from the collection.</param>
        public virtual void RemoveRange(IEnumerable<T> range)
        {
            CheckReentrancy();
            // Intersect is distinct, so an item listed twice, or present twice in the collection,
            // is reported once.
            T[] items = Items.Intersect(range).ToArray();
            if (!items.Any())
            {
                return;
            }

            // Rebuilding from a filter removes every copy of a removed item and keeps duplicates
            // of the items that stay. For example, [a, a, b] minus [b] becomes [a, a].
            T[] subset = Items.Where(item => !items.Contains(item)).ToArray();
            // The inner list is cleared directly, which bypasses ClearItems, so no Cleared event
            // is raised here.
            Items.Clear();
            ((List<T>)Items).AddRange(subset);

            OnRemoved(items);
            OnReset();
        }

        /// <summary>
        /// Clears the collection of all items and adds the specified range of items.
        /// </summary>
        /// <param name="range">The collection that should be added to the this cleared collection.</param>
        /// <remarks>This operation triggers a change notification that the collection has been reset.</remarks>
        public virtual void Reset(IEnumerable<T> range)
        {
            CheckReentrancy();
            Items.Clear();
            // Cleared is raised even when the collection was already empty.
            OnCleared();

            ((List<T>)Items).AddRange(range);
            // The live inner list is passed, so handlers receive the collection itself rather than
            // a snapshot of the added items.
            OnAdded(Items);
            
            OnReset();
        }

        /// <summary>
        /// Dispatches the specified action delegate to be invoked on the UI thread.
        /// </summary>
        /// <param name="action">The delegate to invoke.</param>
        protected virtual void Dispatch(Action action)
        {
            // The action runs inline when no dispatcher is configured or when the caller is
            // already on the UI thread. Otherwise it blocks until the UI thread has run it.
            if (Dispatcher == null || Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Overridden. Invoked when an item is inserted.
        /// </summary>
        /// <param name="index">The index where insertion is to occur.</param>
        /// <param name="item">The item that is to be inserted.</param>
        protected override void InsertItem(int index, T item)
        {
            // The base method already raises the single-item CollectionChanged. This adds the
            // ItemsAdded event after it.
            base.InsertItem(index, item);
            OnAdded(new T[] { item });
        }

        /// <summary>
        /// Overridden. Invoked when an item is being removed.
        /// </summary>
        /// <param name="index">The index of the item to remove.</param>
        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because the index no longer refers to it
            // afterwards.
            T item = this[index];
            base.RemoveItem(index);
            OnRemoved(new T[] { item });
        }

        /// <summary>
        /// Overridden. Invoked when the collection is being cleared.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            OnCleared();
        }

        /// <summary>
        /// Raises the <see cref="ObservableCollection{T}.CollectionChanged"/> event.
        /// </summary>
        /// <param name="e">The event info.</param>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Every collection-change notification is marshalled to the UI thread, because bound
            // controls must observe changes there.
            Dispatch(() => base.OnCollectionChanged(e));
        }

        /// <summary>
        /// Raises the <see cref="ObservableCollection{T}.PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">The event info.</param>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property changes are critical to the UI and has to be synchronized.
            Dispatch(() => base.OnPropertyChanged(e));
        }

        /// <summary>
        /// Raises the <see cref="ObservableCollection{T}.PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The dispatched call goes through the virtual overload, which dispatches again. On
            // the UI thread that second dispatch runs inline.
            Dispatch(() => OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName)));
        }

        /// <summary>
        /// Raises the <see cref="ItemsAdded"/> event.
        /// </summary>
        /// <param name="items">The set of items that were added.</param>
        protected virtual void OnAdded(ICollection<T> items)
        {
            // Empty sets are dropped, so handlers never receive an empty Added event.
            if (items.Any())
            {
                Dispatch(() => ItemsAdded?.Invoke(this, new ItemsAddedEventArgs<T>(items)));
            }
        }

        /// <summary>
        /// Raises the <see cref="ItemsRemoved"/> event.
        /// </summary>
        /// <param name="items">The set of items that were removed.</param>
        protected virtual void OnRemoved(ICollection<T> items)
        {
            // Empty sets are dropped, so handlers never receive an empty Removed event.
            if (items.Any())
            {
                Dispatch(() => ItemsRemoved?.Invoke(this, new ItemsRemovedEventArgs<T>(items)));
            }
        }

        /// <summary>
        /// Raises the <see cref="ItemsCleared"/> event. Synonymous with "everything was removed."
        /// </summary>
        protected virtual void OnCleared()
        {
            Dispatch(() => ItemsCleared?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// This calls the base members directly, skipping the dispatching overrides, so all three
        /// notifications go in one UI-thread call. Count and Item[] are the property names that
        /// ObservableCollection itself reports.
        /// </summary>
        private void OnReset()
        {
            // Bulk operations change the list without per-item notifications, so one Reset tells
            // bound views to reload everything.
            Dispatch(() =>
            {
                base.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Count)));
                base.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
                base.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            });
        }
    }
}
