/*
 * Models a three-state check box: Value reads null while the state is variable and the checked
 * flag otherwise. Writing true or false stores it, clears the variable flag, marks the object
 * modified, notifies, then runs the optional Command with this object as parameter. Writing null
 * only switches the state to variable.
 */
using System.Windows.Input;

namespace WpfGuiHelpers {
  public class CheckBoxProperties : ControlProperties {
    private bool _isChecked;
    private bool _isVariable;
    private bool _isVisible;
    private bool _isEnabled;

    public CheckBoxProperties() {
      _isEnabled = true;
      _isVisible = true;
    }

    public CheckBoxProperties(bool bIsChecked) {
      _isChecked = bIsChecked;
      _isVisible = true;
      _isEnabled = true;
    }

    public ICommand Command { get; set; }

    public bool? Value {
      get {
        return _isVariable ? new bool?() : _isChecked;
      }
      set {
        // The null branch never runs Command and does nothing if the state is already variable, so
        // repeated nulls raise no notification or modification.
        if (value != null) {
          _isChecked  = (bool)value;
          _isVariable = false;
          IsModified   = true;
          NotifyPropertyChanged(ValuePropertyName);
          Command?.Execute(this);
        }
        else {
          if (!_isVariable) {
            _isVariable = true;
            IsModified   = true;
            NotifyPropertyChanged(ValuePropertyName);
          }
        }
      }
    }

    public bool Data {
      get {
        return _isChecked;
      }

      set {
        // Data bypasses the modified flag and Command, and notifies only on a real change.
        if (_isChecked != value) {
          _isChecked = value;
          NotifyPropertyChanged(ValuePropertyName);
        }
      }
    }

    public bool IsVariable {
      get {
        return _isVariable;
      }

      set {
        // Notifies under Value rather than IsVariable, since this flag changes what Value reads.
        if (_isVariable != value) {
          _isVariable = value;
          NotifyPropertyChanged(ValuePropertyName);
        }
      }
    }

    public bool IsEnabled {
      get {
        return _isEnabled;
      }

      set {
        if (_isEnabled != value) {
          _isEnabled = value;
          NotifyPropertyChanged(IsEnabledPropertyName);
        }
      }
    }

    public bool IsModified { get; set; }

    public bool IsVisible {
      get {
        return _isVisible;
      }

      set {
        if (_isVisible != value) {
          _isVisible = value;
          NotifyPropertyChanged(IsVisiblePropertyName);
        }
      }
    }
  }
}
