namespace BelteTix
{
    using System;
    using System.Windows.Controls;

    public sealed partial class DormerioGridControl
    {
        /// <summary>
        /// Makes the given row the actual row: it alone is selected and scrolled into view. -1, or
        /// a row that does not exist, clears the selection.
        /// </summary>
        public void SetActualRow(int row)
        {
            if (SelectionUnit == DataGridSelectionUnit.Cell)
                UnselectAllCells();
            else
                UnselectAll();

            if (row >= 0 && row < Items.Count)
            {
                object item = Items[row];
                if (SelectionUnit == DataGridSelectionUnit.FullRow)
                    SelectedItem = item;
                else
                {
                    foreach (DataGridColumn column in Columns)
                        SelectedCells.Add(new DataGridCellInfo(item, column));
                }
                ScrollIntoView(item);
            }
            GC.KeepAlive(this);
        }
    }
}
