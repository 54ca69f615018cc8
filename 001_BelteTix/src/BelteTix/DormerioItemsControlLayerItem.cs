/*
 * A layer entry whose text is its ShortName. Name changes raise PropertyChanged and a redraw
 * request, and SetInitObject takes the document ID from a WpfControlInitObject, requesting a
 * redraw only when that ID differs.
 */
using ObvoNia.DormerioImages;

namespace BelteTix
{
  // ************************************************************************
  // *****  L A Y E R   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlLayerItem : DormerioItemsControlOwnerDrawItem
  {
    private int m_DocID;
    private string m_ShortName;
    private string m_LongName;

    // **********************************************************************
    public string ShortName
    {
      get { return m_ShortName; }
      set
      {
        // String comparison is by value, so assigning an equal string raises nothing.
        if(m_ShortName != value)
        {
          m_ShortName = value;
          notifyPropertyChanged("ShortName");
          onVisualAspectsChanged();
        }
      }
    }
    public string LongName
    {
      get { return m_LongName; }
      set
      {
        if (m_LongName != value)
        {
          m_LongName = value;
          notifyPropertyChanged("LongName");
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioLayerItemDataTemplate";
    }

    /// <summary>
    /// ToString gives ShortName, which is null until set, so text shown through ToString is empty
    /// for an unnamed layer.
    /// </summary>
    public sealed override string ToString()
    {
      return ShortName;
    }

    // **********************************************************************
    public void SetInitObject(WpfControlInitObject initObject)
    {
      // With a null init object the stored document ID is left as it is.
      if (initObject != null)
      {
        // m_DocID starts at 0 and is changed only here, and a change raises VisualAspectsChanged
        // through the owner-draw base.
        if (m_DocID != initObject.DormerioDocID)
        {
          m_DocID = initObject.DormerioDocID;
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************
  }
}
