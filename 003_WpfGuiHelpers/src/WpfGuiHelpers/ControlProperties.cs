/*
 * Base for the control property classes. It supplies the property name strings they notify under
 * and a public flag that ByteProperties reads to suppress its Value notification.
 */
namespace WpfGuiHelpers {
  
  public class ControlProperties : ObservableBase {
    public const string ValuePropertyName = "Value";

    /// <summary>
    /// A plain public field, not a property, so setting it raises no notification.
    /// </summary>
    public bool IsExternallyHandledPropertyChange;

    public const string IsVariablePropertyName    = "IsVariable";
    public const string IsModifiedPropertyName    = "IsModified";
    public const string IsVisiblePropertyName     = "IsVisible";
    public const string IsInvalidPropertyName     = "IsInvalid";
    public const string IsEnabledPropertyName     = "IsEnabled";
    public const string MinimumPropertyName       = "Minimum";
    public const string MaximumPropertyName       = "Maximum";
    public const string OverMinimumPropertyName   = "OverMinimum";
    public const string OverMaximumPropertyName   = "OverMaximum";

  }
}
