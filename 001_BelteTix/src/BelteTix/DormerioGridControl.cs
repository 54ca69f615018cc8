/*
 * Shows a host-supplied list of rows in a WPF DataGrid and reports user actions on it to the
 * enclosing dialog window. On the first Loaded event a DormerioGridControlData object is created
 * for the dialog and bound as ItemsSource. UpdateData then refreshes it, restores the selected row
 * and re-renders every generated cell through its DormerioDataGridColumn. Combo changes, clicks,
 * F2, current-cell changes and context-menu requests end in FireClickEvent, which stores the
 * changed row and attribute, calls the window's ClickEventEx and clears them again. Column widths
 * are saved and loaded as "width@header" strings, keyed by header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;

using WpfGuiPersistence;
using WpfGuiHelpers;
using static WpfGuiHelpers.DialogLifeCycleMonitor;
using NativeCallForwarders;
using ObvoNia.Interface.Dialogs;


namespace BelteTix
{
    [WpfGuiPersistence.DormerioPersistence("Columns", typeof(List<string>))]
  public sealed partial class DormerioGridControl : DataGrid, INemMaskeWpfControl, IDormerioPersistentControl, IWpfControlInitObjectConsumer, IDialogLifeCycleMonitorClient
  {
        /// <summary>
        /// Registered in the static constructor and wrapped by the bool properties of the same
        /// names; ShouldSerializeProperty keeps all three out of serialization.
        /// </summary>
        public static DependencyProperty IsCloseDialogOnProperty;
        public static DependencyProperty IsAutomaticFocusOnProperty;
        public static DependencyProperty ShowSelectionAlwaysProperty;

        /// <summary>
        /// Stays null until the first Loaded event. GetRow, GetCol and GetNextSelectedLine read
        /// m_data.Count directly, so they expect it to be set.
        /// </summary>
        private DormerioGridControlData m_data;
        /// <summary>
        /// Holds the last non-null init object, so one that arrives before Loaded can still be
        /// handed to the data object when it is created.
        /// </summary>
        private WpfControlInitObject m_pInitObjectBackup;
        /// <summary>
        /// Set in the Loaded handler. Until then UpdateData stores the selected row instead of
        /// applying it, and FireClickEvent does nothing.
        /// </summary>
        private bool m_bIsReallyLoaded;
        private bool m_bIsEditing;
        private bool m_bAvoidHorScrollBar;
        private bool m_bDoNotEditEmptyLines;
        private bool m_bDoNotEdit;
        private bool m_bDoNotHandleClickToEmptyLines;
        private bool m_bLimitActualRowChange;
        /// <summary>
        /// Pending selection from an UpdateData call made before loading, read through
        /// GetbInitSelectedItem and GetInitSelectedItem. UpdateData clears the flag at its start.
        /// </summary>
        private bool m_bInitSelectedItem;
        private int m_InitSelectedItem;
        private bool m_bExtraRowStatusEnabled;
        /// <summary>
        /// While true, FireClickEvent does nothing. UpdateData raises it so that selecting rows
        /// from code is not reported back to the window.
        /// </summary>
        private bool m_bFireClickEventDisabled;
        private bool m_bManipulateLastColumnWidth;
        private DependencyPropertyDescriptor m_columnActualWidthPropertyDependencyPropertyDescriptor;
        /// <summary>
        /// Maps header text to a stored column width. OnLoadFromStorage fills it, and
        /// GetDefaultColumnWidth reads it.
        /// </summary>
        private readonly Dictionary<string, double> m_ColumnWidthsFromStorage;
        /// <summary>
        /// Set only when MouseLeftButtonDown captures the mouse, and cleared by LostMouseCapture.
        /// MouseLeftButtonUp generates a click only while it is set.
        /// </summary>
        private bool m_bCanGenerateClick;
        private UIElement m_CapturedElement;
        private bool m_bDataGridColumnHeadersPresenterActualHeightChangedHandlerAdded;
        /// <summary>
        /// DialogClosed uses these to detach the ActualHeight handler from the header presenter.
        /// The presenter also marks the header area in OnContextMenuOpening.
        /// </summary>
        private DataGridColumnHeadersPresenter m_ColumnHeadersPresenter;
        private ContextMenu m_ContextMenu;
        /// <summary>
        /// When true, a current-cell change is reported only while the left mouse button is down,
        /// and a context menu outside the header is not reported.
        /// </summary>
        private bool m_bSimulateContextMenuFromMouseLeftOnly;
        /// <summary>
        /// Last reported row and attribute. The value -1000 in both means no change is pending.
        /// </summary>
        private int m_lastRowChange;
        private int m_lastChange;

        #region Constructors and Destructors

        /// <summary>
        /// Registers the three bool dependency properties under the same names as their CLR
        /// wrappers.
        /// </summary>
        static DormerioGridControl()
        {
            IsCloseDialogOnProperty = DependencyProperty.Register("IsCloseDialogOn", typeof(bool), typeof(DormerioGridControl));
            IsAutomaticFocusOnProperty = DependencyProperty.Register("IsAutomaticFocusOn", typeof(bool), typeof(DormerioGridControl));
            ShowSelectionAlwaysProperty = DependencyProperty.Register("ShowSelectionAlways", typeof(bool), typeof(DormerioGridControl));
            
        }

        public DormerioGridControl()
        {
            m_ColumnWidthsFromStorage = new Dictionary<string, double>();
            // Both last-change values start at the -1000 "none" marker.
            CleanUpGridLastChange();
            // Rows and columns are the host's and are addressed by index, so users neither add,
            // delete, sort nor reorder them, and no columns are generated from the row items.
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            CanUserSortColumns = false;
            CanUserReorderColumns = false;
            // In the designer no Loaded handler is attached, so no data object is ever created
            // there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Loaded += new RoutedEventHandler(this.GridControl_Loaded);
                // Registers for the DialogClosed notification, which later unhooks Loaded, the
                // value-changed handlers and the context menu.
                DialogLifeCycleMonitor.RequestNotificationsForChildControl(this);
            }
        }
        #region Public Methods and Operators

        /// <summary>
        /// Double dispatch: the visitor receives this grid as its concrete type.
        /// </summary>
        public void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        public string GetText()
        {
            return "";
        }

        public AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.allwin_gridcontrol;
        }

        /// <summary>
        /// Refreshes the rows from the host and applies the selected row it returns. It then
        /// re-renders the content panel of every generated cell that belongs to a
        /// DormerioDataGridColumn.
        /// </summary>
        public void UpdateData()
        {
            m_bInitSelectedItem = false;

            DormerioGridControlData data = m_data;
            if (data == null)
            {
                return;
            }

            // The previous suppression state is saved and restored, so a nested call does not
            // switch reporting back on too early.
            bool fireClickEventDisabled = m_bFireClickEventDisabled;
            m_bFireClickEventDisabled = true;

            int selectedRow = data.UpdateData();
            if (m_bIsReallyLoaded)
            {
                // A result of 3 selects row 3 and -1 clears the selection. Any other negative
                // value, such as -2, leaves the selection as it is.
                if (selectedRow >= 0)
                {
                    SetActualRow(selectedRow);
                }
                else if (selectedRow == -1)
                {
                    DoUnselectAll();
                }
            }
            else
            {
                m_InitSelectedItem = selectedRow;
                m_bInitSelectedItem = true;
            }

            int columnCount = Columns.Count;
            for (int col = 0; col < columnCount; col++)
            {
                DormerioDataGridColumn column = Columns[col] as DormerioDataGridColumn;
                if (column == null)
                {
                    continue;
                }

                // Rows without a generated container, for example rows scrolled out of view, give
                // a null cell and are skipped.
                int rowCount = m_data.Count;
                for (int row = 0; row < rowCount; row++)
                {
                    DataGridCell cell = GetCell(row, col);
                    if (cell == null || cell.Content == null)
                    {
                        continue;
                    }

                    // A row that DoEdit marked for showing its controls is left alone while its
                    // data is still empty. Once data has arrived, the marker is reset to -1 and
                    // the row renders normally.
                    if (column.SimulatedNotEmptyRow == row)
                    {
                        if (m_data[row].IsEmpty())
                        {
                            continue;
                        }

                        column.SimulatedNotEmptyRow = -1;
                    }

                    // Cells in rows that may not become the actual row are made unfocusable.
                    if (!CanChangeActualRowTo(row))
                    {
                        cell.Focusable = false;
                    }

                    column.UpdateElement(cell.Content as Panel, m_data[row], cell, false);
                }
            }

            m_bFireClickEventDisabled = fireClickEventDisabled;
        }

        /// <summary>
        /// An index outside 0..Items.Count-1 does nothing.
        /// </summary>
        public void EnsureVisible(int row)
        {
            if (row >= 0 && row < Items.Count)
            {
                ScrollIntoView(Items[row]);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passing -1 makes the search start at row 0.
        /// </summary>
        public int GetFocusedLine()
        {
            return GetNextSelectedLine(-1);
        }

        /// <summary>
        /// Searches from row+1 onward, column by column, and returns the row of the first selected
        /// cell it finds. It returns -1 when nothing is selected or no matching cell is generated.
        /// For example, with row 2 and a selection in row 5, it returns 5.
        /// </summary>
        public int GetNextSelectedLine(int row)
        {
            row = row + 1;
            int columnCount = Columns.Count;
            for (int col = 0; col < columnCount; col++)
            {
                int rowCount = m_data.Count;
                for (int i = row; i < rowCount; i++)
                {
                    DataGridCell cell = GetCell(i, col);
                    if (cell != null && cell.IsSelected)
                    {
                        GC.KeepAlive(this);
                        return i;
                    }
                }
            }

            return -1;
        }

        public bool IsCloseDialogOn
        {
            get { return (bool)GetValue(IsCloseDialogOnProperty); }
            set { SetValue(IsCloseDialogOnProperty, value); }
        }

        public bool IsAutomaticFocusOn
        {
            get { return (bool)GetValue(IsAutomaticFocusOnProperty); }
            set { SetValue(IsAutomaticFocusOnProperty, value); }
        }

        public bool ShowSelectionAlways
        {
            get { return (bool)GetValue(ShowSelectionAlwaysProperty); }
            set { SetValue(ShowSelectionAlwaysProperty, value); }
        }

        /// <summary>
        /// Unlike the other combo handlers, this one reports a fixed attribute instead of the
        /// column's Type().
        /// </summary>
        public void FacestyleComboSelectionChanged(object sender, EventArgs e)
        {
            DataGridCell cell = Module1.FindAncestorDataGridCell(sender);
            if (cell == null)
            {
                GC.KeepAlive(this);
                return;
            }

            int row = GetRow(cell);
            FireClickEvent(AllWIN_ActionType.allwin_noaction, row, AttributNr_t.anzFacestylesFlaecheneinflussvermassung);
        }

        /// <summary>
        /// Finds the cell that holds the sending control and its row, then reports the change with
        /// the column's Type() as the attribute. A sender outside any cell is ignored.
        /// </summary>
        public void DisplayTypeComboSelectionChanged(object sender, EventArgs e)
        {
            DataGridCell cell = Module1.FindAncestorDataGridCell(sender);
            if (cell == null)
            {
                GC.KeepAlive(this);
                return;
            }

            int row = GetRow(cell);
            DormerioDataGridColumn c = cell.Column as DormerioDataGridColumn;
            FireClickEvent(AllWIN_ActionType.allwin_noaction, row, c.Type());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same reporting as DisplayTypeComboSelectionChanged, for a standard WPF SelectionChanged
        /// event.
        /// </summary>
        public void ComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGridCell cell = Module1.FindAncestorDataGridCell(sender);
            if (cell == null)
            {
                GC.KeepAlive(this);
                return;
            }
 
            int row = GetRow(cell);
            DormerioDataGridColumn c = cell.Column as DormerioDataGridColumn;
            FireClickEvent(AllWIN_ActionType.allwin_noaction, row, c.Type());
            GC.KeepAlive(this);
        }

        public void ConfigurableScaleComboSelectionChanged(object sender, EventArgs e)
        {
            DataGridCell cell = Module1.FindAncestorDataGridCell(sender);
            if (cell == null)
            {
                GC.KeepAlive(this);
                return;
            }
 
            int row = GetRow(cell);
            DormerioDataGridColumn c = cell.Column as DormerioDataGridColumn;
            FireClickEvent(AllWIN_ActionType.allwin_noaction, row, c.Type());
            GC.KeepAlive(this);
        }

        public void EditComboBoxSelectionChanged(object sender, EventArgs e)
        {
            DataGridCell cell = Module1.FindAncestorDataGridCell(sender);
            if (cell == null)
            {
                GC.KeepAlive(this);
                return;
            }
 
            int row = GetRow(cell);
            DormerioDataGridColumn c = cell.Column as DormerioDataGridColumn;
            FireClickEvent(AllWIN_ActionType.allwin_noaction, row, c.Type());
            GC.KeepAlive(this);
        }

        /// <summary>
        /// A click is generated only if the capture succeeds. The captured element is kept so that
        /// the capture can be released on button up.
        /// </summary>
        public void MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender as UIElement == null)
            {
                GC.KeepAlive(this);
                return;
            }
 
            UIElement uIElement = sender as UIElement;
            if (uIElement.CaptureMouse())
            {
                m_bCanGenerateClick = true;
                m_CapturedElement = uIElement;
            }
        }

        /// <summary>
        /// Click does not read its arguments, so null is passed.
        /// </summary>
        public void MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_bCanGenerateClick)
            {
                m_CapturedElement.ReleaseMouseCapture();
                Click(null, null);
            }
        }

        public void LostMouseCapture(object sender, MouseEventArgs e)
        {
            m_bCanGenerateClick = false;
            m_CapturedElement = null;
        }

        /// <summary>
        /// Edits the cell at the current column and the focused line. Nothing happens without a
        /// current column or a selected line.
        /// </summary>
        public void Click(object sender, RoutedEventArgs e)
        {
            int col = Columns.IndexOf(CurrentColumn);
            if (col >= 0)
            {
                int row = GetFocusedLine();
                if (row >= 0)
                {
                    DataGridCell cell = GetCell(row, col);
                    DoEdit(cell);
                }
            }
        }

        /// <summary>
        /// Starts editing a cell (F2 or a click): its control gets the focus. A click into an empty
        /// line goes to the host instead, unless that is switched off; then the line shows its
        /// controls until its data arrives, if empty lines may be edited. Nothing happens for no
        /// cell, a read-only column, a disabled row or while editing is off.
        /// </summary>
        private void DoEdit(DataGridCell cell)
        {
            DormerioDataGridColumn column = (cell != null) ? cell.Column as DormerioDataGridColumn : null;
            if (column == null || column.IsReadOnly || m_bDoNotEdit || RowIsDisabled(cell))
            {
                return;
            }

            int row = GetRow(cell);
            // HandleClickToEmptyLine reports a click into an empty row to the host and returns
            // true, which stops the edit here.
            if (row < 0 || !CanChangeActualRowTo(row) || HandleClickToEmptyLine(row))
            {
                return;
            }

            Panel panel = cell.Content as Panel;
            if (m_data.RowIsEmpty(row))
            {
                if (m_bDoNotEditEmptyLines)
                {
                    return;
                }

                // Marking the row makes UpdateData skip re-rendering it until its data is no
                // longer empty.
                column.SimulatedNotEmptyRow = row;
                column.UpdateElement(panel, m_data[row], cell, false);
            }

            if (panel != null && panel.Children.Count > 0)
            {
                // The first child of the cell panel is taken as the editing control.
                panel.Children[0].Focus();
            }

            GC.KeepAlive(this);
        }

        public bool DoNotEdit()
        {
            return m_bDoNotEdit;
        }

        /// <summary>
        /// Reports an action to the enclosing window. The row and attribute are recorded first, and
        /// they are reset to -1000 after ClickEventEx returns. GetGridLastChange therefore sees
        /// them only while the window is handling the call. For example, a combo change in row 2
        /// gives (2, type) during the call and (-1000, -1000) after it. The context-menu path
        /// passes anzgegebenNemMaskeParaItem, which records nothing.
        /// </summary>
        public void FireClickEvent(AllWIN_ActionType action, int row, AttributNr_t type)
        {
            if (m_bIsReallyLoaded && !m_bFireClickEventDisabled)
            {
                if (m_data != null && type != AttributNr_t.anzgegebenNemMaskeParaItem)
                {
                    SetGridLastChange(row, (int)type);
                }

                CNemMaskeWpfWindow window = DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(this);
                if (window != null)
                {
                    window.ClickEventEx(this, null, action);
                }

                CleanUpGridLastChange();
            }
        }

        public bool GetbInitSelectedItem()
        {
            return m_bInitSelectedItem;
        }

        public int GetInitSelectedItem()
        {
            return m_InitSelectedItem;
        }

        /// <summary>
        /// Returns null for a negative index or for a row whose container has not been generated.
        /// </summary>
        protected DataGridRow GetRow(int index)
        {
            DataGridRow row = null;
            if (index >= 0)
            {
                row = ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
            }

            GC.KeepAlive(this);
            return row;
        }

        /// <summary>
        /// Linear search over every column and row, comparing cell references. It costs up to
        /// columns × rows GetCell calls and returns -1 if the cell is not found.
        /// </summary>
        public int GetRow(DataGridCell cell)
        {
            int columnCount = Columns.Count;
            int rowCount = m_data.Count;
            for (int col = 0; col < columnCount; col++)
            {
                for (int row = 0; row < rowCount; row++)
                {
                    if (GetCell(row, col) == cell)
                    {
                        GC.KeepAlive(this);
                        return row;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Same search as GetRow(DataGridCell), but returns the column index.
        /// </summary>
        public int GetCol(DataGridCell cell)
        {
            int columnCount = Columns.Count;
            int rowCount = m_data.Count;
            for (int col = 0; col < columnCount; col++)
            {
                for (int row = 0; row < rowCount; row++)
                {
                    if (GetCell(row, col) == cell)
                    {
                        GC.KeepAlive(this);
                        return col;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Rows count as disabled only when the extra row status is enabled and the data object
        /// exists.
        /// </summary>
        public bool RowIsDisabled(DataGridCell cell)
        {
            if (!m_bExtraRowStatusEnabled)
            {
                return false;
            }

            if (m_data != null)
            {
                int row = GetRow(cell);
                bool disabled = m_data.RowIsDisabled(row);
                GC.KeepAlive(this);
                return disabled;
            }

            GC.KeepAlive(this);
            return false;
        }

        /// <summary>
        /// A null new value is ignored. Before Loaded, the object is only kept; afterwards it is
        /// passed to the data object and the grid is refreshed.
        /// </summary>
        public void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue)
        {
            if (pNewValue != null)
            {
                m_pInitObjectBackup = pNewValue;
                DormerioGridControlData data = m_data;
                if (data != null)
                {
                    data.SetInitObject(pNewValue);
                    UpdateData();
                }
            }
        }
        #endregion

        #endregion 

        #region Methods
        /// <summary>
        /// Detaches everything this grid attached to other objects, so that the closed dialog's
        /// elements do not keep handlers.
        /// </summary>
        public void DialogClosed(bool parentDialogCouldBeIdentified)
        {
            if (m_ColumnHeadersPresenter != null)
            {
                if (m_bDataGridColumnHeadersPresenterActualHeightChangedHandlerAdded == true)
                {
                    // RemoveValueChanged needs the same property, component and handler that were
                    // used when adding.
                    DependencyPropertyDescriptor dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, typeof(DependencyObject));
                    dependencyPropertyDescriptor.RemoveValueChanged(m_ColumnHeadersPresenter, OnDataGridColumnHeadersPresenterActualHeightChanged);
                    m_bDataGridColumnHeadersPresenterActualHeightChangedHandlerAdded = false;
                }

                m_ColumnHeadersPresenter = null;
            }

            if (m_columnActualWidthPropertyDependencyPropertyDescriptor != null)
            {
                // Removes OnColumnWidthChanged from every column that is currently present.
                int iCount = Columns.Count;
                for (int i = 0; i < iCount; i++)
                {
                    DataGridColumn column = Columns[i];
                    m_columnActualWidthPropertyDependencyPropertyDescriptor.RemoveValueChanged(column, OnColumnWidthChanged);
                }

                m_columnActualWidthPropertyDependencyPropertyDescriptor = null;
            }

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Loaded -= new RoutedEventHandler(this.GridControl_Loaded);
            }

            if (m_ContextMenu != null)
            {
                // Item click handlers are detached and the items cleared before the menu is
                // released.
                ResetContextMenu();
                m_ContextMenu.PlacementTarget = null;
                m_ContextMenu = null;
            }
        }

        /// <summary>
        /// Toggles a column from the header context menu, with the column index in the item's Tag.
        /// A visible column, say 120 wide, is set to width 0. A hidden one gets
        /// GetDefaultColumnWidth, for example 100.
        /// </summary>
        protected void MenuOnClick(object sender, RoutedEventArgs e)
        {
            int ic = (int)((MenuItem)sender).Tag;
            DataGridColumn col = Columns[ic];
            DataGridLength width = (DataGridLength)(((double)col.ActualWidth) > 0 ? 0.0 : GetDefaultColumnWidth(ic, false));
            col.Width = width;
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Finds the row container, then the cell by column index through the row's cells
        /// presenter. It returns null when the row has not been generated.
        /// </summary>
        protected DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);
            if (rowContainer != null)
            {
                bool visible = false;
                DataGridCell cell = DormerioLogicalTreeHelper.FindVisualCellsPresenterFrom(rowContainer, null, ref visible)
                                                .ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                              
                GC.KeepAlive(this);
                return cell;
            }

            return null;
        }

        /// <summary>
        /// Computes a column width from m_InitialWidth. 0 means an equal share of the inner width
        /// minus 2. A positive value is an absolute width. A negative value is a percentage of the
        /// inner width minus 2. With Width 600, borders of 1 each and 4 columns, both 0 and -25
        /// give 147.5. A stored width for the header text overrides the result, unless it is 0 and
        /// bAcceptZero is false.
        /// </summary>
        protected double GetDefaultColumnWidth(int ic, bool bAcceptZero)
        {
            DataGridColumn col = Columns[ic];
            double width = col.ActualWidth;
            if (col as DormerioDataGridColumn != null)
            {
                DormerioDataGridColumn acol = col as DormerioDataGridColumn;
                int colCount = Columns.Count;

                // Uses Width, not ActualWidth. If Width is unset (NaN), the computed width is NaN
                // and the final check falls back to 100.
                double _width = (Width - BorderThickness.Left - BorderThickness.Right);

                double dw = acol.m_InitialWidth;
                if (dw == 0)
                {
                    width = ((_width) / colCount) - 2;

                }
                else
                {
                    if (dw > 0)
                    {
                        width = dw;
                    }
                    else
                    {
                        width = (-_width * dw / 100) - 2; /* in percent */
                                                              
                    }
                   
                }

                if (m_ColumnWidthsFromStorage.Count > 0)
                {
                    string header = acol.GetHeaderText();
                    if (header != null)
                    {
                        // A header text with no stored entry throws KeyNotFoundException, which is
                        // caught, and the computed width is kept.
                        try
                        {
                            double hw = m_ColumnWidthsFromStorage[header];
                            if (bAcceptZero || hw != 0)
                            {
                                width = hw;
                            }
                        }
                        catch (KeyNotFoundException ex)
                        {
                            GC.KeepAlive(ex);
                        }
                    }
                }
            }

            GC.KeepAlive(this);
            // Columns other than DormerioDataGridColumn keep their ActualWidth. Any result that is
            // not positive, and not an accepted zero, becomes 100.
            return ((bAcceptZero && width == 0) || width > 0) ? width : 100;
        }

        /// <summary>
        /// Nothing is done until the header presenter is known. If the cursor lies inside the
        /// header area, this builds a menu to show or hide each column that has header text.
        /// Otherwise the context menu request goes to the window for the nearest allowed row.
        /// </summary>
        protected override sealed void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);

            if (m_ColumnHeadersPresenter != null)
            {
                // Maps the header's top-left corner and the cursor point into grid coordinates, so
                // the two can be compared. If the source cannot be transformed to this grid, the
                // method returns without any action.
                GeneralTransform transform = m_ColumnHeadersPresenter.TransformToAncestor(this);
                Point pp = new Point(0.0, 0.0);
                Point allPl = transform.Transform(pp); // headerStartPoint
                GeneralTransform sourceTransform = null;

                try
                {
                    sourceTransform = (e.OriginalSource as Visual).TransformToAncestor(this);
                }
                catch (ArgumentException)
                {
                    GC.KeepAlive(this);
                    return;
                }
                catch (InvalidOperationException)
                {
                    GC.KeepAlive(this);
                    return;
                }

                double uiElementXcontextMenuPostion = e.CursorLeft;
                double uiElementYcontextMenuPostion =  e.CursorTop;

                Point p = new Point(uiElementXcontextMenuPostion, uiElementYcontextMenuPostion); // contextMenuPoint

                Point asd = sourceTransform.Transform(p);

                // CursorLeft and CursorTop are -1 when the menu is opened from the keyboard, so
                // that case always takes the row path.
                if (e.CursorLeft != -1 && e.CursorTop != -1
                && allPl.X <= asd.X
                && asd.X <= allPl.X + m_ColumnHeadersPresenter.ActualWidth
                && allPl.Y <= asd.Y
                && asd.Y <= allPl.Y + m_ColumnHeadersPresenter.ActualHeight
                )
                {
                    // The menu is created once and reused; its items are rebuilt on every opening.
                    if (m_ContextMenu == null)
                    {
                        m_ContextMenu = new ContextMenu();
                    }
                    else
                    {
                        ResetContextMenu();
                    }

                    RoutedEventHandler routedEventHandler = new RoutedEventHandler(MenuOnClick);
                    int count = Columns.Count;
                    for (int i = 0; i < count; i++)
                    {
                        DataGridColumn col = Columns[i];
                        string header = ((DormerioDataGridColumn)col).GetHeaderText();
                        if (header != null && header.Length > 0)
                        {
                            GridMenuItem gridMenuItem = new GridMenuItem(routedEventHandler, header, col.ActualWidth > 0.0, i);
                            m_ContextMenu.Items.Add(gridMenuItem);
                        }
                    }

                    m_ContextMenu.PlacementTarget = this;
                    m_ContextMenu.IsOpen = true;
                }
                else
                {
                    int row;
                    if (CurrentCell.IsValid && CurrentCell.Item != null)
                    {
                        row = ((DormerioGridControlDataItem)CurrentCell.Item).Row();
                    }
                    else
                    {
                        row = -1;
                    }
                    int actualRow = row;
                    if (actualRow >= 0)
                    {
                        // Walks upward to the nearest row that may become the actual row. With
                        // current row 5, and rows 5 and 4 not allowed, the result is 3. If no row
                        // is allowed the result is -1, which clears the selection.
                        while (this.CanChangeActualRowTo(actualRow) == false)
                        {
                            actualRow--;
                            if (actualRow < 0)
                            {
                                break;
                            }
                        }
                    }

                    if (actualRow != this.GetFocusedLine())
                    {
                        this.SetActualRow(actualRow);
                    }

                    if (m_bSimulateContextMenuFromMouseLeftOnly != true)
                    {
                        this.FireClickEvent(AllWIN_ActionType.allwin_contextmenue, actualRow, AttributNr_t.anzgegebenNemMaskeParaItem);
                    }
                }
            }
        }




        /// <summary>
        /// Reports the new current row, with the column's Type(), as a context-menu action. This
        /// happens only when the cell is valid, the grid holds keyboard focus, the row may become
        /// actual and the column is a DormerioDataGridColumn.
        /// </summary>
        protected override sealed void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (CurrentCell.IsValid == false || this.IsKeyboardFocusWithin == false)
            {
                GC.KeepAlive(this);
                return;
            }

            int row;
            if (CurrentCell.IsValid && CurrentCell.Item != null)
            {
                row = ((DormerioGridControlDataItem)CurrentCell.Item).Row();
            }
            else
            {
                row = -1;
            }

            if (row < 0)
            {
                GC.KeepAlive(this);
                return;
            }

            if (this.CanChangeActualRowTo(row))
            {
                DormerioDataGridColumn c = CurrentCell.Column as DormerioDataGridColumn;
                if (c != null)
                {
                    if (m_bSimulateContextMenuFromMouseLeftOnly != true
                        || Mouse.LeftButton == MouseButtonState.Pressed)
                    {
                        this.FireClickEvent(AllWIN_ActionType.allwin_contextmenue, row, c.Type());
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Return, Escape and F2 never reach base.OnKeyDown, so the DataGrid's own handling of
        /// these keys is skipped.
        /// </summary>
        protected override sealed unsafe void OnKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    // Records an OK action in the window and sets its idle event, so Return closes
                    // the dialog from the grid.
                    if (IsCloseDialogOn == true)
                    {
                        CNemMaskeWpfWindow window = DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(this);
                        if (window != null)
                        {
                            window.FillLastActionData(this, AllWIN_ActionType.allwin_ok);
                            Module1.SetEvent(window.GetThreadGetsIdleEvent());
                        }
                    }

                    if (IsAutomaticFocusOn == true && DormerioDialog.SetAutomaticFocusAfterTextBoxEditing())
                    {
                        e.Handled = true;
                    }
                    break;

                case Key.Escape:
                    if (IsAutomaticFocusOn == true && DormerioDialog.SetAutomaticFocusAfterTextBoxEditing())
                    {
                        e.Handled = true;
                    }
                    break;

                case Key.F2:
                    int col = this.Columns.IndexOf(CurrentColumn);
                    if (col >= 0)
                    {
                        // With no selected line the row is -1, GetCell returns null and DoEdit
                        // does nothing.
                        int row = GetFocusedLine();
                        DataGridCell cell = GetCell(row , col);
                        DoEdit(cell);
                    }
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Returns true once an empty row has been reported to the host. Callers then stop
        /// processing the click.
        /// </summary>
        protected bool HandleClickToEmptyLine(int row)
        {
            if (m_data.RowIsEmpty(row) && m_bDoNotHandleClickToEmptyLines == false)
            {
                FireClickEvent(AllWIN_ActionType.allwin_noaction, row, AttributNr_t.anzNemMaske_IfcKonfigOrdnerListItem);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// When horizontal scrolling is to be avoided, a column that grew too wide is shrunk to
        /// fit. For example, ActualWidth 500, a 17 wide vertical bar, 300 for the other columns and
        /// borders of 1 and 1 give a maximum of 181.
        /// </summary>
        protected void OnColumnWidthChanged(object sender, EventArgs e)
        {
            if (m_bAvoidHorScrollBar)
            {
                double width = ActualWidth;
                if (width > 0)
                {
                    int i, count;
                    DataGridColumn column;

                    bool found = false;
                    // The first scroll bar found may be the horizontal one; in that case the
                    // search continues for a vertical one.
                    ScrollBar scrollbar = DormerioLogicalTreeHelper.FindVisualScrollBarFrom(this, null, ref found);
                    if (scrollbar != null)
                    {
                        if (scrollbar.Orientation == Orientation.Vertical)
                        {
                            width -= scrollbar.ActualWidth;
                        }
                        else
                        {
                            bool foundNext = false;
                            scrollbar = DormerioLogicalTreeHelper.FindVisualScrollBarFrom(this, scrollbar, ref foundNext);
                            if (scrollbar != null && scrollbar.Orientation == Orientation.Vertical)
                            {
                                width -= scrollbar.ActualWidth;
                            }
                        }
                    }

                    column = sender as DataGridColumn;

                    int index = Columns.IndexOf(column);

                    double totalWidthWithoutThisColumn = 0;
                    count = Columns.Count;
                    for (i = 0; i < count; i++)
                    {
                        if (i == index)
                        {
                            continue;
                        }

                        totalWidthWithoutThisColumn += Columns[i].ActualWidth;
                    }

                    double maxColumnWidth = width - totalWidthWithoutThisColumn - BorderThickness.Left - BorderThickness.Right;
                    if (column.ActualWidth > maxColumnWidth)
                    {
                        column.Width = (DataGridLength)maxColumnWidth;
                    }

                    // Resizing the last column makes it fill the remaining gap. With usable width
                    // 483 and a column total of 400, it grows by 83.
                    if (m_bManipulateLastColumnWidth && count - 1 == index)
                    {
                        double totalWidth = 0;

                        for (i = 0; i < count; i++)
                        {
                            totalWidth += Columns[i].ActualWidth;
                        }

                        double diff = 0;

                        if (totalWidth < width - BorderThickness.Left - BorderThickness.Right)
                        {
                            diff = width - totalWidth;
                        }
                       

                        column.Width = (DataGridLength)(column.ActualWidth + diff);



                    }

                    GC.KeepAlive(this);
                }
            }
        }

        /// <summary>
        /// Without the limit, every row may become the actual row; with it, the data object
        /// decides.
        /// </summary>
        protected bool CanChangeActualRowTo(int row)
        {
            if (m_bLimitActualRowChange == false)
            {
                return true;
            }

            bool x = m_data.CanChangeActualRowTo(row);
            GC.KeepAlive(this);
            return x;
        }

        protected void DoUnselectAll()
        {
            SetActualRow(-1);
        }

        /// <summary>
        /// Combines two window numbers into one id. NemMaskenTb 3 and NemMaskenFolge 42 give
        /// 300042. Without a window the id is 0.
        /// </summary>
        protected int GetDlgId()
        {
            CNemMaskeWpfWindow window = DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(this);
            if (window != null)
            {
                int moduleTag = window.NemMaskenTb * 100000;
                int idWinP = window.NemMaskenFolge + moduleTag;

                GC.KeepAlive(this);
                return idWinP;
            }

            return 0;
        }

        /// <summary>
        /// Twelve properties, matched by name, are never serialized. Names the constructor sets or
        /// the control defines are among them.
        /// </summary>
        protected sealed override bool ShouldSerializeProperty(System.Windows.DependencyProperty dp)
        {
            if (dp.Name == "AutoGenerateColumns")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "CanUserAddRows")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "CanUserDeleteRows")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "CanUserSortColumns")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "CanUserReorderColumns")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "IsReadOnly")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "SelectionMode")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "HeadersVisibility")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "EnableRowVirtualization")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "IsCloseDialogOn")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "IsAutomaticFocusOn")
            {
                GC.KeepAlive(this);
                return false;
            }
            else if (dp.Name == "ShowSelectionAlways")
            {
                GC.KeepAlive(this);
                return false;
            }

            return base.ShouldSerializeProperty(dp);
        }

        #endregion

        /// <summary>
        /// Acts only when Height was set explicitly. The grid grows so that the header plus a 22
        /// unit margin fits. A header top of 2 and height 25 give 2 + (25 + 2 + 22) = 51.
        /// </summary>
        private void OnDataGridColumnHeadersPresenterActualHeightChanged(object sender, EventArgs e)
        {
            if (double.IsNaN(this.Height))
            {
                GC.KeepAlive(this);
                return;
            }

            if (m_ColumnHeadersPresenter != null)
            {
                GeneralTransform transform = m_ColumnHeadersPresenter.TransformToAncestor(this);
                double thickness;
                double act;

                Point pp = new Point(0.0, 0.0);
                Point p2 = transform.Transform(pp);

                thickness = this.m_ColumnHeadersPresenter.ActualHeight + p2.Y + 22;
                act = p2.Y + thickness;
                if (this.ActualHeight < act)
                {
                    this.Height = act;
                }
            }
        }


        /// <summary>
        /// The grid's rows come from the host grid of its dialog: on the first load the grid makes its
        /// data object for its dialog and control, hands it the init object that may have come before,
        /// and shows it.
        /// </summary>
        private void GridControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The data object is created only on the first load; later Loaded events just refresh.
            if (m_data == null)
            {
                m_data = new DormerioGridControlData(GetDlgId(), CNemMaskeWpfWindow.GetAblaufNum(this), new GridForwarder());
                if (m_pInitObjectBackup != null)
                {
                    m_data.SetInitObject(m_pInitObjectBackup);
                }

                ItemsSource = m_data;
            }

            // Set before UpdateData so the selected row is applied directly instead of being
            // stored as pending.
            m_bIsReallyLoaded = true;
            UpdateData();
        }

        private void ResetContextMenu()
        {
            if (m_ContextMenu != null)
            {
                // A new delegate for the same method and target compares equal to the one added,
                // so the removal matches it.
                RoutedEventHandler routedEventHandler = new RoutedEventHandler(MenuOnClick);
                foreach (GridMenuItem menuItem in m_ContextMenu.Items)
                {
                    menuItem.RemoveClickHandler(routedEventHandler);
                }

                m_ContextMenu.Items.Clear();
            }

            GC.KeepAlive(this);
        }

        private void CleanUpGridLastChange()
        {
            // -1000 marks that no change is pending.
            m_lastChange = -1000;
            m_lastRowChange = -1000;
        }

        private void SetGridLastChange
        (
            int iRow,
            int iType
        )
        {
            m_lastChange = iType;
            m_lastRowChange = iRow;
        }

        /// <summary>
        /// The caller must pass valid pointers. The values are meaningful only while the window
        /// handles a FireClickEvent call.
        /// </summary>
        public unsafe void GetGridLastChange(int* iRow, int* iType)
        {
            *iType = m_lastChange;
            *iRow = m_lastRowChange;
        }

        /// <summary>
        /// Rebuilds the header-to-width map from "width@header" entries, splitting at the first
        /// '@'. An entry like "120.00@Name" maps Name to 120. Entries without '@', or starting with
        /// it, are skipped. A repeated header makes Dictionary.Add throw. The method returns true
        /// for the Columns property even when the list is empty.
        /// </summary>
        public bool OnLoadFromStorage(string propertyUid, object value)
        {
            if (propertyUid == "Columns")
            {
                List<string> columns = value as List<string>;
                if (columns == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                NativeCallForwarders.StringConvertForwarder stringConvertForwarder = new NativeCallForwarders.StringConvertForwarder();

                m_ColumnWidthsFromStorage.Clear();              

                for (int i = 0; i < columns.Count; i++)
                {
                    string colwidthAndName = columns[i];
                    int pos = colwidthAndName.IndexOf('@');

                    if (pos > 0)
                    {
                        double width = stringConvertForwarder.StringToDouble(colwidthAndName.Substring(0, pos), true);

                        string columnText = colwidthAndName.Substring(pos + 1);
                        m_ColumnWidthsFromStorage.Add(columnText, width);
                    }
                    
                }

                GC.KeepAlive(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes one "width@header" entry for each column with header text. {0:N} formats the
        /// width with the current culture's separators and two decimals, so 1234.5 becomes
        /// "1,234.50" under en-US. Any other property id returns null.
        /// </summary>
        public object OnSaveToStorage(string propertyUid)
        {
            if (propertyUid == "Columns")
            {
                List<string> columns = new List<string>();

                if (columns != null)
                {
                    int count = Columns.Count;
                    for (int i = 0; i < count; i++)
                    {
                        DataGridColumn col = Columns[i];

                        string header = ((DormerioDataGridColumn)col).GetHeaderText();
                        if (header != null && header.Length > 0)
                        {
                            string colwidth_name = String.Format("{0:N}@{1:G}", col.ActualWidth, header);
                            columns.Add(colwidth_name);
                        }
                    }
                }

                GC.KeepAlive(this);
                return columns;
            }

            return null;
        }
    }
}
