/*
 * Holds the state of a generic slider edit control: its value, its bounds, and variable, modified,
 * visible, invalid and enabled flags, each setter notifying under a ControlProperties name
 * constant. Value is the editing path, which clears the variable flag and marks the object
 * modified, while Data stores the value without either. Errors go through IDataErrorInfo, where
 * the invalid flag alone decides whether Value reports one.
 */
using System.ComponentModel;

namespace WpfGuiHelpers {
  public class AllplanEditSliderProperties<T> : ControlProperties, IDataErrorInfo {
    private T    _value;
    private T    _minimum;
    private T    _maximum;
    private bool _isVariable;
    private bool _isInvalid;
    private bool _isEnabled;
    private bool _isVisible = true;

    public AllplanEditSliderProperties(T value, T minimum, T maximum) {
      _value   = value;
      _minimum = minimum;
      _maximum = maximum;
    }

    public T Value {
      get {
        return _value;
      }

      // Both names are notified because clearing the variable flag changes IsVariable as well.
      set {
        _value      = value;
        _isVariable = false;
        IsModified  = true;
        NotifyPropertyChanged(ValuePropertyName);
        NotifyPropertyChanged(IsVariablePropertyName);
      }
    }

    public T Data {
      get {
        return _value;
      }

      set {
        _value = value;
        NotifyPropertyChanged(ValuePropertyName);
      }
    }

    public bool IsVariable {
      get {
        return _isVariable;
      }

      set {
        _isVariable = value;
        NotifyPropertyChanged(IsVariablePropertyName);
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

    public bool IsInvalid {
      get {
        return _isInvalid;
      }

      // Value is notified too, since the error text the indexer returns for Value depends on this
      // flag.
      set {
        _isInvalid = value;
        NotifyPropertyChanged(IsInvalidPropertyName);
        NotifyPropertyChanged(ValuePropertyName);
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

    public T Minimum {
      get {
        return _minimum;
      }

      set {
        _minimum = value;
        NotifyPropertyChanged(MinimumPropertyName);
      }
    }

    public T Maximum {
      get {
        return _maximum;
      }

      set {
        _maximum = value;
        NotifyPropertyChanged(MaximumPropertyName);
      }
    }

    /// <summary>
    /// Copies state from another instance by direct field assignment, so no notifications are
    /// raised.
    /// </summary>
    public void Set(AllplanEditSliderProperties<T> esp) {
      _value      = esp._value;
      _isVariable = esp._isVariable;
      IsModified  = esp.IsModified;
      _isVisible  = esp._isVisible;
      _isInvalid  = esp._isInvalid;
      _minimum    = esp._minimum;
      _maximum    = esp._maximum;
    }


    /// <summary>
    /// The object-level error is always null; errors are reported only per property through the
    /// indexer.
    /// </summary>
    public string Error {
      get { return null; }
    }
    
    /// <summary>
    /// Returns "Invalid value" only when columnName is "Value" and the invalid flag is set; any
    /// other name, or a valid state, yields null.
    /// </summary>
    public string this[string columnName] {
      get {
        if (columnName == ValuePropertyName && _isInvalid) {
          return "Invalid value";
        }
        return null;
      }
    }
  }
}
