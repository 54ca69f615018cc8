/*
 * A combo box whose font list logic runs in a FontSelectorControlLogicForwarder, which receives
 * this control as its master in the constructor. On initialization it calls the logic to load the
 * list with TrueType and vector fonts enabled, then restores the starting selection by matching an
 * item ID taken from SelectedItemData or SelectedValue. A control flagged as having a variable
 * value instead starts with no selection. Later selections go to the logic, are copied into
 * SelectedItemData and SelectedFontName, and clear the variable-value flag. In design mode no
 * forwarder is created.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WpfGuiHelpers;

namespace BelteTix
{
    public sealed class DormerioFontComboBox : ComboBox
    {
        private NativeCallForwarders.FontSelectorControlLogicForwarder m_pFontSelectorLogicForwarder;


        public DormerioFontComboBox()
            : base()
        {
            m_FreezSelChange = false;
            // don't do logic stuff in design mode
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                m_pFontSelectorLogicForwarder = new NativeCallForwarders.FontSelectorControlLogicForwarder();
                m_pFontSelectorLogicForwarder.SetMasterSelectorControl(this);
                m_FreezSelChange = false;
            }
        }

        /// <summary>
        /// This returns null in design mode, because the constructor then creates no forwarder.
        /// </summary>
        public IFontSelectorControlLogicBridge GetLogic()
        {
            IFontSelectorControlLogicBridge pLogic = null;
            pLogic = m_pFontSelectorLogicForwarder;
            return pLogic;
        }


        #region dependency properties

        public static DependencyProperty SelectedItemDataProperty = DependencyProperty.Register("SelectedItemData", typeof(object), typeof(DormerioFontComboBox));

        public Object SelectedItemData
        {
            get { return GetValue(SelectedItemDataProperty); }

            set { SetValue(SelectedItemDataProperty, value); }
        }

        public static DependencyProperty SelectedFontNameProperty = DependencyProperty.Register("SelectedFontName", typeof(string), typeof(DormerioFontComboBox));

        public string SelectedFontName
        {
            get { return (string)GetValue(SelectedFontNameProperty); }

            set { SetValue(SelectedFontNameProperty, value); }
        }

        #endregion

        #region Implementation

        protected sealed override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // don't do logic stuff in design mode
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.ItemTemplateSelector = new DormerioItemTemplateSelector();
   
                int i;
                int init_value_id = -1;

                bool bHasVariableValue = DormerioStyles.GetHasVariableValue(this);
                // While this flag is set, OnSelectionChanged skips everything, including the base
                // call, so selection changes made while the list loads neither reach the logic nor
                // clear the variable-value flag.
                if (bHasVariableValue == true)
                    m_FreezSelChange = true;

                // SelectedItemData takes precedence over SelectedValue. Either value must convert
                // with Convert.ToInt32, or it throws. An id of -1 means no starting id is known.
                if (SelectedItemData != null)
                {
                    init_value_id = Convert.ToInt32(SelectedItemData);
                    this.SelectedValue = SelectedItemData;
                }
                else
                {
                    if (this.SelectedValue != null)
                        init_value_id = Convert.ToInt32(this.SelectedValue);
                }

                IFontSelectorControlLogicBridge pLogic = this.GetLogic();
                pLogic.LoadFontList(true);
                pLogic.EnableTrueTypeFonts(true);
                pLogic.EnableVectorFonts(true);

                if (bHasVariableValue == true)
                {
                    // A variable value shows an empty selection and an empty font name; changes
                    // are unfrozen only after that.
                    this.SelectedIndex = -1;
                    SelectedFontName = string.Empty;
                    m_FreezSelChange = false;
                }
                else
                {
                    // Matching happens only if loading left nothing selected, a starting id is
                    // known, and the list has items.
                    if (this.SelectedIndex == -1 && init_value_id != -1)
                    {
                        if (this.Items.Count > 0)
                        {

                            // Matching is done only when SelectedValuePath is "ID", and a
                            // SelectedValue set by then replaces the id. The scan runs from the
                            // last item down, so the highest index wins. For example, with IDs [3,
                            // 7, 7] and id 7, i ends at 2; with no match, i is -1 and the
                            // selection stays empty.
                            if (this.SelectedValuePath.CompareTo("ID") == 0)
                            {
                                if (this.SelectedValue != null)
                                    init_value_id = Convert.ToInt32(this.SelectedValue);
                                for (i = (this.Items.Count - 1); i > -1; i--)
                                {
                                    // Every item must be a DormerioItemsControlFontItem, or this
                                    // cast throws.
                                    if (((DormerioItemsControlFontItem)(this.Items[i])).ID == init_value_id)
                                        break;
                                }

                                if (i > -1)
                                    this.SelectedIndex = i;
                            }

                        }
                    }

                    if (this.SelectedItem != null)
                    {
                        DormerioItemsControlFontItem pFontItem = (DormerioItemsControlFontItem)this.SelectedItem;
                        this.SelectedFontName = pFontItem.Text;
                    }
                }

            }
        }

        protected sealed override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // While frozen, the base call is skipped as well, so the SelectionChanged event is not
            // raised either.
            if (m_FreezSelChange == false)
            {
                base.OnSelectionChanged(e);

                if (e.AddedItems != null)
                {
                    // Only a change that adds an item is forwarded; a selection cleared to nothing
                    // leaves the logic and the properties untouched.
                    if (e.AddedItems.Count > 0)
                    {
                        IFontSelectorControlLogicBridge pLogic = this.GetLogic();
                        pLogic.OnNewSelection();
                        pLogic.OnSelectionChange();

                        SelectedItemData = this.SelectedValue;

                        // SetCurrentValue changes the value without removing any binding or style
                        // setter on HasVariableValue.
                        this.SetCurrentValue(DormerioStyles.HasVariableValueProperty, false);

                        if (this.SelectedItem != null)
                        {
                            DormerioItemsControlFontItem pFontItem = (DormerioItemsControlFontItem)this.SelectedItem;
                            this.SelectedFontName = pFontItem.Text;
                        }
                    }
                } 
                GC.KeepAlive(this);
            }
        }      

        #endregion

        /// <summary>
        /// This is true only during OnInitialized for a control with a variable value; it guards
        /// OnSelectionChanged.
        /// </summary>
        protected bool m_FreezSelChange;
    }
}
