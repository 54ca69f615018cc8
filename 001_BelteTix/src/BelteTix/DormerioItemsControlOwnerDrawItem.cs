using WpfGuiHelpers;
using System;
using System.Windows.Controls;
using System.Runtime.InteropServices;

namespace BelteTix
{
  /// <summary>
  /// Common base for items drawn through IDormerioImageDrawer. Every visual change from the base
  /// class also raises VisualAspectsChanged.
  /// </summary>
  public abstract class DormerioItemsControlOwnerDrawItem : 
    DormerioItemsControlItemBase, IDormerioImageDrawer
  {
    protected Image m_AssignedImage;
    #region IDormerioImageDrawer Members

    // **********************************************************************
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DrawItem(IntPtr pDestinationDC, int width, int height, Image pImageToDraw)
    {
      // The default draws nothing and reports success. U1 marshals the bool as one byte for native
      // callers.
      return true;
    }

    // The event for clients ...
    public virtual event Action VisualAspectsChanged;
    protected virtual void raise_VisualAspectsChanged()
    {
      Action handler = VisualAspectsChanged;
      if (handler != null)
      {
        handler();
      }
    }

    // *****************************************************************
    // overridden method for notification any inheritor that a visual aspect of its instance changed ...
    // *****************************************************************
    protected override void onVisualAspectsChanged()
    {
      // Calls the base class first and then notifies subscribers, so inheritor work in between
      // sees the new state before any redraw.
      base.onVisualAspectsChanged();
      raise_VisualAspectsChanged();
    }
    // *****************************************************************

    #endregion
    public override string GetDataTemplateName()
    {
      // Used by subclasses that do not override it. The key must exist in the embedded template
      // file.
      return "dormerioOwnerDrawItemDataTemplate";
    }
  }
}
