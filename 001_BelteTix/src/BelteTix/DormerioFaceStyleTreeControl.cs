/*
 * A WPF combo-style in-place list whose drop-down is a tree view inside a popup, used to pick
 * DormerioFaceStyleTreeControlItem entries. Items passed to AddToItems hang under a root item kept
 * in TreeControlItem, which is created on first use, and ItemExists searches that tree by ID.
 * OnApplyTemplate fetches the popup and tree parts, and their events are wired on Loaded and
 * removed on Unloaded. A mouse-up in the tree or the Return key sets m_InternState, so the next
 * popup close copies the tree's selection into SelectedItem; any other close re-marks the current
 * SelectedItem instead. OnSelectionChanged then marks the chosen item, publishes its Data through
 * SelectedItemDescription, and raises SelectionUpdated when one selection replaced another.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace BelteTix
{
    /// <summary>
    /// The template must name a Popup PART_Popup and a TreeView PART_TreeView, because
    /// OnApplyTemplate looks both up by these exact names.
    /// </summary>
    [TemplatePart(Name = "PART_TreeView", Type = typeof(TreeView))]
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [RequiresResources(Dialog_DE_ResourceDictionary.DLGStyleControlTreeview)]
    public sealed class DormerioFaceStyleTreeControl : WPFInPlaceList, IWpfControlInitObjectConsumer
    {
        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check; it is raised with null
        /// as its EventArgs.
        /// </summary>
        public event EventHandler<EventArgs> SelectionUpdated = delegate { };

        /// <summary>
        /// If wiring fails, base.Dispose(true) releases the base class's resources before the
        /// exception is rethrown; it calls the base implementation directly, so this class's
        /// Dispose override and its handler removal do not run.
        /// </summary>
        public DormerioFaceStyleTreeControl()
        {
            try
            {
                m_InternState = InternalStates.Normal;

                Loaded += OnLoaded;
                Unloaded += OnUnLoaded;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Unhooks the Loaded and Unloaded handlers that the constructor attached; only
        /// Dispose(true) calls it.
        /// </summary>
        void removeEventHandler()
        {
            Loaded -= OnLoaded;
            Unloaded -= OnUnLoaded;
        }

        /// <summary>
        /// Passes this with its own static type, so the compiler picks the visitor overload that
        /// best matches this class.
        /// </summary>
        public override sealed void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        public override sealed string GetText()
        {
            return "DormerioComboTreeView";
        }

        /// <summary>
        /// Holds the root DormerioFaceStyleTreeControlItem that AddToItems creates and fills; it is
        /// null until the first item is added or a value is assigned.
        /// </summary>
        public static readonly DependencyProperty TreeControlItemProperty =
            DependencyProperty.Register("TreeControlItem", typeof(object), typeof(DormerioFaceStyleTreeControl));

        /// <summary>
        /// Receives the Data of the item marked by changeSelectionThroughData, so bindings see the
        /// chosen entry's payload rather than the item itself.
        /// </summary>
        public static readonly DependencyProperty SelectedItemDescriptionProperty =
            DependencyProperty.Register("SelectedItemDescription", typeof(object), typeof(DormerioFaceStyleTreeControl));

        public override sealed void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both lookups use as-casts, so a part that is missing or of another type leaves its
            // field null instead of throwing.
            m_Popup = GetTemplateChild("PART_Popup") as Popup;
            m_TreeViewInPopup = GetTemplateChild("PART_TreeView") as TreeView;
        }

        public object TreeControlItem
        {
            get
            {
                return GetValue(TreeControlItemProperty);
            }
            set
            {
                SetValue(TreeControlItemProperty, value);
            }
        }

        public object SelectedItemDescription
        {
            get
            {
                return GetValue(SelectedItemDescriptionProperty);
            }
            set
            {
                SetValue(SelectedItemDescriptionProperty, value);
            }
        }

        /// <summary>
        /// A click inside the tree closes the popup and commits the tree's selection, unless
        /// Module1.HasSelectedFaceStyleChildren reports true, in which case the popup stays open.
        /// The Closed handler reads the state, so it must be set before IsOpen is cleared.
        /// </summary>
        private void OnTreeViewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Module1.HasSelectedFaceStyleChildren(m_TreeViewInPopup))
                return;

            m_InternState = InternalStates.ApplySelChangeOnPopupClosed;
            m_Popup.IsOpen = false;
        }

        /// <summary>
        /// Gives the tree focus so keys such as Return reach it. ContainerFromItem returns null
        /// when no container exists yet for the item or the item is not a top-level entry of the
        /// tree, and then nothing is marked.
        /// </summary>
        private void OnPopupOpened(object sender, EventArgs e)
        {
            if (m_TreeViewInPopup != null)
            {
                // select popup item corresponding to the currently selected desktop item (if existent)
                if (this.SelectedItem != null)
                {
                    ItemContainerGenerator generator = m_TreeViewInPopup.ItemContainerGenerator;
                    TreeViewItem item = generator.ContainerFromItem(this.SelectedItem) as TreeViewItem;
                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }

                m_TreeViewInPopup.Focus();
            }
        }

        /// <summary>
        /// In the ApplySelChangeOnPopupClosed state the tree's selection is copied to SelectedItem,
        /// which runs OnSelectionChanged when it differs. Otherwise the committed SelectedItem is
        /// marked again. The reset to Normal happens only when the tree part exists.
        /// </summary>
        private void OnPopupClosed(object sender, EventArgs e)
        {
            TreeView treeViewInPopup = m_TreeViewInPopup;
            if (treeViewInPopup != null)
            {
                if (m_InternState != InternalStates.ApplySelChangeOnPopupClosed)
                    changeSelectionThroughData(this.SelectedItem as DormerioFaceStyleTreeControlItem);
                else
                    this.SelectedItem = treeViewInPopup.SelectedItem;

                m_InternState = InternalStates.Normal;
            }
        }

        /// <summary>
        /// Marks newSelection and clears IsSelected on every other entry of this control's Items. A
        /// null argument, including an item of another type after the caller's as-cast, returns
        /// with nothing changed. The foreach casts each entry, so every entry of Items must be a
        /// DormerioFaceStyleTreeControlItem.
        /// </summary>
        private void changeSelectionThroughData(DormerioFaceStyleTreeControlItem newSelection)
        {
            if (newSelection == null)
                return;

            newSelection.IsSelected = true;

            SelectedItemDescription = newSelection.Data;

            foreach (DormerioFaceStyleTreeControlItem existingItem in this.Items)
            {
                if (newSelection != existingItem)
                    existingItem.IsSelected = false;
            }
        }

        /// <summary>
        /// Each load subscribes once and each unload removes the same handlers, so a control that
        /// is reloaded keeps a single subscription per event as long as the template parts stay the
        /// same.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var popup = m_Popup;
            if (popup != null)
            {
                popup.Opened += OnPopupOpened;
                popup.Closed += OnPopupClosed;
            }

            var treeViewInPopup = m_TreeViewInPopup;
            if (treeViewInPopup != null)
            {
                treeViewInPopup.MouseLeftButtonUp += OnTreeViewMouseLeftButtonUp;
            }
        }

        private void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            var popup = m_Popup;
            if (popup != null)
            {
                popup.Opened -= OnPopupOpened;
                popup.Closed -= OnPopupClosed;
            }

            var treeViewInPopup = m_TreeViewInPopup;
            if (treeViewInPopup != null)
            {
                treeViewInPopup.MouseLeftButtonUp -= OnTreeViewMouseLeftButtonUp;
            }
        }

        /// <summary>
        /// Only the first added item is used. Example: switching from A to B gives AddedItems [B]
        /// and RemovedItems [A], so B is marked, its Data becomes SelectedItemDescription and
        /// SelectionUpdated fires. The first selection has no removed item, so it raises no event.
        /// </summary>
        protected override sealed void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // add selection from desktop: popup may not yet be opened -> forward changed selection to popup
            if (e.AddedItems.Count > 0)
            {
                DormerioFaceStyleTreeControlItem newItem = e.AddedItems[0] as DormerioFaceStyleTreeControlItem;
                changeSelectionThroughData(newItem);

                if (m_Popup != null && m_TreeViewInPopup != null && e.RemovedItems.Count > 0)
                {
                    SelectionUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Return is marked handled when Module1.HasSelectedFaceStyleChildren reports true, which
        /// stops further handling of the key. Otherwise the state is set so the next popup close
        /// commits the tree's selection, and the key stays unhandled.
        /// </summary>
        protected override sealed void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // handle return key for popup
            if (e.Key == Key.Return)
            {
                if (Module1.HasSelectedFaceStyleChildren(m_TreeViewInPopup))
                {
                    e.Handled = true;
                    return;
                }

                m_InternState = InternalStates.ApplySelChangeOnPopupClosed;
                return;
            }
        }

        /// <summary>
        /// Items with ID 0 act as containers and are searched recursively. An item with any other
        /// ID is a leaf decided by its own ID, and its children are never visited. Example: a root
        /// with ID 0 holding children 5 and 7 gives true for 7 and false for 9.
        /// </summary>
        protected bool ItemExists(DormerioFaceStyleTreeControlItem rootItem, int ID)
        {
            if (rootItem.ID != 0)
            {
                if (rootItem.ID == ID)
                    return true;

                return false;
            }

            foreach (var item in rootItem.Items)
            {
                var dormerioItem = item as DormerioFaceStyleTreeControlItem;
                if (dormerioItem != null && ItemExists(dormerioItem, ID))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Without a root item in TreeControlItem, every ID gives false.
        /// </summary>
        protected override sealed bool ItemExists(int ID)
        {
            var treeItem = TreeControlItem as DormerioFaceStyleTreeControlItem;
            if (treeItem != null)
                return ItemExists(treeItem, ID);

            return false;
        }

        /// <summary>
        /// Anything other than a DormerioFaceStyleTreeControlItem is ignored. The first accepted
        /// item creates a fresh root, and each item is appended directly under that root with
        /// Parent set, so the result is one level below the root.
        /// </summary>
        protected override sealed void AddToItems(DependencyObject pItem)
        {
            var newItem = pItem as DormerioFaceStyleTreeControlItem;
            if (newItem != null)
            {
                var actItem = TreeControlItem as DormerioFaceStyleTreeControlItem;
                if (actItem == null)
                {
                    actItem = new DormerioFaceStyleTreeControlItem();
                    TreeControlItem = actItem;
                }

                newItem.Parent = actItem;
                actItem.Items.Add(newItem);
            }
        }

        /// <summary>
        /// Implements IWpfControlInitObjectConsumer. The tree holds what AddToItems put below
        /// TreeControlItem, so a new init object only hands its properties on to the items.
        /// </summary>
        public void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue)
        {
            refreshItemProperties();
        }

        /// <summary>
        /// Returns a new converter on each call.
        /// </summary>
        public override sealed WPFInPlaceList.IDConverter getIDConverter()
        {
            return new FaceStyleIDConverter();
        }

        /// <summary>
        /// With true, the Loaded and Unloaded handlers are removed first, and the finally block
        /// makes base cleanup run even if that removal throws. With false, only the base cleanup
        /// runs.
        /// </summary>
        protected override sealed void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    removeEventHandler();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// With Normal, a popup close only re-marks the committed item; with
        /// ApplySelChangeOnPopupClosed, the next close takes the tree's selection.
        /// </summary>
        private enum InternalStates
        {
            Normal,
            ApplySelChangeOnPopupClosed,
        }

        /// <summary>
        /// Convert is left to the base converter. ConvertBack passes a non-null value on unchanged
        /// and returns Binding.DoNothing for null, so the binding source keeps its value instead of
        /// receiving null.
        /// </summary>
        protected class FaceStyleIDConverter : WPFInPlaceList.IDConverter
        {
            public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return base.Convert(value, targetType, parameter, culture);
            }

            public override object ConvertBack(object value, Type __unnamed001, object __unnamed002, System.Globalization.CultureInfo __unnamed003)
            {
                if (value != null)
                    return value;

                return Binding.DoNothing;
            }
        }

        /// <summary>
        /// OnTreeViewMouseLeftButtonUp and OnPreviewKeyDown set this field, and OnPopupClosed reads
        /// it and resets it.
        /// </summary>
        private InternalStates m_InternState;

        private Popup m_Popup;

        private TreeView m_TreeViewInPopup;
    };
}
