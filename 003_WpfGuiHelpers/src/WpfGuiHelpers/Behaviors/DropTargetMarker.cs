/*
 * Highlights drop targets while something is dragged over a region. An element flagged with
 * IsScope becomes a scope: while it is loaded, its tunnelling drag-enter, drag-leave and drop
 * events go to one static DropTargetMarkerAgent. An element flagged with ShowsMarker gets a
 * DropTargetMarkerAdorner when it loads, registered with its nearest ancestor scope. On
 * drag-enter, the agent shows the markers of that scope, and it hides them again on leave or drop.
 * The agent expects a scope's entry to exist before a marked element beneath it registers.
 */
using System.Windows;
using System.Windows.Documents;

namespace WpfGuiHelpers.Behaviors
{
  public sealed class DropTargetMarker
  {
    #region private members
    // here we create a center for our markers management and provide public accessors to it
    private static DropTargetMarkerAgent _markersAgent = new DropTargetMarkerAgent();
    #endregion

    #region IsScopeProperty attached property
    public static readonly DependencyProperty IsScopeProperty = DependencyProperty.RegisterAttached ("IsScope",
                                                                   typeof(bool),
                                                                   typeof(DropTargetMarker),
                                                                   new FrameworkPropertyMetadata (false,
                                                                   new PropertyChangedCallback (onIsScopeChanged)));
    public static bool GetIsScope (DependencyObject obj)
    {
      return (bool) obj.GetValue (IsScopeProperty);
    }
    public static void SetIsScope (DependencyObject obj, bool value)
    {
      obj.SetValue (IsScopeProperty, value);
    }

    /// <summary>
    /// Handles both directions. True hooks Loaded and Unloaded, and registers the scope at once if
    /// it is already loaded; false unregisters a scope that is loaded.
    /// </summary>
    private static void onIsScopeChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is FrameworkElement))
        throw new System.ArgumentException("DropTargetMarker.ShowsMarker supports FrameworkElements only");

      FrameworkElement fe = d as FrameworkElement;
      if (fe != null && e.NewValue != null)
      {
        // Handlers are attached while IsScope is true and detached when it turns false,
        // so a scope is registered at most once.
        fe.Loaded -= onScopeElement_Loaded;
        fe.Unloaded -= onScopeElement_Unloaded;
        if ((bool) e.NewValue)
        {
          fe.Loaded += onScopeElement_Loaded;
          fe.Unloaded += onScopeElement_Unloaded;
          // Loaded has already fired for an element that is loaded, so registration is done
          // directly here.
          if (fe.IsLoaded)
            onScopeElementLoaded (fe);
        }
        else if (fe.IsLoaded)
          onScopeElementUnloaded (fe);
      }
    }
    #endregion

    #region ShowsMarkerProperty attached property
    public static readonly DependencyProperty ShowsMarkerProperty = DependencyProperty.RegisterAttached ("ShowsMarker",
                                                                    typeof (bool),
                                                                    typeof (DropTargetMarker),
                                                                    new FrameworkPropertyMetadata (false,
                                                                    new PropertyChangedCallback (onShowsMarkerChanged)));

    public static bool GetShowsMarker (DependencyObject obj)
    {
      return (bool) obj.GetValue (ShowsMarkerProperty);
    }

    public static void SetShowsMarker (DependencyObject obj, bool value)
    {
      obj.SetValue (ShowsMarkerProperty, value);
    }

    /// <summary>
    /// Only the handlers are managed here. The adorner itself is created on the next Loaded and
    /// removed on Unloaded.
    /// </summary>
    private static void onShowsMarkerChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is FrameworkElement))
        throw new System.ArgumentException("DropTargetMarker.ShowsMarker supports FrameworkElements only");

      FrameworkElement fe = d as FrameworkElement;
      if (fe != null && e.NewValue != null)
      {
        bool myNewPropertyValue = (bool) (e.NewValue);
        if (myNewPropertyValue)
        {
          fe.Loaded += onMarkedElement_Loaded;
          fe.Unloaded += onMarkedElement_Unloaded;
        }
        else
        {
          fe.Loaded -= onMarkedElement_Loaded;
          fe.Unloaded -= onMarkedElement_Unloaded;
        }
      }
    }
    #endregion

    #region event-triggered private methods
    private static void onScopeElement_Loaded (object sender, RoutedEventArgs e)
    {
      FrameworkElement fe = sender as FrameworkElement;
      if (fe != null)
        onScopeElementLoaded (fe);
    }

    private static void onScopeElement_Unloaded (object sender, RoutedEventArgs e)
    {
      FrameworkElement fe = sender as FrameworkElement;
      if (fe != null)
        onScopeElementUnloaded (fe);
    }

    /// <summary>
    /// Preview drag events tunnel, so the scope receives them for drags over any of its
    /// descendants. Registering with the agent then gives the scope a fresh, empty marker list.
    /// </summary>
    private static void onScopeElementLoaded (FrameworkElement dragAndDropMarkerScopeElement)
    {
      dragAndDropMarkerScopeElement.PreviewDragEnter += dragAndDropMarkerScopeElement_PreviewDragEnter;
      dragAndDropMarkerScopeElement.PreviewDragLeave += dragAndDropMarkerScopeElement_PreviewDragLeave;
      dragAndDropMarkerScopeElement.PreviewDrop += dragAndDropMarkerScopeElement_PreviewDrop;

      _markersAgent.AddMarkerScope (dragAndDropMarkerScopeElement);
    }

    private static void onScopeElementUnloaded (FrameworkElement dragAndDropMarkerScopeElement)
    {
      dragAndDropMarkerScopeElement.PreviewDragEnter -= dragAndDropMarkerScopeElement_PreviewDragEnter;
      dragAndDropMarkerScopeElement.PreviewDragLeave -= dragAndDropMarkerScopeElement_PreviewDragLeave;
      dragAndDropMarkerScopeElement.PreviewDrop -= dragAndDropMarkerScopeElement_PreviewDrop;

      // it is useless to work with him any more
      _markersAgent.RemoveMarkerScope (dragAndDropMarkerScopeElement);
    }

    /// <summary>
    /// The sender is the scope the handler was attached to, and the agent shows every marker listed
    /// for it.
    /// </summary>
    private static void dragAndDropMarkerScopeElement_PreviewDragEnter (object sender, DragEventArgs e)
    {
      FrameworkElement dragAndDropMarkerScopeElement = sender as FrameworkElement;
      _markersAgent.HighlightScope (dragAndDropMarkerScopeElement);
    }

    private static void dragAndDropMarkerScopeElement_PreviewDragLeave (object sender, DragEventArgs e)
    {
      FrameworkElement dragAndDropMarkerScopeElement = sender as FrameworkElement;
      _markersAgent.UnhighlightScope (dragAndDropMarkerScopeElement);
    }

    /// <summary>
    /// Hides everything because the percentage of such drags is really low, 
    /// so its better to get rid of annoying frames
    /// </summary>
    private static void dragAndDropMarkerScopeElement_PreviewDrop (object sender, DragEventArgs e)
    {
      // On drop, the scope's markers are hidden exactly as on drag-leave.
      FrameworkElement dragAndDropMarkerScopeElement = sender as FrameworkElement;
      _markersAgent.UnhighlightScope (dragAndDropMarkerScopeElement);
    }

    private static void onMarkedElement_Loaded (object sender, RoutedEventArgs e)
    {
      FrameworkElement markedElement = sender as FrameworkElement;
      if (markedElement != null)
      {
        var myAdornerLayer = AdornerLayer.GetAdornerLayer (markedElement);
        if (myAdornerLayer != null)
        {
          // The adorner covers the whole element and ignores hit tests, so nested markers do not
          // take drag input from the elements beneath them.
          var ourAdorner = new DropTargetMarkerAdorner(markedElement);
          myAdornerLayer.Add (ourAdorner);

          // If no ancestor has IsScope set, the agent records nothing, so no drag event ever
          // changes this adorner's visibility.
          _markersAgent.AddToNearestScope (markedElement, ourAdorner);
        }
      }
    }

    private static void onMarkedElement_Unloaded (object sender, RoutedEventArgs e)
    {
      FrameworkElement markedElement = sender as FrameworkElement;
      if (markedElement != null)
      {
        // Drops the agent's record, then removes every adorner on the element from the layer, not
        // only the marker.
        _markersAgent.RemoveFromNearestScope (markedElement);

        var myAdornerLayer = AdornerLayer.GetAdornerLayer (markedElement);
        if (myAdornerLayer != null)
        {
          Adorner[] adorners = myAdornerLayer.GetAdorners (markedElement);
          if (adorners != null)
          {
            foreach (var adorner in adorners)
              myAdornerLayer.Remove (adorner);
          }
        }
      }
    }
    #endregion
  }
}
