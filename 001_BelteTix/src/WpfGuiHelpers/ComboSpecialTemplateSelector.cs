using System;
using System.Windows;
using System.Windows.Controls;
using BelteTix;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Templates selector for a number of DormerioColorComboBox specific controls
    /// </summary>
  public class ComboSpecialTemplateSelector
  {
      /// <summary>
      /// Specific templates kind enumeration
      /// </summary>
      public enum SpecialTemplateTypeEnum
      {
          /// <summary>
          /// Default value
          /// </summary>
          eDefault,

          /// <summary>
          /// Displays as it's parent DormerioImage content only (no popup button, no selectable datatable)
          /// </summary>
          eOnlyImage
      }

      /// <summary>
      /// Attached propery for the property pages type selection
      /// </summary>
      public static DependencyProperty SpecialTemplateTypeProperty;

      /// <summary>
      /// Call it in the code-behind static ctor to define dependency properties
      /// </summary>
      static ComboSpecialTemplateSelector()
      {
          // The callback runs only when the value actually changes, so setting the default
          // eDefault on a new element does not trigger the type check.
          UIPropertyMetadata SpecialTemplateTypeMetadata = new UIPropertyMetadata(OnComboSpecialTemplateTypeChanged);
          SpecialTemplateTypeProperty =
              DependencyProperty.RegisterAttached("SpecialTemplateType",
                                                  typeof(SpecialTemplateTypeEnum),
                                                  typeof(ComboSpecialTemplateSelector), SpecialTemplateTypeMetadata);
      }

      /// <summary>
      /// Get the SpecialTemplateType
      /// </summary>
      /// <param name="obj">The DormerioColorComboBox</param>
      /// <returns>SpecialTemplateType</returns>
      public static SpecialTemplateTypeEnum GetSpecialTemplateType(DependencyObject obj)
      {
          return (SpecialTemplateTypeEnum)obj.GetValue(SpecialTemplateTypeProperty);
      }

      /// <summary>
      /// Set the SpecialTemplateType
      /// </summary>
      /// <param name="obj">The DormerioColorComboBox</param>
      /// <param name="value">The SpecialTemplateType</param>
      public static void SetSpecialTemplateType(DependencyObject obj, SpecialTemplateTypeEnum value)
      {
          obj.SetValue(SpecialTemplateTypeProperty, value);
      }

    /// <summary>
    /// Callback for the SpecialTemplateType property
    /// </summary>
    private static void OnComboSpecialTemplateTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The attached property only validates its target here; any template switching must be
        // done by whoever reads GetSpecialTemplateType.
        DormerioColorComboBox oComboBox = d as DormerioColorComboBox;

           if(oComboBox == null)
            {
                // Thrown at set time, so a style or XAML setter targeting another control type
                // fails while the element is being built.
                throw new ArgumentException("ComboSpecialTemplateSelector.SpecialTemplateType supports " +
                    "DormerioColorComboBox controls only");
            }
    }

  }
}
