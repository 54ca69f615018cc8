/*
 * Keeps the bookkeeping for drop-target markers. One dictionary maps each scope element to the
 * marked elements beneath it, and another maps each marked element to its marker adorner.
 * DropTargetMarker registers scopes and marked elements as they load and unload, and it calls
 * HighlightScope or UnhighlightScope on drag events. Those calls set the visibility of the
 * adorners of a scope's visible marked elements. A marked element's scope is found by walking up
 * its visual parents to the first one with IsScope set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace WpfGuiHelpers.Behaviors
{
  internal class DropTargetMarkerAgent
  {
    public DropTargetMarkerAgent ()
    {
    }

    /// <summary>
    /// This call creates a link between DragAndDropScope and a list of 
    /// MarkedElements containes in that DragAndDropScope
    /// </summary>
    /// <param name="scopeElementToAdd"></param>
    public void AddMarkerScope (FrameworkElement scopeElementToAdd)
    {
      // Assigning instead of calling Add means that registering a scope again replaces its list
      // with an empty one rather than throwing.
      _scopeToMarkedElements[scopeElementToAdd] = new List<FrameworkElement> ();
    }

    /// <summary>
    /// This call breaks a link between DragAndDropScope and its MarkedElements list
    /// </summary>
    /// <param name="scopeElementToRemove"></param>
    public void RemoveMarkerScope (FrameworkElement scopeElementToRemove)
    {
      _scopeToMarkedElements.Remove (scopeElementToRemove);
    }

    public List<FrameworkElement> GetScopes ()
    {
      // Returns a copy of the keys, so later registrations do not change the returned list.
      return _scopeToMarkedElements.Keys.ToList ();
    }

    public List<FrameworkElement> GetMarkedElementsInsideScope (FrameworkElement scopeElement)
    {
      // Returns the live list; an unregistered scope throws KeyNotFoundException.
      return _scopeToMarkedElements [scopeElement];
    }

    /// <summary>
    /// This method is called by MarkedElements to notify the agent about themselves
    /// </summary>
    /// <param name="markedTargetElement"></param>
    public void AddToNearestScope (FrameworkElement markedTargetElement, FrameworkElement adornerAttached)
    {
      FrameworkElement ourScopeElement = findNearestScopeElement (markedTargetElement);
      if (ourScopeElement != null)
      {
        // The scope must already be registered, or this indexer throws KeyNotFoundException. A
        // marked element with no scope ancestor is not recorded at all.
        _scopeToMarkedElements [ourScopeElement].Add (markedTargetElement);
        _markedElementToItsAdorner [markedTargetElement] = adornerAttached;
      }
    }


    /// <summary>
    /// This method is called by MarkedElements to notify the agent about their death
    /// </summary>
    /// <param name="markedTargetElement"></param>
    public void RemoveFromNearestScope (FrameworkElement markedTargetElement)
    {
      FrameworkElement ourScopeElement = findNearestScopeElement (markedTargetElement);
      if (ourScopeElement != null)
      {
        // The scope may already have been removed when its own Unloaded ran, so its list is
        // checked before use.
        if (_scopeToMarkedElements.ContainsKey (ourScopeElement))
          _scopeToMarkedElements [ourScopeElement].Remove (markedTargetElement);

        _markedElementToItsAdorner.Remove (markedTargetElement);
      }
    }

    public void HighlightScope (FrameworkElement markerScope)
    {
      setAllAdornersVisibility (markerScope, Visibility.Visible);
    }

    public void UnhighlightScope (FrameworkElement markerScope)
    {
      setAllAdornersVisibility (markerScope, Visibility.Hidden);
    }

    /// <summary>
    /// Marked elements that are not visible keep their adorner's previous visibility. Both indexers
    /// throw for a scope or a marked element that is not registered.
    /// </summary>
    private void setAllAdornersVisibility (FrameworkElement markerScope, Visibility newVisibility)
    {
      foreach (FrameworkElement markedElement in _scopeToMarkedElements[markerScope])
      {
        FrameworkElement adorner = _markedElementToItsAdorner[markedElement];
        if (adorner != null && isMarkedElementVisibleToUser (markedElement))
        {
          adorner.SetCurrentValue (FrameworkElement.VisibilityProperty, newVisibility);
        }
      }
    }

    /// <summary>
    /// Virtual so that a subclass can decide which marked elements count as visible; the default
    /// uses IsVisible.
    /// </summary>
    protected virtual bool isMarkedElementVisibleToUser (FrameworkElement markedElement)
    {
      return markedElement.IsVisible;
    }

    protected virtual FrameworkElement findNearestScopeElement (FrameworkElement markedTargetElement)
    {
      // The search starts at the parent, so an element that is itself a scope is registered under
      // the next scope above it.
      var myCurrentScopeElement = VisualTreeHelpers.FindVisualParent<FrameworkElement> (markedTargetElement);
      while (myCurrentScopeElement != null)
      {
        if (DropTargetMarker.GetIsScope (myCurrentScopeElement))
        {
          // ok, we've found our scope element
          break;
        }

        myCurrentScopeElement = VisualTreeHelpers.FindVisualParent<FrameworkElement> (myCurrentScopeElement);
      }

      return myCurrentScopeElement;
    }

    #region private members
    private Dictionary<FrameworkElement, List<FrameworkElement>> _scopeToMarkedElements = new Dictionary<FrameworkElement, List<FrameworkElement>> ();
    private Dictionary<FrameworkElement, FrameworkElement> _markedElementToItsAdorner = new Dictionary<FrameworkElement, FrameworkElement> ();
    #endregion
  }
}
