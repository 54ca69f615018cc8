/*
 * Color combo box that follows a layer. Two dependency properties, the layer number and whether
 * the color comes from the layer, share one change callback. Whenever either one changes outside
 * the designer, the callback passes both current values to UpdateItemUpToSelectedLayer. The
 * attributes declare that the control needs a document ID and an array-data pointer, which
 * DormerioDialog's WpfControlInitObject callback checks when an init object is assigned.
 */
namespace BelteTix
{
    using System;
    using System.Windows;
    using System.ComponentModel;

    /// <summary>
    /// Combobox for selecting line color of element after layer was selected
    /// </summary>
    [RequiresResources(ResourceTypes.DocumentID)]
    [RequiresResources(ResourceTypes.ArrayDataPointer)]
    public partial class DormerioLineColorByLayerComboBox : DormerioColorComboBox
    {
        public static DependencyProperty LayerNumberUsedProperty;
        public static DependencyProperty IsLineColorUsedByLayerProperty;

        public DormerioLineColorByLayerComboBox()
        {
            // Both starting values equal the types' defaults (0 and false), so these calls change
            // nothing and the callback does not run here. SetCurrentValue also leaves bindings and
            // styles in place.
            SetCurrentValue(LayerNumberUsedProperty, 0);
            SetCurrentValue(IsLineColorUsedByLayerProperty, false);
        }

        public int LayerNumberUsed
        {
            get { return (int)GetValue(LayerNumberUsedProperty); }
            set { SetValue(LayerNumberUsedProperty, value); }
        }

        public bool IsLineColorUsedByLayer
        {
            get { return (bool)GetValue(IsLineColorUsedByLayerProperty); }
            set { SetValue(IsLineColorUsedByLayerProperty, value); }
        }

        //-----------------------------------------------------------------------------------
        // Callback for changing the dependency property
        //-----------------------------------------------------------------------------------
        public static void OnIsPropertyFromLayerSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(d))
            {
                DormerioLineColorByLayerComboBox ctrl = d as DormerioLineColorByLayerComboBox;
                if (e.NewValue == null)
                {
                    throw new System.ArgumentException("DormerioLineColorByLayerComboBox:  OnIsPropertyFromLayerSettingsChanged = nullptr");
                }

                // Both properties are read back from the control rather than from e, so the update
                // always receives the current pair, whichever of the two changed.
                Int32 nLayerNumber = ctrl.LayerNumberUsed;
                bool bIsColorUsedByLayer = ctrl.IsLineColorUsedByLayer;

                // A negative layer number skips the update. For example, -1 does nothing, while 3
                // with IsLineColorUsedByLayer true calls UpdateItemUpToSelectedLayer(3, true).
                if (nLayerNumber >= 0)
                {
                    ctrl.UpdateItemUpToSelectedLayer(nLayerNumber, bIsColorUsedByLayer);
                }
            }
        }

        //-----------------------------------------------------------------------------------
        // Constructor calls (static)
        //-----------------------------------------------------------------------------------
        static DormerioLineColorByLayerComboBox()
        {
            System.Windows.PropertyMetadata layerNumberUsedPropertyMetadata = new System.Windows.PropertyMetadata(
                new PropertyChangedCallback(OnIsPropertyFromLayerSettingsChanged));
            // Both properties use the same callback, so changing either one refreshes the items
            // against the selected layer.
            LayerNumberUsedProperty = DependencyProperty.Register("LayerNumberUsed", typeof(int), typeof(DormerioLineColorByLayerComboBox), layerNumberUsedPropertyMetadata);

            System.Windows.PropertyMetadata ColorUsedByLayerPropertyMetadata = new System.Windows.PropertyMetadata(
                new PropertyChangedCallback(OnIsPropertyFromLayerSettingsChanged));
            IsLineColorUsedByLayerProperty = DependencyProperty.Register("IsLineColorUsedByLayer", typeof(bool), typeof(DormerioLineColorByLayerComboBox), ColorUsedByLayerPropertyMetadata);
        }
    }
}
