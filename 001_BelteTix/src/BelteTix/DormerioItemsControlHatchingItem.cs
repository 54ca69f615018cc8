/*
 * A hatching entry drawn through the owner-draw base. Its only visual state that can change is the
 * document ID, which SetInitObject copies from a WpfControlInitObject and then announces through
 * VisualAspectsChanged.
 */
using ObvoNia.DormerioImages;
using WpfGuiHelpers;

namespace BelteTix
{
  // ************************************************************************
  // *****  H A T C H I N G   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlHatchingItem : DormerioItemsControlOwnerDrawItem
  {
    private int m_DocID;
    private string m_ItemName;
    /// <summary>
    /// Because of this initializer the parameterless constructor also leaves the flag true, with
    /// the document ID at 0.
    /// </summary>
    private bool m_DefinedInResources = true;

    // **********************************************************************
    public DormerioItemsControlHatchingItem(int docID)
    {
      m_DocID              = docID;
      m_DefinedInResources = true;
    }

    public DormerioItemsControlHatchingItem()
    {
    }
    // **********************************************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioHatchingItemDataTemplate";
    }

    // **********************************************************************
    public void SetInitObject(WpfControlInitObject initObject)
    {
      // A null init object is ignored and keeps the current document ID.
      if (initObject != null)
      {
        // Only a different ID triggers onVisualAspectsChanged, which in the owner-draw base raises
        // VisualAspectsChanged to request a redraw.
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
      // Stores the flag without any notification.
      m_DefinedInResources = new_value;
    }
    // **********************************************************************
  }
}
