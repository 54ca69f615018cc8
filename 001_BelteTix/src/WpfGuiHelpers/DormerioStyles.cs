namespace WpfGuiHelpers
{
    using System.Windows;

    /// <summary>
    /// Attached properties that the control styles read: a control showing a variable or an
    /// invalid value, whether the grey disabled look may be applied, and the arrow direction of a
    /// spin button.
    /// </summary>
    public static class DormerioStyles
    {
        public enum eSpinArrowDirection
        {
            eUp,
            eDown
        }

        public static readonly DependencyProperty HasVariableValueProperty = DependencyProperty.RegisterAttached("HasVariableValue", typeof(bool), typeof(DormerioStyles), new PropertyMetadata(false));
        public static readonly DependencyProperty HasInvalidValueProperty = DependencyProperty.RegisterAttached("HasInvalidValue", typeof(bool), typeof(DormerioStyles), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDisabledEffectAllowedProperty = DependencyProperty.RegisterAttached("IsDisabledEffectAllowed", typeof(bool), typeof(DormerioStyles), new PropertyMetadata(false));
        public static readonly DependencyProperty SpinArrowDirectionProperty = DependencyProperty.RegisterAttached("SpinArrowDirection", typeof(eSpinArrowDirection), typeof(DormerioStyles), new PropertyMetadata(eSpinArrowDirection.eUp));

        public static bool GetHasVariableValue(DependencyObject element) { return (bool)element.GetValue(HasVariableValueProperty); }

        public static bool GetIsDisabledEffectAllowed(DependencyObject element) { return (bool)element.GetValue(IsDisabledEffectAllowedProperty); }

        public static void SetSpinArrowDirection(DependencyObject element, eSpinArrowDirection value) { element.SetValue(SpinArrowDirectionProperty, value); }
    }
}
