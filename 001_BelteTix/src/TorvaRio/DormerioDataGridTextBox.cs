/*
 * Edit box placed in a grid cell; when fired, it reports the cell's row and column type to its
 * owning grid.
 */
using System;

using System.Windows.Controls;

using BelteTix;

namespace TorvaRio
{
  public class DormerioDataGridTextBox : DormerioEditBox
  {
    public DormerioDataGridTextBox(DormerioGridControl grid)
    {
      m_grid = grid;
    }

    public override void FireEvent()
    {
      if (m_grid != null)
      {
        DataGridCell cell = Module1.FindAncestorDataGridCell(this);
        if (cell != null)
        {
          int row = m_grid.GetRow(cell);
          DormerioDataGridColumn column = cell.Column as DormerioDataGridColumn;

          // The base event fires first, then the grid click event; without a grid or an enclosing
          // cell, neither fires.
          base.FireEvent();

          m_grid.FireClickEvent(Layer1.EventHandler.MDTextEditorFireEvent.CC_MD_TEXT_PRESSED, row, column.Type());
        }

        GC.KeepAlive(this);
      }
    }

    DormerioGridControl m_grid;
  }
}
