/*
 * Declares two attached properties, WantsKeyDown holding a Key and MoveFocusOnEnter holding a
 * Boolean, each with static Get and Set accessors for any UIElement. Both register the same change
 * callback, whose body is empty, so setting either property only stores the value.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace WpfGuiHelpers
{
    public class KeyBehaviours
    {
        //=====================================================================================
        // static.
        public static DependencyProperty WantsKeyDownProperty =
            DependencyProperty.RegisterAttached("WantsKeyDown", typeof(Key), typeof(KeyBehaviours), new UIPropertyMetadata(OnKeyBehavioursChanged));
        public static DependencyProperty MoveFocusOnEnterProperty =
            DependencyProperty.RegisterAttached("MoveFocusOnEnter", typeof(Boolean), typeof(KeyBehaviours), new UIPropertyMetadata(OnKeyBehavioursChanged));

        /// <summary>
        /// The metadata gives no default value, so an element that never set the property reads
        /// Key.None here, and false from GetMoveFocusOnEnter.
        /// </summary>
        static public Key GetWantsKeyDown(UIElement element)
        {
            return (Key)element.GetValue(WantsKeyDownProperty);
        }

        static public void SetWantsKeyDown(UIElement element, Key value)
        {
            element.SetValue(WantsKeyDownProperty, value);
        }

        static public Boolean GetMoveFocusOnEnter(UIElement element)
        {
            return (Boolean)element.GetValue(MoveFocusOnEnterProperty);
        }

        static public void SetMoveFocusOnEnter(UIElement element, Boolean value)
        {
            element.SetValue(MoveFocusOnEnterProperty, value);
        }

        static void OnKeyBehavioursChanged(DependencyObject pObject, DependencyPropertyChangedEventArgs pArgs)
        {
        }

    }
}
