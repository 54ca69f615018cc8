/*
 * Line-thickness combo box that follows a layer. The layer number and the flag for whether the pen
 * comes from the layer are dependency properties sharing one change callback. Outside the
 * designer, that callback hands both current values to UpdateItemUpToSelectedLayer. The attributes
 * declare needs for a document ID and an array-data pointer, which DormerioDialog checks when a
 * WpfControlInitObject is assigned to the control.
 */
namespace BelteTix
{
    using System;
    using System.Windows;
    using System.ComponentModel;

    /// <summary>
    /// Combobox for selecting line thickness of element after layer was selected
    /// </summary>
    [RequiresResources(ResourceTypes.DocumentID)]
    [RequiresResources(ResourceTypes.ArrayDataPointer)]
    public partial class DormerioLineThicknessByLayerComboBox : DormerioLineThicknessComboBox
    {
        public static DependencyProperty LayerNumberUsedProperty;
        public static DependencyProperty IsLinePenUsedByLayerProperty;

        public DormerioLineThicknessByLayerComboBox()
        {
            // Both values match the registered defaults of 0 and false, so no change is raised and
            // the callback stays idle during construction, without overriding any binding or style
            // set later.
            SetCurrentValue(LayerNumberUsedProperty, 0);
            SetCurrentValue(IsLinePenUsedByLayerProperty, false);
        }

        public int LayerNumberUsed
        {
            get { return (int)GetValue(LayerNumberUsedProperty); }
            set { SetValue(LayerNumberUsedProperty, value); }
        }

        public bool IsLinePenUsedByLayer
        {
            get { return (bool)GetValue(IsLinePenUsedByLayerProperty); }
            set { SetValue(IsLinePenUsedByLayerProperty, value); }
        }

        //-----------------------------------------------------------------------------------
        // Callback for changing the dependency property
        //-----------------------------------------------------------------------------------
        public static void OnIsPropertyFromLayerSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d))
            {
                DormerioLineThicknessByLayerComboBox ctrl = d as DormerioLineThicknessByLayerComboBox;
                if (e.NewValue == null)
                {
                    throw new System.ArgumentException("DormerioLineThicknessByLayerComboBox:  OnIsPropertyFromLayerSettingsChanged = nullptr");
                }

                // The pair is read from the control, not from e, so a change to either property
                // always sends both current values.
                Int32 nLayerNumber = ctrl.LayerNumberUsed;
                bool bIsPenUsedByLayer = ctrl.IsLinePenUsedByLayer;

                // Negative layer numbers are ignored. For example, LayerNumberUsed 2 with
                // IsLinePenUsedByLayer false calls UpdateItemUpToSelectedLayer(2, false), while -1
                // leaves the items as they are.
                if (nLayerNumber >= 0)
                {
                    ctrl.UpdateItemUpToSelectedLayer(nLayerNumber, bIsPenUsedByLayer);
                }
            }
        }

        //-----------------------------------------------------------------------------------
        // Constructor calls (static)
        //-----------------------------------------------------------------------------------
        static DormerioLineThicknessByLayerComboBox()
        {
            System.Windows.PropertyMetadata layerNumberUsedPropertyMetadata = new System.Windows.PropertyMetadata(
                new PropertyChangedCallback(OnIsPropertyFromLayerSettingsChanged));
            // The layer number and the pen flag both register
            // OnIsPropertyFromLayerSettingsChanged, so either change refreshes the items.
            LayerNumberUsedProperty = DependencyProperty.Register("LayerNumberUsed", typeof(int), typeof(DormerioLineThicknessByLayerComboBox), layerNumberUsedPropertyMetadata);

            System.Windows.PropertyMetadata PenUsedByLayerPropertyMetadata = new System.Windows.PropertyMetadata(
                new PropertyChangedCallback(OnIsPropertyFromLayerSettingsChanged));
            IsLinePenUsedByLayerProperty = DependencyProperty.Register("IsLinePenUsedByLayer", typeof(bool), typeof(DormerioLineThicknessByLayerComboBox), PenUsedByLayerPropertyMetadata);
        }
    }
}
