/*
 * A colour entry for the Dormerio item lists that picks one of two data templates by its MaxColors
 * value. As a DormerioItemsControlByLayerItem it is also an owner-draw item, so each MaxColors
 * change raises PropertyChanged for bindings and VisualAspectsChanged for its image drawer.
 */
namespace BelteTix
{
  public sealed class DormerioItemsControlColorItem : DormerioItemsControlByLayerItem
  {
    private int m_MaxColors;

    // ***********************************************************
    // Attributes concerning to Dormerio - MaxColors ...

    // ***********************************************************
    public int MaxColors
    {
      get { return m_MaxColors; }
      set
      {
        // Assigning the current value again raises no notification and no redraw request.
        if (m_MaxColors != value)
        {
          m_MaxColors = value;
          notifyPropertyChanged("MaxColors");
          onVisualAspectsChanged();
        }
      }
    }
    // ***********************************************************
    // ***********************************************************

    // *****************************************************************
    // overrides method of DormerioItemsControlItemBase objects
    // *****************************************************************
    public sealed override string GetDataTemplateName()
    {
      // Only exactly 257 selects the colour-coding template; for example 256 or 0 fall through to
      // the plain colour template.
      if (MaxColors == 257)
        return "dormerioColorCodingItemDataTemplate";
      return "dormerioColorItemDataTemplate";
    }
    // *****************************************************************
  }
}
