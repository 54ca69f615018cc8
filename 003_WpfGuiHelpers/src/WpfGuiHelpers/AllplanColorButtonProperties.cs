/*
 * Holds an int value for a colour button, with a variable flag and a modified flag. Setting Value
 * clears the variable flag, marks the object modified and notifies under both names. Data updates
 * only the stored int and its Value notification.
 */
namespace WpfGuiHelpers {
  public class AllplanColorButtonProperties : ControlProperties {
    private int  _value;
    private bool _isVariable;

    public AllplanColorButtonProperties(int value) {
      _value = value;
    }

    public int Value {
      get {
        return _value;
      }

      set {
        _value      = value;
        _isVariable = false;
        IsModified  = true;
        NotifyPropertyChanged(ValuePropertyName);
        NotifyPropertyChanged(IsVariablePropertyName);
      }
    }

    public int Data {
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

  }
}
