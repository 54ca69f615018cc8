/*
 * Exercises the MVVM helpers against a small model whose setters go through Set, which the
 * commands and transitions watch for changes. BindableCollection is checked for how its batch
 * operations turn into ItemsAdded, ItemsRemoved, ItemsCleared and CollectionChanged events, both
 * through a configured dispatcher and directly. RelayCommand and PropertyTransition are checked
 * for reacting only to the properties and events they watch, until these are unwatched or
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using ObvoNia.MVVM;
using ObvoNia.MVVM.Collections;
using ObvoNia.MVVM.Commands;
using ObvoNia.MVVM.ViewModel;
using Xunit;

namespace Tests.ObvoNiaMVVM
{
    public class MvvmTests
    {
        private class Model : BindableCustomTypeDescriptor
        {
            private int _width;
            private int _height;

            public int Width { get => _width; set => Set(ref _width, value); }

            public int Height { get => _height; set => Set(ref _height, value); }
        }

        /// <summary>A dispatcher for another thread: it records each call and runs it.</summary>
        private class RecordingDispatcher : IUIDispatcher
        {
            public int Calls;

            /// <summary>
            /// Reporting no access makes every notification go through Invoke, which counts the
            /// call and runs it at once. The other overloads throw, so the test fails if the
            /// collection uses them.
            /// </summary>
            public bool CheckAccess() => false;

            public void Invoke(Action action, UIDispatcherPriority priority = UIDispatcherPriority.Normal)
            {
                Calls++;
                action();
            }

            public Task InvokeAsync(Action action, UIDispatcherPriority priority = UIDispatcherPriority.Normal) => throw new NotSupportedException();

            public T Invoke<T>(Func<T> func, UIDispatcherPriority priority = UIDispatcherPriority.Normal) => throw new NotSupportedException();

            public Task<T> InvokeAsync<T>(Func<T> func, UIDispatcherPriority priority = UIDispatcherPriority.Normal) => throw new NotSupportedException();
        }

        [Fact]
        public void BindableCollection_BatchesGoThroughTheDispatcherAsOneNotification()
        {
            var dispatcher = new RecordingDispatcher();
            Platform.ConfigureDispatcher(dispatcher);
            try
            {
                var collection = new BindableCollection<string>();
                var events = new List<string>();
                collection.ItemsAdded += (_, e) => events.Add("added " + string.Join(",", e.Items));
                collection.ItemsRemoved += (_, e) => events.Add("removed " + string.Join(",", e.Items));
                collection.ItemsCleared += (_, _) => events.Add("cleared");
                collection.CollectionChanged += (_, e) => events.Add(e.Action.ToString());

                collection.AddRange(new[] { "a", "a", "b", "c" });
                collection.RemoveRange(new[] { "b", "x" });
                Assert.Equal(new[] { "a", "a", "c" }, collection);
                collection.Reset(new[] { "d" });

                Assert.Equal(new[] { "d" }, collection);
                // AddRange keeps the duplicate "a" and reports all four items in one ItemsAdded
                // plus one Reset. RemoveRange reports only "b", since "x" is absent. Reset raises
                // cleared, then added for the new items, then Reset.
                Assert.Equal(new[] { "added a,a,b,c", "Reset", "removed b", "Reset", "cleared", "added d", "Reset" }, events);
                // The seven dispatcher calls match the seven events recorded.
                Assert.Equal(7, dispatcher.Calls);
            }
            finally
            {
                // Clears the recorder so that later tests do not go through it.
                Platform.ConfigureDispatcher(null!);
            }
        }

        [Fact]
        public void BindableCollection_ExecuteReportsWhatTheActionChanged()
        {
            var collection = new BindableCollection<int>(new[] { 3, 1, 2 });
            var added = new List<int>();
            var removed = new List<int>();
            collection.ItemsAdded += (_, e) => added.AddRange(e.Items);
            collection.ItemsRemoved += (_, e) => removed.AddRange(e.Items);

            // The items 3 and 2 stay and are not reported; only the removed 1 and the added 4 are.
            collection.Execute(items => { items.Remove(1); items.Add(4); });

            Assert.Equal(new[] { 3, 2, 4 }, collection);
            Assert.Equal(new[] { 4 }, added);
            Assert.Equal(new[] { 1 }, removed);
        }

        [Fact]
        public void RelayCommand_WatchedPropertiesAndEventsRaiseCanExecuteChanged()
        {
            var model = new Model();
            var runs = 0;
            var command = new RelayCommand(() => runs++, () => model.Width > 0);
            var raised = 0;
            command.CanExecuteChanged += (_, _) => raised++;
            command.Watch(() => model.Width);

            Assert.False(command.TryExecute());
            model.Width = 5;
            model.Height = 1;
            // Only the watched Width raised the event; the Height change did not.
            Assert.Equal(1, raised);
            Assert.True(command.TryExecute());
            Assert.Equal(1, runs);

            command.Unwatch(() => model.Width);
            model.Width = 6;
            // After Unwatch, changing Width raises nothing more.
            Assert.Equal(1, raised);

            EventHandler source = null;
            var watch = command.WatchEvent("tick", h => source += h, h => source -= h);
            source?.Invoke(this, EventArgs.Empty);
            watch.Dispose();
            // Disposing the watch removes the handler through the remove lambda, leaving source
            // null, and the one tick raised the event once.
            Assert.Null(source);
            Assert.Equal(2, raised);
        }

        [Fact]
        public void PropertyTransition_RaisesWhenAWatchedPropertyChanges()
        {
            var model = new Model { Width = 2, Height = 3 };
            var raised = 0;
            var area = new PropertyTransition<int>(() => model.Width * model.Height, () => raised++)
                .Watch(() => model.Width)
                .Watch(() => model.Height);

            model.Width = 4;
            model.Height = 5;
            // GetValue computes from the current values, 4 times 5, and each watched change raised
            // once.
            Assert.Equal(20, area.GetValue());
            Assert.Equal(2, raised);

            area.Dispose();
            model.Width = 1;
            // After Dispose, a change to a watched property raises nothing.
            Assert.Equal(2, raised);
        }
    }
}
