/*
 * A pattern entry for the owner-draw item lists. Besides the document ID, which SetInitObject
 * updates with a redraw request, it carries a delete icon flag and a delete command for its data
 * template, both set without notification.
 */
using ObvoNia.DormerioImages;
using System.Windows.Input;
using WpfGuiHelpers;

namespace BelteTix
{
  // ************************************************************************
  // *****  P A T T E R N   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlPatternItem : DormerioItemsControlOwnerDrawItem
  {
    private int m_DocID;
    private string m_ItemName;
    private bool m_DefinedInResources = true;

    /// <summary>
    /// With the parameterless constructor these initializers are the only setup: icon hidden, no
    /// command, defined-in-resources true, document ID 0.
    /// </summary>
    private bool m_IsDeleteIconVisible = false;
    private ICommand m_DeleteItemCommand = null;

    public bool IsDeleteIconVisible
    {
      get { return m_IsDeleteIconVisible; }
      // Plain setter with no PropertyChanged, so a change after the template is applied is not
      // pushed to bindings.
      set { m_IsDeleteIconVisible = value; }
    }

    /// <summary>
    /// Null unless assigned; the item only holds the command and never runs it.
    /// </summary>
    public ICommand DeleteItemCommand
    {
      get { return m_DeleteItemCommand; }
      set { m_DeleteItemCommand = value; }
    }


    // **********************************************************************

    public DormerioItemsControlPatternItem(int docID)
    {
      m_DocID                = docID;
      m_DefinedInResources   = true;
      m_IsDeleteIconVisible  = false;
      m_DeleteItemCommand    = null;
    }

    public DormerioItemsControlPatternItem()
    {
    }
    // **********************************************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioPatternItemDataTemplate";
    }

    // **********************************************************************
    public void SetInitObject(WpfControlInitObject initObject)
    {
      // A null init object leaves the document ID unchanged.
      if (initObject != null)
      {
        // A different ID is stored and announced through VisualAspectsChanged so the item's image
        // can be redrawn.
        if (m_DocID != initObject.DormerioDocID)
        {
          m_DocID = initObject.DormerioDocID;
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************

    // **********************************************************************
    public void SetDefinedInResources(bool new_value)
    {
      m_DefinedInResources = new_value;
    }
    // **********************************************************************
  }
}
