using System.Collections.ObjectModel;

namespace BelteTix
{
  /// <summary>
  /// Node of the face style tree: an ID of 0 marks a group whose children are in Items, any other
  /// ID a face style that can be chosen. Data is the description shown for the chosen node.
  /// </summary>
  public class DormerioFaceStyleTreeControlItem : DormerioItemsControlItemBase
  {
    private object m_Data;
    private DormerioFaceStyleTreeControlItem m_Parent;
    private readonly ObservableCollection<DormerioFaceStyleTreeControlItem> m_Items = new ObservableCollection<DormerioFaceStyleTreeControlItem>();

    public override string ToString()
    {
      return m_Data != null ? m_Data.ToString() : base.ToString();
    }

    public object Data
    {
      get { return m_Data; }
      set
      {
        if (m_Data != value)
        {
          m_Data = value;
          notifyPropertyChanged("Data");
        }
      }
    }

    /// <summary>
    /// The group this node belongs to; null for the root.
    /// </summary>
    public DormerioFaceStyleTreeControlItem Parent
    {
      get { return m_Parent; }
      set { m_Parent = value; }
    }

    public ObservableCollection<DormerioFaceStyleTreeControlItem> Items
    {
      get { return m_Items; }
    }
  }
}
