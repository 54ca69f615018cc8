/*
 * Editable combo box for a symbol size, configured in the constructor as a double length value
 * with a minimum of 0.01, a maximum of 100 and a precision of 2. GetSymbolSize takes the size from
 * the combo's edit part when one exists. Otherwise it parses the text through a
 * StringConvertForwarder. AddItem formats values through the same forwarder for the drop-down
 * list, and ClearItems empties it.
 */
using System;
using System.Linq;
using System.Windows;

namespace BelteTix
{
    public class DormerioSymbolSizeComboBox : DormerioEditComboBox
    {
        //-----------------------------------------------------------------------------------
        // Data Members
        //-----------------------------------------------------------------------------------

        protected NativeCallForwarders.StringConvertForwarder m_pStringConvertForwarder = null;

        //-----------------------------------------------------------------------------------
        // Constructor calls
        //-----------------------------------------------------------------------------------
        public DormerioSymbolSizeComboBox() : base()
        { 
            // One forwarder per control, shared by both GetSymbolSize overloads and by AddItem.
            this.m_pStringConvertForwarder = new NativeCallForwarders.StringConvertForwarder();

            this.EditBoxType = DormerioEditBox.EditBoxTypeEnum.DoubleVal;
            this.MaxStringLength = 1023;
            this.MinValue = new System.Object();
            this.MinValue = 0.01;
            this.MaxValue = new System.Object();
            this.MaxValue = 100.0;
            this.Precision = 2;
            this.IsAutomaticUnitConversionRequired = true;
            this.IsDimensionFactorOn = true;
            this.IsSelectionOn = true;

            //--- Set bits to right value.
            this.ControlContentStatus = DormerioEditBox.ControlContentStatusEnum.Content_IsOk;
            // The length dimension factor, together with the unit settings below, determines how
            // the stored double is converted and shown with its unit suffix.
            this.DimensionFactorType = DormerioEditBox.DimensionFactorTypeEnum.DimensionFactorType_Length;
            this.FormatString = "%f8.2";
            this.EditBoxType = DormerioEditBox.EditBoxTypeEnum.DoubleVal;
            this.DisplayFormatType = DormerioEditBox.DisplayFormatTypeEnum.Default;
            this.IsUnitDisplayedOn = true;
            this.DisplayedUnitType = DormerioEditBox.DisplayedUnitTypeEnum.UnitSuffix_eFromDimensionUnits;
            this.UnitConversionType = DormerioEditBox.UnitConversionTypeEnum.UCT_UserDefined;
            this.MetricalUnitType = DormerioEditBox.Metrical_UnitTypeEnum.MUT_Mili;
            this.RoyalUnitType = DormerioEditBox.Royal_UnitTypeEnum.RUT_Inches;
            this.RoyalFractionType = DormerioEditBox.Royal_FractionTypeEnum.RFT_256;
        }

        // --------------------------------------------------------------------------------------------------
        // Interface INemMaskeWpfControl
        // --------------------------------------------------------------------------------------------------

        //-----------------------------------------------------------------------------------
        public override void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        //-----------------------------------------------------------------------------------
        public override string GetText()
        {
            // Returns a fixed string, not the displayed size, so any caller using GetText gets
            // this constant.
            return "DormerioSymbolSizeComboBox";
        }

        //-----------------------------------------------------------------------------------
        public override AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.WIN_TYPE_ITEM_SIZE_COMBOBOX;
        }

        //-----------------------------------------------------------------------------------
        public unsafe bool GetSymbolSize(ref double value)
        {
            // from value
            DormerioEditBox comboEditPart = this.ComboEditPart;
            // When an edit part exists, its double value is used and the text is not parsed. In
            // that case value is always written and true is returned.
            if (comboEditPart != null)
            {
                value = comboEditPart.GetDoubleValue();
                GC.KeepAlive(this);
                return true;
            }

            // from text
            Object sizeVar = this.m_pStringConvertForwarder.GetObjectFromString_MmOrInch(this.Text);
            // Text that does not parse gives null. value then keeps whatever the caller passed in,
            // and the method returns false.
            if (sizeVar != null)
            {
                value = (double)sizeVar;
                GC.KeepAlive(this);
                return true;
            }

            return false;
        }

        //-----------------------------------------------------------------------------------
        public unsafe double GetSymbolSize()
        {
            // from value
            DormerioEditBox comboEditPart = this.ComboEditPart;
            // Uses the same order as the ref overload, but it cannot signal failure.
            if (comboEditPart != null)
            {
                double value = comboEditPart.GetDoubleValue();
                GC.KeepAlive(this);
                return value;
            }

            // from text
            Object sizeVar = this.m_pStringConvertForwarder.GetObjectFromString_MmOrInch(this.Text);
            if (sizeVar != null)
            {
                GC.KeepAlive(this);
                return (double)sizeVar;
            }

            // For example, with no edit part and unparseable text this returns 3.0, where the ref
            // overload would return false.
            return 3.0;
        }

        //-----------------------------------------------------------------------------------
        protected void AddItem(double value)
        {
            string itemText = this.m_pStringConvertForwarder.GetStringFromDouble_MmOrInch(value);
            // A value that the forwarder formats as an empty string is not added, so this method
            // adds no blank entries.
            if (itemText != string.Empty)
                this.Items.Add(itemText);
            GC.KeepAlive(this);
        }

        //-----------------------------------------------------------------------------------
        protected void ClearItems()
        {
            // Items.Clear throws when an ItemsSource is in use, because Items is then read-only.
            this.Items.Clear();
            GC.KeepAlive(this);
        }
    }
}
