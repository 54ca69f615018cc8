/*
 * A line thickness entry that inherits the by-layer dependency properties and adds its own
 * ConvertedItemName dependency property. ItemName raises PropertyChanged and a redraw request,
 * while the document ID, the native pointer and the colour/pen coupling flag are set through
 * methods that request a redraw but raise no PropertyChanged. SetInitObject copies both the
 * document ID and the pointer from a WpfControlInitObject, so the entry depends on it for its
 * drawing context.
 */
using ObvoNia.DormerioImages;
using System;
using System.Windows;

namespace BelteTix
{
  // ************************************************************************
  // *****  L I N E   T H I C K N E S S   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlLineThicknessItem : DormerioItemsControlByLayerItem
  {
    private int m_DocID;
    /// <summary>
    /// A native pointer that this class only compares and stores; it is never dereferenced here.
    /// </summary>
    private IntPtr m_StwPointer;
    private string m_ItemName;
    private bool m_ColorPenCoupling;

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

    // **********************************************************************
    public static DependencyProperty ConvertedItemNameProperty;
    /// <summary>
    /// Read and written through the dependency property system, so a bound view sees changes
    /// without PropertyChanged; registered with no metadata, its default is null.
    /// </summary>
    public string ConvertedItemName
    {
      get
      {
        return (string)GetValue(ConvertedItemNameProperty);
      }
      set
      {
        SetValue(ConvertedItemNameProperty, value);
      }
    }
    // **********************************************************************

    public sealed override string GetDataTemplateName()
    {
      return "dormerioLineThicknessItemDataTemplate";
    }

    /// <summary>
    /// Returns ItemName, which is null for an item whose name was never set.
    /// </summary>
    public sealed override string ToString()
    {
      return ItemName;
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
        // Both checks run independently, so an init object that changes the ID and the pointer
        // together causes two VisualAspectsChanged events.
        if (m_StwPointer != initObject.DormerioStwPointer)
        {
          m_StwPointer = initObject.DormerioStwPointer;
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************


    // **********************************************************************
    public void SetColorPenCoupling(bool colorPenCoupling)
    {
      // Only an actual change of the flag requests a redraw; no PropertyChanged is raised for it.
      if (m_ColorPenCoupling != colorPenCoupling)
      {
        m_ColorPenCoupling = colorPenCoupling;
        onVisualAspectsChanged();
      }
    }
    // **********************************************************************

  
    // *****************************************************************
    // Static c'tor - the dependency property is registered ...
    // *****************************************************************
    static DormerioItemsControlLineThicknessItem()
    {
      // Registration happens once per type before any instance is built, so the property object is
      // ready when an instance first calls GetValue or SetValue.
      ConvertedItemNameProperty = DependencyProperty.Register("ConvertedItemName", typeof(String),
                                                               typeof(DormerioItemsControlLineThicknessItem));
    }
    // *****************************************************************
  }
}
