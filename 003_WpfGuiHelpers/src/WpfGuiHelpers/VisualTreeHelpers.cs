/*
 * Searches the visual tree for the first descendant or ancestor of a given type, returning null
 * when none exists or the start object is null.
 */
using System.Windows;
using System.Windows.Media;

namespace WpfGuiHelpers {
  public class VisualTreeHelpers {
    public static childItem FindVisualChild<childItem>(DependencyObject obj)
        where childItem : DependencyObject {
      if (obj == null)
        return null;
      // Depth-first: each child is tested, then its whole subtree is searched before the next
      // sibling, so a deeper match under an earlier child wins.
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++) {
        DependencyObject child = VisualTreeHelper.GetChild(obj, i);
        if (child != null && child is childItem)
          return (childItem)child;
        else {
          childItem childOfChild = FindVisualChild<childItem>(child);
          if (childOfChild != null)
            return childOfChild;
        }
      }
      return null;
    }

    public static parentItem FindVisualParent<parentItem>(DependencyObject obj)
        where parentItem : DependencyObject {
      if (obj == null)
        return null;
      // Starts at the parent, so the object itself never matches.
      DependencyObject parent = VisualTreeHelper.GetParent(obj);
      while (parent != null) {
        if (parent is parentItem)
          return (parentItem)parent;
        else {
          parent = VisualTreeHelper.GetParent(parent);
        }
      }

      return null;
    }
  }
}
