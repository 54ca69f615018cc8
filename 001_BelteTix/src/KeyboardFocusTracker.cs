using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

class KeyboardFocusTracker
{
    private static void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
    {
    }

    private static void OnLostKeyboardFocus(object sender, RoutedEventArgs e)
    {
    }

    public static void Initialize()
    {
    }
    /// <summary>
    /// True when keyboard focus is on a text box, list box item or combo box, so those keys are
    /// left for the WPF control.
    /// </summary>
    public static bool AnyWpfControlWantsKeyMsgs
    {
        get
        {
            bool retVal = false;
            
            // Null when no element has keyboard focus, which yields false.
            var pFocusedElement = Keyboard.FocusedElement;
            if (pFocusedElement != null)
            {
                // Not sure about ComboBox, but in case it behaves differently enough from TextBox
                // to bother handling it this way...
                if (pFocusedElement is TextBox ||
                     pFocusedElement is ListBoxItem || pFocusedElement is ComboBox)
                {
                    retVal = true;
                }
            }
            return retVal;
        }
    }
}
