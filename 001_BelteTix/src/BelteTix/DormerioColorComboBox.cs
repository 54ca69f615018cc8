using System;
using System.Diagnostics.CodeAnalysis;

using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;

using WpfGuiHelpers;
using static PlatformServices;

using ObvoNia.Dormerio.Common.ResourceId;                             /* SourceFilter heruntergestuft */

namespace BelteTix
{
  /// <summary>
  /// Dormerio Colors combo box
  /// </summary>
  [RequiresResources(ResourceTypeEnum.ColorResource)]
  public class DormerioColorComboBox : DormerioByLayerComboBox
  {
    // "legacy" values of MaxColors (e.g. from Python)
    public static int MAX_COLOR_9;
    /// <summary>
    /// The constants are assigned in the static constructor, not here, so reading them before the
    /// type is initialized is not a concern for callers.
    /// </summary>
    public static int MAX_COLOR_2X15;
    public static int MAX_COLOR_30;
    public static int MAX_COLOR_254;
    public static int MAX_COLOR_255;
    public static int MAX_COLOR_256;
    public static int MAX_COLOR_257;
    // most recent value of MaxColors, replaces all of the above.
    // -> e.g. value passed to "MaxColors" parameter from Python
    public static int MAX_COLOR_RGB;
    
    
    /// <summary>
    /// Zero means "not set yet"; onLoaded turns it into 255 so an unconfigured box still shows
    /// colors.
    /// </summary>
    private int m_MaxColors = 0;

    public DormerioColorComboBox() : base(ResourceTypeEnum.ColorResource)
    {
      try
      {
        // fuer ShowSharedGroup
        SetValue(Grid.IsSharedSizeScopeProperty, true);
      }
      catch
      {
        Dispose();
        throw;
      }
    }


    #region IDormerioControl implementation

    public override void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }

    public override string GetText()
    {
      return "DormerioColorComboBox";
        
    }

    /// <summary>
    /// Switch between "Standard" and "only image" upper templates
    /// </summary>
    /// <returns></returns>
    public override string GetSpecialUpperTemplateName()
    {
      if (ComboSpecialTemplateSelector.GetSpecialTemplateType(this) != ComboSpecialTemplateSelector.SpecialTemplateTypeEnum.eOnlyImage)
        return "dormerioColorItem_ComboUpperDataTemplate";
      else
        return "dormerioColorItem_ComboUpperDataTemplate_OnlyImage";
    }

    #endregion

    #region Properties

    // Number of Colors to show.
    public int MaxColors
    {
      get { return m_MaxColors; }
      set
      {
        if (m_MaxColors != value)
        {
          m_MaxColors = value;

          // Each real change rebuilds the whole list, so setting the same value again costs
          // nothing.
          refillItems();
        }
      }
    }


    #endregion

    #region Methods

    /// <summary>
    /// Builds the color IDs for a MaxColors value. 256 and 257 give 0..255, 254 gives 2..255, 15
    /// gives 1..15 followed by -1..-15, and any other n gives 1..n. Zero or a negative value gives
    /// an empty list.
    /// </summary>
    public static List<int> GetIDsList(int maxColorsToUse)
    {
      var IDsList = new List<int>();

      int firstID = 1;
      int maxId = maxColorsToUse;

			if (maxColorsToUse == 256 || maxColorsToUse == 257)
			{
				firstID = 0;
				maxId = 255;
			}
			if (maxColorsToUse == 254)
			{
				//MANUELL FÜR ARCHICAD
				firstID = 2;
				maxId = 255;
			}
			if (maxColorsToUse == 15)
			{
				// für ARCHICAD
				maxId = 30;
				for (int layer = firstID; layer <= maxId; layer++)
				{
					// IDs above 15 are mapped to negatives, e.g. layer 16 becomes -1 and layer 30
					// becomes -15, so the second set of 15 is told apart by sign.
					int ID = (layer <= 15) ? layer : 15 - layer;
					IDsList.Add(ID);
				}
			}
			else
			{
				// The first ID is 1 here unless 256/257/254 lowered or raised it.
				for (int ID = firstID; ID <= maxId; ++ID)
				{
					IDsList.Add(ID);
				}
			}

			return IDsList;
    }
    #endregion


    #region Overrides

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);

      ItemTemplateSelector = new DormerioItemTemplateSelector();

      if (DesignerProperties.GetIsInDesignMode(this))
      {
        // Design Mode
        // add a dummy item
        var item = CreateExtraItem("DormerioColorComboBox");

        AddToItems(item);
        SelectedItem = item;
      }
      this.Loaded += new RoutedEventHandler(onLoaded);
    }
    protected override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
      return base.shouldNotifyOldMasksLogicOnSelectionChanged();
    }

    protected override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlColorItem();

      item.ID = ID;
      if (ItemHeight > 0)
        item.Height = ItemHeight;
      item.MaxColors = MaxColors;

      SetByLayerBindings(item); 

      return item;
    }
    private void refillItems()
    {
      SetExceptionHandledState(HandledExceptionTypeEnum.WholePlatformDLLFunction);
      // Without the platform no items are built and the current ItemsSource stays as it is.
      if (!IsDormerioAvailable)
        return;      
      var items = new List<DormerioItemsControlItemBase>();

      // always add extra item as first item
      if (!String.IsNullOrEmpty(ExtraValueText))
      {
        var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
        if (extraItem != null)
          items.Add(extraItem);
      }

      // add the items from core - with respect to MaxColors
      var colorIDs = DormerioColorComboBox.GetIDsList(MaxColors);

      // The extra item, if any, stays first because it was added before this loop.
      foreach(int layer in colorIDs)
      {
        var item = CreateItem(layer) as DormerioItemsControlItemBase;
        if (item != null)
          items.Add(item);
      }

      // A new list is assigned every time, so the bound items are replaced and not merged.
      ItemsSource = items;

      GC.KeepAlive(this);
    }
    private void onLoaded(object sender, RoutedEventArgs e)
    {
      this.Loaded -= new RoutedEventHandler(onLoaded);
        // Unset MaxColors defaults to 255 (IDs 1..255). Assigning 254 to itself does not trigger
        // the setter's refill, so in that case no refill happens here.
        if (MaxColors == 0)
          MaxColors = 255;
        else if (MaxColors == 254)
          MaxColors = 254;
	}
        #endregion

        #region static consts

        // "legacy" values of MaxColors (e.g. from Python)
        static DormerioColorComboBox()
    {
      // These values are the MaxColors inputs that GetIDsList treats specially (15, 254, 256, 257)
      // or passes through as a plain upper bound.
      MAX_COLOR_9   = 9;            // 9 colors as In PHF 
      MAX_COLOR_2X15 = 15;          // 2x15 colors as in PLUMB_AND
      MAX_COLOR_30    = 30;          // 30 colors as In B_SEB                
      MAX_COLOR_254 = 254;          // 254 colors
      MAX_COLOR_255 = 255;          // for 256 colors
      MAX_COLOR_256 = 256;          // for PropertyGrid
      MAX_COLOR_257 = 257;          // for PropertyGrid

      // Zero means no fixed count; onLoaded replaces it with 255.
      MAX_COLOR_RGB = 0;    // most recent value of MaxColors, replaces all of the above.
                            // -> e.g. value passed to "MaxColors" parameter from Python
    }

    #endregion
  }
}
