/*
 * Holds an integer input box's state: the number, an IsVariable flag for an undetermined value,
 * and modified, visible, invalid and enabled flags, notifying through ControlProperties. Value is
 * the edit path: it stores the number, clears IsVariable, sets IsModified and notifies unless
 * externally handled. Data refreshes the number without touching those flags and notifies only on
 * an actual change.
 */
namespace WpfGuiHelpers
{
    public class IntegerBoxProperties : ControlProperties
    {
        public IntegerBoxProperties(int value)
        {
            _data = value;
        }

        public IntegerBoxProperties(int value, bool bIsExternallyHandledPropertyChange)
        {
            _data = value;
            IsExternallyHandledPropertyChange = bIsExternallyHandledPropertyChange;
        }

        public int Value
        {
            get
            {
                // While IsVariable is set, Value reads 0 whatever is stored; Data still returns
                // the stored number.
                return _isVariable ? 0 : _data;
            }
            set
            {
                // There is no equality check here: assigning the current number still marks the
                // box modified and, unless externally handled, notifies.
                _data = value;
                _isVariable = false;
                IsModified = true;
                // IsVariable is cleared on the field, so no IsVariable notification accompanies
                // this one.
                if (!IsExternallyHandledPropertyChange)
                    NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public int Data
        {
            get
            {
                return _data;
            }
            set
            {
                if (_data != value)
                {
                    _data = value;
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

        public bool IsInvalid
        {
            get
            {
                return _isInvalid;
            }
            set
            {
                _isInvalid = value;
                NotifyPropertyChanged(IsInvalidPropertyName);
                NotifyPropertyChanged(ValuePropertyName);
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

        /// <summary>
        /// This only ever turns the flag on; nothing in this class clears it after construction.
        /// </summary>
        public void SetExternallyHandledPropertyChange()
        {
            IsExternallyHandledPropertyChange = true;
        }

        private int _data;
        private bool _isVariable;
        private bool _isInvalid;
        private bool _isVisible = true;
        private bool _isEnabled = true;
   }
}
