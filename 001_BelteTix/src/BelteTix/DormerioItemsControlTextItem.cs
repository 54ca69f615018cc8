/*
 * A text entry that derives directly from the item base, so it has no image drawer and no
 * VisualAspectsChanged event. Its Text raises PropertyChanged and is also what ToString returns
 * for ComboBox display.
 */
namespace BelteTix
{
  public sealed class DormerioItemsControlTextItem : DormerioItemsControlItemBase
  {
    private string m_Text;
    private bool m_isCheckboxSelection;

    // *****************************************
    public DormerioItemsControlTextItem()
    {
      m_isCheckboxSelection = false;
    }
    // *****************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioTextItemDataTemplate";
    }

    // *****************************************
    // Overriden methods - ToString - for ComboBox text display ...
    // *****************************************
    public sealed override string ToString()
    {
      // Returns null when Text was never set.
      return Text;
    }
    // *****************************************

    // *****************************************
    // Properties ...
    // *****************************************
    public string Text
    {
      get { return m_Text; }
      set
      {
        // Only a changed string raises PropertyChanged; onVisualAspectsChanged is not called,
        // which for this class would do nothing anyway since the base version is empty.
        if (m_Text != value)
        {
          m_Text = value;
          notifyPropertyChanged("Text");
        }
      }
    }
    

    public bool IsCheckboxSelection
    {
      get { return m_isCheckboxSelection; }
      // Plain setter with no change notification.
      set { m_isCheckboxSelection = value; }
    }
    // *****************************************
  }
}
