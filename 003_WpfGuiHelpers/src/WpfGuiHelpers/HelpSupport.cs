using System.Windows;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Attached help context of an element: the host's help reads the id range (HelpBase) and the id
    /// within it (HelpId) from the element that has the focus.
    /// </summary>
    public static class HelpSupport
    {
        /// <summary>
        /// Id ranges of the host's help topics; a topic's number is the base plus the help id.
        /// </summary>
        public enum HelpBase
        {
            HID_BASE_COMMAND = 0x10000
        }

        public static readonly DependencyProperty HelpBaseProperty =
            DependencyProperty.RegisterAttached("HelpBase", typeof(HelpBase), typeof(HelpSupport), new PropertyMetadata(HelpBase.HID_BASE_COMMAND));

        public static readonly DependencyProperty HelpIdProperty =
            DependencyProperty.RegisterAttached("HelpId", typeof(int), typeof(HelpSupport), new PropertyMetadata(0));

        public static HelpBase GetHelpBase(DependencyObject element)
        {
            return (HelpBase)element.GetValue(HelpBaseProperty);
        }

        public static void SetHelpBase(DependencyObject element, HelpBase value)
        {
            element.SetValue(HelpBaseProperty, value);
        }

        public static int GetHelpId(DependencyObject element)
        {
            return (int)element.GetValue(HelpIdProperty);
        }

        public static void SetHelpId(DependencyObject element, int value)
        {
            element.SetValue(HelpIdProperty, value);
        }
    }
}
