/*
 * Wraps a byte value for a control, with variable, modified, visible, invalid and enabled flags.
 * Value is the editing path: it reads 0 while the value is variable, and on write it clears that
 * flag and marks the object modified. It notifies unless the inherited external-handling flag is
 * set, which one constructor or SetExternallyHandledPropertyChange turns on.
 */
namespace WpfGuiHelpers {
  public class ByteProperties : ControlProperties {
    private byte _data;
    private bool _isVariable;
    private bool _isInvalid;
    private bool _isVisible = true;
    private bool _isEnabled = true;

    public ByteProperties(byte value) {
      _data = value;
    }

    public ByteProperties(byte value, bool bIsExternallyHandledPropertyChange) {
      _data                           = value;
      IsExternallyHandledPropertyChange = bIsExternallyHandledPropertyChange;
    }
    public byte Value {
      get {
        // A variable value reads as 0 here, while Data still returns the stored byte.
        return _isVariable ? (byte)0 : _data;
      }

      set {
        _data      = value;
        _isVariable = false;
        IsModified  = true;
        // With external handling on, the write raises no notification here.
        if (!IsExternallyHandledPropertyChange)
          NotifyPropertyChanged(ValuePropertyName);
      }
    }

    public byte Data {
      get {
        return _data;
      }

      set {
        // Only a real change notifies, so writing the same byte again stays silent.
        if (_data != value) {
          _data = value;
          NotifyPropertyChanged(ValuePropertyName);
        }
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

    public void SetExternallyHandledPropertyChange() {
      IsExternallyHandledPropertyChange = true;
    }
  }
}
