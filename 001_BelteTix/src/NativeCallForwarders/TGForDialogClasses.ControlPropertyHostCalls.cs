/*
 * Forwards dialog-control calls from the host into the managed dialog framework: currency codes,
 * the angle factor, button text structures, the start and close of internal responses, and copying
 * between a control and its attribute set. The response and update methods pass their arguments on
 * unchanged, casting pointers that arrive as IntPtr to the native struct types DialogFramework
 * expects.
 */
using System;
using System.Windows;
using BelteTix;

using static DialogFrameworkTools.Module1;

namespace NativeCallForwarders
    {
    public partial class ControlPropertyForwarder
        {
        //---------------------------------------------------------------------------------------
        public unsafe string GetCurrencyCode(int iCurrency)
            {
            // Without a host object the code is empty, as for GetActualCurrencyCode.
            string s = string.Empty;
            // Sets up the host object pointer from the one the host holds; the lookup below runs
            // only when that call returns true.
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                s = getWaehrungsCode(iCurrency);
                // Keeps this instance reachable until the lookup has returned.
                GC.KeepAlive(this);
                }
            return s;
            }
        //---------------------------------------------------------------------------------------
        public unsafe double GetActualUnitConverterForAngle()
            {
            // Angles are degrees in the host; only radians (angle type 2) need a factor.
            double f = 1.0;
            // For type 2 the factor is π/180, about 0.0174533; every other type, 0 included, gets
            // 1.0.
            if (GetActualAngleType() == 2)
                f = Math.PI / 180.0;
            return f;
            }
        //---------------------------------------------------------------------------------------
        public unsafe void CreateButtonTextStruct(char* strg, int length, BUTTONTEXT* buttTextStruct)
            {
            // The struct is initialised first, so the text is set onto its initial state rather
            // than onto whatever the caller's memory held.
            buttTextStruct->initButtonText();
            SetButtonTextFromString(buttTextStruct, strg, length);
            }
        //---------------------------------------------------------------------------------------
        public unsafe int StartMethodsOfInternalRespons(ControlProperty cSettings, IntPtr arrayDataPointer, int iAblNr, int iBerNr, bool bFromXaml)
            {
            // Both response methods take the array data from getArrayDataPointer, not from the
            // arrayDataPointer argument, which is passed on beside it.
            ArrayData arrayData = ArrayData.getArrayDataPointer();
            return DialogFramework.StartMethodsOfInternalRespons(arrayData, arrayDataPointer, cSettings, iAblNr, iBerNr, bFromXaml);
            }
        //---------------------------------------------------------------------------------------
        public unsafe int CloseMethodsOfInternalRespons(ControlProperty cSettings, IntPtr arrayDataPointer, int iAblNr, int iBerNr, IntPtr klupePointer, bool bFromXaml, bool bRemoveInternDB)
            {
            ArrayData arrayData = ArrayData.getArrayDataPointer();
            return DialogFramework.CloseMethodsOfInternalRespons(arrayData, arrayDataPointer, cSettings, iAblNr, iBerNr, klupePointer, bFromXaml, bRemoveInternDB);
            }
        //---------------------------------------------------------------------------------------
        public unsafe bool UpdateControlFromAttributes(FrameworkElement element, ControlProperty cSettings, IntPtr attribDataPointer, ref bool bControlCreated)
            {
            // attribDataPointer must point to a CN_AttribSet, since it is cast without a check;
            // bControlCreated comes back from DialogFramework through the ref.
            return DialogFramework.UpdateControlFromAttributes(element, cSettings, (CN_AttribSet*)attribDataPointer.ToPointer(), ref bControlCreated);
            }
        //---------------------------------------------------------------------------------------
        public unsafe bool UpdateAttributesFromControl(FrameworkElement element, ControlProperty cSettings, IntPtr attribDataPointer, IntPtr resBufferPointer)
            {
            // Both pointers are cast without a check: attribDataPointer to a CN_AttribSet and
            // resBufferPointer to a ResourceBuffer.
            return DialogFramework.UpdateAttributesFromControl(element, cSettings, (CN_AttribSet*)attribDataPointer.ToPointer(), (ResourceBuffer*)resBufferPointer.ToPointer());
            }
        }
    }
