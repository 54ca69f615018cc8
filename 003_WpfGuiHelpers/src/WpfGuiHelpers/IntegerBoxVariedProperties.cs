/*
 * Keeps the same integer box state as IntegerBoxProperties, in explicitly initialised m_ fields,
 * except that Value reads -1 instead of 0 while IsVariable is set. Value is the edit path: it
 * clears IsVariable, sets IsModified and notifies unless externally handled. Data stores a new
 * number and notifies only when it differs. IsModified is a plain flag that only the Value setter
 * and its own setter change.
 */
namespace WpfGuiHelpers
{
    public class IntegerBoxVariedProperties : ControlProperties
    {
        public IntegerBoxVariedProperties(int value)
        {
            // Both constructors set every field explicitly; they differ only in the
            // externally-handled flag.
            m_Data = value;
            m_IsVariable = false;
            m_IsModified = false;
            m_IsVisible = true;
            m_IsInvalid = false;
            m_IsEnabled = true;
            IsExternallyHandledPropertyChange = false;
        }

        public IntegerBoxVariedProperties(int value, bool bIsExternallyHandledPropertyChange)
        {
            m_Data = value;
            m_IsVariable = false;
            m_IsModified = false;
            m_IsVisible = true;
            m_IsInvalid = false;
            m_IsEnabled = true;
            IsExternallyHandledPropertyChange = bIsExternallyHandledPropertyChange;
        }

        public int Value
        {
            get
            {
                // A stored 5 reads back as -1 while IsVariable is true, so through Value a
                // variable box and a real -1 look alike; Data gives the stored number.
                return m_IsVariable ? -1 : m_Data;
            }
            set
            {
                m_Data = value;
                // IsVariable is cleared directly on the field, so no IsVariable notification is
                // raised here.
                m_IsVariable = false;
                m_IsModified = true;
                if (!IsExternallyHandledPropertyChange)
                    NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public void SetExternallyHandledPropertyChange()
        {
            // This only ever turns the flag on; after it, Value assignments update the fields
            // without notifying.
            IsExternallyHandledPropertyChange = true;
        }

        public int Data
        {
            get
            {
                return m_Data;
            }
            set
            {
                // Data does not touch IsVariable or IsModified, so refreshing it while the box is
                // variable still leaves Value reading -1.
                if (m_Data != value)
                {
                    m_Data = value;
                    NotifyPropertyChanged(ValuePropertyName);
                }
            }
        }

        public bool IsVariable
        {
            get
            {
                return m_IsVariable;
            }

            set
            {
                m_IsVariable = value;
                NotifyPropertyChanged(IsVariablePropertyName);
            }
        }

        public bool IsModified
        {
            get
            {
                return m_IsModified;
            }
            set
            {
                m_IsModified = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return m_IsVisible;
            }
            set
            {
                m_IsVisible = value;
                NotifyPropertyChanged(IsVisiblePropertyName);
            }
        }

        public bool IsInvalid
        {
            get
            {
                return m_IsInvalid;
            }
            set
            {
                m_IsInvalid = value;
                NotifyPropertyChanged(IsInvalidPropertyName);
                NotifyPropertyChanged(ValuePropertyName);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return m_IsEnabled;
            }

            set
            {
                m_IsEnabled = value;
                NotifyPropertyChanged(IsEnabledPropertyName);
            }
        }

        private int  m_Data;
        private bool m_IsVariable;
        private bool m_IsModified;
        private bool m_IsVisible;
        private bool m_IsInvalid;
        private bool m_IsEnabled;
   }
}
