/*
 * String counterpart of the int combo box properties. Value reads null while variable, and writing
 * it clears that flag, marks the object modified and always notifies.
 */
namespace WpfGuiHelpers {
  public class ComboBoxStringProperties : ControlProperties {

    private string _value;
    private bool _isVariable;
    private bool _isVisible = true;
    private bool _isEnabled = true;

    public ComboBoxStringProperties(string value) {
      _value = value;
    }

    public string Value {
      get {
        return _isVariable ? null : _value;
      }

      set {
        _value      = value;
        _isVariable = false;
        IsModified  = true;
        NotifyPropertyChanged(ValuePropertyName);
      }
    }

    public string Data {
      get {
        return _value;
      }

      set {
        // String inequality compares contents, so setting the same text twice raises no second
        // notification.
        if (_value != value) {
          _value = value;
          NotifyPropertyChanged(ValuePropertyName);
        }
      }
    }

    public bool IsVariable {
      get {
        return _isVariable;
      }

      // Notifies under Value because this flag decides whether Value returns the stored text or
      // null.
      set {
        _isVariable = value;
        NotifyPropertyChanged(ValuePropertyName);
      }
    }

    public bool IsModified { get; set; }

    public bool IsVisible {
      get {
        return _isVisible;
      }

      set {
        _isVisible = value;
        NotifyPropertyChanged(IsVisiblePropertyName);
      }
    }

    public bool IsEnabled {
      get {
        return _isEnabled;
      }

      set {
        _isEnabled = value;
        NotifyPropertyChanged(IsEnabledPropertyName);
      }
    }
  }
}
