/*
 * Defines a point with a Flipped flag, and the state behind a vector input control that keeps its
 * vector as text. Value, Data, IsVariable, IsEnabled, IsFlipAllowed and IsTextInputAllowed all
 * raise the Value notification, IsVisible raises its own name, and IsFlipVisible and Flipped raise
 * none. The flip and text-input permissions take effect only while the control is enabled.
 */
namespace WpfGuiHelpers
{
    public class Vector3D: Point3D
    {
        public Vector3D(double x, double y, double z) : base(x, y, z)
        {
            // Flipped is not part of the inherited Equals, so two vectors with the same
            // coordinates compare equal whatever their flags.
            Flipped = false;
        }

        public bool Flipped
        {
            get; set;
        }
    }

    public class VectorProperties : ControlProperties
    {
        private string _vector;
        private bool _isVariable;
        private bool _isVisible = true;
        private bool _isEnabled;
        private bool _isFlipAllowed = true;
        private bool _isTextInputAllowed = true;

        public VectorProperties(string value)
        {
            _vector = value;
        }

        public string Value
        {
            get
            {
                // While IsVariable is set, Value reads as a zero vector in the same
                // semicolon-separated form that Point3D.ToString produces.
                return _isVariable ? "0;0;0" : _vector;
            }
            set
            {
                _vector = value;
                _isVariable = false;
                IsModified = true;
                NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public string Data
        {
            get
            {
                return _vector;
            }
            set
            {
                _vector = value;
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

        public bool IsFlipAllowed
        {
            get
            {
                // This reads false whenever IsEnabled is false, whatever was assigned. Since the
                // enabled flag starts false, it stays false until IsEnabled is set to true.
                return IsEnabled && _isFlipAllowed;
            }
            set
            {
                // Only a real change notifies, and it notifies Value rather than IsFlipAllowed.
                if (_isFlipAllowed != value)
                {
                    _isFlipAllowed = value;
                    NotifyPropertyChanged(ValuePropertyName);
                }
            }
        }

        public bool IsTextInputAllowed
        {
            get
            {
                // Like IsFlipAllowed, this is gated by IsEnabled, so a disabled control reports no
                // text input.
                return IsEnabled && _isTextInputAllowed;
            }
            set
            {
                if (_isTextInputAllowed != value)
                {
                    _isTextInputAllowed = value;
                    NotifyPropertyChanged(ValuePropertyName);
                }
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

        public bool IsFlipVisible
        {
            set; get;
        }

        /// <summary>
        /// This is a separate flag from Vector3D.Flipped; this auto-property raises no notification
        /// when set.
        /// </summary>
        public bool Flipped
        {
            set; get;
        }
    }

}
