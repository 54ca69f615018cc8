/*
 * A line-type combo box that follows layer settings. It adds two dependency properties: a layer
 * number and a flag saying whether the line type comes from the layer. Whenever either one
 * changes, it asks the base combo box to update its items for that layer. The constructor gives
 * both properties starting values, and in design mode the update is skipped.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;

namespace BelteTix
{
    [RequiresResources(Dialog_DE_ResourceDictionary.DLGLineType)]
    [RequiresResources(LineTypes_DE_ResourceDictionary.EDLinetypesResource)]
    public class DormerioLineTypeByLayerComboBox : DormerioLineTypeComboBox
    {
      /// <summary>
      /// Both properties share one change callback, so changing either one re-runs the update with
      /// the current value of the other.
      /// </summary>
      public static readonly DependencyProperty LayerNumberUsedProperty =
       DependencyProperty.Register("LayerNumberUsed", typeof(int), typeof(DormerioLineTypeByLayerComboBox), new PropertyMetadata(OnIsPropertyFromLayerSettingsChanged));

      public static readonly DependencyProperty IsLineTypeUsedByLayerProperty =
          DependencyProperty.Register("IsLineTypeUsedByLayer", typeof(bool), typeof(DormerioLineTypeByLayerComboBox), new PropertyMetadata(OnIsPropertyFromLayerSettingsChanged));


      public DormerioLineTypeByLayerComboBox()
      {
        try
        {
          // SetCurrentValue changes the effective value without changing its value source, so
          // bindings set on these properties still apply.
          this.SetCurrentValue(DormerioLineTypeByLayerComboBox.LayerNumberUsedProperty, 0);
          this.SetCurrentValue(DormerioLineTypeByLayerComboBox.IsLineTypeUsedByLayerProperty, false);
        }
        catch
        {
          // On failure the base class's resources are released directly before the exception is
          // rethrown.
          base.Dispose(true);
          throw;
        }
      }


      public int LayerNumberUsed
      {
        get { return (int)GetValue(LayerNumberUsedProperty); }
        set { SetValue(LayerNumberUsedProperty, value); }
      }


      public bool IsLineTypeUsedByLayer
      {
        get { return (bool)GetValue(IsLineTypeUsedByLayerProperty); }
        set { SetValue(IsLineTypeUsedByLayerProperty, value); }
      }


      /// <summary>
      /// Example: LayerNumberUsed 3 with IsLineTypeUsedByLayer true calls
      /// UpdateItemUpToSelectedLayer(3, true). A negative layer number such as -1 leaves the items
      /// untouched, and a null new value throws ArgumentException.
      /// </summary>
      public static void OnIsPropertyFromLayerSettingsChanged(DependencyObject d,
                                                              DependencyPropertyChangedEventArgs e)
      {
        if (DesignerProperties.GetIsInDesignMode(d))
          return;

        var lineTypeByLayerCombobox = d as DormerioLineTypeByLayerComboBox;
        if (e.NewValue == null)
          throw new ArgumentException("DormerioLineTypeByLayerComboBox:  OnIsPropertyFromLayerSettingsChanged = nullptr");

        int layerNumberUsed = lineTypeByLayerCombobox.LayerNumberUsed;
        bool isLineTypeUsedByLayer = lineTypeByLayerCombobox.IsLineTypeUsedByLayer;
        if (layerNumberUsed >= 0)
          lineTypeByLayerCombobox.UpdateItemUpToSelectedLayer(layerNumberUsed, isLineTypeUsedByLayer);
      }
    };


}
