/// <summary>
/// Visitor interface for the native masked WPF controls.
/// </summary>
public interface INemMaskeWpfVisitor
{
	/// <summary>
	/// There is one overload per control type. A control's accept passes itself, and C# chooses the
	/// overload from the argument's compile-time type. Adding a control type therefore means adding
	/// an overload here and implementing it in every visitor class.
	/// </summary>
	void visit(BelteTix.PositionNumberRefPointButton pRefPointButton);
	void visit(BelteTix.PrecastRefPointButton pRefPointButton);
	void visit(BelteTix.UniDataViewControl pUniDataViewControl);
	void visit(BelteTix.DormerioFaceStyleTreeControl pFaceStyleTreeControl);
	void visit(BelteTix.DormerioGridControl pGridControl);
	void visit(BelteTix.DormerioAdaptiveListBox pAdaptiveListBox);
	void visit(BelteTix.DormerioSlider pSlider);
	void visit(BelteTix.DormerioScrollBar pScrollBar);
	void visit(BelteTix.DormerioTabControl pTabControl);
	void visit(BelteTix.DormerioRadioButton pRadioButton);
	void visit(BelteTix.DormerioComboBox pComboBox);
	void visit(BelteTix.DormerioListBox pListBox);
	void visit(BelteTix.DormerioGroupBox pGroupBox);
	void visit(BelteTix.DormerioLabel pLabel);
	void visit(BelteTix.DormerioCheckBox pCheckbox);
	void visit(BelteTix.DormerioImage pGdiImage);
	/// <summary>
	/// The only overload taking a type from LanveNix rather than
	/// BelteTix.
	/// </summary>
	void visit(LanveNix.WpfUniDataViewControl pHostedWpfUniDataViewControl);
	/// <summary>
	/// The specialized combo box types have overloads beside DormerioComboBox. An argument typed as
	/// DormerioComboBox reaches that overload whatever its runtime type, because overloads are not
	/// chosen at run time.
	/// </summary>
	void visit(BelteTix.DormerioSymbolSizeComboBox pSymbolComboBox);
	void visit(BelteTix.DormerioSymbolComboBox pSymbolComboBox);
	void visit(BelteTix.DormerioScaleComboBox pScaleComboBox);
	void visit(BelteTix.DormerioLayerComboBox pLayerComboBox);
	void visit(BelteTix.DormerioFillingComboBox pFillingComboBox);
	void visit(BelteTix.DormerioHatchingComboBox pHatchingComboBox);
	void visit(BelteTix.DormerioLineThicknessComboBox pLineThicknessComboBox);
	void visit(BelteTix.DormerioLineTypeByLayerComboBox pLineTypeComboBox);
	void visit(BelteTix.DormerioLineTypeComboBox pLineTypeComboBox);
	void visit(BelteTix.DormerioPatternComboBox pPatternComboBox);
	void visit(BelteTix.DormerioColorComboBox pColorComboBox);
	/// <summary>
	/// DormerioEditBox and DormerioTextBox share the parameter name pTextBox but are distinct
	/// overloads.
	/// </summary>
	void visit(BelteTix.DormerioEditBox pTextBox);
	void visit(BelteTix.DormerioTextBox pTextBox);
	void visit(BelteTix.DormerioToggleButton pToggleButton);
	void visit(BelteTix.DormerioRefPointButton pRefPointButton);
	void visit(BelteTix.DormerioResourceButton pResourceButton);
	void visit(BelteTix.DormerioButton pButton);
}
