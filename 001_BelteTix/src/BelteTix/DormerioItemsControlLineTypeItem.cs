/*
 * A line type entry that inherits the by-layer dependency properties. Its name, document ID and
 * native pointer each request a redraw through onVisualAspectsChanged on change, and SetInitObject
 * copies the ID and pointer from a WpfControlInitObject.
 */
using ObvoNia.DormerioImages;
using System;

namespace BelteTix
{
  // ************************************************************************
  // *****  L I N E   T Y P E   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlLineTypeItem : DormerioItemsControlByLayerItem
  {
    private int m_DocID;
    private IntPtr m_StwPointer;
    private string m_ItemName;

    // **********************************************************************
    public string ItemName
    {
      get { return m_ItemName; }
      set
      {
        // A changed name calls onVisualAspectsChanged only; no PropertyChanged is raised for
        // ItemName, so a binding to it is not refreshed by this setter.
        if (m_ItemName != value)
        {
          m_ItemName = value;
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioLineTypeItemDataTemplate";
    }

    // **********************************************************************
    public void SetInitObject(WpfControlInitObject initObject)
    {
      if (initObject != null)
      {
        if (m_DocID != initObject.DormerioDocID)
        {
          m_DocID = initObject.DormerioDocID;
          onVisualAspectsChanged();
        }
        // Checked independently of the ID, so changing both raises VisualAspectsChanged twice.
        if (m_StwPointer != initObject.DormerioStwPointer)
        {
          m_StwPointer = initObject.DormerioStwPointer;
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************
  }
}
