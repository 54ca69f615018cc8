/*
 * Displays its items as a breadcrumb trail and turns a click on one item into an ItemClicked event
 * that carries the item's position. The click arrives through BreadCrumbItemClickedCommand, which
 * the theme's item template can bind to.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControls
{
    /// <summary>
    /// Represents a breadcrumb control.
    /// </summary>
    public class Breadcrumb : ItemsControl
    {
        AttachedCommandBehavior.SimpleCommand _itemClickedCommand = null;

        public System.Windows.Input.ICommand BreadCrumbItemClickedCommand
        {
            get
            {
                if (_itemClickedCommand == null)
                {
                    // The command is created on the first read and then reused, so every binding
                    // receives the same instance.
                    _itemClickedCommand = new AttachedCommandBehavior.SimpleCommand((param) => this.onBreadCrumbItemClickedCommand(param));
                }
                return _itemClickedCommand;
            }
        }

        /// <summary>
        /// Handlers receive the clicked item's index in Items, or -1 when no generated container
        /// matches the command parameter.
        /// </summary>
        public event Action<int> ItemClicked;

        #region Ctor
        /// <summary>
        /// The item template comes from the theme style (Themes/Generic.xaml).
        /// </summary>
        static Breadcrumb()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Breadcrumb), new FrameworkPropertyMetadata(typeof(Breadcrumb)));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Breadcrumb()
        {
        }
        #endregion

        #region Method

        private void onBreadCrumbItemClickedCommand(object param)
        {
            // The parameter must be the data item itself; any other object leaves the index at -1.
            int index = -1;
            DependencyObject container = this.ItemContainerGenerator.ContainerFromItem(param);
            if (container != null)
            {
                index = this.ItemContainerGenerator.IndexFromContainer(container);
            }

            // With no subscribers the click is dropped silently.
            if (ItemClicked != null)
                ItemClicked(index);
        }
        #endregion
    }
}
