/*
 * Holds a string setting's state with variable, modified, visible and enabled flags, and notifies
 * through ControlProperties. Value is the edit path and Data the programmatic one. Both store and
 * notify only when the string differs from the stored one, and only Value clears IsVariable and
 * marks the setting modified.
 */
namespace WpfGuiHelpers
{
    public class StringSettingProperties : ControlProperties
    {
        public StringSettingProperties(string value)
        {
            _value = value;
        }

        public string Value
        {
            get
            {
                // While IsVariable is set, Value reads as an empty string; Data still returns the
                // stored text.
                return _isVariable ? string.Empty : _value;
            }
            set
            {
                // Strings compare by content, so assigning equal text does nothing at all, and
                // IsVariable stays set if it was.
                if (_value != value)
                {
                    _value = value;
                    // This goes through the IsVariable property, so IsVariable is notified even if
                    // it was already false.
                    IsVariable = false;
                    IsModified = true;
                    NotifyPropertyChanged(ValuePropertyName);
                }
            }
        }

        public string Data
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    NotifyPropertyChanged(ValuePropertyName);
                }
            }
        }

        public bool IsVariable
        {
            get
            {
                return _isVariable;
            }

            set
            {
                _isVariable = value;
                NotifyPropertyChanged(IsVariablePropertyName);
            }
        }

        public bool IsModified
        {
            get; set;
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                NotifyPropertyChanged(IsVisiblePropertyName);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;
                NotifyPropertyChanged(IsEnabledPropertyName);
            }
        }

        private string _value;
        private bool _isVariable;
        private bool _isVisible = true;
        private bool _isEnabled = true;
    }
}
