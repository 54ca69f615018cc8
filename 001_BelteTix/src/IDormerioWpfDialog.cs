/*
 * Declares what a WPF dialog provides: its visual, a native data marshaller, and per-key keyboard
 * filtering when modeless.
 */
using System.Runtime.InteropServices;
using System.Windows.Media;
using ObvoNia_DataWrapper;

public interface IDormerioWpfDialog
{
    Visual GetGUIObject();

    IElsatraNativeDataMarshaller GetNativeDataMarshaller();

    /// <summary>
    /// The bool return is marshalled as a single byte for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool WantsKeyboardMsgWhenModeless(uint vkCode);
}
