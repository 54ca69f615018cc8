/*
 * A toggle button that shows one font attribute (bold, italic, underline or strikethrough) as a
 * language-specific bitmap with a localized tooltip. When WPF initializes the button,
 * InitFontSettings asks the native language forwarder for a language index, fills the bitmap table
 * for that language and the fixed tooltip table, and then SetBitmap and SetToolTip index both
 * tables with FontAttrib.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using WpfGuiHelpers;


namespace BelteTix
{
  public sealed class DormerioFontAttribsButton : ToggleButton
  {
    /// <summary>
    /// The enum values 0 to 3 are used directly as indexes into the four-entry bitmap and tooltip
    /// tables, so their order must match those tables.
    /// </summary>
    public enum FontAttrib_Type { Bold, Italic, Underline, Strikethrough }    

    private FontAttrib_Type   m_FontAttrib;
    private int               m_Lang;
    private int[]             m_BitmapIDs;
    private int[]             m_ToolTipIDs;        
    private DormerioImage      m_GdiImage;

    NativeCallForwarders.LanguageForwarder m_pLanguageForwarder; // own lifetime management.

    private readonly LocalizeExtension m_LocalizedTooltip = new LocalizeExtension();

    /// <summary>
    /// C'tor Dormerio DLL Font Attributes Button
    /// </summary>     
    public DormerioFontAttribsButton()
    {
      this.m_GdiImage = new DormerioImage();
      this.m_Lang = 0;
    }

    /// <summary>
    /// Requires LoadBitmapIDs to have filled m_BitmapIDs first, and InitFontSettings keeps that
    /// order. The same DormerioImage instance is reused as Content.
    /// </summary>
    public void SetBitmap()
    {
      this.m_GdiImage.NemBitmapId = this.m_BitmapIDs[(int)this.FontAttrib];      
      this.Padding = new Thickness(2.0, 2.0, 2.0, 2.0);
      this.Content = this.m_GdiImage;
    }

    public void SetToolTip()
    {
      this.m_LocalizedTooltip.Id = m_ToolTipIDs[(int)this.FontAttrib].ToString();      
      this.ToolTip = this.m_LocalizedTooltip.ProvideValue(null);
    }

    public void InitFontSettings()
    {      
      this.m_pLanguageForwarder = new NativeCallForwarders.LanguageForwarder();      
      int t_lang = this.m_pLanguageForwarder.GetLanguage();

      // Indexes 0 to 3 keep their own bitmap set. Any larger value is clamped to 4, which falls to
      // the default case in LoadBitmapIDs; for example, a language of 7 becomes 4.
      this.m_Lang = t_lang <= 3 ? t_lang : 4;

      this.LoadBitmapIDs();
      this.LoadToolTipIDs();
      this.SetBitmap();
      this.SetToolTip();
    }

    /// <summary>
    /// Setting FontAttrib does not refresh the image or the tooltip. After a change made after
    /// initialization, call SetBitmap and SetToolTip again.
    /// </summary>
    public FontAttrib_Type FontAttrib
    {
      get { return this.m_FontAttrib; }
      set { this.m_FontAttrib = value; }
    }

    private void LoadBitmapIDs()
    {
      switch (this.m_Lang)
      {
        case 0:         //DEU
          this.m_BitmapIDs = new int[4];
          this.m_BitmapIDs[0] = 15177;
          this.m_BitmapIDs[1] = 15195;
          this.m_BitmapIDs[2] = 15203;
          this.m_BitmapIDs[3] = 15187;
          break;
        case 1:         //ENU
          this.m_BitmapIDs = new int[4];
          this.m_BitmapIDs[0] = 15179;
          this.m_BitmapIDs[1] = 15197;
          this.m_BitmapIDs[2] = 15205;
          this.m_BitmapIDs[3] = 15189;
          break;
        case 2:         //FRA
          this.m_BitmapIDs = new int[4];
          this.m_BitmapIDs[0] = 15181;
          this.m_BitmapIDs[1] = 15199;
          this.m_BitmapIDs[2] = 15207;
          this.m_BitmapIDs[3] = 15191;
          break;
        case 3:         //ITA
          this.m_BitmapIDs = new int[4];
          this.m_BitmapIDs[0] = 15183;
          this.m_BitmapIDs[1] = 15201;
          this.m_BitmapIDs[2] = 15209;
          this.m_BitmapIDs[3] = 15193;
          break;
        default:        //something else
          this.m_BitmapIDs = new int[4];
          this.m_BitmapIDs[0] = 15015;
          this.m_BitmapIDs[1] = 11109;
          this.m_BitmapIDs[2] = 10903;
          this.m_BitmapIDs[3] = 15017;
          break;
      }
    }

    private void LoadToolTipIDs()
    {
      this.m_ToolTipIDs = new int[4];
      this.m_ToolTipIDs[0] = 1800525; // Bold
      this.m_ToolTipIDs[1] = 302021; // Italic
      this.m_ToolTipIDs[2] = 1800537; // Underline
      this.m_ToolTipIDs[3] = 1800526; // Strikethrough
    }

    /// <summary>
    /// Because this runs at initialization, a FontAttrib set in markup is already in place when the
    /// tables are indexed.
    /// </summary>
    protected sealed override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      this.InitFontSettings();
    }
  }
}
