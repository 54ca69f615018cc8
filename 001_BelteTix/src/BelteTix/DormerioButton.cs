using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using BelteTix;
using ObvoNia.WPF.Essentials;
using WpfGuiHelpers;
using AddressCollectionFile;
using WpfCustomControls;
namespace BelteTix
{
    public class DormerioButton : Button, INemMaskeWpfControl
    {
	    public enum TypeButton_Type
	    {
	      TYPE_COMMON          =  0,	// Button with text
	      TYPE_BITMAP          =  1,	// Button with image
	      TYPE_TEXT            =  2,	// Button with text
	      TYPE_COLOR           = 16,	// Color button

          TYPE_WEB_ADDRESS     = 17, // Web address button
          TYPE_VECTOR          = 18 // vector button
        }        


        public static readonly DependencyProperty BitmapIdProperty           = DependencyProperty.Register("BitmapId",          typeof(int),              typeof(DormerioButton), new PropertyMetadata(OnBitmapIdChanged));
        public static readonly DependencyProperty VectorImageIdProperty      = DependencyProperty.Register("VectorImageId",     typeof(string),           typeof(DormerioButton), new PropertyMetadata(OnVectorImageIdChanged));
        public static readonly DependencyProperty TextIdProperty             = DependencyProperty.Register("TextId",            typeof(int),              typeof(DormerioButton), new PropertyMetadata(OnTextIdChanged));
        public static readonly DependencyProperty TooltipTextIdProperty      = DependencyProperty.Register("TooltipTextId",     typeof(int),              typeof(DormerioButton), new PropertyMetadata(OnTooltipTextIdChanged));
        public static readonly DependencyProperty TypeProperty               = DependencyProperty.Register("Type",              typeof(TypeButton_Type),  typeof(DormerioButton), new PropertyMetadata(OnTypeChanged));
        public static readonly DependencyProperty UsedAsFrameButtonProperty  = DependencyProperty.Register("UsedAsFrameButton",    typeof(TypeButton_Type),  typeof(DormerioButton));
        public static readonly DependencyProperty FillBrushProperty          = DependencyProperty.Register("FillBrush",         typeof(Brush),            typeof(DormerioButton), new PropertyMetadata(OnFillBrushChanged));
        public static readonly DependencyProperty FullContentProperty        = DependencyProperty.Register("FullContent",       typeof(string),           typeof(DormerioButton), new PropertyMetadata(OnFullContentChanged));
        public static readonly DependencyProperty DisplayFullContentProperty = DependencyProperty.Register("DisplayFullContent", typeof(bool),               typeof(DormerioButton));
        private DormerioImage          m_GdiImage;
        private VectorImage           m_VectorImage;
        private LocalizeExtension     m_LocalizedText;
        private LocalizeExtension     m_LocalizedTooltip;
        private bool                  m_IsVariableValue;
        private string                m_BaseContent;
        protected string              m_BaseTooltip;

        /// <summary>
        /// Gets or sets the ID of the bitmap compiled in the Dormerio executable.
        /// </summary>
        public int BitmapId
        {
            get {return (int) this.GetValue(BitmapIdProperty);}
            set {this.SetValue(BitmapIdProperty, value);}
        }

        /// <summary>
        /// Gets or sets the ID of the vector image generated using Dormerio software.
        /// </summary>
        public string VectorImageId
        {
            get {return (string) this.GetValue(VectorImageIdProperty);}
            set {this.SetValue(VectorImageIdProperty, value);}
        }

        /// <summary>
        /// Gets or sets the ID of the text compiled in the Dormerio executable.
        /// </summary>
        public int TextId
        {
            get {return (int) this.GetValue(TextIdProperty);}
            set {this.SetValue(TextIdProperty, value);}
        }

        /// <summary>
        /// Gets or sets the ID of the button tooltip compiled in the Dormerio executable.
        /// </summary>
        public int TooltipTextId
        {
            get {return (int) this.GetValue(TooltipTextIdProperty);}
            set {this.SetValue(TooltipTextIdProperty, value);}
        }

        /// <summary>
        /// Gets or sets the type of the button.
        /// </summary>
        public TypeButton_Type Type
        {
            get {return (TypeButton_Type) this.GetValue(TypeProperty);}
            set {this.SetValue(TypeProperty, value);}
        }

        /// <summary>
        /// Gets or sets indicate if it used as Aut/deselect all button for teh checkbox fram.
        /// </summary>
        public TypeButton_Type UsedAsFrameButton
        {
            get {return (TypeButton_Type) this.GetValue(UsedAsFrameButtonProperty);}
            set {this.SetValue(UsedAsFrameButtonProperty, value);}
        }

        /// <summary>
        /// Gets or sets the fill brush used for displaying as color button.
        /// </summary>
        public Brush FillBrush
        {
            get {return this.GetValue(FillBrushProperty) as Brush;}
            set {this.SetValue(FillBrushProperty, value);}
        }

        /// <summary>
        /// Gets or sets the full content like defined in code behind.
        /// </summary>
        public string FullContent
        {
            get {return (string) this.GetValue(FullContentProperty);}
            set {this.SetValue(FullContentProperty, value);}
        }
 
        /// <summary>
        /// Gets or sets wether fullcontent should be displayed as tooltip
        /// </summary>
        public bool DisplayFullContent
        {
            get {return (bool) this.GetValue(DisplayFullContentProperty);}
            set {this.SetValue(DisplayFullContentProperty, value);}
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DormerioButton() 
        {
            m_LocalizedText    = new LocalizeExtension();
            m_LocalizedTooltip = new LocalizeExtension();
            m_IsVariableValue  = false;
            m_BaseContent      = null;
            m_GdiImage         = new DormerioImage();
            m_VectorImage      = new VectorImage();
            this.Click                += CWPFWindowHelper.OnBtnClick; // this method is located in: WPFWindowHelper.cs
            this.MouseRightButtonUp   += CWPFWindowHelper.OnMouseRightButtonUp;

            // ALLEVT-4671 initialize members
            Type                      =  TypeButton_Type.TYPE_COMMON ; // Same as default value of property
            UsedAsFrameButton         =  TypeButton_Type.TYPE_COMMON;
            m_GdiImage.NemBitmapId    =  0;
            m_VectorImage.Fill        =  null;
            m_LocalizedText.Id        =  String.Empty;
            m_LocalizedTooltip.Id     =  String.Empty;
            m_BaseTooltip             =  null;
            base.SetCurrentValue(DormerioButton.FullContentProperty, null);
            this.SetCurrentValue(DormerioButton.DisplayFullContentProperty, false);
        }

        /// <summary>
        /// acceptor, visitor pattern
        /// see also WPFWindowHelper
        /// </summary>
        /// <param name="pVisitor"></param>
        public virtual void accept(INemMaskeWpfVisitor pVisitor) 
        {
          pVisitor.visit(this);
        }

        /// <summary>
        /// Only string content is reported. Any other content, or none, gives an empty string.
        /// </summary>
        public virtual string GetText()
        {
            string theText = this.Content as string;
            return theText != null ? theText : string.Empty;
        }

        /// <summary>
        /// Returns the dialog control's type.
        /// </summary>
        /// <returns>The dialog control's Dormerio type.</returns>
        public virtual AllWIN_TypeItem GetDormerioType()
        {
            return AllWIN_TypeItem.ALLWIN_LABEL;
        }

        /// <summary>
        /// When the Type property is changed, the refreshContent function generates the layout.
        /// </summary>
        private static void OnTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            if (null != b)
            {
                b.refreshContent();
            }            
        }

        /// <summary>
        /// When the FillBrush property is new, the value of the Type property is set to TYPE_COLOR and 
        /// the refreshContent function generates the layout.
        /// </summary>
        private static void OnFillBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            if (null != b && null != e.NewValue)
            {
                // If Type was not already TYPE_COLOR, the type change refreshes once and the next
                // line refreshes again. A null brush is ignored and leaves the type unchanged.
                b.Type = TypeButton_Type.TYPE_COLOR;
                b.refreshContent();
            }
        }

        /// <summary>
        /// When the TooltipTextId property is changed, the layout is updated.
        /// </summary>
        private static void OnTooltipTextIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            // NewValue is a boxed int here, so it is never null. A TooltipTextId of 0 is still
            // stored as the id "0".
            if (null != b && null != e.NewValue)
            {
                b.m_LocalizedTooltip.Id = ((int) e.NewValue).ToString();
                b.refreshContent();
            }  
        }

        /// <summary>
        /// When the TextId property is changed, the Type property is changed to feth the localized text and the
        /// the refreshContent function generates the layout.
        /// </summary>
        private static void OnTextIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            if (null != b && null != e.NewValue)
            {
                if (b.Type != TypeButton_Type.TYPE_TEXT && b.Type != TypeButton_Type.TYPE_WEB_ADDRESS)
                {
                    // Changing Type runs OnTypeChanged, which refreshes, so the else branch
                    // refreshes only when Type is already fixed. This gives exactly one refresh
                    // either way. TYPE_WEB_ADDRESS keeps its type because TextId also selects the
                    // web address description.
                    b.Type = TypeButton_Type.TYPE_TEXT;
                }

                else
                {
                    b.refreshContent();
                }
            }
        }

        /// <summary>
        /// When the BitmapId property is changed, the Type property is changed to feth the localized text and the
        /// the refreshContent function generates the layout.
        /// </summary>
        private static void OnBitmapIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            if (null != b && null != e.NewValue)
            {
                if (b.Type != TypeButton_Type.TYPE_BITMAP)
                {
                    // Same pattern as TextId: a type change triggers the refresh, otherwise
                    // refresh directly.
                    b.Type = TypeButton_Type.TYPE_BITMAP;
                }

                else
                {
                    b.refreshContent();
                }
            }
        }
 
        /// <summary>
        /// When the VectorImageId property is changed, the Type property is changed to feth the localized text and the
        /// the refreshContent function generates the layout.
        /// </summary>
        private static void OnVectorImageIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            // Null or whitespace ids neither switch the type nor refresh, so the previous icon
            // stays.
            if (null != b && null != e.NewValue && (! string.IsNullOrWhiteSpace((e.NewValue.ToString()))))
            {
                if (b.Type != TypeButton_Type.TYPE_VECTOR)
                {
                    b.Type = TypeButton_Type.TYPE_VECTOR;
                }

                else
                {
                    b.refreshContent();
                }
            }
        }

        private static void OnFullContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioButton b = d as DormerioButton;
            // DisplayFullContent has no change callback. It must therefore be true before
            // FullContent changes, or the tooltip is not updated.
            if (null != b && null != e.NewValue && b.DisplayFullContent)
            { // update Tooltip of dormeriobutton if property is set
                if (string.IsNullOrEmpty(b.m_BaseTooltip))
                {
                    if (!string.IsNullOrEmpty(b.FullContent))
                    {
                        b.ToolTip = string.Format("{0}", b.FullContent);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(b.FullContent))
                    {
                        String newToolTip = b.FullContent;
                        String oldToolTip = b.m_BaseTooltip;
                        // The tooltip captured in OnInitialized comes first, then the full content
                        // on a new line.
                        b.ToolTip = string.Format("{0}\n{1}", oldToolTip, newToolTip);
                    } // else do nothing, as no content but tooltip is present.
                }
            }
        }


        /// <summary>
        /// When one of the above properties is changed, the content of the button will be rebuilt.
        /// </summary>
        private void refreshContent()
        {
            // The tooltip is localized only for a non-zero id. The branches below clear the id
            // afterwards, but ToolTip has already been assigned.
            m_LocalizedTooltip.Id = (TooltipTextId.ToString());
            if (TooltipTextId != 0)
            {                
                this.ToolTip = m_LocalizedTooltip.ProvideValue(null);
            }
            // Content is cleared on every refresh except for TYPE_COMMON, which keeps the content
            // it was given.
            if (Type != TypeButton_Type.TYPE_COMMON)
            {
                this.Content = null;
            }
            this.HorizontalContentAlignment = HorizontalAlignment.Center;
            this.VerticalContentAlignment   = VerticalAlignment.Center;

            switch (Type)
            {
                case TypeButton_Type.TYPE_COMMON:
                    m_GdiImage.NemBitmapId = 0;
                    m_LocalizedText.Id    = String.Empty;
                    m_LocalizedTooltip.Id = String.Empty;

                    break;

                case TypeButton_Type.TYPE_BITMAP:
                    m_GdiImage.NemBitmapId = BitmapId;
                    this.Padding           = new System.Windows.Thickness(2);
                    this.Content           = m_GdiImage;
                    m_LocalizedText.Id     = String.Empty;
                    m_LocalizedTooltip.Id  = String.Empty;

                    break;

                case TypeButton_Type.TYPE_TEXT:
                    m_LocalizedText.Id = (TextId .ToString());

                    if (TextId != 0)
                    {
                        // Writing FullContent runs OnFullContentChanged, which can rebuild the
                        // tooltip from this text.
                        this.Content = m_LocalizedText.ProvideValue(null);
                        if (((this.Content as TextBlock) != null))
                        {
                            TextBlock textBlock = this.Content as TextBlock;
                            String id = textBlock.Text;
                            this.FullContent = id;
                        }
                        else if (null != (this.Content as string))
                        {
                            String id = this.Content as string;
                            this.FullContent = id;
                        }
                    }
                    m_GdiImage.NemBitmapId = 0;
                    m_LocalizedTooltip.Id = String.Empty;

                    break;
                case TypeButton_Type.TYPE_COLOR:
                    var fillRectangle = new Rectangle();
                    // A variable value shows a fixed localized text instead of the colour fill.
                    if (DormerioStyles.GetHasVariableValue(this))
                    {
                        m_LocalizedText.Id = "3100694";
                        m_LocalizedTooltip.Id = "3100694";
                        this.HorizontalContentAlignment = HorizontalAlignment.Center;
                        this.VerticalContentAlignment = VerticalAlignment.Stretch;
                        this.Content = m_LocalizedText.ProvideValue(null);
                    }

                    else
                    {
                        fillRectangle.Fill = this.FillBrush;
                        if (DormerioStyles.GetIsDisabledEffectAllowed(this))
                        {
                            // A frozen brush is immutable; later attempts to modify this same
                            // brush instance throw.
                            this.FillBrush.Freeze();
                        }

                        // Stretch lets the rectangle fill the whole button; a centred rectangle
                        // with no size would not show.
                        this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                        this.VerticalContentAlignment = VerticalAlignment.Stretch;
                        this.Content = fillRectangle;
                    }

                    break;

                case TypeButton_Type.TYPE_WEB_ADDRESS:

                    m_LocalizedText.Id = String.Empty;

                    AddressCollectionFile.WebAddressCollectionManager manager;
                    manager = AddressCollectionFile.WebAddressCollectionManager.GetInstance();

                    if (null != manager)
                    {
                        AddressCollectionFile.AddressDescription description;
                        description = new AddressCollectionFile.AddressDescription();

                        if (null != description)
                        {
                            // Here TextId is the key into the web address descriptions, not a text
                            // id.
                            manager.getDescriptionItemData(TextId, description);

                            TextBlock textBlock = new TextBlock();
                            textBlock.Text = description.DescriptionText;

                            Hyperlink hyperlink = new Hyperlink();  
                            // The hyperlink only displays the description; navigation is left to
                            // the button's Click handling.
                            hyperlink.Inlines.Add(textBlock);
                            this.Content = hyperlink;                        
                        }
                    }                    
                    m_GdiImage.NemBitmapId = 0;
                    m_LocalizedTooltip.Id = String.Empty;
                    break;

                case TypeButton_Type.TYPE_VECTOR:
                    m_VectorImage.Fill = ObvoNia.WPF.Essentials.IconResources.GetIconBrush(this.VectorImageId);

                    // 8 being the width of the image margin from the left
                    ArithmeticHelperConverter divideConverter = new ArithmeticHelperConverter();
                    divideConverter.Operation = ArithmeticHelperConverter.OperationType.SubtractNoNegative;
                    Binding bindingX = new Binding("ActualWidth");
                    bindingX.Converter = divideConverter;
                    bindingX.ConverterParameter = 8d;
                    bindingX.Source = this;
                    m_VectorImage.SetBinding(WidthProperty, bindingX);

                    Binding bindingY = new Binding("ActualHeight");
                    bindingY.Converter = divideConverter;
                    bindingY.ConverterParameter = 8d;
                    bindingY.Source = this;
                    m_VectorImage.SetBinding(HeightProperty, bindingY);

                    this.Padding = new System.Windows.Thickness(4);
                    this.Content = m_VectorImage;
                    m_LocalizedText.Id = String.Empty;
                    m_LocalizedTooltip.Id = String.Empty;
                    break;
            }
        }

        /// <summary>
        /// After initializing, the tooltip and the IsEnabled properties are set.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            // The tooltip set in XAML is saved before initialization completes. It becomes the
            // first line when FullContent is appended.
            if (this.ToolTip != null)
            {
                m_BaseTooltip = System.Convert.ToString(this.ToolTip);
            }
            base.OnInitialized(e);

            //If the "NoButton" is not set from RuleLayout, the default value depends on property"Activ" or "Enable".
            ControlProperty settingButton = CNemMaskeWpfWindow.GetSettingsOfControl(this);
            // The button is enabled only when settings exist and are not disabled; otherwise
            // IsEnabled keeps its current value.
            if (settingButton != null && !settingButton.IsDisabledOn())
            {
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Override of this method is required, because in this class the UsedAsFrameButton property is irrelevant.
        /// </summary>
        /// <param name="dp">Ignore.</param>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            // Matched by registered name, so renaming the property requires changing this string.
            if (dp.Name == "UsedAsFrameButton")
            {
                return false;
            }
            else
            {
                return base.ShouldSerializeProperty(dp);
            }
        }
        /// <summary>
        /// Resets the changed content -
        /// only common buttons with a stored base content are changed back to their original state.
        /// </summary>
        public void ResetVariableValue()
        {
            this.m_IsVariableValue = false;
            // Only common buttons with a stored base content are restored; other types keep their
            // current content.
            if (this.m_BaseContent != null && this.Type == TypeButton_Type.TYPE_COMMON)
            {
                this.Content = this.m_BaseContent;
            }
        }
    }
}
