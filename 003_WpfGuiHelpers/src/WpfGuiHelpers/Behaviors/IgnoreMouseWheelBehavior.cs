/*
 * Stops an element from scrolling itself with the mouse wheel while still letting its ancestors
 * scroll. The element's PreviewMouseWheel is marked handled, and a fresh MouseWheel event with the
 * same delta is raised from the element and bubbles upward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfGuiHelpers.Behaviors
{
  /// <summary>
  /// Usage: <ListBox IgnoreMouseWheelBehavior.TurnedOn="True" />
  /// </summary>
  public sealed class IgnoreMouseWheelBehavior
  {
    public static readonly DependencyProperty TurnedOnProperty = DependencyProperty.RegisterAttached ("TurnedOn",
                                                                 typeof (bool),
                                                                 typeof (IgnoreMouseWheelBehavior),
                                                                 new FrameworkPropertyMetadata (false,
                                                                 new PropertyChangedCallback (OnTurnedOnChanged)));

    public static bool GetTurnedOn (DependencyObject obj)
    {
      return (bool) obj.GetValue (TurnedOnProperty);
    }

    public static void SetTurnedOn (DependencyObject obj, bool value)
    {
      obj.SetValue (TurnedOnProperty, value);
    }

    private static void OnTurnedOnChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Elements that are not UIElements are ignored without an error.
      if (d is UIElement myUIElement)
      {
        if (e.NewValue != null && (bool) e.NewValue)
          myUIElement.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;

        if (e.NewValue != null && !(bool) e.NewValue)
          myUIElement.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
      }
    }

    private static void AssociatedObject_PreviewMouseWheel (object sender, MouseWheelEventArgs e)
    {
      // Marking the preview handled also marks the paired MouseWheel, so inner parts such as a
      // ListBox's own ScrollViewer do not scroll.
      e.Handled = true;
      var e2 = new MouseWheelEventArgs (e.MouseDevice, e.Timestamp, e.Delta);
      // Raised on the element itself, the copy starts above its descendants and bubbles only to
      // ancestors, for example an outer ScrollViewer.
      e2.RoutedEvent = UIElement.MouseWheelEvent;
      (sender as UIElement).RaiseEvent (e2);
    }
  }
}
