using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using BelteTix;

namespace TorvaRio
{
	public class DormerioDataGridEmptyCell : Button
	{
		public DormerioDataGridEmptyCell()
		{
		}
	}
}

public class DormerioDataGridImage : Label
{
	public DormerioDataGridImage()
	{
		// Every instance shows its own new DormerioImage as its content.
		Content = new BelteTix.DormerioImage();
	}
}

namespace TorvaRio
{
	public class DormerioDataGridTextBlock : TextBlock
	{
		public DormerioDataGridTextBlock()
		{
			// Cell text stays on one line and is cut with an ellipsis instead of growing the row.
			TextTrimming = TextTrimming.CharacterEllipsis;
			TextWrapping = TextWrapping.NoWrap;
		}
	}
}

public class DormerioDataGridTextBlockSized : TorvaRio.DormerioDataGridTextBlock, WpfGuiHelpers.DialogLifeCycleMonitor.IDialogLifeCycleMonitorClient
{
	public DormerioDataGridTextBlockSized()
	{
		// The ActualHeight change handler is attached per instance and is removed in DialogClosed;
		// without that, the descriptor would keep the control alive after the dialog closes.
		var prop = DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, typeof(DependencyObject));
		prop.AddValueChanged(this, OnActualHeightChanged);
		WpfGuiHelpers.DialogLifeCycleMonitor.RequestNotificationsForChildControl(this);
	}

	public void OnActualHeightChanged(object sender, EventArgs e)
	{
		if (double.IsNaN(this.ActualHeight))
		{
			GC.KeepAlive(this);
			return;
		}
		double num;
		num = Padding.Top + ActualHeight;
		// The text is padded to a minimum height of 22 with the spare space split evenly, with any
		// odd remainder going to the bottom. For example, an ActualHeight of 16 gives a Top of 3
		// and a Bottom of 3.
		if (Padding.Bottom + num < 22d)
		{
			double num2 = 22d - this.ActualHeight;
			Thickness padding = Padding;
			padding.Top = num2 * 0.5;
			padding.Bottom = num2 - padding.Top;
			Padding = padding;
		}
	}

	public virtual void DialogClosed([MarshalAs(UnmanagedType.U1)] bool dialogResult)
	{
		var prop = DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, typeof(DependencyObject));
		prop.RemoveValueChanged(this, OnActualHeightChanged);
	}
}

public class TeilbildNrConverter : IValueConverter
{
	//
	// Zusammenfassung:
	//     Konvertiert einen Wert.
	//
	// Parameter:
	//   value:
	//     Der von der Bindungsquelle erzeugte Wert.
	//
	//   targetType:
	//     Der Typ der Eigenschaft der Bindungsziels.
	//
	//   parameter:
	//     Der zu verwendende Konverterparameter.
	//
	//   culture:
	//     Die im Konverter zu verwendende Kultur.
	//
	// Gibt zurück:
	//     Ein konvertierter Wert.
	public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// The bound int holds two parts; this returns the lower five decimal digits. For example,
		// 312345 gives 12345. The value must be a boxed int, or the cast throws.
		return (int)value % 100000;
	}

	//
	// Zusammenfassung:
	//     Konvertiert einen Wert.
	//
	// Parameter:
	//   value:
	//     Der vom Bindungsziel erzeugte Wert.
	//
	//   targetType:
	//     Der Typ, in den konvertiert werden muss.
	//
	//   parameter:
	//     Der zu verwendende Konverterparameter.
	//
	//   culture:
	//     Die im Konverter zu verwendende Kultur.
	//
	// Gibt zurück:
	//     Ein konvertierter Wert. Wenn die Methode null zurückgibt, ist ein gültiger NULL-Wert
	//     zurückgegeben worden. Außerdem weist System.Windows.DependencyProperty.UnsetValue
	//     darauf hin, dass der Konverter keine Konvertierung durchgeführt hat.
	public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		return null;
	}
}

public class TeilbildIconConverter : IValueConverter
{
	//
	// Zusammenfassung:
	//     Konvertiert einen Wert.
	//
	// Parameter:
	//   value:
	//     Der von der Bindungsquelle erzeugte Wert.
	//
	//   targetType:
	//     Der Typ der Eigenschaft der Bindungsziels.
	//
	//   parameter:
	//     Der zu verwendende Konverterparameter.
	//
	//   culture:
	//     Die im Konverter zu verwendende Kultur.
	//
	// Gibt zurück:
	//     Ein konvertierter Wert.
	public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// This returns the part above the lower five digits. For example, 312345 gives 3. The
		// value must be a boxed int.
		return (int)value / 100000;
	}

	//
	// Zusammenfassung:
	//     Konvertiert einen Wert.
	//
	// Parameter:
	//   value:
	//     Der vom Bindungsziel erzeugte Wert.
	//
	//   targetType:
	//     Der Typ, in den konvertiert werden muss.
	//
	//   parameter:
	//     Der zu verwendende Konverterparameter.
	//
	//   culture:
	//     Die im Konverter zu verwendende Kultur.
	//
	// Gibt zurück:
	//     Ein konvertierter Wert. Wenn die Methode null zurückgibt, ist ein gültiger NULL-Wert
	//     zurückgegeben worden. Außerdem weist System.Windows.DependencyProperty.UnsetValue
	//     darauf hin, dass der Konverter keine Konvertierung durchgeführt hat.
	public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		return null;
	}
}

public class ByLayerUpdateConverter : IValueConverter
{
	//
	// Zusammenfassung:
	//     Konvertiert einen Wert.
	//
	// Parameter:
	//   value:
	//     Der von der Bindungsquelle erzeugte Wert.
	//
	//   targetType:
	//     Der Typ der Eigenschaft der Bindungsziels.
	//
	//   parameter:
	//     Der zu verwendende Konverterparameter.
	//
	//   culture:
	//     Die im Konverter zu verwendende Kultur.
	//
	// Gibt zurück:
	//     Ein konvertierter Wert.
	public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// The bound value is ignored. The binding is used only to fire the by-layer update on the
		// combo box passed as the parameter. The result is the inverse of that combo box's flag
		// after the update has run.
		bool changeOfThisVariableFiresLineThicknessByLayerUpdate;
		if (parameter as DormerioDataGridLineThicknessComboBox != null)
		{
			DormerioDataGridLineThicknessComboBox dormerioDataGridLineThicknessComboBox = parameter as DormerioDataGridLineThicknessComboBox;
			dormerioDataGridLineThicknessComboBox.FireByLayerUpdate();
			changeOfThisVariableFiresLineThicknessByLayerUpdate = dormerioDataGridLineThicknessComboBox.ChangeOfThisVariableFiresLineThicknessByLayerUpdate;
		}
		else
		{
			if (parameter as DormerioDataGridLineTypeComboBox != null)
			{
				DormerioDataGridLineTypeComboBox dormerioDataGridLineTypeComboBox = parameter as DormerioDataGridLineTypeComboBox;
				dormerioDataGridLineTypeComboBox.FireByLayerUpdate();
				changeOfThisVariableFiresLineThicknessByLayerUpdate = dormerioDataGridLineTypeComboBox.ChangeOfThisVariableFiresLineTypeByLayerUpdate;
			}
			else
			{
				// A parameter that is none of the three combo boxes fires nothing and returns
				// true.
				if (parameter as DormerioDataGridColorComboBox == null)
				{
					return true;
				}
				DormerioDataGridColorComboBox dormerioDataGridColorComboBox = parameter as DormerioDataGridColorComboBox;
				dormerioDataGridColorComboBox.FireByLayerUpdate();
				changeOfThisVariableFiresLineThicknessByLayerUpdate = dormerioDataGridColorComboBox.ChangeOfThisVariableFiresColorByLayerUpdate;
			}
		}
		// This value is read after FireByLayerUpdate, so it reflects any change the update made.
		return !changeOfThisVariableFiresLineThicknessByLayerUpdate;
	}
	public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		return null;
	}
}

namespace BelteTix
{
	public class DormerioDataGridLineThicknessComboBox : DormerioLineThicknessComboBox
	{
		public static DependencyProperty ChangeOfThisVariableFiresLineThicknessByLayerUpdateProperty;

		protected DormerioGridControlDataItem m_data;

		protected bool m_bByDefaultIsEnabled;

		protected bool m_bLayerColumnHasCheckBox;

		public DormerioDataGridLineThicknessComboBox([MarshalAs(UnmanagedType.U1)] bool bByDefaultIsEnabled, [MarshalAs(UnmanagedType.U1)] bool bLayerColumnHasCheckBox)
		{
			m_data = null;
			m_bByDefaultIsEnabled = bByDefaultIsEnabled;
			m_bLayerColumnHasCheckBox = bLayerColumnHasCheckBox;
		}

		public bool ChangeOfThisVariableFiresLineThicknessByLayerUpdate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (bool)GetValue(ChangeOfThisVariableFiresLineThicknessByLayerUpdateProperty);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				SetValue(ChangeOfThisVariableFiresLineThicknessByLayerUpdateProperty, value);
			}
		}
		//
		// Zusammenfassung:
		//     Statischer Konstruktor: Dependency-Eigenschaft hinzufügen
		static DormerioDataGridLineThicknessComboBox()
		{
			PropertyMetadata propertyMetadata = new FrameworkPropertyMetadata(true);
			// The owner type is given as DormerioImage, not this combo box. The other two combo
			// boxes do the same, so each property name is registered only once against that owner.
			ChangeOfThisVariableFiresLineThicknessByLayerUpdateProperty = DependencyProperty.Register("ChangeOfThisVariableFiresLineThicknessByLayerUpdate", typeof(bool), typeof(DormerioImage), propertyMetadata);
		}
		public void FireByLayerUpdate()
		{
			DormeRioGridControlVariables.byLayerUpdate(this, m_bByDefaultIsEnabled, m_bLayerColumnHasCheckBox, m_data);
		}

		/// <summary>
		/// m_data must be set before FireByLayerUpdate runs, because the update receives it and it
		/// is null after construction.
		/// </summary>
		public void SetByLayerBinding(DormerioGridControlDataItem DormerioDataItem)
		{
			m_data = DormerioDataItem;
			WpfControlInitObject wpfControlInitObject = DormerioDialog.GetWpfControlInitObject(this);
			// A new init object holding this item's grid pointer array replaces the existing one.
			// The document ID and the Stw pointer are carried over from the old object when one
			// exists.
			WpfControlInitObject wpfControlInitObject2 = new WpfControlInitObject(0, IntPtr.Zero, m_data.getGridPtrArrayData());
			if (wpfControlInitObject != null)
			{
				wpfControlInitObject2.DormerioDocID = wpfControlInitObject.DormerioDocID;
				wpfControlInitObject2.DormerioStwPointer = wpfControlInitObject.DormerioStwPointer;
			}
			DormerioDialog.SetWpfControlInitObject(this, wpfControlInitObject2);
			// This binding is made last, after the init object is in place.
			DormeRioGridControlVariables.BindByLayerComboBox(this, ChangeOfThisVariableFiresLineThicknessByLayerUpdateProperty, DormerioDataItem);
		}
	}

	public class DormerioDataGridLineTypeComboBox : DormerioLineTypeComboBox
	{
		public static DependencyProperty ChangeOfThisVariableFiresLineTypeByLayerUpdateProperty;

		protected DormerioGridControlDataItem m_data;

		protected bool m_bByDefaultIsEnabled;

		protected bool m_bLayerColumnHasCheckBox;

		public DormerioDataGridLineTypeComboBox([MarshalAs(UnmanagedType.U1)] bool bByDefaultIsEnabled, [MarshalAs(UnmanagedType.U1)] bool bLayerColumnHasCheckBox)
		{
			m_data = null;
			m_bByDefaultIsEnabled = bByDefaultIsEnabled;
			m_bLayerColumnHasCheckBox = bLayerColumnHasCheckBox;
		}

		public bool ChangeOfThisVariableFiresLineTypeByLayerUpdate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (bool)GetValue(ChangeOfThisVariableFiresLineTypeByLayerUpdateProperty);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				SetValue(ChangeOfThisVariableFiresLineTypeByLayerUpdateProperty, value);
			}
		}
		//
		// Zusammenfassung:
		//     Statischer Konstruktor: Dependency-Eigenschaft hinzufügen
		static DormerioDataGridLineTypeComboBox()
		{
			PropertyMetadata propertyMetadata = new FrameworkPropertyMetadata(true);
			ChangeOfThisVariableFiresLineTypeByLayerUpdateProperty = DependencyProperty.Register("ChangeOfThisVariableFiresLineTypeByLayerUpdate", typeof(bool), typeof(DormerioImage), propertyMetadata);
		}
		public void FireByLayerUpdate()
		{
			DormeRioGridControlVariables.byLayerUpdate(this, m_bByDefaultIsEnabled, m_bLayerColumnHasCheckBox, m_data);
		}

		/// <summary>
		/// Same sequence as DormerioDataGridLineThicknessComboBox.SetByLayerBinding; m_data must not
		/// be null when this is called.
		/// </summary>
		public void SetByLayerBinding(DormerioGridControlDataItem DormerioDataItem)
		{
			m_data = DormerioDataItem;
			WpfControlInitObject wpfControlInitObject = DormerioDialog.GetWpfControlInitObject(this);
			WpfControlInitObject wpfControlInitObject2 = new WpfControlInitObject(0, IntPtr.Zero, m_data.getGridPtrArrayData());
			if (wpfControlInitObject != null)
			{
				wpfControlInitObject2.DormerioDocID = wpfControlInitObject.DormerioDocID;
				wpfControlInitObject2.DormerioStwPointer = wpfControlInitObject.DormerioStwPointer;
			}
			DormerioDialog.SetWpfControlInitObject(this, wpfControlInitObject2);
			DormeRioGridControlVariables.BindByLayerComboBox(this, ChangeOfThisVariableFiresLineTypeByLayerUpdateProperty, DormerioDataItem);
		}
	}

	[RequiresResources(4)]
	[RequiresResources(1)]
	[RequiresResources(2)]
	public class DormerioDataGridColorComboBox : DormerioColorComboBox
	{
		public static DependencyProperty ChangeOfThisVariableFiresColorByLayerUpdateProperty;

		protected DormerioGridControlDataItem m_data;

		protected bool m_bByDefaultIsEnabled;

		protected bool m_bLayerColumnHasCheckBox;

		public DormerioDataGridColorComboBox([MarshalAs(UnmanagedType.U1)] bool bByDefaultIsEnabled, [MarshalAs(UnmanagedType.U1)] bool bLayerColumnHasCheckBox)
		{
			m_data = null;
			m_bByDefaultIsEnabled = bByDefaultIsEnabled;
			m_bLayerColumnHasCheckBox = bLayerColumnHasCheckBox;
		}

		public bool ChangeOfThisVariableFiresColorByLayerUpdate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return (bool)GetValue(ChangeOfThisVariableFiresColorByLayerUpdateProperty);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				SetValue(ChangeOfThisVariableFiresColorByLayerUpdateProperty, value);
			}
		}
		//
		// Zusammenfassung:
		//     Statischer Konstruktor: Dependency-Eigenschaft hinzufügen
		static DormerioDataGridColorComboBox()
		{
			PropertyMetadata propertyMetadata = new FrameworkPropertyMetadata(true);
			ChangeOfThisVariableFiresColorByLayerUpdateProperty = DependencyProperty.Register("ChangeOfThisVariableFiresColorByLayerUpdate", typeof(bool), typeof(DormerioImage), propertyMetadata);
		}
		public void FireByLayerUpdate()
		{
			DormeRioGridControlVariables.byLayerUpdate(this, m_bByDefaultIsEnabled, m_bLayerColumnHasCheckBox, m_data);
		}

		/// <summary>
		/// Same sequence as the other by-layer combo boxes; the item must not be null.
		/// </summary>
		public void SetByLayerBinding(DormerioGridControlDataItem DormerioDataItem)
		{
			m_data = DormerioDataItem;
			WpfControlInitObject wpfControlInitObject = DormerioDialog.GetWpfControlInitObject(this);
			WpfControlInitObject wpfControlInitObject2 = new WpfControlInitObject(0, IntPtr.Zero, m_data.getGridPtrArrayData());
			if (wpfControlInitObject != null)
			{
				wpfControlInitObject2.DormerioDocID = wpfControlInitObject.DormerioDocID;
				wpfControlInitObject2.DormerioStwPointer = wpfControlInitObject.DormerioStwPointer;
			}
			DormerioDialog.SetWpfControlInitObject(this, wpfControlInitObject2);
			DormeRioGridControlVariables.BindByLayerComboBox(this, ChangeOfThisVariableFiresColorByLayerUpdateProperty, DormerioDataItem);
		}

		/// <summary>
		/// This override is empty, so the base class's reaction to a replaced init object does not
		/// run for this combo box.
		/// </summary>
		public override void OnInitObjectChanged(WpfControlInitObject oldInitObject, WpfControlInitObject newInitObject)
		{
		}
	}
}
