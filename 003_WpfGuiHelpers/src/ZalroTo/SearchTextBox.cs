/*
 * A TextBox that answers IWantsKeyDown queries from two public flags: WantsKeyDown returns false
 * for the Return or Escape virtual-key code only when the matching flag is cleared, and true for
 * every other key.
 */
namespace ZalroTo
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using WpfControlsInterfaces;

    public class SearchTextBox : TextBox, IWantsKeyDown
    {
        public bool WantsEnterKeyDown;
        public bool WantsEscapeKeyDown;

        public SearchTextBox()
        {
            WantsEnterKeyDown = true;
            WantsEscapeKeyDown = true;
        }

        public bool WantsKeyDown(uint keyId)
        {
            // keyId is compared with the Win32 virtual-key codes that KeyInterop gives for Return
            // and Escape.
            if (keyId == Convert.ToUInt32(KeyInterop.VirtualKeyFromKey(Key.Return)))
            {
                if (!WantsEnterKeyDown) return false;
            }
            else if (keyId == Convert.ToUInt32(KeyInterop.VirtualKeyFromKey(Key.Escape)))
            {
                if (!WantsEscapeKeyDown) return false;
            }
            return true;
        }
    }
}
