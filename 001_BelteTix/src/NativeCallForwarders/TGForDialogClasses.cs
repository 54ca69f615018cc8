/*
 * Forwards calls between native dialog code and managed WPF dialog code. ControlPropertyForwarder
 * moves control settings between a native BUTTONTEXT struct, reached through a raw pointer, and a
 * ControlProperty object, and it reads the host's current length, angle, currency and format
 * settings. ImageControlForwarder and XPStylesForwarder pass image and skinning requests on to
 * DialogFramework. Each host-settings query first calls
 * DormerioWpfBasics.initDormerioHmiObjectPointer with the current hmiobject pointer and falls back
 * to a fixed default when that returns false. The array-data and image calls fetch ArrayData
 * through ArrayData.getArrayDataPointer on every call instead of keeping it in a field.
 */
using System;
using System.Runtime.InteropServices;          // UnmanagedType.U1
using System.Windows.Data;                     // für den converter von BinaryToImage
using System.Windows.Media.Imaging;                             // für Bitmapimage
using System.IO;                               // für das einlesen aus dem MemoryStream
using BelteTix;                      // Helper von ObvoNia - for Allplan rawdata
using EvleVio;                  // für den TGForDialogClasses-ControlBindingConverter
using System.Windows;                          //nur für Thickness

using static DialogFrameworkTools.Module1;

using System.Reflection;                       //LateBinding

    namespace NativeCallForwarders
    {
    public partial class ControlPropertyForwarder : IDisposable
        {
        public ControlPropertyForwarder()                //der wird im xaml aufgerufen
            {

            }

        private void DialogFramework_ControlPropertyForwarder_Destructor()
            {
            }

        #region C++-Aufrufe
        //---------------------------------------------------------------------------------------
        public unsafe ControlProperty UpdatePropertyOfControl(IntPtr pButTextPtr, int ablaufNr, int bereichNr, int buttonProperty)
            //von den scripten aus für nur ein control aufrufen
            {
            // A fresh ControlProperty is filled in two steps: first from the struct with the
            // sequence and area numbers, then with the extra info taken from buttonProperty. The
            // bool returned by the second step is dropped here, whereas
            // SetPropertyOfControlFromAllplan returns it.
            ControlProperty cSettings = new ControlProperty();
            // The caller must pass a pointer to a live BUTTONTEXT, because the cast does no check
            // and a null or stale pointer only shows up when the struct is read.
            BUTTONTEXT* pbutText = (BUTTONTEXT*)(pButTextPtr.ToPointer());                   //casten

            SetPropertyOfControlFromButtonText(pbutText, ablaufNr, bereichNr, cSettings);
            cSettings.SetAdditionalInfoOfControlFromButtonProperty(buttonProperty);
            return cSettings;
            }
        //---------------------------------------------------------------------------------------
        public unsafe IntPtr UpdateButtonTextStruct(ControlProperty cSettings, IntPtr pButTextPtr)       //der wird von der xaml-pipe aufgerufen
            {
            BUTTONTEXT* pbutText = (BUTTONTEXT*)(pButTextPtr.ToPointer());                   //casten
            // The struct is reset through initButtonText before SetButtonTextFromPropertyOfControl
            // writes into it, so the fill starts from the struct's initial state and not from what
            // the caller left there.
            pbutText->initButtonText();
            SetButtonTextFromPropertyOfControl(cSettings,pbutText);
            // The same pointer comes back, so the caller reads the result from the buffer it
            // handed in.
            return pButTextPtr;
            }
        //---------------------------------------------------------------------------------------
        public unsafe double GetActualUnitConverterForLength()
            {
            double f = 1.0;
            // Host settings are read only once the hmiobject pointer is set up; if that fails the
            // factor stays at 1.0 and lengths pass through unscaled.
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                f = GetAktuelleLaengeneinheit();
                // Keeps this forwarder reachable until after the native call has returned.
                GC.KeepAlive(this);
                }
            return f;
            }
 //---------------------------------------------------------------------------------------
        public unsafe int GetActualAngleType()
            {
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                int ia = GetAktuelleWinkeleinheit();
                GC.KeepAlive(this);
                return ia;                                   //0->Grad,1->Grad:Minute:Sekunde 2->rad
                }
            // Without the host pointer the angle type defaults to 1, one of the codes listed
            // above, while GetFeetD and GetFraction fall back to 0 instead.
            return 1;
            }
        //---------------------------------------------------------------------------------------
        public unsafe int GetFeetD()
            {
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                int idv = kgfeed();
                GC.KeepAlive(this);
                return idv;                                   // 0 ->Fuß nur ganzzahlig;1  -> Std: 1,75, 2 ->Fuß und Decimalbruch
                }
            return 0;
            }
        //---------------------------------------------------------------------------------------
        public unsafe int GetFraction()
            {
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                int idv = cgieiwc_C_(103);                    //Konstante: CGD_FRACT 103             
                GC.KeepAlive(this);
                return idv;
                }
            return 0;                    //-1 invalid;0  -> Std: -> 0,(not supported);1 ->dezimal;2 ->Bruch
            }
        //---------------------------------------------------------------------------------------
        public unsafe double GetActualUnitConverterForCurrency()
            {
            double f = 1.0;
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                // The factor is the reciprocal of the current rate, so a rate of 2.0 yields 0.5
                // and a rate of 4.0 yields 0.25.
                f = 1.0 / getAktuellWaehrungsKurs();
                GC.KeepAlive(this);
                }
            return f;
            }
        //---------------------------------------------------------------------------------------
        public double GetActualUnitConverterForWeight()
            {
            // The weight, area, load, density and count-per-length factors are fixed at 1.0 and do
            // not consult the host, so no hmiobject setup happens for them.
            return 1.0;
            }
        //---------------------------------------------------------------------------------------
        public double GetActualUnitConverterForLengthArea()
            {
            return 1.0;
            }
        //---------------------------------------------------------------------------------------
        public double GetActualUnitConverterForLoad()
            {
            return 1.0;
            }
        //---------------------------------------------------------------------------------------
        public double GetActualUnitConverterForDensity()
            {
            return 1.0;
            }
        //---------------------------------------------------------------------------------------
        public double GetActualUnitConverterForCountPerLength()
            {
            return 1.0;
            }
        //---------------------------------------------------------------------------------------
        public unsafe string GetActualCurrencyCode()
            {
            string s = string.Empty;
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                {
                // The host's char pointer is turned into a managed string; if the hmiobject
                // pointer cannot be set up, the result stays an empty string.
                s=ControlProperty.CharToString(getAktuellWaehrungsCode());          //es gibt noch ein getEingabeWaehrungsCode()
                GC.KeepAlive(this);
                }
            return s;
            }
        //---------------------------------------------------------------------------------------
        public unsafe double GetUnitConverterForCurrency(int iCurrency)
            {                                        //getunit all eco i c r 
            if (DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))
                return 1.0 / rtstwg_C_(iCurrency);      //Konstante: CUE_ACTUAL 0, CUE_INPUT 1, CUE_INTERN 2
            return 1.0;
            }
        //---------------------------------------------------------------------------------------
        public unsafe string SetNemFormat(string allplanFormat, int allplanAttributNr, ref int actPrecision)
            {
            // On failure the result is an empty string and actPrecision keeps the caller's value.
            if (!DormerioWpfBasics.initDormerioHmiObjectPointer(DormerioWpfBasics.GetAc_hmiobject_ptr()))    //für callstackanalyse den hmiobject-ptr anschauen
                return string.Empty;
            char* pcFormat;
            // The format goes to native code as a char buffer, and setNemFormat receives the
            // string's length and returns the precision. It may rewrite the buffer, which is why
            // the string is read back from it afterwards.
            pcFormat = ControlProperty.StringToChar(allplanFormat);          
            // If conversion yields null, the input format is returned as given and actPrecision is
            // not touched.
            if (pcFormat != null)
                {
                int iu=allplanFormat.Length;
                actPrecision = setNemFormat(pcFormat, allplanAttributNr, (ulong) iu);
                allplanFormat = ControlProperty.CharToString(pcFormat);
                // The buffer is freed only after it has been read back, because the returned
                // string is built from it.
                FreeChar(pcFormat);
                }
            return allplanFormat;
            }
        //---------------------------------------------------------------------------------------
        public unsafe int StartMethodsOfArrayDatatestForXaml(IntPtr arrayDataPointer,int iAblNr,int iBerNr,int iWPFBinaryDataTestType,int iWPFCheckButtonTextLength)
            {
            // DialogFramework gets both the managed ArrayData instance and the raw native pointer,
            // plus the sequence and area numbers and the two test settings, and its int result is
            // returned as is.
            ArrayData arrayData = ArrayData.getArrayDataPointer();
            return DialogFramework.StartMethodsOfArrayDatatestForXaml(arrayData, arrayDataPointer, iAblNr, iBerNr, iWPFBinaryDataTestType, iWPFCheckButtonTextLength);
            }
        #endregion C++-Aufrufe
        //---------------------------------------------------------------------------------------
        #region Helperfunctions
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe bool SetPropertyOfControlFromAllplan(BUTTONTEXT* buttText,int buttonProperty, int ablaufNr, int bereichNr, ControlProperty cSettings)
            {
            // Runs the same two steps as UpdatePropertyOfControl, but on a ControlProperty
            // supplied by the caller, and the result of the buttonProperty step becomes the return
            // value.
            SetPropertyOfControlFromButtonText(buttText, ablaufNr, bereichNr, cSettings);
            return cSettings.SetAdditionalInfoOfControlFromButtonProperty(buttonProperty);
            }
        #endregion Helperfunctions

        #region IDispose-Pattern
        /// <summary>
        /// With disposing false nothing is done, so only an explicit Dispose() reaches the cleanup
        /// hook.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                DialogFramework_ControlPropertyForwarder_Destructor();
                }
            }
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion IDispose-Pattern
        }


    //####
    //##
    //# die helper für image,checktext,etc..
    //##
    //####

    public class ImageControlForwarder : IDisposable
        {
        private void DialogFramework_ImageControlForwarder_Destructor()
            {
            }

        #region C-Aufrufe
        //---------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LoadImageForNativeWPFDialogFromXMLFile(IntPtr arrayDataPointer, ALLWIN_RawData* pAllplanBinaryData, string pathAndFileName,double* width, double* height)
            {
            // The file path and the width and height pointers are handed on unchanged together
            // with the ArrayData instance, and DialogFramework's bool is the result.
            ArrayData arrayData = ArrayData.getArrayDataPointer();
            return DialogFramework.LoadImageForNativeWPFDialogFromXMLFile(arrayData, arrayDataPointer, pAllplanBinaryData, pathAndFileName, width, height);
            }
        //---------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GenerateImageForNativeWPFDialogUpToId(IntPtr arrayDataPointer, ALLWIN_RawData* pAllplanBinaryData, DormerioImage.GeneratedImageIdEnum eGeneratedImageId, double* width, double* height)         //übergabe an das advanced DialogFramework
              {
               _GeneratedImageIdEnum eWPFGeneratedImageId;

               // Translates the host's image id into DialogFramework's own enum, mapping Example_1
               // to Example_1 and Example_2 to Example_2. Any other id returns false before
               // ArrayData is fetched or DialogFramework is called.
               switch (eGeneratedImageId)
                    {
                    case DormerioImage.GeneratedImageIdEnum.eGeneratedImage_Example_1:
                        eWPFGeneratedImageId = _GeneratedImageIdEnum.eGeneratedImage_Example_1;
                        break;
                    case DormerioImage.GeneratedImageIdEnum.eGeneratedImage_Example_2:
                        eWPFGeneratedImageId = _GeneratedImageIdEnum.eGeneratedImage_Example_2;
                        break;
                    default:
                        return false;
                    }

            ArrayData arrayData = ArrayData.getArrayDataPointer();
            return DialogFramework.GenerateImageForNativeWPFDialogUpToId(arrayData, arrayDataPointer, pAllplanBinaryData, eWPFGeneratedImageId, width, height);
            }        
        #endregion C-Aufrufe

       #region Dispose-Pattern
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                DialogFramework_ImageControlForwarder_Destructor();
                }
            }
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion Dispose-Pattern
        }
    //##############################################################################################
    public class XPStylesForwarder : IDisposable
        {
        private void DialogFramework_XPStylesForwarder_Destructor()
            {
            }

        #region C-Aufrufe
        //---------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isToolKitProSkinning()
            {
            // Passes the question on to DialogFramework and returns its answer unchanged.
            return DialogFramework.isToolKitProSkinning();
            }
        #endregion C-Aufrufe

       #region Dispose-Pattern
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                DialogFramework_XPStylesForwarder_Destructor();
                }
            }
        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion Dispose-Pattern
        }

    }
