using System.Windows.Input;

namespace BelteTix
{
  /// <summary>
  /// Entry of an editable combo box: fixed entries come from the declared items, user entries from
  /// typed text; an entry with a DeleteItemCommand shows a button that removes it.
  /// </summary>
  public sealed class DormerioItemsControlEditableTextItem : DormerioItemsControlItemBase
  {
    private string m_Text;
    private bool m_IsModifiableItem;
    private bool m_IsFixedItem;
    private ICommand m_DeleteItemCommand;

    public sealed override string GetDataTemplateName()
    {
      return "dormerioEditableTextItemDataTemplate";
    }

    public sealed override string ToString()
    {
      return Text;
    }

    public string Text
    {
      get { return m_Text; }
      set
      {
        if (m_Text != value)
        {
          m_Text = value;
          notifyPropertyChanged("Text");
        }
      }
    }

    public bool IsModifiableItem
    {
      get { return m_IsModifiableItem; }
      set
      {
        if (m_IsModifiableItem != value)
        {
          m_IsModifiableItem = value;
          notifyPropertyChanged("IsModifiableItem");
        }
      }
    }

    public bool IsFixedItem
    {
      get { return m_IsFixedItem; }
      set
      {
        if (m_IsFixedItem != value)
        {
          m_IsFixedItem = value;
          notifyPropertyChanged("IsFixedItem");
        }
      }
    }

    public ICommand DeleteItemCommand
    {
      get { return m_DeleteItemCommand; }
      set
      {
        if (m_DeleteItemCommand != value)
        {
          m_DeleteItemCommand = value;
          notifyPropertyChanged("DeleteItemCommand");
        }
      }
    }
  }
}
