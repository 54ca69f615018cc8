using System;

namespace BelteTix
{
  // ************************************************************************
  // *****  R E S O U R C E   I M A G E   I T E M  ******
  // ************************************************************************

  /// <summary>
  /// Owner-drawn picture of one resource of the document (pattern, line type, line thickness,
  /// hatching, filling or gradient filling), shown by the resource button. Every change of what it
  /// shows asks for a redraw.
  /// </summary>
  public sealed class DormerioItemsControlResourceImageItem : DormerioItemsControlOwnerDrawItem
  {
    /// <summary>
    /// The values match DormerioResourceButton.TypeResourceButton_Type.
    /// </summary>
    public enum TypeResource_Type
    {
      TYPE_NONE = 0,
      TYPE_PATTERN = 1,
      TYPE_LINETYPE = 2,
      TYPE_LINETHICKNESS = 3,
      TYPE_HATCHING = 4,
      TYPE_FILLING = 5,
      TYPE_GRADIENTFILLING = 6
    };

    private int m_DocID;
    private TypeResource_Type m_ResourceType = TypeResource_Type.TYPE_NONE;
    private bool m_IsDisabledEffectOn;
    private UInt32 m_GradientFilling_Color1;
    private UInt32 m_GradientFilling_Color2;
    private Int32 m_GradientFilling_ColorMode;
    private Int32 m_GradientFilling_Style;
    private Int32 m_GradientFilling_Variant;
    private double m_GradientFilling_Angle;

    // **********************************************************************
    public void SetInitObject(WpfControlInitObject initObject)
    {
      // A null init object is ignored. A redraw is requested only when the document ID actually
      // differs.
      if (initObject != null)
      {
        if (m_DocID != initObject.DormerioDocID)
        {
          m_DocID = initObject.DormerioDocID;
          onVisualAspectsChanged();
        }
      }
    }
    // **********************************************************************

    public TypeResource_Type ResourceType
    {
      get { return m_ResourceType; }
      set { setAndRedraw(ref m_ResourceType, value, "ResourceType"); }
    }

    /// <summary>
    /// Draws the picture greyed while the button is disabled.
    /// </summary>
    public bool IsDisabledEffectOn
    {
      get { return m_IsDisabledEffectOn; }
      set { setAndRedraw(ref m_IsDisabledEffectOn, value, "IsDisabledEffectOn"); }
    }

    public UInt32 GradientFilling_Color1
    {
      get { return m_GradientFilling_Color1; }
      set { setAndRedraw(ref m_GradientFilling_Color1, value, "GradientFilling_Color1"); }
    }

    public UInt32 GradientFilling_Color2
    {
      get { return m_GradientFilling_Color2; }
      set { setAndRedraw(ref m_GradientFilling_Color2, value, "GradientFilling_Color2"); }
    }

    public Int32 GradientFilling_ColorMode
    {
      get { return m_GradientFilling_ColorMode; }
      set { setAndRedraw(ref m_GradientFilling_ColorMode, value, "GradientFilling_ColorMode"); }
    }

    public Int32 GradientFilling_Style
    {
      get { return m_GradientFilling_Style; }
      set { setAndRedraw(ref m_GradientFilling_Style, value, "GradientFilling_Style"); }
    }

    public Int32 GradientFilling_Variant
    {
      get { return m_GradientFilling_Variant; }
      set { setAndRedraw(ref m_GradientFilling_Variant, value, "GradientFilling_Variant"); }
    }

    public double GradientFilling_Angle
    {
      get { return m_GradientFilling_Angle; }
      set { setAndRedraw(ref m_GradientFilling_Angle, value, "GradientFilling_Angle"); }
    }

    private void setAndRedraw<T>(ref T field, T value, string propertyName)
    {
      if (!Equals(field, value))
      {
        field = value;
        notifyPropertyChanged(propertyName);
        onVisualAspectsChanged();
      }
    }
  }
}
