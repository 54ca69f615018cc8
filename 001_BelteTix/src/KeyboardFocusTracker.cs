using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

class KeyboardFocusTracker
{
    /// <summary>
    /// The element that holds keyboard focus in any WPF window of the process, null when none.
    /// </summary>
    private static IInputElement m_pFocusedElement;

    private static void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
    {
        // The class handler runs for every element on the route; the original source is the
        // element that got the focus.
        m_pFocusedElement = e.OriginalSource as IInputElement;
    }

    private static void OnLostKeyboardFocus(object sender, RoutedEventArgs e)
    {
        if (e.OriginalSource == m_pFocusedElement)
            m_pFocusedElement = null;
    }

    public static void Initialize()
    {
        // handledEventsToo, so focus changes that a control marks handled are tracked as well.
        EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus), true);
        EventManager.RegisterClassHandler(typeof(UIElement), Keyboard.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnLostKeyboardFocus), true);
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
            var pFocusedElement = m_pFocusedElement;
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
