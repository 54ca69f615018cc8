/*
 * An RGB filling entry whose only own state is ItemName; a real change raises PropertyChanged and
 * VisualAspectsChanged through the owner-draw base, and repeated equal values raise neither.
 */
using ObvoNia.DormerioImages;

namespace BelteTix
{
  // ************************************************************************
  // *****  R G B   F I L L I N G   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlRgbFillingItem : DormerioItemsControlOwnerDrawItem
  {
    private string m_ItemName;

    // **********************************************************************
    public string ItemName
    {
      get { return m_ItemName; }
      set
      {
        if (m_ItemName != value)
        {
          m_ItemName = value;
          notifyPropertyChanged("ItemName");
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioRgbFillingItemDataTemplate";
    }
  }
}
