using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;


namespace BelteTix
{
    public partial class DormerioConfigurableScaleComboBox : DormerioEditComboBox
    {
        //-------------------------------------------------------
        // DATA MEMBERS
        //-------------------------------------------------------
        private List<Object> m_FixedComboValuesForValidationList = null;
        private List<Object> m_FixedComboItemsForValidationList = null;
        private List<Object> m_FixedComboItemsDisplayInfoForValidationList = null;


        //-------------------------------------------------------
        // CONSTRUCTOR(S)
        //-------------------------------------------------------
        public DormerioConfigurableScaleComboBox() : base()
        {
        }

        //-------------------------------------------------------
        // PROTECTED METHODS
        //-------------------------------------------------------
        #region protected

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The item template selector is set after the base initialisation, so it replaces any
            // selector the base assigned.
            this.ItemTemplateSelector = new DormerioItemTemplateSelector();

            // The Loaded handler is only attached outside the designer, so the designer never runs
            // the loading logic.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Loaded += onLoaded;
            }
        }

        //-----------------------------------------------------------------------------------
        /// <summary>
        /// Sets the given double value to the Editbox part in the combobox if it has one.
        /// </summary>
        /// <param name="dValue">The double value to be displayed.</param>
        /// <param name="resetVariable">Only sets it, if this parameter is true.</param>
        protected void SetActualValueToTheEditablePart(double dValue, [MarshalAs(UnmanagedType.U1)] bool resetVariable)
        {
            DormerioEditBox comboEditPart = this.ComboEditPart;
            if (comboEditPart != null)
            {
                // Clearing ContentIsVariable on a reset makes the next value the fixed content, as
                // the trailing comment says.
                if (resetVariable)      //-- if reset: then the next set has to be the same as the reset
                    comboEditPart.ContentIsVariable = false;

                // The value is written both as the current value and as the default, so the field
                // starts out at this value.
                ComboEditPart.SetDoubleValue(dValue);
                ComboEditPart.DefaultValue = dValue;
            }
            GC.KeepAlive(this);
        }

        #endregion
    }
}
