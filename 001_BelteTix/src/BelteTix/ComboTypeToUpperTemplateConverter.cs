/*
 * Picks the DataTemplate for a combo box's selection area. A combo that implements
 * IComboBoxWithSpecialUpperTemplate and reports a non-empty template name gets the template that
 * DormerioItemTemplateSelector looks up for it. Any other combo keeps its own
 * SelectionBoxItemTemplate, and binding back is refused.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace BelteTix
{
    [ValueConversion(typeof(ComboBox), typeof(DataTemplate))]
    public sealed class ComboTypeToUpperTemplateConverter : IValueConverter
    {
      public object Convert(object value,
                        Type targetType, object parameter,
                          System.Globalization.CultureInfo culture)
      {
          // Any value that is not a ComboBox throws InvalidCastException here. A null value passes
          // the cast but then fails in the else branch, so the converter only works when bound to
          // the combo box itself.
          ComboBox pComboBox = (ComboBox)value;
          
          IComboBoxWithSpecialUpperTemplate pComboBoxWithSpecialUpperTemplate = value as IComboBoxWithSpecialUpperTemplate;
          if (pComboBoxWithSpecialUpperTemplate != null && !String.IsNullOrEmpty(pComboBoxWithSpecialUpperTemplate.GetSpecialUpperTemplateName()))
          {    
              // A non-empty name is the only condition checked, so the lookup must handle every
              // name a combo can report.
              DataTemplate pDataTemplate = DormerioItemTemplateSelector.GetComboUpperDataTemplate(pComboBoxWithSpecialUpperTemplate);
              GC.KeepAlive(this);
              return pDataTemplate;
          }
          else
          {
              DataTemplate pOriginalDataTemplate = pComboBox.SelectionBoxItemTemplate;
              GC.KeepAlive(this);
              return pOriginalDataTemplate;
          }
      }

      public object ConvertBack(object value, Type targetType, 
        object parameter, System.Globalization.CultureInfo culture)
      {
          throw new InvalidOperationException("Use ComboTypeToUpperTemplateConverter for binding ContentTemplate of ContentPresenter object in ControlTemplate of ComboBoxes only");
      }
    }
}
