/*
 * Holds a list-of-integers control's state with variable, modified, visible, invalid and enabled
 * flags, and raises notifications through ControlProperties. Value is the edit path: it replaces
 * the list, clears IsVariable, sets IsModified and notifies unless externally handled. Data
 * replaces the list and notifies only when a different list object is assigned. The list is held
 * by reference, so edits made through a returned list change the stored data without any
 * notification.
 */
using System.Collections.Generic;

namespace WpfGuiHelpers
{
    public class ListIntegerProperties : ControlProperties
    {
        public ListIntegerProperties(List<int> value)
        {
            _data = value;
        }

        public ListIntegerProperties(List<int> value, bool bIsExternallyHandledPropertyChange)
        {
            _data = value;
            IsExternallyHandledPropertyChange = bIsExternallyHandledPropertyChange;
        }

        public List<int> Value
        {
            get
            {
                // While IsVariable is set, each read yields a new empty list, so items added to it
                // are not kept; otherwise the stored list itself is returned.
                return _isVariable ? new List<int>() : _data;
            }
            set
            {
                _data = value;
                _isVariable = false;
                IsModified = true;
                if (!IsExternallyHandledPropertyChange)
                    NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public List<int> Data
        {
            get
            {
                return _data;
            }
            set
            {
                // This compares references. Assigning a different list with the same items still
                // notifies, and reassigning the same instance after editing it does not.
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
                // Enabling or disabling also raises a Value notification.
                NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public void SetExternallyHandledPropertyChange()
        {
            IsExternallyHandledPropertyChange = true;
        }

        private List<int> _data;
        private bool _isVariable;
        private bool _isInvalid;
        /// <summary>
        /// With no initializer, the enabled flag starts false, unlike the visible flag.
        /// </summary>
        private bool _isEnabled;
        private bool _isVisible = true;
   }
}
