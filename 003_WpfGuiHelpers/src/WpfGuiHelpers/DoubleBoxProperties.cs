/*
 * Holds the state behind a numeric input box: a double, an IsVariable flag marking an undetermined
 * value, and modified, visible, invalid and enabled flags. Change notifications go out through the
 * ControlProperties base. Value is the edit path: it clears IsVariable, sets IsModified and
 * notifies Value and IsVariable, unless the instance is marked as externally handled. Data is the
 * programmatic path: it refreshes the stored number without touching IsVariable or IsModified.
 * Three setter methods switch behaviour per instance: whether notifications pass the immediacy
 * flag as true, whether unchanged assignments are ignored, and whether Value reads 0 while
 * IsVariable is set.
 */
using System;
namespace WpfGuiHelpers
{
    public class DoubleBoxProperties : ControlProperties
    {
        public DoubleBoxProperties(double value)
        {
            _data = value;
        }

        public DoubleBoxProperties(double value, bool bIsExternallyHandledPropertyChange)
        {
            _data = value;
            IsExternallyHandledPropertyChange = bIsExternallyHandledPropertyChange;
        }

        public double Value
        {
            get
            {
                // With the default flags, a box that stores 2.5 while IsVariable is true reads
                // back 0. After SetValueReturns0InsteadOfDataWhenIsVariable(false) it reads 2.5.
                return _valueReturns0InsteadOfDataWhenIsVariable && _isVariable ? 0 : _data;
            }
            set
            {
                // The early exit applies only in real-changes-only mode, and never while
                // IsVariable is set, so assigning the same number still clears the variable state.
                if (_notifyRealPropertyChangesOnly && _data == value && !_isVariable)
                    return;

                _data = value;
                _isVariable = false;
                IsModified = true;
                // When the change is externally handled, the fields are still updated, but no
                // Value or IsVariable notification is raised here.
                if (!IsExternallyHandledPropertyChange)
                {
                    NotifyPropertyChanged(_notifyPropertyChangedImmediately, ValuePropertyName);
                    NotifyPropertyChanged(_notifyPropertyChangedImmediately, IsVariablePropertyName);
                }
            }
        }

        public double Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Changes within 1e-11 are dropped unless IsVariable is set. With Data at 1.0,
                // assigning 1.0 + 5e-12 leaves 1.0 stored and raises nothing.
                if (Math.Abs(_data - value) > 1e-11 || _isVariable)
                {
                    // This line is reached only when the difference exceeds the tolerance or
                    // IsVariable is set. In the second case, an exactly equal value is still
                    // skipped in real-changes-only mode, and IsVariable stays set either way.
                    if (_notifyRealPropertyChangesOnly && _data == value)
                        return;

                    _data = value;
                    NotifyPropertyChanged(_notifyPropertyChangedImmediately, ValuePropertyName);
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
                if (_notifyRealPropertyChangesOnly && _isVariable == value)
                    return;

                _isVariable = value;
                NotifyPropertyChanged(_notifyPropertyChangedImmediately, IsVariablePropertyName);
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
                if (_notifyRealPropertyChangesOnly && _isVisible == value)
                    return;

                _isVisible = value;
                NotifyPropertyChanged(_notifyPropertyChangedImmediately, IsVisiblePropertyName);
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
                if (_notifyRealPropertyChangesOnly && _isInvalid == value)
                    return;

                _isInvalid = value;
                NotifyPropertyChanged(_notifyPropertyChangedImmediately, IsInvalidPropertyName);
                NotifyPropertyChanged(_notifyPropertyChangedImmediately, ValuePropertyName);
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
                if (_notifyRealPropertyChangesOnly && _isEnabled == value)
                    return;

                _isEnabled = value;
                // IsEnabled is notified through the overload without the immediacy flag, while the
                // Value notification that follows passes it.
                NotifyPropertyChanged(IsEnabledPropertyName);
                NotifyPropertyChanged(_notifyPropertyChangedImmediately, ValuePropertyName);
            }
        }

        public void SetNotifyPropertyChangedImmediately(bool value)
        {
            _notifyPropertyChangedImmediately = value;
        }

        public void SetNotifyRealPropertyChangesOnly(bool value)
        {
            _notifyRealPropertyChangesOnly = value;
        }

        public void SetValueReturns0InsteadOfDataWhenIsVariable(bool value)
        {
            _valueReturns0InsteadOfDataWhenIsVariable = value;
        }

        public void SetExternallyHandledPropertyChange()
        {
            IsExternallyHandledPropertyChange = true;
        }

        private double _data;
        private bool _isVariable;
        private bool _isInvalid;
        /// <summary>
        /// Defaults: visible, enabled, immediate notification and zero-while-variable are on;
        /// real-changes-only is off.
        /// </summary>
        private bool _notifyRealPropertyChangesOnly;
        private bool _isVisible = true;
        private bool _isEnabled = true;
        private bool _notifyPropertyChangedImmediately = true;
        private bool _valueReturns0InsteadOfDataWhenIsVariable = true;
   }
}
