using System.Windows;
using System.Windows.Data;

namespace BelteTix
{
	/// <summary>
	/// The by-layer combo boxes of the grid (line thickness, line type, colour) show a row's by-layer
	/// item with the value of that row's layer. The binding made here re-runs the update each time the
	/// row is read again.
	/// </summary>
	public static class DormeRioGridControlVariables
	{
		/// <summary>
		/// Shows the combo's items as on the row's layer. With check boxes in the layer column, a row
		/// whose layer is not set has no layer value to show. The combo is enabled as the column
		/// says unless its value comes from the layer.
		/// </summary>
		public static void byLayerUpdate(DormerioByLayerComboBox combo, bool bByDefaultIsEnabled, bool bLayerColumnHasCheckBox, DormerioGridControlDataItem data)
		{
			bool isUsedByLayer = !bLayerColumnHasCheckBox || data.LayerNumberCheck;
			combo.UpdateItemUpToSelectedLayer(data.LayerNumber, isUsedByLayer);
			if (!combo.IsConvertedID)
				combo.IsEnabled = bByDefaultIsEnabled;
		}

		/// <summary>
		/// Binds the combo's flag property to the row's layer through ByLayerUpdateConverter, which
		/// runs the combo's FireByLayerUpdate each time the binding reads the row.
		/// </summary>
		public static void BindByLayerComboBox(FrameworkElement combo, DependencyProperty flagProperty, DormerioGridControlDataItem data)
		{
			Binding binding = new Binding("LayerNumber");
			binding.Source = data;
			binding.Mode = BindingMode.OneWay;
			binding.Converter = new ByLayerUpdateConverter();
			binding.ConverterParameter = combo;
			combo.SetBinding(flagProperty, binding);
		}
	}
}
