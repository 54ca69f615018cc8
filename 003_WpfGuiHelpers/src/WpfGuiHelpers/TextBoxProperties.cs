/*
 * Holds a text box's state with variable, enabled, modified and visible flags. Value, Data,
 * IsVariable and IsEnabled all raise the Value notification, and only IsVisible raises its own
 * name. There is no constructor, so the text starts null and must be set through Data or Value.
 */
namespace WpfGuiHelpers
{
    public class TextBoxProperties : ControlProperties
    {
        public string Value
        {
            get
            {
                // This reads as an empty string while IsVariable is set; before any assignment,
                // the stored text is null.
                return _isVariable ? "" : _name;
            }
            set
            {
                // An empty string is ignored but still notifies, so bindings re-read the unchanged
                // text. A null value throws NullReferenceException at value.Length.
                if (value.Length > 0)
                {
                    _name = value;
                    _isVariable = false;
                    IsModified = true;
                }
                NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public string Data
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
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
                NotifyPropertyChanged(ValuePropertyName);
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

        private string _name;
        private bool _isVariable;
        private bool _isVisible = true;
        /// <summary>
        /// With no initializer, the enabled flag starts false, unlike the visible flag.
        /// </summary>
        private bool _isEnabled;
    }
}
