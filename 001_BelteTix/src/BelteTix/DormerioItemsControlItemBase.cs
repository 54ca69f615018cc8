using System;
using System.ComponentModel;
using System.Windows;

namespace BelteTix
{
  /// <summary>
  /// Base of all list items. A real change to a shown property raises PropertyChanged first and
  /// then onVisualAspectsChanged, which owner-drawn subclasses use to trigger a redraw.
  /// </summary>
  public class DormerioItemsControlItemBase : DependencyObject, INotifyPropertyChanged
  {
    // The event for clients ...
    public virtual event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// The name passed here must equal the property name exactly, or bindings on that property are
    /// not refreshed.
    /// </summary>
    protected void notifyPropertyChanged(string propertyName)
    {
      raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }


    // *****************************************************************
    // virtual method for notification any inheritor that a visual aspect of its instance changed ...
    // (when overriding, you can do your work here and then call the base class method)
    // *****************************************************************
    protected virtual void onVisualAspectsChanged()
    {
    }
    // *****************************************************************

    private int m_ID = 0;
    /// <summary>
    /// Defaults are ID 0, background colour ID -1, not selected, enabled, height 0 and no
    /// separator.
    /// </summary>
    private int m_BckGColorID = -1;
    private bool m_IsSelected = false;
    private bool m_IsEnabled = true;
    private int m_Height = 0;
    private SeparatorTypeEnum m_SeparatorType = SeparatorTypeEnum.None;


    // **********************************************************
    public enum SeparatorTypeEnum { None, SingleLine, DoubleLine };
    // **********************************************************

    // **********************************************************
    public override string ToString()
    {
        // Shows the ID as decimal text, e.g. ID 42 gives "42". Subclasses override this to show
        // their own text.
        string ret = ID.ToString();

        GC.KeepAlive(this);
        return ret;
    }
    // **********************************************************



    // *****************************************************************
    // The virtual method S E L E C T T E M P L A T E  of an ItemsControl gets an item data
    // in its paramater item. Then it looks what kind of item it is - to decide what type of 
    // DataTemplate to be set for its visual representation ...
    public virtual string GetDataTemplateName()
    {
      // Subclasses return their own key here. The key must exist in the embedded template file, or
      // the selector returns null.
      return "";
    }
    // *****************************************************************

    

    // **********************************************************************
    // Implementation of raising the PropertyChanged - event according to the documentation in MSDN ...
    // **********************************************************************
    protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      // Copying the handler to a local first means a handler removed between the null check and
      // the call cannot cause a null reference.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(sender, args);
      }
    }
    // **********************************************************************

    // **********************************************************
    public int ID
    {
      get { return m_ID; }
      set 
      { 
        // Setting the same value again raises no notification and no redraw. All setters below
        // follow this pattern.
        if(m_ID != value)
        {
          m_ID = value;
          notifyPropertyChanged("ID");
          onVisualAspectsChanged();
        }
      }
    }
    public int BckGColorID
    {
      get { return m_BckGColorID; }
      set 
      { 
        if(m_BckGColorID != value)
        {
          m_BckGColorID = value;
          notifyPropertyChanged("BckGColorID");
          onVisualAspectsChanged();
        }
      }
    }
    public bool IsSelected
    {
      get { return m_IsSelected; }
      set 
      { 
        if(m_IsSelected != value)
        {
          m_IsSelected = value;
          notifyPropertyChanged("IsSelected");
          onVisualAspectsChanged();
        }
      }
    }
    public bool IsEnabled
    {
      get { return m_IsEnabled; }
      set 
      { 
        if(m_IsEnabled != value)
        {
          m_IsEnabled = value;
          notifyPropertyChanged("IsEnabled");
          onVisualAspectsChanged();
        }
      }
    }
    public int Height
    {
      get { return m_Height; }
      set 
      { 
        if(m_Height != value)
        {
          m_Height = value;
          notifyPropertyChanged("Height");
          onVisualAspectsChanged();
        }
      }
    }
    public SeparatorTypeEnum SeparatorType
    {
      get { return m_SeparatorType; }
      set 
      { 
        if(m_SeparatorType != value)
        {
          m_SeparatorType = value;
          notifyPropertyChanged("SeparatorType");
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************
  }
}
