using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorvaRio;

namespace BelteTix
{
	/// <summary>
	/// Column of the DormerioGridControl showing one attribute of the rows: line thickness, line
	/// type and colour in their by-layer combo boxes, any other attribute as text (an edit box unless
	/// the column is read-only). Rows without data show an empty cell.
	/// </summary>
	public class DormerioDataGridColumn : DataGridColumn
	{
		public static readonly DependencyProperty AttributeTypeProperty = DependencyProperty.Register("AttributeType", typeof(AttributNr_t), typeof(DormerioDataGridColumn), new PropertyMetadata(AttributNr_t.anzgegebenNemMaskeParaItem));

		/// <summary>
		/// Width the column gets when shown: 0 for an equal share of the grid, positive for
		/// pixels, negative for a percentage of the grid's inner width.
		/// </summary>
		public double m_InitialWidth;

		public DormerioDataGridColumn()
		{
			SimulatedNotEmptyRow = -1;
		}

		/// <summary>
		/// The attribute of the rows that this column shows.
		/// </summary>
		public AttributNr_t AttributeType
		{
			get { return (AttributNr_t)GetValue(AttributeTypeProperty); }
			set { SetValue(AttributeTypeProperty, value); }
		}

		/// <summary>
		/// A row shown with its controls although its data is still empty; -1 for none.
		/// </summary>
		public int SimulatedNotEmptyRow { get; set; }

		public AttributNr_t Type()
		{
			return AttributeType;
		}

		/// <summary>
		/// The header as text, or null when the header is no text.
		/// </summary>
		public string GetHeaderText()
		{
			TextBlock headerBlock = Header as TextBlock;
			return (headerBlock != null) ? headerBlock.Text : Header as string;
		}

		protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
		{
			Grid panel = new Grid();
			UpdateElement(panel, dataItem as DormerioGridControlDataItem, cell, true);
			return panel;
		}

		protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
		{
			return GenerateElement(cell, dataItem);
		}

		/// <summary>
		/// Puts the right control into a cell's panel: the empty cell while the row has no data,
		/// otherwise the attribute's control, bound to the row. A bound control stays and follows
		/// the row through its binding.
		/// </summary>
		public void UpdateElement(Panel panel, DormerioGridControlDataItem item, DataGridCell cell, bool isNewElement)
		{
			if (panel == null || item == null)
				return;

			bool showEmptyCell = item.IsEmpty() && item.Row() != SimulatedNotEmptyRow;
			UIElement current = (panel.Children.Count > 0) ? panel.Children[0] : null;
			if (!isNewElement && current != null && (current is DormerioDataGridEmptyCell) == showEmptyCell)
				return;

			DormerioGridControl grid = DataGridOwner as DormerioGridControl;
			panel.Children.Clear();
			panel.Children.Add(showEmptyCell ? createEmptyCell(grid) : createCellControl(item, grid));
		}

		private FrameworkElement createEmptyCell(DormerioGridControl grid)
		{
			DormerioDataGridEmptyCell emptyCell = new DormerioDataGridEmptyCell();
			if (grid != null)
			{
				// A click into the empty cell starts editing like a click into any other cell.
				emptyCell.PreviewMouseLeftButtonDown += grid.MouseLeftButtonDown;
				emptyCell.PreviewMouseLeftButtonUp += grid.MouseLeftButtonUp;
				emptyCell.LostMouseCapture += grid.LostMouseCapture;
			}
			return emptyCell;
		}

		private FrameworkElement createCellControl(DormerioGridControlDataItem item, DormerioGridControl grid)
		{
			string path = item.getAttributeName(AttributeType);
			bool layerColumnHasCheckBox = item.getLayerColumnHasCheckBox();
			switch (AttributeType)
			{
				case AttributNr_t.LINE_THICKNESS:
				{
					DormerioDataGridLineThicknessComboBox combo = new DormerioDataGridLineThicknessComboBox(!IsReadOnly, layerColumnHasCheckBox);
					bindCombo(combo, item, path, grid);
					combo.SetByLayerBinding(item);
					return combo;
				}
				case AttributNr_t.LINE_TYPE:
				{
					DormerioDataGridLineTypeComboBox combo = new DormerioDataGridLineTypeComboBox(!IsReadOnly, layerColumnHasCheckBox);
					bindCombo(combo, item, path, grid);
					combo.SetByLayerBinding(item);
					return combo;
				}
				case AttributNr_t.COLOR:
				{
					DormerioDataGridColorComboBox combo = new DormerioDataGridColorComboBox(!IsReadOnly, layerColumnHasCheckBox);
					bindCombo(combo, item, path, grid);
					combo.SetByLayerBinding(item);
					return combo;
				}
			}

			Binding binding = new Binding(path);
			binding.Source = item;
			if (IsReadOnly || grid == null)
			{
				DormerioDataGridTextBlock textBlock = new DormerioDataGridTextBlock();
				binding.Mode = BindingMode.OneWay;
				textBlock.SetBinding(TextBlock.TextProperty, binding);
				return textBlock;
			}
			DormerioDataGridTextBox textBox = new DormerioDataGridTextBox(grid);
			binding.Mode = BindingMode.TwoWay;
			binding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
			textBox.SetBinding(TextBox.TextProperty, binding);
			return textBox;
		}

		private void bindCombo(DormerioByLayerComboBox combo, DormerioGridControlDataItem item, string path, DormerioGridControl grid)
		{
			combo.IsEnabled = !IsReadOnly;
			combo.SelectedValuePath = "ID";
			Binding binding = new Binding(path);
			binding.Source = item;
			binding.Mode = IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
			combo.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, binding);
			if (grid != null)
				combo.SelectionChanged += grid.ComboSelectionChanged;
		}
	}
}
