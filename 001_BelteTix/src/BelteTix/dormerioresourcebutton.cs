/*
 * A WPF button whose content is rebuilt from its dependency properties: a filled rectangle for an
 * RGB color, a shared resource image item for the pattern, line, hatching and filling types, or
 * nothing. Every change callback funnels into refreshContent, which clears Content and ToolTip and
 * builds them again from Type, ResourceId, ResourceBckGColorID, FillBrush and TooltipTextId.
 * SetRgbColorParams and SetGradientFillingParams set the data and switch Type, and a changed init
 * object also triggers a rebuild.
 */
using BelteTix;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WpfGuiHelpers;

namespace BelteTix
{
  /// <summary>
  /// class DormerioResourceButton with inheritance of System.Windows.Controls.Button
  /// Input:      dependency object ResourceId
  ///             dependency object ResourceBckGColor
  ///             dependency object TooltipText
  /// </summary>
  [RequiresResources(1)]
  [RequiresResources(4)]
  public class DormerioResourceButton : System.Windows.Controls.Button, INemMaskeWpfControl, IWpfControlInitObjectConsumer
  {
    private readonly LocalizeExtension m_LocalizedTooltip = new LocalizeExtension();
    /// <summary>
    /// A single image item is created in the constructor and reused on every refresh;
    /// refreshContent reconfigures it instead of creating a new one.
    /// </summary>
    private DormerioItemsControlResourceImageItem m_ResImage;

    #region Properties    
    /// <summary>
    /// Resource Identificator
    /// </summary>
    public static DependencyProperty ResourceIdProperty = DependencyProperty.Register(
      "ResourceId",
      typeof(int),
      typeof(DormerioResourceButton),
      new PropertyMetadata(OnResourceIdChanged));
    public int ResourceId
    {
      get { return (int)GetValue(ResourceIdProperty); }
      set { SetValue(ResourceIdProperty, value); }
    }

    public static DependencyProperty ResourceBckGColorIDProperty = DependencyProperty.Register(
      "ResourceBckGColorID",
      typeof(int),
      typeof(DormerioResourceButton),
      new PropertyMetadata(OnResourceBckColorIdChanged));
    /// <summary>
    /// Color Id of Resource Background
    /// </summary>   
    public int ResourceBckGColorID
    {
      get { return (int)GetValue(ResourceBckGColorIDProperty); }
      set { SetValue(ResourceBckGColorIDProperty, value); }
    }

    /// <summary>
    /// Localized text of Tooltip
    /// </summary>
    public static DependencyProperty TooltipTextIdProperty = DependencyProperty.Register(
      "TooltipTextId",
      typeof(int),
      typeof(DormerioResourceButton),
      new PropertyMetadata(OnTooltipTextIdChanged));

    /// <summary>
    /// ID of Tooltip text
    /// </summary>
    public int TooltipTextId
    {
      get { return (int)GetValue(TooltipTextIdProperty); }
      set { SetValue(TooltipTextIdProperty, value); }
    }

    /// <summary>
    /// Values 1 to 6 are cast straight to DormerioItemsControlResourceImageItem.TypeResource_Type in
    /// refreshContent, so they must keep matching that enum. TYPE_RGBCOLOR is drawn locally and
    /// never reaches that cast.
    /// </summary>
    public enum TypeResourceButton_Type
    {
      TYPE_NONE = 0,
      TYPE_PATTERN = 1,
      TYPE_LINETYPE = 2,
      TYPE_LINETHICKNESS = 3,
      TYPE_HATCHING = 4,
      TYPE_FILLING = 5,
      TYPE_GRADIENTFILLING = 6,
      TYPE_RGBCOLOR = 100
    };

    public static DependencyProperty TypeProperty = DependencyProperty.Register(
      "Type",
      typeof(TypeResourceButton_Type),
      typeof(DormerioResourceButton),
      new PropertyMetadata(OnTypeChanged));
    public TypeResourceButton_Type Type
    {
      get { return (TypeResourceButton_Type)GetValue(TypeProperty); }
      set { SetValue(TypeProperty, value); }
    }

    public static DependencyProperty FillBrushProperty = DependencyProperty.Register(
      "FillBrush",
      typeof(Brush),
      typeof(DormerioResourceButton),
      new PropertyMetadata(OnFillBrushChanged));

    /// <summary>
    /// Background color of Rectangle
    /// </summary>
    public Brush FillBrush
    {
      get { return GetValue(FillBrushProperty) as Brush; }
      set { SetValue(FillBrushProperty, value); }
    }
    #endregion

    #region Property Event Handlers
    private static void OnTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DormerioResourceButton btn = d as DormerioResourceButton;
      if (btn != null)
        btn.refreshContent();
    }

    private static void OnTooltipTextIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DormerioResourceButton btn = d as DormerioResourceButton;
      if (btn != null && e.NewValue != null)
      {
        int newId = (int)e.NewValue;
        btn.m_LocalizedTooltip.Id = newId.ToString();
        btn.refreshContent();
      }
    }

    /// <summary>
    /// Changes to the resource id and the background color id only matter for the image types; the
    /// rebuild ignores them for TYPE_RGBCOLOR and TYPE_NONE.
    /// </summary>
    private static void OnResourceIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DormerioResourceButton btn = d as DormerioResourceButton;
      if (btn != null && e.NewValue != null)
        btn.refreshContent();
    }

    private static void OnResourceBckColorIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DormerioResourceButton btn = d as DormerioResourceButton;
      if (btn != null && e.NewValue != null)
        btn.refreshContent();
    }

    private static void OnFillBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DormerioResourceButton btn = d as DormerioResourceButton;
      if (btn != null && e.NewValue != null)
      {
        // A new brush always switches the button to color mode. If Type changes here,
        // OnTypeChanged already rebuilds the content, and the call below rebuilds it once more.
        btn.Type = TypeResourceButton_Type.TYPE_RGBCOLOR;
        btn.refreshContent();
      }
    }
    #endregion    

    /// <summary>
    /// refreshContent fetches the init object again through DormerioDialog.GetWpfControlInitObject
    /// and hands it to the image item, so a new init object reaches the displayed image.
    /// </summary>
    public virtual void OnInitObjectChanged(WpfControlInitObject pOldValue, WpfControlInitObject pNewValue)
    {
      this.refreshContent();
    }

    public virtual void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }


    /// <summary>
    /// Only string Content is returned. When Content is the image item or the rectangle, the result
    /// is an empty string.
    /// </summary>
    public virtual String GetText()
    {
      if (this.Content as String != null)
        return this.Content as String;
      else
        return "";
    }

    public virtual AllWIN_TypeItem GetDormerioType()
    {
      return AllWIN_TypeItem.TypeButton;
    }

    /// <summary>
    /// C'tor DormerioResourceButton
    /// </summary>
    public DormerioResourceButton()
    {
      // Every instance attaches the shared CWPFWindowHelper.OnBtnClick handler.
      this.Click += CWPFWindowHelper.OnBtnClick;

      // Both values equal the registered defaults, so no change callback fires here. This matters
      // because m_ResImage is only created below, and the default branch of refreshContent uses
      // it.
      this.Type = TypeResourceButton_Type.TYPE_NONE;
      this.ResourceId = 0;

      m_LocalizedTooltip.Id = String.Empty;

      m_ResImage = new DormerioItemsControlResourceImageItem();
    }


    /// <summary>
    /// Set gradient filling params to resource image
    /// </summary>
    /// <param name="color1">First color</param>
    /// <param name="color2">Second color</param>
    /// <param name="color_mode">Type of the colour coding</param>
    /// <param name="style">Display style</param>
    /// <param name="variant">Display variant</param>
    /// <param name="angle">Rotation angle</param>
    public void SetGradientFillingParams(UInt32 color1, UInt32 color2, Int32 color_mode,
                                         Int32 style, Int32 variant, double angle)
    {
      if (m_ResImage != null)
      {
        m_ResImage.GradientFilling_Color1 = color1;
        m_ResImage.GradientFilling_Color2 = color2;
        m_ResImage.GradientFilling_ColorMode = color_mode;
        m_ResImage.GradientFilling_Style = style;
        m_ResImage.GradientFilling_Variant = variant;
        m_ResImage.GradientFilling_Angle = angle;

        // If Type is already TYPE_GRADIENTFILLING, this assignment fires no change callback and
        // refreshContent does not run; the new values are only stored on the existing image item.
        this.Type = TypeResourceButton_Type.TYPE_GRADIENTFILLING;
      }
    }

    /// <summary>
    /// Set argb color params to FillBrush
    /// </summary>
    /// <param name="A">Alpha</param>
    /// <param name="R">Red</param>
    /// <param name="G">Green</param>
    /// <param name="B">Blue</param>
    public void SetRgbColorParams(byte A, byte R, byte G, byte B)
    {
      Color clr = new Color();
      clr.A = A;
      clr.R = R;
      clr.G = G;
      clr.B = B;

      // Assigning FillBrush runs OnFillBrushChanged, which sets TYPE_RGBCOLOR and rebuilds the
      // content. For example, SetRgbColorParams(255, 255, 0, 0) yields an opaque red rectangle.
      this.FillBrush = new SolidColorBrush(clr);

      // Freezing makes the brush unmodifiable. The rectangle built by the callback above refers to
      // this same brush instance.
      this.FillBrush.Freeze();
    }

    /// <summary>
    /// Creates/replaces display content
    /// </summary>
    private void refreshContent()
    {
      // Clearing both first means that TYPE_NONE leaves an empty button and a tooltip id of 0
      // leaves no tooltip.
      this.ToolTip = null;
      this.Content = null;

      switch (Type)
      {
        case TypeResourceButton_Type.TYPE_RGBCOLOR:
          {
            // Stretch alignment lets the rectangle fill the whole button, since the rectangle is
            // given no size of its own.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.VerticalContentAlignment = VerticalAlignment.Stretch;

            System.Windows.Shapes.Rectangle rec = new System.Windows.Shapes.Rectangle();
            rec.Fill = this.FillBrush;

            this.Content = rec;

            break;
          }
        case TypeResourceButton_Type.TYPE_NONE:
          break;
        default:
          {
            // Centered alignment keeps the image item at its own size in the middle of the button.
            this.HorizontalContentAlignment = HorizontalAlignment.Center;
            this.VerticalContentAlignment = VerticalAlignment.Center;

            m_ResImage.SetInitObject(DormerioDialog.GetWpfControlInitObject(this));
            m_ResImage.ID = this.ResourceId;
            m_ResImage.BckGColorID = this.ResourceBckGColorID;
            m_ResImage.ResourceType = (DormerioItemsControlResourceImageItem.TypeResource_Type)Type;

            this.Content = m_ResImage;

            // IsDisabledEffectOn is only ever set to true here, so a later refresh where the style
            // no longer allows it leaves it on.
            if (DormerioStyles.GetIsDisabledEffectAllowed(this))
              m_ResImage.IsDisabledEffectOn = true;

            break;
          }
      }

      // The id is set even when it is 0, but ProvideValue runs only for a non-zero id.
      m_LocalizedTooltip.Id = this.TooltipTextId.ToString();

      if (this.TooltipTextId != 0)
        this.ToolTip = m_LocalizedTooltip.ProvideValue(null);
    }

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      this.ContentTemplateSelector = new DormerioItemTemplateSelector();

      // IsEnabled is forced to true only when settings exist for this control and are not marked
      // disabled; otherwise it keeps its current value.
      ControlProperty controlProperty = CNemMaskeWpfWindow.GetSettingsOfControl(this);

      if ((null != controlProperty) && (controlProperty.IsDisabledOn() == false))
        this.IsEnabled = true;
    }
  }
}
