/*
 * Generic holder for a selection control's value of type T, with variable, modified, visible and
 * invalid flags. Each setter stores unconditionally and raises its notification even when the
 * value is unchanged, and setting IsInvalid also re-notifies Value. There is no separate Value
 * path: Data both stores and notifies. Nothing in this class sets IsModified except its own
 * setter.
 */
namespace WpfGuiHelpers
{
    public class EnumerationProperties<T> : ControlProperties
    {
        public EnumerationProperties(T value)
        {
            _data = value;
        }

        public T Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                NotifyPropertyChanged(ValuePropertyName);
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

        private T _data;
        private bool _isVariable;
        private bool _isInvalid;
        private bool _isVisible = true;
    }
}
