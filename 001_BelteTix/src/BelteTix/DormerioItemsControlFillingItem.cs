/*
 * A filling entry that the template selector shows with the filling data template. Its three
 * properties are plain fields with no change notification, so values are meant to be set before
 * the item is bound.
 */
using ObvoNia.DormerioImages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelteTix
{
  // ************************************************************************
  // *****  F I L L I N G   I T E M  ******
  // ************************************************************************

  public sealed class DormerioItemsControlFillingItem : DormerioItemsControlOwnerDrawItem
  {
    private Visibility m_ShowTextureColor;
    private Brush m_TextureColorFill;
    private bool m_UnknownBitmap;

    public Visibility ShowTextureColor
    {
      // The setter raises neither PropertyChanged nor VisualAspectsChanged, so a later change is
      // not pushed to a bound view.
      get {  return m_ShowTextureColor; }
      set { m_ShowTextureColor = value; }
    }

    public Brush TextureColorFill
    {
      get { return m_TextureColorFill; }
      set { m_TextureColorFill = value; }
    }


    public bool UnknownBitmap
    {
      get { return m_UnknownBitmap; }
      set { m_UnknownBitmap = value; }
    }


    public DormerioItemsControlFillingItem()
    {
      // The texture colour starts hidden, and TextureColorFill stays null until assigned.
      m_ShowTextureColor = Visibility.Collapsed;
      m_UnknownBitmap    = false;
    }

    public sealed override string GetDataTemplateName()
    {
      return "dormerioFillingItemDataTemplate";
    }
  }
}
