namespace BelteTix
{
  /// <summary>
  /// Entry of the font combo box: ID is the font number, Text the font name shown.
  /// </summary>
  public sealed class DormerioItemsControlFontItem : DormerioItemsControlItemBase
  {
    private string m_Text;

    public sealed override string GetDataTemplateName()
    {
      return "dormerioTextItemDataTemplate";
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
  }
}
