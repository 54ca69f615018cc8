/*
 * A context menu that can be shown as a blocking call and then asked which entry was clicked.
 * AddNumberedItem fills it with NumberedContextMenuItem entries that carry an int, or with
 * separators. ShowMenu wires MenuItem_Click into every MenuItem, opens the menu and runs a nested
 * dispatcher frame. That frame ends only when QuitModalLoop is called, for example from a MenuDone
 * handler. MenuDone is raised at most once per showing; its handler can read SelectedItem or
 * SelectedNumber.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;


namespace BelteTix
{
    public class NumberedContextMenu: ContextMenu
    {
        /// <summary>
        /// The frame pushed by ShowMenu. QuitModalLoop clears it so ShowMenu can return.
        /// </summary>
        private DispatcherFrame m_ContextMenuModalLoop;
        public MenuItem _selectedItem;
        /// <summary>
        /// Guards DoMenuDone, so closing and the IsOpen change do not both raise MenuDone.
        /// </summary>
        protected bool _allreadyDone;

        public NumberedContextMenu(): base()
        {
            _selectedItem = null;
            _allreadyDone = false;
        }




        public MenuItem SelectedItem
        {
            get { return _selectedItem; }
        }
    
        public int SelectedNumber
        {
            get
            {
                // Returns -1 when nothing was clicked or when the clicked item is a plain MenuItem
                // without a number.
                if (SelectedItem != null)
                {
                    if (SelectedItem as NumberedContextMenuItem != null)
                    {
                        return (SelectedItem as NumberedContextMenuItem).Number;
                    }
                }
                return -1;
            }
        }

        public NumberedContextMenuItem AddNumberedItem(String headerText, int number)
        {
            // A null header adds a Separator and returns null, so callers must not rely on a
            // returned item.
            if (headerText != null)
            {
                NumberedContextMenuItem nmrMenuItem = new NumberedContextMenuItem(number);

                nmrMenuItem.Header = headerText;

                Items.Add(nmrMenuItem);

                return nmrMenuItem;
            }
            else
            {
                Items.Add(new System.Windows.Controls.Separator());
                return null;
            }
        }

        public void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a MenuItem makes the cast throw. The exception is swallowed
                // and the earlier selection stays.
                _selectedItem = (MenuItem)sender;
            }
            catch  (Exception) { }
        }


        public void RegisterClickHandler(ItemCollection items)
        {
            foreach (var item in items)
            {
                if (item as MenuItem != null)
                {
                    (item as MenuItem).Click += MenuItem_Click;
                    // Recurses into submenus, so clicks on nested items are recorded too.
                    RegisterClickHandler((item as MenuItem).Items);
                }
            }
        }


        public void ShowMenu(FrameworkElement parent)
        {
            // Cleared first so a choice from an earlier showing is not reported again.
            _selectedItem = null;
            RegisterClickHandler(Items);
            this.PlacementTarget = parent;
            this.IsOpen = true;
            // Reset for this showing so MenuDone can fire once more.
            _allreadyDone = false;

            DispatcherFrame frame = new DispatcherFrame();
            m_ContextMenuModalLoop = frame;
            // Blocks here, pumping messages, until QuitModalLoop sets Continue to false on this
            // frame.
            Dispatcher.PushFrame(frame);
            GC.KeepAlive(this);
        }

        public void QuitModalLoop()
        {
            DispatcherFrame frame = m_ContextMenuModalLoop;
            if (frame != null)
            {
                // Setting Continue to false makes the PushFrame call in ShowMenu return once
                // control goes back to it.
                frame.Continue = false;
                m_ContextMenuModalLoop = null;
            }
        }

        public event RoutedEventHandler MenuDone;

        protected void DoMenuDone(RoutedEventArgs e)
        {
            // Both OnClosed and OnPropertyChanged call this; only the first call per showing
            // reaches the handlers.
            if (!_allreadyDone)
            {
                _allreadyDone = true;

                if (MenuDone != null)
                    MenuDone(this, e);
            }
        }

        protected override void OnClosed(RoutedEventArgs e)
        {
            base.OnClosed(e);
            DoMenuDone(e);
        }


        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property.Name == ContextMenu.IsOpenProperty.Name)
            {
                if (e.Property.PropertyType == typeof(bool))
                {
                    // Reports completion only when IsOpen turns false while the mouse is directly
                    // over the menu. The event argument passed to handlers here is null.
                    if (!((bool)e.NewValue) && IsMouseDirectlyOver)
                    { // IsOpen was set to false and we are done, so we can catch the result
                        DoMenuDone(null);
                    }
                }
            }
        }
    }
}
