/*
 * Keeps an int selection for a combo box, with variable, modified, visible and enabled flags.
 * Value reads 0 while variable, and writing it clears that flag and marks the object modified.
 * Data changes only the stored int.
 */
namespace WpfGuiHelpers {
  public class ComboBoxProperties : ControlProperties {
    public ComboBoxProperties(int value) {
      _value = value;
    }

    private int  _value;
    private bool _isVariable;
    private bool _isVisible = true;
    private bool _isEnabled = true;

    public int Value {
      get => _isVariable ? 0 : _value;
      set {
        _value     = value;
        _isVariable = false;
        IsModified  = true;
        NotifyPropertyChanged(ValuePropertyName);
      }
    }

    public int Data {
      get {
        return _value;
      }

      set {
        if (_value != value) {
          _value = value;
          NotifyPropertyChanged(ValuePropertyName);
        }
      }
    }

    /// <summary>
    /// Notifies under Value because toggling this flag changes what Value returns; for example, a
    /// stored 3 reads as 0 once variable.
    /// </summary>
    public bool IsVariable {
      get => _isVariable;
      set {
        _isVariable = value;
        NotifyPropertyChanged(ValuePropertyName);
      }
    }

    public bool IsModified { get; set; }

    public bool IsVisible {
      get => _isVisible;
      set {
        _isVisible = value;
        NotifyPropertyChanged(IsVisiblePropertyName);
      }
    }

    public bool IsEnabled {
      get => _isEnabled;
      set {
        _isEnabled = value;
        NotifyPropertyChanged(IsEnabledPropertyName);
      }
    }
  }
}
