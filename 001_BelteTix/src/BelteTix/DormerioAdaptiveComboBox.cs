/*
 * An editable combo box checks its typed text as text, integer or decimal, against a length limit
 * or a min/max range, and colours its background while the user types. On Return, accepted text is
 * added as an item unless an item with the same text already exists. Items are
 * AdaptiveComboDataItem objects that point back to their combo, so a button in the item template
 * that carries the ComboButton flag can remove its own item. Parsing and formatting go through a
 * StringConvertForwarder. Saved items are plain strings; loaded strings wait in m_itemsToLoad
 * until LoadDataAfterInit rebuilds the list, so the combo type and the ignore flag must be set
 * before that call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using WpfGuiHelpers;
using WpfGuiPersistence;

namespace BelteTix
{
    /// <summary>
    /// "Items" is the same uid that OnLoadFromStorage and OnSaveToStorage check for, with the list
    /// type they exchange.
    /// </summary>
    [DormerioPersistence("Items", typeof(List<string>))]
    public sealed class DormerioAdaptiveComboBox : ComboBox, IDormerioPersistentControl
    {

        /// <summary>
        /// The defaults are a text combo with a 100-character limit and a 0 to 100 range; Loaded
        /// later hooks the template's text box, and KeyDown handles Return.
        /// </summary>
        public DormerioAdaptiveComboBox()
            : base()
        {
            this.IsEditable = true;
            m_ComboBoxType = DormerioAdaptiveComboBox_Type.TextType;
            m_MinValue = 0.0;
            m_MaxValue = 100.0;
            m_MaxStringLength = 100;
            m_IgnoreDimFactor = false;
            m_itemsToLoad = null;
            // This makes the combo a shared size scope, so Grid columns inside it that name the
            // same SharedSizeGroup get one common width.
            this.SetValue(Grid.IsSharedSizeScopeProperty, true);
            m_pStringConvertForwarder = new NativeCallForwarders.StringConvertForwarder();
            m_FormatString = String.Empty;
            m_TextBox = null;

            this.Loaded += new System.Windows.RoutedEventHandler(DormerioAdaptiveComboBox_Loaded);
            this.KeyDown += new KeyEventHandler(DormerioAdaptiveComboBox_KeyDown);
        }

        // prevent unspecialised overrides of ToString()
        public sealed override string ToString()
        {
            return String.Empty;
        }


        #region Nested Classes

        /// <summary>
        /// The value selects the check in IsCorrectValue_ConvertString: length for TextType,
        /// integer range for IntType, decimal range for DoubleType.
        /// </summary>
        public enum DormerioAdaptiveComboBox_Type : int
        {
            TextType = 0,
            IntType,
            DoubleType
        };
        #endregion

        #region class AdaptiveComboDataItem

        /// <summary>
        /// Text is both the shown label and the key for duplicate checks and removal. DoubleValue
        /// holds the number only for decimal combos and is null otherwise, which decides how
        /// OnSaveToStorage writes the item.
        /// </summary>
        public class AdaptiveComboDataItem
        {
            public AdaptiveComboDataItem(String label_string, System.ValueType double_value)
            {
                DoubleValue = double_value;
                labelString = label_string;
                // Both constructors set a placeholder combo; AddItem replaces it with the owning
                // combo, and ComboButtonClick removes through that reference.
                this.ParentCombo = new DormerioAdaptiveComboBox();
            }

            public AdaptiveComboDataItem()
            {
                DoubleValue = 0.0;
                labelString = String.Empty;
                this.ParentCombo = new DormerioAdaptiveComboBox();
            }

            public string Text
            {
                set
                {
                    labelString = value;
                }
                get
                {
                    return labelString;
                }
            }

            public override String ToString()
            {
                return labelString;
            }

            private String labelString;
            public DormerioAdaptiveComboBox ParentCombo;
            public System.ValueType DoubleValue;
        }
        #endregion
        
        // ---------------------------------------------------------------------
        #region add_adaptive_combo_button_in_xaml

        // static Add with DependencyObject as first argument
        public static DependencyProperty ComboButtonProperty = DependencyProperty.RegisterAttached("ComboButton", typeof(bool), typeof(DormerioAdaptiveComboBox), new PropertyMetadata(new PropertyChangedCallback(ComboButtonPropertyChanged)));

        /// <summary>
        /// A null element reads as false instead of throwing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetComboButton(DependencyObject pControl)
        {
            bool result;
            if (pControl != null)
                result = (bool)pControl.GetValue(ComboButtonProperty);
            else
                result = false;
            return result;
        }

        public static void SetComboButton(DependencyObject pControl, [MarshalAs(UnmanagedType.U1)] bool value)
        {
            if (pControl != null)
                pControl.SetValue(ComboButtonProperty, value);
        }

        /// <summary>
        /// The click handler is subscribed on every change of the attached value, whatever the new
        /// value is. The element must be a Button, because the cast throws for any other type.
        /// </summary>
        private static void ComboButtonPropertyChanged(DependencyObject pControl, DependencyPropertyChangedEventArgs __unnamed001)
        {
            Button pButton = (Button)pControl;
            if (pButton != null)
                pButton.Click += ComboButtonClick;
        }

        private static void ComboButtonClick(object sender, RoutedEventArgs __unnamed001)
        {
            // This expects the button's parent to be a Grid whose DataContext is the item, as the
            // item template supplies. The item's ParentCombo then removes the item by its text.
            AdaptiveComboDataItem pDataItem = (AdaptiveComboDataItem)((Grid)((FrameworkElement)sender).Parent).DataContext;
            DormerioAdaptiveComboBox pCombo = pDataItem.ParentCombo;
            pCombo.RemoveItem(pDataItem.Text);
        }
        #endregion

        /// <summary>
        /// The template is loaded once for all instances from the embedded resource; if the
        /// resource's root is not a DataTemplate, the `as` cast leaves m_pItemTemplate null.
        /// </summary>
        static DormerioAdaptiveComboBox()
        {
            m_pItemTemplate = XamlReader.Load(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("res.AdaptiveComboItemDataTemplate.xaml")) as DataTemplate;
        }

        // ---------------------------------------------------------------------
        #region Logic-Stuff

        // ---------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RemoveItem(String item_name)
        {
            // This is a linear scan that removes only the first item with equal text and returns
            // false when none matches. Every item must be an AdaptiveComboDataItem, or the null
            // from the `as` cast throws on .Text.
            int i = 0;
            while (i < this.Items.Count)
            {
                if (item_name == (this.Items[i] as AdaptiveComboDataItem).Text)
                {
                    return this.RemoveItemAt(i);
                }
                ++i;
            }
            return false;
        }

        // ---------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public bool RemoveItemAt(int item_index)
        {
            // Negative indexes and indexes at or past Count return false and leave the list
            // unchanged.
            if (item_index < this.Items.Count && item_index >= 0)
            {
                this.Items.RemoveAt(item_index);
                GC.KeepAlive(this);
                return true;
            }
            GC.KeepAlive(this);
            return false;
        }

        // ---------------------------------------------------------------------
        public void AddItem(String item_name, System.ValueType item_double_value)
        {
            // An empty name adds nothing. An existing item with the same text is kept as it is,
            // and the new value is dropped.
            if (item_name != String.Empty)
            {
                int i = 0;
                while (i < this.Items.Count)
                {
                    if (item_name == (this.Items[i] as AdaptiveComboDataItem).Text)
                        return;
                    ++i;
                }

                // Only a decimal combo that does not ignore the dim factor keeps the number. For
                // example, an IntType combo adding "5" stores DoubleValue null, so that item is
                // saved as its text.
                if (m_ComboBoxType != DormerioAdaptiveComboBox_Type.DoubleType || m_IgnoreDimFactor == true)
                    item_double_value = null;

                AdaptiveComboDataItem new_item = new AdaptiveComboDataItem(item_name, item_double_value);
                // This replaces the placeholder combo created by the item's constructor.
                new_item.ParentCombo = this;

                this.Items.Add(new_item);
                GC.KeepAlive(this);
            }
            else
                GC.KeepAlive(this);
        }

        // ---------------------------------------------------------------------
        public void SetComboBoxType(DormerioAdaptiveComboBox_Type combobox_type)
        {
            m_ComboBoxType = combobox_type;
        }

        // ---------------------------------------------------------------------
        public DormerioAdaptiveComboBox_Type GetComboBoxType()
        {
            return m_ComboBoxType;
        }
        // ---------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetMinMax(double min_value, double max_value)
        {
            // Equal or reversed bounds are rejected and the old range stays; for example,
            // SetMinMax(5, 5) returns false.
            if (min_value >= max_value)
                return false;

            m_MinValue = min_value;
            m_MaxValue = max_value;
            return true;
        }

        // ---------------------------------------------------------------------
        public double GetMin()
        {
            return m_MinValue;
        }

        // ---------------------------------------------------------------------
        public double GetMax()
        {
            return m_MaxValue;
        }

        // ---------------------------------------------------------------------
        public void SetMaxStringLength(int new_value)
        {
            m_MaxStringLength = new_value;
        }

        // ---------------------------------------------------------------------
        public int GetMaxStringLength()
        {
            return m_MaxStringLength;
        }

        // ---------------------------------------------------------------------
        public void SetIgnoreDimFactor([MarshalAs(UnmanagedType.U1)] bool new_value)
        {
            m_IgnoreDimFactor = new_value;
        }

        // ---------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetIgnoreDimFactor()
        {
            return m_IgnoreDimFactor;
        }

        // ---------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsCorrectValue_ConvertString(String new_text, ref bool out_of_range, ref int converted_int_value, ref double converted_double_value)
        {
            // Returns true for valid text. When the result is false, out_of_range tells a
            // parsed-but-out-of-range value from unparsable text. Only the converted value of the
            // current type is written. For TextType with the default limit of 100, a 101-character
            // text gives false with out_of_range set.
            out_of_range = false;

            switch (m_ComboBoxType)
            {
                case DormerioAdaptiveComboBox_Type.TextType:
                    {
                        if (new_text.Length > m_MaxStringLength)
                        {
                            out_of_range = true;
                            return false;
                        }
                        return true;
                    }
                case DormerioAdaptiveComboBox_Type.IntType:
                    {
                        // The flag starts as invalid, so a conversion that does not clear it
                        // counts as unparsable.
                        bool invalid_string = true;

                        converted_int_value = m_pStringConvertForwarder.AlgebraicStringToInt(new_text, ref invalid_string);

                        if (invalid_string)
                            return false;

                        double temp_converted;
                        temp_converted = (double)converted_int_value;

                        // Both bounds are inclusive. With the default 0 to 100 range, a converted
                        // 100 passes, while 150 gives false with out_of_range set.
                        if ((temp_converted > m_MaxValue) || (temp_converted < m_MinValue))
                        {
                            out_of_range = true;
                            return false;
                        }
                        return true;
                    }
                case DormerioAdaptiveComboBox_Type.DoubleType:
                    {                        
                        bool invalid_string = true;

                        // The ignore flag is passed into the conversion, so the same text can
                        // convert differently depending on m_IgnoreDimFactor.
                        converted_double_value = m_pStringConvertForwarder.AlgebraicStringToDouble(new_text, m_IgnoreDimFactor, ref invalid_string);

                        if (invalid_string)
                            return false;

                        if ((converted_double_value > m_MaxValue) || (converted_double_value < m_MinValue))
                        {
                            out_of_range = true;
                            return false;
                        }
                        return true;
                    }                
            }

            // This is reached only for a combo type outside the three enum values.
            return false;
        }

        // ---------------------------------------------------------------------
        public void SetFormatString(String new_value)
        {
            m_FormatString = new_value;
        }

        // ---------------------------------------------------------------------
        public String GetFormatString()
        {
            return m_FormatString;
        }


        #region additional_core_logic_members
        private NativeCallForwarders.StringConvertForwarder m_pStringConvertForwarder;

        #endregion

        #endregion
        
        // ---------------------------------------------------------------------
        #region members

        private TextBox m_TextBox;
        private DormerioAdaptiveComboBox_Type m_ComboBoxType;
        private double m_MinValue;
        private double m_MaxValue;
        private int m_MaxStringLength;
        private bool m_IgnoreDimFactor;
        private String m_FormatString;

        /// <summary>
        /// These are the strings handed over by OnLoadFromStorage and kept until LoadDataAfterInit
        /// consumes them; null means nothing is pending.
        /// </summary>
        private List<String> m_itemsToLoad;

        /// <summary>
        /// This is the shared template from the static constructor, assigned as ItemTemplate on
        /// every Loaded.
        /// </summary>
        private static DataTemplate m_pItemTemplate;

        #endregion

        // ---------------------------------------------------------------------
        #region events
        // ---------------------------------------------------------------------
        public void DormerioAdaptiveComboBox_KeyDown(object sender, KeyEventArgs e)
        {            
            // Return is consumed whether or not the text is accepted; rejected text is neither
            // added nor cleared from the box.
            if (e.Key == Key.Return)
            {
                bool out_of_range = false;
                int converted_int_value = 0;
                double converted_double_value = 0.0;

                if (this.IsCorrectValue_ConvertString((sender as ComboBox).Text,ref out_of_range, ref converted_int_value, ref converted_double_value))
                {
                    // Text and integer combos pass the unchanged 0.0 here, but AddItem replaces it
                    // with null for those types.
                    this.AddItem((sender as ComboBox).Text, converted_double_value);                                                        
                }

                // this is always true
                e.Handled = true;
            }
            GC.KeepAlive(this);
        }

        // ---------------------------------------------------------------------
        public void DormerioAdaptiveComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // GetTemplateChild returns null if the template has no editable text box of that name,
            // and then no colouring happens. Loaded can fire more than once, so removing the
            // handler before adding it keeps exactly one subscription.
            m_TextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (m_TextBox != null)
            {
                m_TextBox.TextChanged -= DormerioAdaptiveComboBox_TextChanged;
                m_TextBox.TextChanged += DormerioAdaptiveComboBox_TextChanged;
            }

            ItemTemplate = m_pItemTemplate;
        }

        // ---------------------------------------------------------------------
        public void DormerioAdaptiveComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool out_of_range = false;
            int int_value = 0;
            double converted_double_value = 0.0;
            
            // The background is transparent for valid text, light pink for text that parsed but is
            // out of range or too long, and violet for text that could not be parsed.
            if (this.IsCorrectValue_ConvertString((sender as TextBox).Text, ref out_of_range, ref int_value, ref converted_double_value))
            {
                this.Background = Brushes.Transparent;
            }
            else
            {
                if (out_of_range)
                    this.Background = Brushes.LightPink;
                else
                    this.Background = Brushes.Violet;
            }
            GC.KeepAlive(this);
        }
        #endregion

        // ---------------------------------------------------------------------
        #region Implement IDormerioPersistentControl
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool OnLoadFromStorage(String propertyUid, Object value)
        {
           // Loading only stores the list for LoadDataAfterInit. A value that is not a
           // List<string> stores null, clears any pending list and returns false.
           if (propertyUid == "Items")
           {              
              List<String> pItems = value as List<String>;
              m_itemsToLoad = pItems;
              return pItems != null;
           }
            
           return false;
        }

        // ---------------------------------------------------------------------
        public Object OnSaveToStorage(String propertyUid)
        {
           if (propertyUid == "Items")
           {
              // Stored as LoadDataAfterInit reads them back: the number of a decimal item, the
              // text of any other.
              List<String> pItems = new List<String>();
              foreach (AdaptiveComboDataItem item in this.Items)
                 pItems.Add(item.DoubleValue != null ? System.Convert.ToString(item.DoubleValue) : item.Text);
              return pItems;
           }

           // Any uid other than "Items" saves nothing.
           return null;
        }

        // ---------------------------------------------------------------------
        public void LoadDataAfterInit()
        {
            // This does nothing unless OnLoadFromStorage stored a list. Otherwise it replaces all
            // current items with the stored ones, dropping duplicates through AddItem.
            if (m_itemsToLoad != null)
            {              
              this.Items.Clear();
 
              foreach (String item in m_itemsToLoad)
              {  
                if (m_ComboBoxType == DormerioAdaptiveComboBox_Type.DoubleType && m_IgnoreDimFactor == false)
                {
                    System.ValueType theVar = System.Convert.ToDouble(item);              
                  
                    String disp_string = m_pStringConvertForwarder.StringFormat("%f", (double)theVar, m_IgnoreDimFactor);
                    if (disp_string != null)
                    {                        
                        this.AddItem(disp_string, theVar);
                    }
                }
                else
                {
                    this.AddItem(item, null);
                }
              }
              
              // Clearing the list also empties the list object that was passed to
              // OnLoadFromStorage, because m_itemsToLoad holds the same reference.
              m_itemsToLoad.Clear(); // no need to keep that information... 
              m_itemsToLoad = null;
            }
        }

        #endregion

    }
}
