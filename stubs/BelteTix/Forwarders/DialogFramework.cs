// Stand-ins for three host classes the forwarders and grid cells call: DialogFramework (the host's
// advanced dialog framework: skinning flag, the start/close methods it runs for a control, the array-data test,
// the images it builds for native dialogs), DormerioWpfBasics (the host's HMI object that the unit and currency
// functions need) and Layer1.EventHandler (the host's event codes). No host document, attribute set or image
// store exists here: nothing is run, loaded or generated, and the calls report that.
using System;

internal static unsafe class DialogFramework
{
    internal static bool isToolKitProSkinning() => false;

    internal static int StartMethodsOfArrayDatatestForXaml(ArrayData arrayData, IntPtr arrayDataPointer, int iAblNr, int iBerNr, int iWPFBinaryDataTestType, int iWPFCheckButtonTextLength) => 0;

    internal static int StartMethodsOfInternalRespons(ArrayData arrayData, IntPtr arrayDataPointer, BelteTix.ControlProperty cSettings, int iAblNr, int iBerNr, bool bFromXaml) => 0;

    internal static int CloseMethodsOfInternalRespons(ArrayData arrayData, IntPtr arrayDataPointer, BelteTix.ControlProperty cSettings, int iAblNr, int iBerNr, IntPtr klupePointer, bool bFromXaml, bool bRemoveInternDB) => 0;

    internal static bool UpdateControlFromAttributes(object control, BelteTix.ControlProperty cSettings, CN_AttribSet* attribSet, ref bool bControlCreated) => false;

    internal static bool UpdateAttributesFromControl(object control, BelteTix.ControlProperty cSettings, CN_AttribSet* attribSet, ResourceBuffer* resBuffer) => false;

    internal static bool LoadImageForNativeWPFDialogFromXMLFile(ArrayData arrayData, IntPtr arrayDataPointer, ALLWIN_RawData* binaryData, string pathAndFileName, double* width, double* height) => false;

    internal static bool GenerateImageForNativeWPFDialogUpToId(ArrayData arrayData, IntPtr arrayDataPointer, ALLWIN_RawData* binaryData, _GeneratedImageIdEnum generatedImageId, double* width, double* height) => false;
}

internal static unsafe class DormerioWpfBasics
{
    private static readonly void* s_HmiObject = NativeHeap.Alloc(8);

    internal static void* GetAc_hmiobject_ptr() => s_HmiObject;

    internal static bool initDormerioHmiObjectPointer(void* hmiObject) => hmiObject != null;
}

namespace Layer1
{
    internal static class EventHandler
    {
        // Host event codes of the multi-line text editor; a finished text entry reaches the dialog as a text
        // change.
        internal static class MDTextEditorFireEvent
        {
            internal const AllWIN_ActionType CC_MD_TEXT_PRESSED = AllWIN_ActionType.ActionType_TextChanged;
        }
    }
}
