/*
 * Defines an attached string property that moves an element into the visual state of that name
 * whenever the property changes, so bindings can drive visual states. If the element is not loaded
 * yet, the switch is queued on its dispatcher at Loaded priority.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace WpfGuiHelpers {

  public class VisualStateManager_Accessor : DependencyObject {

    public static string GetVisualStateProperty(DependencyObject obj) {
      return (string)obj.GetValue(VisualStatePropertyProperty);
    }
    
    public static void SetVisualStateProperty(DependencyObject obj, string value) {
      obj.SetValue(VisualStatePropertyProperty, value);
    }

    public static readonly DependencyProperty VisualStatePropertyProperty =
        DependencyProperty.RegisterAttached("VisualStateProperty", typeof(string),
        typeof(VisualStateManager_Accessor),
        new PropertyMetadata((s, e) => {
          string vsmStateName = (string)e.NewValue;
          FrameworkElement fe = s as FrameworkElement;
          // Targets that are not a FrameworkElement throw here.
          if (fe == null)
            throw new InvalidOperationException("This attached property only supports types derived from ContFrameworkElementrol.");
          // Deferring lets the state apply once the element is ready; the queued call uses the new
          // value captured when the change happened.
          if (fe.IsLoaded)
            goToElementState(fe, (string)e.NewValue, true);
          else
            fe.Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
                (Action)delegate { goToElementState(fe, (string)e.NewValue, true); });
        }));

    private static void goToElementState(FrameworkElement fe, string vsmStateName, bool useTransitions) {
      VisualStateManager.GoToElementState(fe, vsmStateName, useTransitions);
    }
  }
}
