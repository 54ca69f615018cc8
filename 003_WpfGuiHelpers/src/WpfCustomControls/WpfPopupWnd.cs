/*
 * A WPF toolbar control whose buttons, direction popup and combo boxes for display scale, view
 * type, sections and layouts turn user actions into StatusChanged events carrying a ToggleButton,
 * a ButtonStatus and sometimes a value. The host pushes state back through the public Set… and
 * Init… methods, which use guard flags so the change is not reported back to it. A static
 * DisplayScales repository holds one sorted, XML-persisted scale list shared by every instance's
 * scale combo. It merges scales from the file, a built-in stock list and strings from the host.
 * View types live in a ViewTypeCollection whose items' Position is renumbered to match their
 * index, and an optional add-new entry at index 0 shifts combo indexes against the ordinals
 * reported to listeners. Icons and tooltips are built on Loaded, and a DispatcherTimer checks
 * every 500 ms whether the direction popup can close after the mouse leaves.
 */
using ObvoNia.MVVM;
using Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Timers;
using System.ComponentModel;
using ObvoNia_DataGeneral_NET;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.IO;
using WpfGuiHelpers;
using WpfGuiHelpers.Behaviors;

#nullable disable warnings 
#pragma warning disable CS1591

namespace WpfCustomControls
{
// derived class constructor and components may not be static
#pragma warning disable CS8618
  public partial class WpfPopupWnd : UserControl
  {
    /// <summary>
    /// Registered integer dependency property with a default of 0, wrapped by the
    /// PopupHeightConstraint CLR property further down.
    /// </summary>
    public static readonly DependencyProperty PopupHeightConstraintProperty = DependencyProperty.Register
                    ("PopupHeightConstraint", typeof(int), typeof(WpfPopupWnd), new UIPropertyMetadata(0));
    #region Display scale combo
    /// <summary>
    /// Static, so every WpfPopupWnd shares one DisplayScales instance: all scale combos bind the
    /// same ScaleCollection, and a scale added or removed through one control appears in every
    /// other one and in the shared XML file.
    /// </summary>
    static private DisplayScales ScalesRepo = new DisplayScales();

    /// <summary>
    /// Collection of scales. Intended to store a scale base and descendant scales.
    /// </summary>
    public class DisplayScales
    {
      /// <summary>
      /// Path of the XML file. It is set by the first Init call that finds it empty, and every
      /// later AddScale and RemoveScale rewrites that file.
      /// </summary>
      private string m_XmlFile;
      // Default collection, descendents are added in code
      private ScaleCollection m_ScaleCollection = new ScaleCollection();
      /// <summary>
      /// Lazy cache of the built-in scales, filled on the first stockScalesCollection call and
      /// reused by every later Init.
      /// </summary>
      private ScaleCollection m_StockScalesCollection = new ScaleCollection();

      public DisplayScales()
      {
      }

      /// <summary>
      /// Bind scales as items source.
      /// </summary>
      /// <param name="target">Control that requires scales as items source.</param>
      public virtual void BindAsItemsSource(ItemsControl target)
      {
        // Hands out the live collection rather than a copy, so later AddScale and RemoveScale
        // calls reach the bound control through ObservableCollection notifications.
        target.ItemsSource = m_ScaleCollection;
      }

      /// <summary>
      /// Merges three sources in a fixed order: the XML file (only while m_XmlFile is still empty,
      /// so only once), then the stock scales, then the host strings. AddScale ignores values
      /// already present, so the first source to supply a value wins; a file entry equal to a stock
      /// value keeps its stored IsDeletable flag. Repeated calls run the stock and host loops
      /// again, which only adds values not yet present.
      /// </summary>
      public virtual void Init(string xmlFileToMerge, List<string> stwScalesToMerge)
      {
        if (string.IsNullOrEmpty(m_XmlFile))
        {
          m_XmlFile = xmlFileToMerge;
          var loadedScales = loadFromFile(m_XmlFile);
          foreach (var item in loadedScales)
          {
            AddScale(item);
          }
        }        
        
        // Stock scales are created with IsDeletable false, so they stay undeletable unless the
        // file already supplied the same value as deletable.
        foreach (var item in this.stockScalesCollection()) AddScale(item); 

        if (stwScalesToMerge != null)
        {
          foreach (var item in stwScalesToMerge)
          {
            double value = 0.0;
            // Host strings are parsed with the invariant culture and NumberStyles.Any, so "2.5"
            // gives 2.5 and "2,5" gives 25 because the comma is read as a thousands separator.
            // Unparsable entries are skipped silently, and parsed values are added as deletable.
            if (double.TryParse(item, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out value)) AddScale(new Scale(value, true));
          }
        }
      }

      /// <summary>
      /// Add a scale if not already present. Keep the collection sorted and update file.
      /// </summary>
      /// <param name="scale">Item to add.</param>
      public virtual void AddScale(Scale scale)
      {
        // Duplicates are found by Contains. Contains uses Scale's IEquatable Equals and therefore
        // compares only the rounded ScaleValue. A new Scale(100, true) therefore counts as already
        // present when the stock 100 exists, and nothing changes.
        if (!m_ScaleCollection.Contains(scale))
        {
          m_ScaleCollection.Add(scale);

          // Sorts ascending by value by emptying the collection and re-adding an ordered snapshot,
          // so the same instance stays bound while observers see a run of remove and add
          // notifications. Example: adding 75 to [50, 100] yields [50, 75, 100].
          var orderedCollection = m_ScaleCollection.OrderBy(s => s.ScaleValue).ToList();
          while (m_ScaleCollection.Count > 0) m_ScaleCollection.RemoveAt(0);
          foreach (var item in orderedCollection) m_ScaleCollection.Add(item);

          // The whole collection is written back after each successful add; during Init that means
          // one file write per newly added scale.
          storeToFile(m_XmlFile);
        }
      }

      /// <summary>
      /// Remove a scale if present. Update file.
      /// </summary>
      /// <param name="scale">Item to remove.</param>
      public virtual void RemoveScale(Scale scale)
      {
        // Removal also matches by value, so any Scale with the same rounded value removes the
        // stored item; a value not present leaves both the collection and the file untouched.
        if (!m_ScaleCollection.Contains(scale))
          return;
        m_ScaleCollection.Remove(scale);
        storeToFile(m_XmlFile);
      }

      /// <summary>
      /// Get scale at position index.
      /// </summary>
      /// <param name="index">Position index.</param>
      /// <returns>Scale at position index.</returns>
      public virtual Scale GetAt(int index)
      {
        // ElementAtOrDefault returns null for an index outside the collection, including -1.
        return m_ScaleCollection.ElementAtOrDefault(index);
      }

      /// <summary>
      /// Get index for a scale.
      /// </summary>
      /// <param name="addedScale">Scale</param>
      /// <returns>Position index.</returns>
      public virtual int IndexOf(Scale addedScale)
      {
        return m_ScaleCollection.IndexOf(addedScale);
      }

      /// <summary>
      /// Always same scales to always expect.
      /// The scales need to be sorted in a strictly ascending order so the order on screen looks consistent.
      /// </summary>
      /// <returns>Scales.</returns>
      protected virtual ScaleCollection stockScalesCollection()
      {
        // The values are added in ascending order to match the sorted list, and the Count check
        // builds them only once per DisplayScales instance.
        if (m_StockScalesCollection.Count == 0)
        {
          // Basis
          m_StockScalesCollection.Add(new Scale(1, false));
          m_StockScalesCollection.Add(new Scale(5, false));
          m_StockScalesCollection.Add(new Scale(10, false));
          m_StockScalesCollection.Add(new Scale(20, false));
          m_StockScalesCollection.Add(new Scale(25, false));
          // Descendents
          m_StockScalesCollection.Add(new Scale(50, false));
          m_StockScalesCollection.Add(new Scale(100, false));
          m_StockScalesCollection.Add(new Scale(200, false));
          m_StockScalesCollection.Add(new Scale(500, false));
          m_StockScalesCollection.Add(new Scale(1000, false));
          m_StockScalesCollection.Add(new Scale(2000, false));
          m_StockScalesCollection.Add(new Scale(5000, false));
          m_StockScalesCollection.Add(new Scale(10000, false));
          m_StockScalesCollection.Add(new Scale(25000, false));
        }

        return m_StockScalesCollection;
      }

      /// <summary>
      /// Load from path.
      /// If any error occurs an empty collection is returned.
      /// </summary>
      /// <returns>Loaded scales.</returns>
      private ScaleCollection loadFromFile(string path)
      {
        // Only IOException is swallowed here. A null deserialization result is also replaced by an
        // empty collection, so Init can iterate without checks. Exceptions of other types pass to
        // the caller.
        ScaleCollection loadedScales = null;
        try
        {
          loadedScales = deserialize(path);
        }
        catch (IOException)
        {
        }

        // trap any load error
        if (loadedScales == null)
          loadedScales = new ScaleCollection();

        return loadedScales;
      }

      /// <summary>
      /// Store to path.
      /// All IO exceptions are caught.
      /// </summary>
      /// <param name="path">Xml file path.</param>
      private void storeToFile(string path)
      {
        // Writes are best effort: an IOException is dropped, and the in-memory list is then the
        // only updated copy.
        if (m_ScaleCollection == null) return;

        try
        {
          serialize(path, m_ScaleCollection);
        }
        catch (IOException)
        {
        }
      }

      /// <summary>
      /// Protected virtual, so a derived DisplayScales can replace the file access; loadFromFile
      /// and storeToFile reach the file only through these two methods.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected virtual ScaleCollection deserialize(string path)
      {
        return ObvoNia_UtilityGeneralNET.XmlSerializer.Deserialize<ScaleCollection>(path, FileAccess.Read);
      }

      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected virtual void serialize(string path, ScaleCollection scales)
      {
        ObvoNia_UtilityGeneralNET.XmlSerializer.Serialize(path, scales);
      }
    }


    /// <summary>
    /// Collection of scales.
    /// Scales will be serialized to Xml.
    /// </summary>
    [Serializable]
    public class ScaleCollection : ObservableCollection<Scale>
    {
      public ScaleCollection()
      {
      }
    }

    /// <summary>
    /// Scale. May be a regular one
    /// or a user defined one that can be registered, displayed and removed as required.
    /// Note that ToString is overriden and will make the View use the *ScaleString* property!
    /// </summary>
    [Serializable]
    public class Scale : IEquatable<Scale>
    {

      /// <summary>
      /// Private parameterless constructor; all other code uses the value constructor, which is the
      /// one that rounds.
      /// </summary>
      private Scale()
      {
      }

      public Scale(double scale, bool isDeletable)
      {
        // Rounds to two decimals so that equality, sorting and display agree: 33.333 becomes
        // 33.33, and a later Scale(33.331, true) counts as the same scale.
        ScaleValue = Math.Round(scale , 2);
        IsDeletable = isDeletable;
      }

      #region Public Properties
      public double ScaleValue { get; set; }
      public bool IsDeletable { get; set; }
      /// <summary>
      /// Formats with two decimals in the current culture, so 100 shows as "100.00" or "100,00".
      /// ToString returns this text, so the combo shows it for each item.
      /// </summary>
      public string ScaleString { get { return ScaleValue.ToString("F2"); } }
      #endregion

      public override string ToString()
      {
        return ScaleString;
      }

      public bool Equals(Scale other)
      {
        // Equality is by value only and ignores IsDeletable, which is how a user scale and a stock
        // scale of the same value count as duplicates; other must not be null.
        return ScaleValue.Equals(other.ScaleValue);
      }
    }
    #endregion

    /// <summary>
    /// Host callbacks that return keyboard shortcut text for a direction status or a toolbar
    /// button. InitButton, InitDirectionButton and the two Set…Tooltip methods append that text to
    /// tooltips.
    /// </summary>
    public delegate string KeyShortcutDelegateForButtonStatus(ButtonStatus buttonStatus);
    public delegate string KeyShortcutDelegateForButtonType(ToggleButton buttonType);

    #region View types combo
    /// <summary>
    /// Set around programmatic changes to the view type list or selection, so ViewTypeChanged
    /// returns at once instead of reporting them through StatusChanged.
    /// </summary>
    private bool m_bIgnoreViewTypeChanged = false;
    private SectionSelector m_SectionSelector = null;
    /// <summary>
    /// Unified access to section selector control behavior.
    /// </summary>
    public SectionSelector SectionSelector
    {
      get
      {
        // Created on first access with this control as owner; WpfPopupWnd_Loaded attaches it to
        // SectionsComboBox the first time it finds it uninitialized.
        if (m_SectionSelector == null)
          m_SectionSelector = new SectionSelector(this);

        return m_SectionSelector;
      }
      private set
      {
        m_SectionSelector = value;
      }
    }

    public KeyShortcutDelegateForButtonType KeyShortcutCallbackForButtonType { get; set; }
    public KeyShortcutDelegateForButtonStatus KeyShortcutCallbackForButtonStatus { get; set; }

    /// <summary>
    /// Read only in WpfPopupWnd_Loaded, so it must be set before the control loads for the view
    /// type combo to receive its help base and help ID.
    /// </summary>
    public bool PlanPlotMode
    {
      get;
      set;
    }

    public int PopupHeightConstraint
    {
      get { return (int)GetValue(PopupHeightConstraintProperty); }
      set { SetValue(PopupHeightConstraintProperty, value); }
    }

    /// <summary>
    /// Replaced by InitRenderTypes. The setter does not rebind the combo, so code that assigns a
    /// new collection must also set ViewTypeCombo.ItemsSource, as InitRenderTypes does.
    /// </summary>
    private ViewTypeCollection m_ViewTypes = null;

    /// <summary>
    /// Collection of available RenderType that can be deleted, added or modified.
    /// </summary>
    public ViewTypeCollection ViewTypes
    {
      get
      {
        return m_ViewTypes;
      }

      set
      {
        m_ViewTypes = value;
      }
    }

    /// <summary>
    /// Collection of ViewType that keeps the item positions up to date.
    /// </summary>
    public class ViewTypeCollection : ObservableCollection<ViewType>
    {
      public ViewTypeCollection()
      {
      }

      /// <summary>
      /// Calls the base first so bound views update, then renumbers every item so Position equals
      /// its index. Example: removing the item at 1 from [A, B, C] leaves A at 0 and C at 1.
      /// Position raises no change notification. RemoveViewType and the ordinal conversions rely on
      /// this Position-equals-index rule.
      /// </summary>
      protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
      {
        base.OnCollectionChanged(e);
        for (int i = 0; i < this.Count; i++)
        {
          this[i].Position = i;
        }
      }
      
      /// <summary>
      /// Compares this collection with another one using specified IEqualityComparer.
      /// </summary>
      /// <param name="other">other collection to compare this to.</param>
      public bool HasDifferentElements(ViewTypeCollection other)
      {
        // Returns true when other is null or when the sequences differ in count or at any index in
        // name, flags or position; order matters, so the same items rearranged count as different.
        if (other == null)
          return true;

        var comparer = new ViewTypeComparer();
        return !(other as IEnumerable<ViewType>).SequenceEqual((IEnumerable<ViewType>)this, comparer);
      }

      /// <summary>
      /// Specifies the method that will be used to compare two ViewType objects.
      /// </summary>
      private class ViewTypeComparer: IEqualityComparer<ViewType>
      {
        public bool Equals(ViewType x, ViewType y)
        {
          // Compares every field the combo shows or acts on, Position included.
          return (x.Name == y.Name) &&
              (x.IsAddNewItem == y.IsAddNewItem) &&
              (x.IsDeletable == y.IsDeletable) &&
              (x.IsEnabled == y.IsEnabled) &&
              (x.IsModifiable == y.IsModifiable) &&
              (x.Position == y.Position);
        }

        public int GetHashCode(ViewType obj)
        {
          // Hashes only the name, which is consistent with Equals because items that compare equal
          // share a name.
          return obj.Name.GetHashCode();
        }
      }
    }

    /// <summary>
    /// List item that implements INotifyPropertyChanged functionality.
    /// </summary>
    [Serializable]
    public class ViewType : ObservableBase
    {
      private string m_Name;
      private int m_Position;
      private bool m_IsDeletable;
      private bool m_IsModifiable;
      private bool m_IsAddNewItem;
      private bool m_IsEnabled;

      // Need a parameterless constructor to serialize
      public ViewType()
      {
        // Defaults match a view type that is not deletable, not modifiable, not the add-new entry
        // and enabled, with Name left null and Position 0 until a ViewTypeCollection renumbers it.
        Position = 0;
        IsDeletable = false;
        IsModifiable = false;
        IsAddNewItem = false;
        IsEnabled = true;
      }

      public ViewType(string name, bool isDeletable, bool isModifiable, bool isAddNewItem, bool isEnabled)
      {
        Name = name;
        Position = 0;
        IsDeletable = isDeletable;
        IsModifiable = isModifiable;
        IsAddNewItem = isAddNewItem;
        IsEnabled = isEnabled;
      }

      /// <summary>
      /// Only IsDeletable and IsEnabled call NotifyPropertyChanged; Name, Position, IsModifiable
      /// and IsAddNewItem change without notification.
      /// </summary>
      public string Name
      {
        get { return m_Name; }
        set { m_Name = value; }
      }
      public int Position
      {
        get { return m_Position; }
        set { m_Position = value; }
      }
      public bool IsDeletable
      {
        get { return m_IsDeletable; }
        set {
          m_IsDeletable = value;
          NotifyPropertyChanged("IsDeletable");
        }
      }
      public bool IsModifiable
      {
        get { return m_IsModifiable; }
        set { m_IsModifiable = value; }
      }
      public bool IsAddNewItem
      {
        get { return m_IsAddNewItem; }
        set { m_IsAddNewItem = value; }
      }

      public override string ToString()
      {
        return Name;
      }

      public bool IsEnabled
      {
        get { return m_IsEnabled; }
        set {
          m_IsEnabled = value;
          NotifyPropertyChanged("IsEnabled");
        }
      }
    }
    #endregion
    
    #region Layout Controls
    /// <summary>
    /// One entry of the layout combo, built by InitLayouts from an "ID name" string; ID and
    /// LayoutName raise property-changed notifications through the Bindable base.
    /// </summary>
    public class LayoutData : Bindable
    {
      public LayoutData(int id, string layoutName)
      {
        ID = id;
        // An empty name is stored as null; layoutName itself must not be null because Length is
        // read first.
        if (layoutName.Length == 0)
          LayoutName = null;
        else
          LayoutName = layoutName;
      }
      private int _ID;
      public int ID
      {
        get { return _ID; }
        set
        {
          _ID = value;
          OnPropertyChanged("ID");
        }
      }
      private string _LayoutName;
      public string LayoutName
      {
        get { return _LayoutName; }
        set
        {
          _LayoutName = value;
          OnPropertyChanged("LayoutName");
        }
      }
      public override string ToString()
      {
        // Shows the ID and the name separated by two spaces, for example "3  Plan"; a null name
        // leaves "3  ".
        return ID.ToString() + "  " + LayoutName;
      }
    }
    /// <summary>
    /// Layouts in the order InitLayouts received them; the field is readonly, so InitLayouts clears
    /// and refills this one instance.
    /// </summary>
    private readonly ObservableCollection<LayoutData> LayoutCollection;
    /// <summary>
    /// Index into LayoutCollection of the current layout. It is kept in step with
    /// LayoutsCombo.SelectedIndex and the one-based "n/count" text. SetLayoutValues reads it to
    /// enable or disable the previous and next buttons.
    /// </summary>
    private int m_dividingIndex;
    /// <summary>
    /// ID of the layout most recently chosen through the navigation handlers; InitLayouts resets it
    /// to -1.
    /// </summary>
    private int m_sentID;
    #endregion
    /// <summary>
    /// Drives the delayed closing of the direction popup. It is started on mouse leave and when the
    /// popup opens, subscribed in Loaded and unsubscribed in Unloaded.
    /// </summary>
    private System.Windows.Threading.DispatcherTimer popupCloseTimer;
    /// <summary>
    /// True while SetDisplayScale writes to the combo, so DisplayScaleChanged does not report a
    /// host value back as a user selection.
    /// </summary>
    private bool ValueIsBeingSet;
    /// <summary>
    /// Set while a combo drop-down is open, and DisplayScaleChanged ignores selections while it is
    /// set. A mouse press on the scale combo, Return, or a closing drop-down clears it.
    /// </summary>
    private bool IsInSearchMode;
    /// <summary>
    /// Last scale text that was selected or pushed by the host; Escape in the scale combo restores
    /// it.
    /// </summary>
    private string LastSetStringValue;
    private PopupPosition m_PopupPlacement;

    /// <summary>
    /// Gap in device-independent pixels between the direction button and its popup, used by every
    /// placement callback.
    /// </summary>
    private static readonly int DirectionPopupCosmeticOffset = 2;

    #region Button images members
    /// <summary>
    /// Icons created once per instance in InitToolbarButtons and reused on later loads.
    /// </summary>
    Image CenterSymbol;
    Image ZoomSymbol;
    Image RefreshSymbol;
    Image NavigationModeSymbol;
    Image FlyModeSymbol;
    Image PreviousViewSymbol;
    Image NextViewSymbol;
    Image FreeProjectionSymbol;
    Image PerspectiveButtonOnOffSymbol;
    Image SelectElementViewSymbol;
    Image ViewListSymbol;
    Image SectionSymbol;
    Image AlwaysOnTopUpSymbol;
    Image AlwaysOnTopDownSymbol;
    Image RotateSymbol;
    Image NextLayoutSymbol;
    Image PreviousLayoutSymbol;
    Image DocumentFilterSymbol;
    #endregion
    
    /// <summary>
    /// Constructor.
    /// </summary>
    public WpfPopupWnd()
    {
      // Initialize all visible GUI elements
      m_bIgnoreViewTypeChanged = false;
      // The visibility and enabled flags are dependency properties on this control, so they can be
      // set before InitializeComponent; everything that touches named elements comes after it.
      DirectionVisible = true;
      CenterVisible = true;
      ZoomVisible = true;
      RefreshVisible = false;
      NavigationModeVisible = true;
      FlyModeVisible = true;
      PreviousViewVisible = true;
      NextViewVisible = true;
      DisplayScaleVisible = true;
      ViewTypeVisible = true;
      FreeProjectionPaletteVisible = true;
      PerspectiveButtonVisible = true;
      SelectElementViewVisible = true;
      ViewListPaletteVisible = true;
      AlwaysOnTopVisible = true;
      RotateVisible = true;
      SectionButtonVisible = false;
      LayoutGroupVisible = false;
      RightCustomPanelVisible = false;
      DocumentFilterVisible = true;

      // Initialize all enabled GUI elements
      DirectionEnabled = true;
      CenterEnabled = true;
      ZoomEnabled = true;
      RefreshEnabled = true;
      NavigationModeEnabled = true;
      FlyModeEnabled = true;
      PreviousViewEnabled = true;
      NextViewEnabled = true;
      DisplayScaleEnabled = true;
      ViewTypeEnabled = true;
      FreeProjectionPaletteEnabled = true;
      PerspectiveButtonEnabled = true;
      SelectElementViewEnabled = true;
      ViewListPaletteEnabled = true;
      AlwaysOnTopEnabled = true;
      RotateEnabled = true;
      SectionButtonEnabled = true;
      NextLayoutButtonEnabled = true;
      PreviousLayoutButtonEnabled = true;
      DocumentFilterEnabled = true;

      ShowShortcutsInTooltips = true;

      // Initialize Popup
      this.InitializeComponent();
      // Loaded and Unloaded pair up the timer subscription; MouseLeave starts the close check for
      // the direction popup.
      this.Loaded += WpfPopupWnd_Loaded;
      this.Unloaded += WpfPopupWnd_Unloaded;
      this.MouseLeave += WpfPopupWnd_MouseLeave;

      // Goes through the PopupPlacement setter, which installs the direction popup placement and
      // the combo drop-down directions, so it needs the elements created by InitializeComponent.
      PopupPlacement = PopupPosition.TopLeft;

      // These selections are set before the item sources below are bound; the scale combo receives
      // its items only from BindAsItemsSource.
      this.ViewTypeCombo.SelectedIndex = 0;
      this.DisplayScaleCombo.SelectedIndex = 6;

      // A DispatcherTimer ticks on the UI thread, so PopupTimerTick can read and change popup
      // state directly. BindAsItemsSource, a few lines on, gives the scale combo the shared static
      // scale list.
      popupCloseTimer = new System.Windows.Threading.DispatcherTimer();
      ValueIsBeingSet = false;
      IsInSearchMode = false;

      // Setup custom scales as resource
      ScalesRepo.BindAsItemsSource(this.DisplayScaleCombo);

      // Initializes a collection with the default ViewTypes
      this.ViewTypes = new ViewTypeCollection();
      // The combo is bound to this collection instance; InitRenderTypes replaces the collection
      // and the binding together.
      this.ViewTypeCombo.ItemsSource = this.ViewTypes;

      this.LayoutCollection = new ObservableCollection<LayoutData>();
    }

    /// <summary>
    /// Returns the right custom panel.
    /// </summary>
    /// <returns>The right custom panel.</returns>
    public StackPanel GetRightCustomPanel()
    {
      // Returns the panel element itself, so the host can add its own children to it.
      return this.RightCustomPanel;
    }

    /// <summary>
    /// Set the close icon (a cross) as a vector icon on the combobox items
    /// </summary>
    /// <param name="sender">ref to label calling this event</param>
    /// <param name="e">ignored</param>
    private void ComboItemXImageLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // Runs when the delete label of a combo item template loads and puts a 13 by 13 pixel icon
      // into it; a sender that is not a Label is ignored.
      Label label = sender as Label;
      if (label == null) return;
      Image icon = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_KON_LOESCH);
      icon.Height = 13;
      icon.Width = 13;
      label.Content = icon;
    }

    /// <summary>
    /// Set the edit icon (a xml-icon+pencil) a vector icon on the combobox items
    /// </summary>
    /// <param name="sender">ref to label calling this event</param>
    /// <param name="e">ignored</param>
    private void ComboItemEImageLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // Same pattern as ComboItemXImageLoaded, with the edit icon.
      Label label = sender as Label;
      if (label == null) return;

      Image icon = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_EDIT);
      icon.Height = 13;
      icon.Width = 13;
      label.Content = icon;
    }

    /// <summary>
    /// Set the section icon (should be reverse active section icon) a vector icon on the section combobox items
    /// </summary>
    /// <param name="sender">ref to label calling this event</param>
    /// <param name="e">ignored</param>
    private void SectionComboItemIconLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // Same pattern again, with the section icon, for items of the sections combo.
      Label label = sender as Label;
      if (label == null) return;

      Image icon = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_SCHNITT);
      icon.Height = 13;
      icon.Width = 13;
      label.Content = icon;
    }
    #region ComboBox handlers

    public void InitScales(List<string> stwScalesToMerge)
    {
      // Builds the scales file path from the standard path plus an Xml subfolder. Only the first
      // Init on the shared repository loads that file; later calls only merge the stock list and
      // stwScalesToMerge.
      ScalesRepo.Init(Dormebex.Interfaces.ObvoNia_FileAccess.GetSTDPath() + @"Xml\DormerioScales.xml", stwScalesToMerge);
    }

    private void RemoveViewType(int position)
    {
      // position is a collection index; it equals each item's Position because ViewTypeCollection
      // renumbers after every change.
      this.ViewTypes.RemoveAt(position);
    }

    /// <summary>
    /// Used only at initialization time.
    /// </summary>
    /// <param name="viewTypeCollection">Items to add.</param>
    public void InitRenderTypes(ViewTypeCollection viewTypeCollection)
    {
      // Called on the incoming collection with the current one as other, so an identical list
      // leaves the existing collection and combo untouched. Otherwise the guard keeps
      // ViewTypeChanged from reporting the selection change caused by swapping ItemsSource.
      if (viewTypeCollection.HasDifferentElements(this.ViewTypes))
      {
        m_bIgnoreViewTypeChanged = true;
        this.ViewTypes = viewTypeCollection;
        this.ViewTypeCombo.ItemsSource = this.ViewTypes;
        m_bIgnoreViewTypeChanged = false;
      }
    }

    public void InitLayouts(string[] layouts)
    {
      // Expects layouts[0] to hold the ID of the current layout and each following entry to read
      // "ID name" with a space after the number. int.Parse and Substring throw on anything else.
      // Example: ["7", "5 Ground", "7 Upper"] gives two entries, current index 1 and the text
      // "2/2".
      LayoutCollection.Clear();
      m_sentID = -1;
      // Fewer than three strings means at most one layout after the leading ID, so the layout
      // group is hidden.
      if (layouts.Count() < 3)
        LayoutGroupVisible = false;
      else
        LayoutGroupVisible = true;
      if (layouts.Count() > 0)
      {
        // skip the element 0, continue with the layouts
        for (int ii = 1; ii < layouts.Count(); ii++)
        {
          // Only the first space separates the ID from the name, and the rest of the string,
          // trimmed, is the name: "12 North wing" gives ID 12 and "North wing".
          int firstSpaceOccurence = layouts[ii].IndexOf(" ");
          int idLetsSee = int.Parse(layouts[ii].Substring(0, firstSpaceOccurence));
          LayoutCollection.Add(new LayoutData(idLetsSee, layouts[ii].Substring(firstSpaceOccurence + 1).Trim()));
        }
        m_dividingIndex = 0;
        // Counts entries until the one whose ID equals layouts[0]. When no entry matches, the
        // count ends equal to Count and the range check below resets the index to 0.
        foreach (var value in LayoutCollection)
          if (value.ID == int.Parse(layouts[0]))
            break;
          else
            m_dividingIndex++;
        if (m_dividingIndex < 0 || m_dividingIndex >= LayoutCollection.Count)
          m_dividingIndex = 0;
        // Shows the position one-based against the total, e.g. "2/5" for index 1 of five layouts.
        CurrentLayoutText.Text = (m_dividingIndex + 1).ToString() + "/" + LayoutCollection.Count.ToString();
        // ItemsSource is assigned after the collection is filled, then the current index is
        // selected and the navigation buttons are set from it.
        LayoutsCombo.ItemsSource = LayoutCollection;
        LayoutsCombo.SelectedIndex = m_dividingIndex;
        SetLayoutValues();
      }
    }

    private void SetLayoutValues()
    {
      // get the next and previous buttons in order (in case the current layout is the first
      // or the last layout, the respective buttons has to be disabled)
      // by default first layout enabled
      NextLayoutButton.IsEnabled = true;
      PreviousLayoutButton.IsEnabled = true;
      // Index 0 disables previous and the last index disables next; with a single layout both end
      // up disabled.
      if (m_dividingIndex == 0)
      {
        PreviousLayoutButton.IsEnabled = false;
      }

      if (m_dividingIndex == (LayoutCollection.Count - 1))
      {
        NextLayoutButton.IsEnabled = false;
      }
    }
        #endregion

        #region DataTemplate's ComboBox Items click handlers
    /// <summary>
    /// Remove item and its reference.
    /// </summary>
    /// <param name="sender">Label instance</param>
    /// <param name="e">Button clicked</param>
    public void OnComboItemXMouseUp(object sender, MouseButtonEventArgs e)
    {
      Label label = sender as Label;
      if (label == null) return;

      // The label's DataContext is the Scale of its item template; a label without one is ignored.
      Scale scale = label.DataContext as Scale;
      if (scale == null) return;

      // Removal is by value on the shared repository and rewrites the scales file, so the scale
      // disappears from every instance's combo.
      ScalesRepo.RemoveScale(scale);
    }

    /// <summary>
    /// Remove item from combobox list and select default item.
    /// Only default view types are not deletable.
    /// </summary>
    /// <param name="sender">Label instance</param>
    /// <param name="e">mouse button (ignored)</param>
    public void OnComboItemViewTypeXMouseUp(object sender, MouseButtonEventArgs e)
    {
      // Deletes the view type behind the clicked label by its Position, then tells listeners which
      // ordinal was deleted. Example: with [Add, A, B], deleting B (Position 2) leaves [Add, A]
      // and reports ordinal 1, because the removed item keeps its old Position.
      Label label = sender as Label;
      if (label == null) return;

      ViewType viewType = label.DataContext as ViewType;
      if (viewType == null) return;

      // Next remove and maybe re-adds the default view if no custom view.
      m_bIgnoreViewTypeChanged = true;
      // The guard keeps both the selection change caused by the removal and the fallback selection
      // below from being reported as a view type choice.
      RemoveViewType(viewType.Position);

      // ViewType removed, none selected => select default. [id for default = 0]
      if (ViewTypeCombo.SelectedIndex == -1)
      {
        // Falls back to ordinal 0, which is combo index 1 when the add-new entry is first and 0
        // otherwise.
        ViewTypeCombo.SelectedIndex = viewComboIndexFromViewTypeOrdinal(0);
      }
      m_bIgnoreViewTypeChanged = false;

      // Notify listener through StatusChanged event that it can now delete the Renser Type
      var newArgs = new StatusEventArgs(ToggleButton.DeleteViewType, ButtonStatus.SELECTION, viewTypeOrdinalFromViewComboIndex(viewType.Position));
      if (StatusChanged != null) StatusChanged(this, newArgs);

      // Deferred resize, so an open drop-down shrinks to the remaining items.
      UpdateDropDownHeight(ViewTypeCombo);
    }

    /// <summary>
    /// Edit item.
    /// </summary>
    /// <param name="sender">Label instance</param>
    /// <param name="e">mouse button (ignored)</param>
    public void OnComboItemViewTypeEMouseUp(object sender, MouseButtonEventArgs e)
    {
      Label label = sender as Label;
      if (label == null) return;

      ViewType viewType = label.DataContext as ViewType;
      if (viewType == null) return;

      // Notify listener it can now edit the RenderType
      var newArgs = new StatusEventArgs(ToggleButton.EditViewType, ButtonStatus.SELECTION, viewTypeOrdinalFromViewComboIndex(viewType.Position));
      // Reports the item's ordinal rather than its combo index, using the same shift as deletion.
      if (StatusChanged != null) StatusChanged(this, newArgs);

      // Marked handled so the mouse-up travels no further along its route from the edit label.
      e.Handled = true;
    }

    /// <summary>
    /// Select section if modified on a rising edge.
    /// This is supposed to be triggered only when changing a currently browsed
    /// section red grid. See dedicated event args for detailes.
    /// </summary>
    /// <param name="sender">Label instance</param>
    /// <param name="e">empty</param>
    public void OnSectionComboItemIconMouseUp(object sender, MouseButtonEventArgs e)
    {
      Label label = sender as Label;
      if (label == null) return;

      SectionSelector.SectionDescription section = label.DataContext as SectionSelector.SectionDescription;
      // Only sets this flag on the section description; anything that follows happens inside
      // SectionDescription.
      if (section != null) section.Activation_WithCameraChange = true;
    }
    
    #endregion

    #region Event handlers
    /// <summary>
    /// Single outlet for all user actions. Each raiser checks for subscribers first; most pass this
    /// as sender, and direction popup reports pass DirectionPopup.
    /// </summary>
    public event StatusEventHandler StatusChanged;

    /// <summary>
    /// Window loaded event handler.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="eventArgs"/> instance containing the event data.</param>
    private void WpfPopupWnd_Loaded(object sender, RoutedEventArgs e)
    {
      // Load toolbar button icons
      this.InitToolbarButtons();

      // Subscribed on each load and removed in Unloaded, so a control that is unloaded and loaded
      // again keeps exactly one handler.
      popupCloseTimer.Tick += PopupTimerTick;

      // SectionSelector tracks its own initialized state, so the sections combo is attached only
      // once even if the control loads several times.
      if (!this.SectionSelector.IsInitialized)
      {
        this.SectionSelector.SetControls(this.SectionsComboBox);
      }
    
      // The help base and help ID are applied only when PlanPlotMode was set before loading.
      if (PlanPlotMode)
      {
        WpfGuiHelpers.HelpSupport.SetHelpBase(this.ViewTypeCombo, WpfGuiHelpers.HelpSupport.HelpBase.HID_BASE_COMMAND);
        WpfGuiHelpers.HelpSupport.SetHelpId(this.ViewTypeCombo, 32862);
      }
    }

    /// <summary>
    /// Window Unloaded event handler.
    /// Just remove Tick event and close timer are required to allow
    /// garbage collection.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="eventArgs"/> instance containing the event data.</param>
    private void WpfPopupWnd_Unloaded(object sender, RoutedEventArgs e)
    {
      // Stopping and unsubscribing here balances the subscription made in Loaded.
      popupCloseTimer.Stop();
      popupCloseTimer.Tick -= PopupTimerTick;
    }

    private void WpfPopupWnd_MouseLeave(object sender, MouseEventArgs e)
    {
      // Every mouse leave rearms a 500 ms check; the tick handler decides whether the popup
      // actually closes.
      popupCloseTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
      popupCloseTimer.Start();
    }

    /// <summary>
    /// Popup close timer tick event handler.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">The <see cref="eventArgs"/> instance containing the event data.</param>
    private void PopupTimerTick(object source, EventArgs e)
    {
      popupCloseTimer.Stop();
      // Closes only when the popup is open and the pointer is over neither the popup nor its
      // toggle button. Any other case rearms the timer for another 500 ms check, so the popup
      // stays open as long as the pointer is over it or the button at each tick.
      if (!DirectionPopup.IsMouseOver && DirectionPopup.IsOpen && !DirectionTButton.IsMouseOver)
      {
        DirectionPopup.IsOpen = false;
        var newArgs = new StatusEventArgs(ToggleButton.Direction, ButtonStatus.POPUP_OFF);
        if (StatusChanged != null) StatusChanged(DirectionPopup, newArgs);
      }
      else
      {
        // Same 500 ms interval as on mouse leave and on opening.
        popupCloseTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
        popupCloseTimer.Start();
      }
    }

    private void DirectionTButton_Click(object sender, RoutedEventArgs e)
    {
      // Restarting the timer on open means the popup also closes on its own if the pointer never
      // enters it.
      popupCloseTimer.Stop();
      popupCloseTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
      popupCloseTimer.Start();
      // The toggle is unchecked at once, so it behaves as a push button and the popup's IsOpen
      // carries the only state.
      this.DirectionTButton.IsChecked = false;
      this.DirectionPopup.IsOpen = true;

      var newArgs = new StatusEventArgs(ToggleButton.Direction, ButtonStatus.POPUP_ON);
      if (StatusChanged != null) StatusChanged(DirectionPopup, newArgs);
    }

    private void CenterTButton_Click(object sender, RoutedEventArgs e)
    {
      // Center, previous view, next view and rotate uncheck themselves and always report
      // TOGGLE_ON, so each click is a one-shot command.
      this.CenterTButton.IsChecked = false;
      var newArgs = new StatusEventArgs(ToggleButton.Center, ButtonStatus.TOGGLE_ON);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void ZoomTButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      // Zoom, navigation mode, fly mode, element view, document filter, view list and perspective
      // latch: the IsChecked value after the click picks ON or OFF, and a null IsChecked counts as
      // OFF.
      if (ZoomTButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.Zoom, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.Zoom, ButtonStatus.TOGGLE_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void RefreshButton_Click(object sender, RoutedEventArgs e)
    {
      var newArgs = new StatusEventArgs(ToggleButton.Refresh, ButtonStatus.TOGGLE_ON);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void NavigationModeTButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      if (NavigationModeTButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.NavigationMode, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.NavigationMode, ButtonStatus.TOGGLE_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    /// <summary>
    /// Fly mode button clicked.
    /// </summary>
    /// <param name="sender">Button instance.</param>
    /// <param name="e">Ignored.</param>
    private void FlyModeTButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      if (FlyModeTButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.FlyMode, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.FlyMode, ButtonStatus.TOGGLE_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void PreviousViewTButton_Click(object sender, RoutedEventArgs e)
    {
      this.PreviousViewTButton.IsChecked = false;
      var newArgs = new StatusEventArgs(ToggleButton.PreviousView, ButtonStatus.TOGGLE_ON);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void NextViewTButton_Click(object sender, RoutedEventArgs e)
    {
      this.NextViewTButton.IsChecked = false;
      var newArgs = new StatusEventArgs(ToggleButton.NextView, ButtonStatus.TOGGLE_ON);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void SelectElementViewButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      if (this.SelectElementViewButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.SelectElementView, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.SelectElementView, ButtonStatus.TOGGLE_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    #region handlers DocumentFilter
    private void DocumentFilterButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      if (this.DocumentFilterButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.DocumentFilter, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.DocumentFilter, ButtonStatus.TOGGLE_OFF);

      if (StatusChanged != null) StatusChanged(this, newArgs);
    }
    #endregion


    private void ViewListButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      if (this.ViewListButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.ViewList, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.ViewList, ButtonStatus.TOGGLE_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void FreeProjectionButton_Click(object sender, RoutedEventArgs e)
    {
      this.FreeProjectionButton.IsChecked = false;
      var newArgs = new StatusEventArgs(ToggleButton.FreeProjectionType, ButtonStatus.FREE_PROJECTION_PALETTE);
      // The free projection button also unchecks itself, and it reports FREE_PROJECTION_PALETTE
      // instead of TOGGLE_ON.
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void PerspectiveButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      if (this.PerspectiveButton.IsChecked == true)
        newArgs = new StatusEventArgs(ToggleButton.PerspectiveButtonOnOff, ButtonStatus.TOGGLE_ON);
      else
        newArgs = new StatusEventArgs(ToggleButton.PerspectiveButtonOnOff, ButtonStatus.TOGGLE_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void AlwaysOnTopButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      // Besides reporting the state, swaps between the two cached always-on-top icons to match it,
      // as SetToggleButtonStatus does for host changes.
      if (this.AlwaysOnTopButton.IsChecked == true)
      {
        newArgs = new StatusEventArgs(ToggleButton.AlwaysOnTop, ButtonStatus.TOGGLE_ON);
        this.AlwaysOnTopButton.Content = this.AlwaysOnTopDownSymbol;
      }
      else
      {
        newArgs = new StatusEventArgs(ToggleButton.AlwaysOnTop, ButtonStatus.TOGGLE_OFF);
        this.AlwaysOnTopButton.Content = this.AlwaysOnTopUpSymbol;
      }
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void RotateButton_Click(object sender, RoutedEventArgs e)
    {
      this.RotateButton.IsChecked = false;
      var newArgs = new StatusEventArgs(ToggleButton.Rotate, ButtonStatus.TOGGLE_ON);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    /// <summary>
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DirectionButton_Click(object sender, RoutedEventArgs e)
    {
      StatusEventArgs newArgs;
      // Identifies the clicked direction button by its Name; any other name falls through to
      // PROJ_FREE_VIEW.
      switch ((sender as Button).Name.ToString())
      {
        case "NorthWestButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_NORTH_WEST_VIEW);
          break;
        case "WestButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_WEST_VIEW);
          break;
        case "SouthWestButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_SOUTH_WEST_VIEW);
          break;
        case "NorthButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_NORTH_VIEW);
          break;
        case "GroundButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_GROUND_PLAN);
          break;
        case "SouthButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_SOUTH_VIEW);
          break;
        case "NorthEastButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_NORTH_EAST_VIEW);
          break;
        case "EastButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_EAST_VIEW);
          break;
        case "SouthEastButton":
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.IPROJ_SOUTH_EAST_VIEW);
          break;
        default:
          newArgs = new StatusEventArgs(ToggleButton.Popup, ButtonStatus.PROJ_FREE_VIEW);
          break;
      }
      // Projection and its images are updated before listeners are told, so a handler reading
      // Projection sees the new value.
      this.SetProjection((int)newArgs.Status);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void PreviousLayoutButton_Click(object sender, RoutedEventArgs e)
    {
      // Steps back one layout. At index 0 the lookup below would use -1 and throw; SetLayoutValues
      // prevents this by disabling this button at index 0.
      m_dividingIndex = m_dividingIndex - 1;
      CurrentLayoutText.Text = (m_dividingIndex + 1).ToString() + "/" + LayoutCollection.Count.ToString();
      m_sentID = LayoutCollection[m_dividingIndex].ID;
      // Keeps the combo, the "n/count" text and the button states in step with the new index.
      LayoutsCombo.SelectedIndex = m_dividingIndex;
      SetLayoutValues();
      PreviousLayoutButton.IsChecked = false;
      if (m_sentID == LayoutCollection[m_dividingIndex].ID)
        return;
      var newArgs = new StatusEventArgs(ToggleButton.LayoutGroup, ButtonStatus.TOGGLE_ON, LayoutCollection[m_dividingIndex].ID);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void NextLayoutButton_Click(object sender, RoutedEventArgs e)
    {
      // Steps forward one layout; SetLayoutValues disables this button at the last index, which
      // keeps the lookup below in range.
      m_dividingIndex = m_dividingIndex + 1;
      CurrentLayoutText.Text = (m_dividingIndex + 1).ToString() + "/" + LayoutCollection.Count.ToString();
      m_sentID = LayoutCollection[m_dividingIndex].ID;
      LayoutsCombo.SelectedIndex = m_dividingIndex;
      SetLayoutValues();
      NextLayoutButton.IsChecked = false;
      if (m_sentID == LayoutCollection[m_dividingIndex].ID)
        return;
      var newArgs = new StatusEventArgs(ToggleButton.LayoutGroup, ButtonStatus.TOGGLE_ON, LayoutCollection[m_dividingIndex].ID);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }
    private void LayoutsChanged(object sender, SelectionChangedEventArgs e)
    {
      // A SelectedIndex of -1, as after InitLayouts clears LayoutCollection, is ignored.
      if (LayoutsCombo.SelectedIndex == -1)
        return;
      // Clears any salmon error background left by CurrentLayoutText_KeyDown, then syncs the
      // index, text and buttons and reports the chosen layout's ID.
      CurrentLayoutText.Background = Brushes.White;
      CurrentLayoutText.Text = (LayoutsCombo.SelectedIndex + 1).ToString() + "/" + LayoutCollection.Count.ToString();
      m_dividingIndex = LayoutsCombo.SelectedIndex;
      SetLayoutValues();
      m_sentID = LayoutCollection[m_dividingIndex].ID;
      var newArgs = new StatusEventArgs(ToggleButton.LayoutGroup, ButtonStatus.TOGGLE_ON, LayoutCollection[m_dividingIndex].ID);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void DisplayScaleComboPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // A mouse press on the scale combo leaves search mode, so DisplayScaleChanged reports the
      // next selection again.
      IsInSearchMode = false;
      DisplayScaleCombo.SelectText();
    }

    private void DisplayScaleChanged(object sender, SelectionChangedEventArgs e)
    {
      // Three guards: a host write in progress, an open drop-down, or no selected value each
      // suppress the report.
      if (ValueIsBeingSet)
        return;
      if (IsInSearchMode)
        return;
      if (DisplayScaleCombo.SelectedValue == null)
        return;
      // Remembers the accepted text for Escape, then reports the numeric value of the item at the
      // selected index in the shared repository.
      LastSetStringValue = DisplayScaleCombo.Text;
      var newArgs = new StatusEventArgs(ToggleButton.DisplayScale, ButtonStatus.SELECTION, ScalesRepo.GetAt(DisplayScaleCombo.SelectedIndex).ScaleValue);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private static bool IsTextAllowed(string text)
    {
      // Accepts only digits and commas; a string containing anything else, such as "." or "-", is
      // rejected, while an empty string passes.
      Regex regex = new Regex("[^0-9,]+");
      return !regex.IsMatch(text);
    }

    private void PreviewTextInputChanged(object sender, TextCompositionEventArgs e)
    {
      // Parses the combo text as it stands before this input, reading commas as decimal points.
      // Once that text is 10,000,000 or more, every further character is blocked. Example:
      // "9999999" still accepts a digit; "10000000" accepts nothing more.
      e.Handled = !IsTextAllowed(e.Text);
      double result;
      if (Double.TryParse(DisplayScaleCombo.Text.Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out result))
      {
        if (result >= 10000000)
          e.Handled = true;
      }
    }

    private void DisplayScaleComboPreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Return commits the typed text, and leaving search mode first means DisplayScaleChanged no
      // longer ignores the selection made below. The comma is replaced before parsing, so "12,5"
      // commits 12.5.
      if (e.Key == Key.Return)
      {
        IsInSearchMode = false;
        double result;
        if (Double.TryParse(DisplayScaleCombo.Text.Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out result))
        {
          // Typed scales are deletable. If the rounded value already exists, AddScale does
          // nothing, and IndexOf still finds the stored item by value, so it is selected.
          Scale scale = new Scale(result, true);
          ScalesRepo.AddScale(scale);
          DisplayScaleCombo.SelectedIndex = ScalesRepo.IndexOf(scale);
        }
      }
      else if (e.Key == Key.Escape)
      {
        // Escape puts back the last accepted text and selects it.
        DisplayScaleCombo.Text = LastSetStringValue;
        DisplayScaleCombo.SelectText();
      }
    }
    private void ScaleComboKeyDown(object sender, KeyEventArgs e)
    {
      // Repeats the Return handling of DisplayScaleComboPreviewKeyDown; when both run for one key,
      // the second AddScale finds the value present and only reselects it.
      switch (e.Key)
      {
        case Key.Return:
          IsInSearchMode = false;
          double result = 0.0;
          if (Double.TryParse(DisplayScaleCombo.Text.Replace(',', '.'), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out result))
          {
            Scale scale = new Scale(result, true);
            ScalesRepo.AddScale(scale);
            DisplayScaleCombo.SelectedIndex = ScalesRepo.IndexOf(scale);
          }
          break;
      }
    }

    private bool HasAddNewRenderTypeItem()
    {
      // The add-new entry is looked for only at index 0; an empty list has none.
      if (ViewTypes.Count > 0)
        return ViewTypes[0].IsAddNewItem;
      else
        return false;
    }

    /// <summary>
    /// Translate a view type ordinal to a combo box index.
    /// A possible overload item at ordinal 0 makes view types ordianls off by one.
    /// If view is 0 then index will be 1: [&lt;Add..&gt; &lt;Custom1&gt; ... &lt;CustomN&gt;]
    /// If view is 0 then index will be 0: [&lt;Basic&gt; &lt;Custom1&gt; ... &lt;CustomN&gt;]
    /// </summary>
    /// <param name="viewTypeOrdinal">View type ordinal.</param>
    /// <returns>Combo item index.</returns>
    private int viewComboIndexFromViewTypeOrdinal(int viewTypeOrdinal)
    {
      // Example: with the add-new entry present, ordinal 0 maps to combo index 1; without it,
      // ordinal 0 maps to index 0.
      return HasAddNewRenderTypeItem() ? viewTypeOrdinal + 1 : viewTypeOrdinal;
    }

    /// <summary>
    /// Translate a view combo box index to a view type ordinal.
    /// A possible overload item at ordinal 0 makes view types ordianls off by one.
    /// If view is 0 then index will be 1: [&lt;Add..&gt; &lt;Custom1&gt; ... &lt;CustomN&gt;]
    /// If view is 0 then index will be 0: [&lt;Basic&gt; &lt;Custom1&gt; ... &lt;CustomN&gt;]
    /// </summary>
    /// <returns>View type oridinal. </returns>
    private int viewTypeOrdinalFromViewComboIndex(int viewComboIndex)
    {
      // Inverse of viewComboIndexFromViewTypeOrdinal: with the add-new entry, index 1 gives
      // ordinal 0 and index 0 gives -1.
      return HasAddNewRenderTypeItem() ? viewComboIndex - 1 : viewComboIndex;
    }

    /// <summary>
    /// Sets spare parts of a RenderType and trigger item change.
    /// </summary>
    /// <param name="sender">sender object.</param>
    /// <param name="e">selection changed event args.</param>
    private void ViewTypeChanged(object sender, SelectionChangedEventArgs e)
    {
      if (m_bIgnoreViewTypeChanged)
        return;

      // SelectedIndex is also the ViewTypes index, because the combo's ItemsSource is that
      // collection.
      int viewId = ViewTypeCombo.SelectedIndex;
      // -1 sent when open the first time and after clear all entires when re-open
      if (viewId < 0)
        return;

      // Plot modes may be disabled, in that case toggle back to previous selection
      if ((viewId < ViewTypes.Count) && (!ViewTypes[viewId].IsEnabled))
      {
        // Only SelectionChanged event holds a RemovedItems after NewItems in SelectionChangedEventArgs.
        if (e.RemovedItems != null && e.RemovedItems.Count > 0)
        {
          // The item being left supplies the ordinal to return to, and SetRenderType turns it back
          // into the same combo index. Example: with the add-new entry, leaving Position 3 gives
          // ordinal 2, which SetRenderType maps back to index 3.
          int oldViewTypeOrdinal = viewTypeOrdinalFromViewComboIndex((e.RemovedItems[0] as ViewType).Position);

          // Make this transition with dispatcher since we are currently in the middle of this selection change event.
          // Http://wpf.2000things.com/?s=Don't+Update+a+Property+During+Its+Change+Notification.&submit=Search
          this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                        new System.Action(() => SetRenderType(oldViewTypeOrdinal)) // Call BeginInvoke with a lambda function.
                                    );
        }
        // A disabled item is never reported, whether or not an earlier item could be restored.
        return;
      }

      // Shift to be able to use combo box index to interact with collection index
      if (HasAddNewRenderTypeItem())
      {
        // Choosing the add-new entry requests an edit instead of a selection, passing
        // ViewTypes.Count - 1, the ordinal just past the last existing view type. Example: [Add,
        // A, B] sends 2.
        if (viewId == 0)
        {
          var req = new StatusEventArgs(ToggleButton.EditViewType, ButtonStatus.SELECTION, ViewTypes.Count - 1);
          if (StatusChanged != null) StatusChanged(this, req);
          return;
        }
        // Shifts from combo index to ordinal, so index 2 becomes ordinal 1.
        viewId--;
      }

      var newargs = new StatusEventArgs(ToggleButton.ViewType, ButtonStatus.SELECTION, viewId);
      if (StatusChanged != null) StatusChanged(this, newargs);
    }

    private void ComboDropDownOpened(object sender, EventArgs e)
    {
      // Enters search mode and reports ToggleButton.ViewType with POPUP_ON whichever combo raised
      // the event, then resizes that combo's drop-down.
      IsInSearchMode = true;

      var newArgs = new StatusEventArgs(ToggleButton.ViewType, ButtonStatus.POPUP_ON);
      if (StatusChanged != null) 
        StatusChanged(this, newArgs);

      UpdateDropDownHeight(sender);
    }

    /// <summary>
    /// Sets the drop-down height when the drop-down content is available.
    /// </summary>
    /// <param name="sender"></param>
    private void UpdateDropDownHeight(object sender)
    {
      // Deferred to ContextIdle so the opened drop-down has generated and laid out its item
      // containers before their heights are read.
      this.Dispatcher.BeginInvoke((System.Action)(() =>
        {
          ComboBox senderAsCombo = sender as ComboBox;
          if (senderAsCombo != null)
          {
            var popup = senderAsCombo.Template.FindName("PART_Popup", senderAsCombo) as System.Windows.Controls.Primitives.Popup;
            if (popup != null)
            {
              // Set the actual height of the popup according to the item list's height.
              double height = 2.0;
              // Starts at 2 and adds the ActualHeight of each realized container; items without a
              // container add nothing. Example: four 22 pixel items give 90.
              for (int i = 0; i < senderAsCombo.Items.Count; ++i)
              {
                // The direct cast expects ComboBoxItem containers, which a ComboBox generates for
                // its data items.
                var item = (ComboBoxItem)senderAsCombo.ItemContainerGenerator.ContainerFromIndex(i);
                if (item != null)
                  height += item.ActualHeight;
              }
              // SetCurrentValue changes the height without removing a binding or style value set
              // on the popup.
              popup.SetCurrentValue(FrameworkElement.HeightProperty, height);
            }
          }
        }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
    }

    private void ComboDropDownClosed(object sender, EventArgs e)
    {
      // Leaving search mode here does not report a selection made while the drop-down was open.
      IsInSearchMode = false;
      var newArgs = new StatusEventArgs(ToggleButton.ViewType, ButtonStatus.POPUP_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void CurrentLayoutText_TextChanged(object sender, TextChangedEventArgs e)
    {

    }
    private void CurrentLayoutPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Selects the whole text and takes focus; marking the press handled keeps the TextBox from
      // placing the caret and dropping that selection.
      CurrentLayoutText.Select(0, CurrentLayoutText.Text.Length);
      CurrentLayoutText.Focus();
      e.Handled = true;

    }
    private void CurrentLayoutText_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape is ignored. Any other key disables both navigation buttons and checks the current
      // text as a one-based layout number. The box turns salmon when the text is not an integer or
      // lies outside 1..Count. The "n/count" text the box normally shows does not parse, so it
      // stays salmon until only a number is left.
      if (LayoutCollection == null)
        return;
      // Wait for users to finish typing something before parsing the textfield.
      if (e.Key == Key.Escape)
        return;

      // Do not allow anyone to change layout while inputting in the texfield.
      PreviousLayoutButton.IsEnabled = false;
      NextLayoutButton.IsEnabled = false;

      int number = -1;
      bool isParsable = Int32.TryParse(CurrentLayoutText.Text, out number);

      if (!isParsable)
      {
        CurrentLayoutText.Background = Brushes.Salmon;
      }
      else if (number > LayoutCollection.Count || number < 1)
      {
        CurrentLayoutText.Background = Brushes.Salmon;
      }
      else
      {
        // A valid number moves m_dividingIndex at once, even before Enter; on Enter the text is
        // rewritten in "n/count" form.
        m_dividingIndex = number - 1;
        CurrentLayoutText.Background = Brushes.White;
        if (e.Key == Key.Enter || e.Key == Key.Return)
        {
          if (CurrentLayoutText.Background == Brushes.Salmon)
            return;
          CurrentLayoutText.Text = (m_dividingIndex + 1).ToString() + "/" + LayoutCollection.Count.ToString();
          m_sentID = LayoutCollection[m_dividingIndex].ID;
          // Selects the layout in the combo, keeping the combo in step with the typed number.
          LayoutsCombo.SelectedIndex = m_dividingIndex;
          if (m_sentID == LayoutCollection[m_dividingIndex].ID)
            return;
          var newArgs = new StatusEventArgs(ToggleButton.LayoutGroup, ButtonStatus.SELECTION, LayoutCollection[m_dividingIndex].ID);
          if (StatusChanged != null)
          {
            SetLayoutValues();
            StatusChanged(this, newArgs);
          }
        }
      }
    }

    #region Section events
    /// <summary>
    /// The sections combo reports its drop-down opening and closing under ToggleButton.Section;
    /// opening also resizes the drop-down.
    /// </summary>
    private void SectionsComboDropDownOpened(object sender, EventArgs e)
    {
      var newArgs = new StatusEventArgs(ToggleButton.Section, ButtonStatus.POPUP_ON);
      if (StatusChanged != null) StatusChanged(this, newArgs);
      UpdateDropDownHeight(sender);
    }

    private void SectionsComboDropDownClosed(object sender, EventArgs e)
    {
      var newArgs = new StatusEventArgs(ToggleButton.Section, ButtonStatus.POPUP_OFF);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }
    #endregion

    #endregion

    private void OnPreviewToolbarLeftMouseDown(object sender, MouseButtonEventArgs e)
    {
      // Reports a left press on the toolbar in the tunnelling phase, before any child can handle
      // it, as ToggleButton.ViewType with PREVIEWMOUSEDOWN.
      var newArgs = new StatusEventArgs(ToggleButton.ViewType, ButtonStatus.PREVIEWMOUSEDOWN);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    private void OnToolbarLeftMouseDown(object sender, MouseButtonEventArgs e)
    {
      // The bubbling counterpart, which arrives only if no element on the route marked the press
      // handled.
      var newArgs = new StatusEventArgs(ToggleButton.ViewType, ButtonStatus.MOUSEDOWN);
      if (StatusChanged != null) StatusChanged(this, newArgs);
    }

    #region Visibility and enabled state
    /// <summary>
    /// Visibility flags for the toolbar parts. Registrations without metadata default to false, and
    /// the constructor assigns every one of these flags explicitly.
    /// </summary>
    public static readonly DependencyProperty DirectionVisibleProperty = DependencyProperty.Register("DirectionVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty CenterVisibleProperty = DependencyProperty.Register("CenterVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty ZoomVisibleProperty = DependencyProperty.Register("ZoomVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty RefreshVisibleProperty = DependencyProperty.Register("RefreshVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty NavigationModeVisibleProperty = DependencyProperty.Register("NavigationModeVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty FlyModeVisibleProperty = DependencyProperty.Register("FlyModeVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty PreviousViewVisibleProperty = DependencyProperty.Register("PreviousViewVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty NextViewVisibleProperty = DependencyProperty.Register("NextViewVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty DisplayScaleVisibleProperty = DependencyProperty.Register("DisplayScaleVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty ViewTypeVisibleProperty = DependencyProperty.Register("ViewTypeVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty SelectElementViewVisibleProperty = DependencyProperty.Register("SelectElementViewVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty ViewListPaletteVisibleProperty = DependencyProperty.Register("ViewListPaletteVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty FreeProjectionPaletteVisibleProperty = DependencyProperty.Register("FreeProjectionPaletteVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty PerspectiveButtonVisibleProperty = DependencyProperty.Register("PerspectiveButtonVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty AlwaysOnTopVisibleProperty = DependencyProperty.Register("AlwaysOnTopVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty RotateVisibleProperty = DependencyProperty.Register("RotateVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty SectionButtonVisibleProperty = DependencyProperty.Register("SectionButtonVisible", typeof(bool), typeof(WpfPopupWnd), new UIPropertyMetadata(false));
    public static readonly DependencyProperty RightCustomPanelVisibleProperty = DependencyProperty.Register("RightCustomPanelVisible", typeof(bool), typeof(WpfPopupWnd), new UIPropertyMetadata(false));
    public static readonly DependencyProperty DocumentFilterVisibleProperty = DependencyProperty.Register("DocumentFilterVisible", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty LayoutGroupVisibleProperty = DependencyProperty.Register("LayoutGroupVisible", typeof(bool), typeof(WpfPopupWnd), new UIPropertyMetadata(false));

    /// <summary>
    /// Enabled flags: the layout and section ones default to true in metadata and the rest to
    /// false, and the constructor sets all of them to true.
    /// </summary>
    public static readonly DependencyProperty DirectionEnabledProperty = DependencyProperty.Register("DirectionEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty CenterEnabledProperty = DependencyProperty.Register("CenterEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty ZoomEnabledProperty = DependencyProperty.Register("ZoomEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty RefreshEnabledProperty = DependencyProperty.Register("RefreshEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty NavigationModeEnabledProperty = DependencyProperty.Register("NavigationModeEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty FlyModeEnabledProperty = DependencyProperty.Register("FlyModeEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty PreviousViewEnabledProperty = DependencyProperty.Register("PreviousViewEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty NextViewEnabledProperty = DependencyProperty.Register("NextViewEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty DisplayScaleEnabledProperty = DependencyProperty.Register("DisplayScaleEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty ViewTypeEnabledProperty = DependencyProperty.Register("ViewTypeEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty SelectElementViewEnabledProperty = DependencyProperty.Register("SelectElementViewEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty DocumentFilterEnabledProperty = DependencyProperty.Register("DocumentFilterEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty ViewListPaletteEnabledProperty = DependencyProperty.Register("ViewListPaletteEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty FreeProjectionPaletteEnabledProperty = DependencyProperty.Register("FreeProjectionPaletteEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty PerspectiveButtonEnabledProperty = DependencyProperty.Register("PerspectiveButtonEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty AlwaysOnTopEnabledProperty = DependencyProperty.Register("AlwaysOnTopEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty RotateEnabledProperty = DependencyProperty.Register("RotateEnabled", typeof(bool), typeof(WpfPopupWnd));
    public static readonly DependencyProperty PreviousLayoutButtonEnabledProperty = DependencyProperty.Register("PreviousLayoutButtonEnabled", typeof(bool), typeof(WpfPopupWnd), new UIPropertyMetadata(true));
    public static readonly DependencyProperty NextLayoutButtonEnabledProperty = DependencyProperty.Register("NextLayoutButtonEnabled", typeof(bool), typeof(WpfPopupWnd), new UIPropertyMetadata(true));
    public static readonly DependencyProperty SectionButtonEnabledProperty = DependencyProperty.Register("SectionButtonEnabled", typeof(bool), typeof(WpfPopupWnd), new UIPropertyMetadata(true));

    public bool DirectionVisible
    {
      get { return (bool)GetValue(DirectionVisibleProperty); }
      set { SetValue(DirectionVisibleProperty, value); }
    }

    public bool CenterVisible
    {
      get { return (bool)GetValue(CenterVisibleProperty); }
      set { SetValue(CenterVisibleProperty, value); }
    }

    public bool ZoomVisible
    {
      get { return (bool)GetValue(ZoomVisibleProperty); }
      set { SetValue(ZoomVisibleProperty, value); }
    }

    public bool RefreshVisible
    {
      get { return (bool)GetValue(RefreshVisibleProperty); }
      set { SetValue(RefreshVisibleProperty, value); }
    }

    public bool NavigationModeVisible
    {
      get { return (bool)GetValue(NavigationModeVisibleProperty); }
      set { SetValue(NavigationModeVisibleProperty, value); }
    }

    public bool FlyModeVisible
    {
      get { return (bool)GetValue(FlyModeVisibleProperty); }
      set { SetValue(FlyModeVisibleProperty, value); }
    }

    public bool PreviousViewVisible
    {
      get { return (bool)GetValue(PreviousViewVisibleProperty); }
      set { SetValue(PreviousViewVisibleProperty, value); }
    }

    public bool NextViewVisible
    {
      get { return (bool)GetValue(NextViewVisibleProperty); }
      set { SetValue(NextViewVisibleProperty, value); }
    }

    public bool DisplayScaleVisible
    {
      get { return (bool)GetValue(DisplayScaleVisibleProperty); }
      set { SetValue(DisplayScaleVisibleProperty, value); }
    }

    public bool ViewTypeVisible
    {
      get { return (bool)GetValue(ViewTypeVisibleProperty); }
      set { SetValue(ViewTypeVisibleProperty, value); }
    }

    public bool SelectElementViewVisible
    {
      get { return (bool)GetValue(SelectElementViewVisibleProperty); }
      set { SetValue(SelectElementViewVisibleProperty, value); }
    }

    public bool ViewListPaletteVisible
    {
      get { return (bool)GetValue(ViewListPaletteVisibleProperty); }
      set { SetValue(ViewListPaletteVisibleProperty, value); }
    }

    public bool FreeProjectionPaletteVisible
    {
      get { return (bool)GetValue(FreeProjectionPaletteVisibleProperty); }
      set { SetValue(FreeProjectionPaletteVisibleProperty, value); }
    }

    public bool PerspectiveButtonVisible
    {
      get { return (bool)GetValue(PerspectiveButtonVisibleProperty); }
      set { SetValue(PerspectiveButtonVisibleProperty, value); }
    }

    public bool AlwaysOnTopVisible
    {
      get { return (bool)GetValue(AlwaysOnTopVisibleProperty); }
      set { SetValue(AlwaysOnTopVisibleProperty, value); }
    }

    public bool RotateVisible
    {
      get { return (bool)GetValue(RotateVisibleProperty); }
      set { SetValue(RotateVisibleProperty, value); }
    }

    public bool SectionButtonVisible
    {
      get { return (bool)GetValue(SectionButtonVisibleProperty); }
      set { SetValue(SectionButtonVisibleProperty, value); }
    }

    public bool LayoutGroupVisible
    {
      get { return (bool)GetValue(LayoutGroupVisibleProperty); }
      set { SetValue(LayoutGroupVisibleProperty, value); }
    }

    public bool RightCustomPanelVisible
    {
      get { return (bool)GetValue(RightCustomPanelVisibleProperty); }
      set { SetValue(RightCustomPanelVisibleProperty, value); }
    }

    public bool DocumentFilterVisible
    {
      get { return (bool)GetValue(DocumentFilterVisibleProperty); }
      set { SetValue(DocumentFilterVisibleProperty, value); }
    }

    public bool DirectionEnabled
    {
      get { return (bool)GetValue(DirectionEnabledProperty); }
      set { SetValue(DirectionEnabledProperty, value); }
    }

    public bool CenterEnabled
    {
      get { return (bool)GetValue(CenterEnabledProperty); }
      set { SetValue(CenterEnabledProperty, value); }
    }

    public bool ZoomEnabled
    {
      get { return (bool)GetValue(ZoomEnabledProperty); }
      set { SetValue(ZoomEnabledProperty, value); }
    }

    public bool RefreshEnabled
    {
      get { return (bool)GetValue(RefreshEnabledProperty); }
      set { SetValue(RefreshEnabledProperty, value); }
    }

    public bool NavigationModeEnabled
    {
      get { return (bool)GetValue(NavigationModeEnabledProperty); }
      set { SetValue(NavigationModeEnabledProperty, value); }
    }

    public bool FlyModeEnabled
    {
      get { return (bool)GetValue(FlyModeEnabledProperty); }
      set { SetValue(FlyModeEnabledProperty, value); }
    }

    public bool PreviousViewEnabled
    {
      get { return (bool)GetValue(PreviousViewEnabledProperty); }
      set { SetValue(PreviousViewEnabledProperty, value); }
    }

    public bool NextViewEnabled
    {
      get { return (bool)GetValue(NextViewEnabledProperty); }
      set { SetValue(NextViewEnabledProperty, value); }
    }

    public bool DisplayScaleEnabled
    {
      get { return (bool)GetValue(DisplayScaleEnabledProperty); }
      set { SetValue(DisplayScaleEnabledProperty, value); }
    }

    public bool ViewTypeEnabled
    {
      get { return (bool)GetValue(ViewTypeEnabledProperty); }
      set { SetValue(ViewTypeEnabledProperty, value); }
    }

    public bool SelectElementViewEnabled
    {
      get { return (bool)GetValue(SelectElementViewEnabledProperty); }
      set { SetValue(SelectElementViewEnabledProperty, value); }
    }

    public bool DocumentFilterEnabled
    {
      get { return (bool)GetValue(DocumentFilterEnabledProperty); }
      set { SetValue(DocumentFilterEnabledProperty, value); }
    }

    public bool ViewListPaletteEnabled
    {
      get { return (bool)GetValue(ViewListPaletteEnabledProperty); }
      set { SetValue(ViewListPaletteEnabledProperty, value); }
    }

    public bool FreeProjectionPaletteEnabled
    {
      get { return (bool)GetValue(FreeProjectionPaletteEnabledProperty); }
      set { SetValue(FreeProjectionPaletteEnabledProperty, value); }
    }

    public bool PerspectiveButtonEnabled
    {
      get { return (bool)GetValue(PerspectiveButtonEnabledProperty); }
      set { SetValue(PerspectiveButtonEnabledProperty, value); }
    }

    public bool AlwaysOnTopEnabled
    {
      get { return (bool)GetValue(AlwaysOnTopEnabledProperty); }
      set { SetValue(AlwaysOnTopEnabledProperty, value); }
    }

    public bool RotateEnabled
    {
      get { return (bool)GetValue(RotateEnabledProperty); }
      set { SetValue(RotateEnabledProperty, value); }
    }

    public bool SectionButtonEnabled
    {
      get { return (bool)GetValue(SectionButtonEnabledProperty); }
      set { SetValue(SectionButtonEnabledProperty, value); }
    }

    public bool PreviousLayoutButtonEnabled
    {
      get { return (bool)GetValue(PreviousLayoutButtonEnabledProperty); }
      set { SetValue(PreviousLayoutButtonEnabledProperty, value); }
    }

    public bool NextLayoutButtonEnabled
    {
      get { return (bool)GetValue(NextLayoutButtonEnabledProperty); }
      set { SetValue(NextLayoutButtonEnabledProperty, value); }
    }
    #endregion

    #region Public properties
    /// <summary>
    /// Holds the current projection as an int cast from ButtonStatus. It has no change callback, so
    /// writing it with SetValue or a binding does not refresh the images; SetProjection does.
    /// </summary>
    public static readonly DependencyProperty ProjectionProperty = DependencyProperty.Register("Projection", typeof(int), typeof(WpfPopupWnd));

    public int Projection
    {
      get
      {
        return (int)GetValue(ProjectionProperty);
      }
      set
      {
        // The CLR setter goes through SetProjection, so assigning the property also refreshes both
        // projection images.
        SetProjection(value);
      }
    }

    public bool ShowShortcutsInTooltips
    {
      get;
      set;
    }
    #endregion

    /// <summary>
    /// </summary>
    /// <param name="projectionType"></param>
    public void SetProjection(int projectionType)
    {
      // Returns early when the value is unchanged, so repeated calls with the current projection
      // do nothing.
      if (this.Projection == projectionType) return;

      ButtonStatus status = (ButtonStatus)projectionType;
      // Stored before the image switch; the default branch then overwrites it with 0 for any value
      // that is not one of the nine directions.
      SetValue(ProjectionProperty, projectionType);

      // BeginInit and EndInit bracket the UriSource assignment, as BitmapImage requires; each
      // image loads from a pack URI resource.
      BitmapImage bi = new BitmapImage();
      bi.BeginInit();
      switch (status)
      {
        case ButtonStatus.IPROJ_GROUND_PLAN:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/ground.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_NORTH_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/north.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_SOUTH_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/south.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_EAST_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/east.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_WEST_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/west.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_NORTH_EAST_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/north-east.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_NORTH_WEST_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/north-west.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_SOUTH_WEST_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/south-west.png", UriKind.Absolute);
          break;
        case ButtonStatus.IPROJ_SOUTH_EAST_VIEW:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/south-east.png", UriKind.Absolute);
          break;
        default:
          bi.UriSource = new Uri(@"pack://application:,,,/WellaNix;component/Images/free.png", UriKind.Absolute);
          // Projection reads 0 afterwards, so unless the value passed was 0 itself, passing the
          // same value again does not hit the early return.
          SetValue(ProjectionProperty, 0);
          break;
      };
      bi.EndInit();
      this.DirectionImage.Source = bi;
      // The wheel image is chosen from the stored Projection, so it must follow the SetValue calls
      // above.
      this.ProjectionWheel.Content = getWheelProjectionImage();
    }

    /// <summary>
    /// </summary>
    /// <param name="buttonType"></param>
    /// <param name="isChecked"></param>
    public void SetToggleButtonStatus(ToggleButton buttonType, bool isChecked)
    {
      // Sets IsChecked directly, which does not raise Click, so the host can mirror state without
      // a StatusChanged event coming back; types without a case are ignored.
      switch (buttonType)
      {
        case ToggleButton.Zoom:
          this.ZoomTButton.IsChecked = isChecked;
          break;
        case ToggleButton.NavigationMode:
          this.NavigationModeTButton.IsChecked = isChecked;
          break;
        case ToggleButton.FlyMode:
          this.FlyModeTButton.IsChecked = isChecked;
          break;
        case ToggleButton.PreviousView:
          this.PreviousViewTButton.IsChecked = isChecked;
          break;
        case ToggleButton.NextView:
          this.NextViewTButton.IsChecked = isChecked;
          break;
        case ToggleButton.SelectElementView:
          this.SelectElementViewButton.IsChecked = isChecked;
          break;
        case ToggleButton.ViewList:
          this.ViewListButton.IsChecked = isChecked;
          break;
        case ToggleButton.PerspectiveButtonOnOff:
          this.PerspectiveButton.IsChecked = isChecked;
          break;
        case ToggleButton.AlwaysOnTop:
          this.AlwaysOnTopButton.IsChecked = isChecked;
          // Keeps the icon in step with the state, as the click handler does.
          this.AlwaysOnTopButton.Content = isChecked ? this.AlwaysOnTopDownSymbol : this.AlwaysOnTopUpSymbol;
          break;
        case ToggleButton.Rotate:
          this.RotateButton.IsChecked = isChecked;
          break;
        case ToggleButton.DocumentFilter:
          this.DocumentFilterButton.IsChecked = isChecked;
          break;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="buttonType"></param>
    /// <returns></returns>
    public bool GetToggleButtonStatus(ToggleButton buttonType)
    {
      // A null IsChecked reads as false, and any type not listed here returns false.
      switch (buttonType)
      {
        case ToggleButton.Zoom:
          return this.ZoomTButton.IsChecked == true;
        case ToggleButton.NavigationMode:
          return this.NavigationModeTButton.IsChecked == true;
        case ToggleButton.FlyMode:
          return this.FlyModeTButton.IsChecked == true;
        case ToggleButton.PreviousView:
          return this.PreviousViewTButton.IsChecked == true;
        case ToggleButton.NextView:
          return this.NextViewTButton.IsChecked == true;
        case ToggleButton.SelectElementView:
          return this.SelectElementViewButton.IsChecked == true;
        case ToggleButton.ViewList:
          return this.ViewListButton.IsChecked == true;
        case ToggleButton.AlwaysOnTop:
          return this.AlwaysOnTopButton.IsChecked == true;
        case ToggleButton.Rotate:
          return this.RotateButton.IsChecked == true;
        case ToggleButton.DocumentFilter:
          return this.DocumentFilterButton.IsChecked == true;
      }
      return false;
    }

    /// <summary>
    /// </summary>
    /// <param name="viewTypeOrdinal"></param>
    public void SetRenderType(int viewTypeOrdinal)
    {
      // Converts the ordinal to a combo index and selects it only when it lies inside the list,
      // under the guard so ViewTypeChanged does not report it back. Example: ordinal 0 with the
      // add-new entry selects index 1; an index at or beyond Count is ignored.
      int viewComboIndex = viewComboIndexFromViewTypeOrdinal(viewTypeOrdinal);

      if ((viewComboIndex >= 0) && (viewComboIndex < ViewTypes.Count) && (ViewTypes.Count > 0))
      {
        m_bIgnoreViewTypeChanged = true;
        this.ViewTypeCombo.SelectedIndex = viewComboIndex;
        m_bIgnoreViewTypeChanged = false;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="value"></param>
    public void SetDisplayScale(double value)
    {
      // Compares the formatted value with the current text first, so an unchanged value does
      // nothing. Example: 137.5 becomes "137.50" under a culture with a period separator.
      string val = value.ToString("F2");
      if (DisplayScaleCombo.Text == val)
        return;
      // ValueIsBeingSet makes DisplayScaleChanged skip the selection change caused here, and it is
      // cleared again before returning.
      ValueIsBeingSet = true;
      DisplayScaleCombo.SelectedValue = val;
      // When no item matches, the text is written directly, remembered for Escape and the caret
      // moved to its end; the value is not added to the repository.
      if (DisplayScaleCombo.SelectedIndex == -1)
      {
        DisplayScaleCombo.Text = LastSetStringValue = val;
        DisplayScaleCombo.SetCaret(DisplayScaleCombo.Text.Length);
      }
      ValueIsBeingSet = false;
    }

    /// <summary>
    /// </summary>
    /// <param name="archSectionID"></param>
    /// <param name="archSectionTBNumber"></param>
    public void SetCurrentSection(int archSectionID, int archSectionTBNumber)
    {
      // Passes straight through to the SectionSelector, creating it on first use.
      this.SectionSelector.SetCurrentChoice(archSectionID, archSectionTBNumber);
    }

    /// <summary>
    /// </summary>
    /// <param name="buttonType"></param>
    /// <param name="visible"></param>
    public void SetToggleButtonVisibility(ToggleButton buttonType, bool visible)
    {
      // Each case sets one visibility dependency property; types without a case are ignored.
      switch (buttonType)
      {
        case ToggleButton.Direction:
          this.DirectionVisible = visible;
          break;
        case ToggleButton.Center:
          this.CenterVisible = visible;
          break;
        case ToggleButton.Zoom:
          this.ZoomVisible = visible;
          break;
        case ToggleButton.Refresh:
          this.RefreshVisible = visible;
          break;
        case ToggleButton.NavigationMode:
          this.NavigationModeVisible = visible;
          break;
        case ToggleButton.FlyMode:
          this.FlyModeVisible = visible;
          break;
        case ToggleButton.PreviousView:
          this.PreviousViewVisible = visible;
          break;
        case ToggleButton.NextView:
          this.NextViewVisible = visible;
          break;
        case ToggleButton.DisplayScale:
          this.DisplayScaleVisible = visible;
          break;
        case ToggleButton.ViewType:
          this.ViewTypeVisible = visible;
          break;
        case ToggleButton.FreeProjectionType:
          this.FreeProjectionPaletteVisible = visible;
          break;
        case ToggleButton.PerspectiveButtonOnOff:
          this.PerspectiveButtonVisible = visible;
          break;
        case ToggleButton.SelectElementView:
          this.SelectElementViewVisible = visible;
          break;
        case ToggleButton.ViewList:
          this.ViewListPaletteVisible = visible;
          break;
        case ToggleButton.Section:
          this.SectionButtonVisible = visible;
          break;
        case ToggleButton.AlwaysOnTop:
          this.AlwaysOnTopVisible = visible;
          break;
        case ToggleButton.Rotate:
          this.RotateVisible = visible;
          break;
        case ToggleButton.LayoutGroup:
          LayoutGroupVisible = visible;
          break;
        case ToggleButton.RightCustomPanel:
          RightCustomPanelVisible = visible;
          break;
        case ToggleButton.DocumentFilter:
          DocumentFilterVisible = visible;
          break;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="buttonType"></param>
    /// <param name="enabled"></param>
    public void SetToggleButtonEnabled(ToggleButton buttonType, bool enabled)
    {
      // Same mapping for the enabled flags. PreviousLayout and NextLayout have their own
      // properties, separate from the IsEnabled values that SetLayoutValues writes on the layout
      // buttons.
      switch (buttonType)
      {
        case ToggleButton.Direction:
          this.DirectionEnabled = enabled;
          break;
        case ToggleButton.Center:
          this.CenterEnabled = enabled;
          break;
        case ToggleButton.Zoom:
          this.ZoomEnabled = enabled;
          break;
        case ToggleButton.Refresh:
          this.RefreshEnabled = enabled;
          break;
        case ToggleButton.NavigationMode:
          this.NavigationModeEnabled = enabled;
          break;
        case ToggleButton.FlyMode:
          this.FlyModeEnabled = enabled;
          break;
        case ToggleButton.PreviousView:
          this.PreviousViewEnabled = enabled;
          break;
        case ToggleButton.NextView:
          this.NextViewEnabled = enabled;
          break;
        case ToggleButton.DisplayScale:
          this.DisplayScaleEnabled = enabled;
          break;
        case ToggleButton.ViewType:
          this.ViewTypeEnabled = enabled;
          break;
        case ToggleButton.FreeProjectionType:
          this.FreeProjectionPaletteEnabled = enabled;
          break;
        case ToggleButton.PerspectiveButtonOnOff:
          this.PerspectiveButtonEnabled = enabled;
          break;
        case ToggleButton.SelectElementView:
          this.SelectElementViewEnabled = enabled;
          break;
        case ToggleButton.ViewList:
          this.ViewListPaletteEnabled = enabled;
          break;
        case ToggleButton.Section:
          this.SectionButtonEnabled = enabled;
          break;
        case ToggleButton.AlwaysOnTop:
          this.AlwaysOnTopEnabled = enabled;
          break;
        case ToggleButton.Rotate:
          this.RotateEnabled = enabled;
          break;
        case ToggleButton.PreviousLayout:
          this.PreviousLayoutButtonEnabled = enabled;
          break;
        case ToggleButton.NextLayout:
          this.NextLayoutButtonEnabled = enabled;
          break;
        case ToggleButton.DocumentFilter:
          this.DocumentFilterEnabled = enabled;
          break;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="buttonType"></param>
    /// <param name="toolTip"></param>
    public void SetToggleButtonTooltip(ToggleButton buttonType, String toolTip)
    {
      // Only the display scale combo takes a tooltip here; other types are ignored.
      switch (buttonType)
      {
        case ToggleButton.DisplayScale:
          this.DisplayScaleCombo.ToolTip = toolTip;
          break;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="comboType"></param>
    /// <param name="item"></param>
    public void AddComboBoxItem(ToggleButton comboType, String item)
    {
      switch (comboType)
      {
        case ToggleButton.ViewType:
          {
            // Added items are enabled but not deletable, modifiable or the add-new entry, and the
            // collection gives them the next Position; the guard hides any selection change the
            // add causes.
            ViewType itemToBeAdded = new ViewType(item, false, false, false, true);
            m_bIgnoreViewTypeChanged = true;
            this.ViewTypes.Add(itemToBeAdded);
            m_bIgnoreViewTypeChanged = false;
          }
          break;
      }
    }

    /// <summary>
    /// </summary>
    /// <param name="comboType"></param>
    /// <param name="itemIndex"></param>
    public void RemoveComboBoxItemAt(ToggleButton comboType, int itemIndex)
    {
      switch (comboType)
      {
        case ToggleButton.ViewType:
          // itemIndex is a collection index rather than an ordinal, so with the add-new entry at 0
          // the first view type is at 1; no StatusChanged event is raised here.
          this.RemoveViewType(itemIndex);
          break;
      }
    }

    /// <summary>
    /// </summary>
    public void RemoveComboBoxItems(ToggleButton comboType)
    {
      switch (comboType)
      {
        case ToggleButton.ViewType:
          // Clearing drops the selection to -1, which ViewTypeChanged ignores.
          if (ViewTypes != null) ViewTypes.Clear();
          break;
      }
    }

        #region Popup placement
    public PopupPosition PopupPlacement
    {
      get
      {
        return m_PopupPlacement;
      }
      set
      {
        // Every assignment runs SetPopupPosition again for the new value.
        m_PopupPlacement = value;
        SetPopupPosition(value);
      }
    }

    /// <summary>
    /// For combo boxes the preferred direction is the opposite direction.
    /// </summary>
    /// <param name="originalAlignment">Current popup placement.</param>
    /// <returns>Adjusted combo popup placement.</returns>
    private PopupPosition getOppositeHorizontalDirection(PopupPosition originalAlignment)
    {
      // Swaps left and right and keeps top or bottom, so TopLeft and LeftTop both give TopRight;
      // any other value gives Unspecified.
      switch (originalAlignment)
      {
        case PopupPosition.LeftTop:
        case PopupPosition.TopLeft:
          return PopupPosition.TopRight;
        case PopupPosition.LeftBottom:
        case PopupPosition.BottomLeft:
          return PopupPosition.BottomRight;
        case PopupPosition.RightTop:
        case PopupPosition.TopRight:
          return PopupPosition.TopLeft;
        case PopupPosition.RightBottom:
        case PopupPosition.BottomRight:
          return PopupPosition.BottomLeft;
      }
      return PopupPosition.Unspecified;
    }

    /// <summary>
    /// Places the direction popup relative to its button and sets the drop-down direction of the combo boxes.
    /// </summary>
    /// <param name="position">Popup placement.</param>
    public void SetPopupPosition(PopupPosition position)
    {
      // Uses custom placement without animation; the callbacks below each return one placement
      // point relative to the direction button.
      DirectionPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Custom;
      DirectionPopup.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.None;
      switch (position)
      {
        case PopupPosition.TopLeft:
        case PopupPosition.LeftTop:
          // Above, left edges aligned: y = -(popup height + 2), e.g. -102 for a 100 pixel popup.
          DirectionPopup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) => new[]
          {
            new System.Windows.Controls.Primitives.CustomPopupPlacement { Point = new Point(0, -popupSize.Height - DirectionPopupCosmeticOffset) }
          };
          break;
        case PopupPosition.BottomLeft:
        case PopupPosition.LeftBottom:
          // Below, left edges aligned: y = target height + 2.
          DirectionPopup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) => new[]
          {
            new System.Windows.Controls.Primitives.CustomPopupPlacement { Point = new Point(0, targetSize.Height + DirectionPopupCosmeticOffset) }
          };
          break;
        case PopupPosition.TopRight:
        case PopupPosition.RightTop:
          // Above, right edges aligned: x = target width - popup width, e.g. 24 - 120 = -96.
          DirectionPopup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) => new[]
          {
            new System.Windows.Controls.Primitives.CustomPopupPlacement { Point = new Point(targetSize.Width - popupSize.Width, -popupSize.Height - DirectionPopupCosmeticOffset) }
          };
          break;
        case PopupPosition.BottomRight:
        case PopupPosition.RightBottom:
          DirectionPopup.CustomPopupPlacementCallback += (popupSize, targetSize, offset) => new[]
          {
            new System.Windows.Controls.Primitives.CustomPopupPlacement { Point = new Point(targetSize.Width - popupSize.Width, targetSize.Height + DirectionPopupCosmeticOffset) }
          };
          break;
      }

      // The combo drop-downs open toward the side opposite the direction popup, applied through
      // ComboDirectionBehavior to all four combos.
      PopupPosition comboDirection = getOppositeHorizontalDirection(position);
      ComboDirectionBehavior.SetComboDirection(this.ViewTypeCombo, comboDirection);
      ComboDirectionBehavior.SetComboDirection(this.DisplayScaleCombo, comboDirection);
      ComboDirectionBehavior.SetComboDirection(this.SectionsComboBox, comboDirection);
      ComboDirectionBehavior.SetComboDirection(this.LayoutsCombo, comboDirection);
    }

    /// <summary>
    /// Closes the direction popup and notifies listeners.
    /// </summary>
    public void CloseDirectionPopup()
    {
      // Lets the host close the popup; listeners get the same POPUP_OFF report, with
      // DirectionPopup as sender, as when the timer closes it.
      DirectionPopup.IsOpen = false;
      var newArgs = new StatusEventArgs(ToggleButton.Direction, ButtonStatus.POPUP_OFF);
      if (StatusChanged != null) StatusChanged(DirectionPopup, newArgs);
    }

    private Image getWheelProjectionImage()
    {
      // Picks the wheel icon from the stored Projection; 0 and any value without a case use the
      // default toolbar resource.
      ButtonStatus status = (ButtonStatus)this.Projection;
      var resource = GrResources.NEM_IDB_WIN_TB;

      switch (status)
      {
        case ButtonStatus.IPROJ_GROUND_PLAN:
          resource = GrResources.NEM_IDB_WIN_TB_GROUND_PLAN;
          break;
        case ButtonStatus.IPROJ_NORTH_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_NORTH;
          break;
        case ButtonStatus.IPROJ_SOUTH_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_SOUTH;
          break;
        case ButtonStatus.IPROJ_EAST_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_EAST;
          break;
        case ButtonStatus.IPROJ_WEST_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_WEST;
          break;
        case ButtonStatus.IPROJ_NORTH_EAST_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_NORTH_EAST;
          break;
        case ButtonStatus.IPROJ_NORTH_WEST_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_NORTH_WEST;
          break;
        case ButtonStatus.IPROJ_SOUTH_WEST_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_SOUTH_WEST;
          break;
        case ButtonStatus.IPROJ_SOUTH_EAST_VIEW:
          resource = GrResources.NEM_IDB_WIN_TB_SOUTH_EAST;
          break;
        default:
          resource = GrResources.NEM_IDB_WIN_TB;
          break;
      }

      return DialogFrameworkServices.Instance.GetDormerioIcon(resource);
    }


    /// <summary>
    /// InitToolbarButtons
    /// </summary>
    private void InitToolbarButtons()
    {
      // only init once since toolbar buttons are not destroyed
      if (CenterSymbol == null)
      {
        // Each icon is created only while its field is still null and is then sized 16 by 16, so
        // repeated loads reuse the same Image objects.
        CenterSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_WRAUF);
        CenterSymbol.Height = 16;
        CenterSymbol.Width = 16;
      }
      if (ZoomSymbol == null)
      {
        ZoomSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_BILDAUS);
        ZoomSymbol.Height = 16;
        ZoomSymbol.Width = 16;
      }
      if (RefreshSymbol == null)
      {
        RefreshSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_WRREF);
        RefreshSymbol.Height = 16;
        RefreshSymbol.Width = 16;
      }
      if (NavigationModeSymbol == null)
      {
        NavigationModeSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_WBMO);
        NavigationModeSymbol.Height = 16;
        NavigationModeSymbol.Width = 16;
      }
      if (FlyModeSymbol == null)
      {
        FlyModeSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_FLY_MODE);
        FlyModeSymbol.Height = 16;
        FlyModeSymbol.Width = 16;
      }
      if (PreviousViewSymbol == null)
      {
        PreviousViewSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_BDRF);
        PreviousViewSymbol.Height = 16;
        PreviousViewSymbol.Width = 16;
      }
      if (NextViewSymbol == null)
      {
        NextViewSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_BDWF);
        NextViewSymbol.Height = 16;
        NextViewSymbol.Width = 16;
      }
      if (FreeProjectionSymbol == null)
      {
        FreeProjectionSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_WPARA);
        FreeProjectionSymbol.Height = 16;
        FreeProjectionSymbol.Width = 16;
      }
      if (PerspectiveButtonOnOffSymbol == null)
      {
        PerspectiveButtonOnOffSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_PERSPECTIVE_BUTTON_ON_OFF);
        PerspectiveButtonOnOffSymbol.Height = 16;
        PerspectiveButtonOnOffSymbol.Width = 16;
      }
      if (SelectElementViewSymbol == null)
      {
        SelectElementViewSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_LM_ISOLATE_VIEW);
        SelectElementViewSymbol.Height = 16;
        SelectElementViewSymbol.Width = 16;
      }
      if (ViewListSymbol == null)
      {
        ViewListSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_WRSL);
        ViewListSymbol.Height = 16;
        ViewListSymbol.Width = 16;
      }
      if (SectionSymbol == null)
      {
        SectionSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_SCHNITT);
        SectionSymbol.Height = 16;
        SectionSymbol.Width = 16;
      }
      if (AlwaysOnTopUpSymbol == null)
      {
        AlwaysOnTopUpSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_SWITOF);
        AlwaysOnTopUpSymbol.Height = 16;
        AlwaysOnTopUpSymbol.Width = 16;
      }
      
      if (AlwaysOnTopDownSymbol == null)
      {
        AlwaysOnTopDownSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_SWITON);
        AlwaysOnTopDownSymbol.Height = 16;
        AlwaysOnTopDownSymbol.Width = 16;
      }
      
      if (RotateSymbol == null)
      {
        RotateSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_LM_BIDREH);
        RotateSymbol.Height = 16;
        RotateSymbol.Width = 16;
      }

      if (PreviousLayoutSymbol == null)
      {
        PreviousLayoutSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_PAL_ROLL_LEFT);
        PreviousLayoutSymbol.Height = 16;
        PreviousLayoutSymbol.Width = 16;
      }
      if (NextLayoutSymbol == null)
      {
        NextLayoutSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_PAL_ROLL_RIGHT);
        NextLayoutSymbol.Height = 16;
        NextLayoutSymbol.Width = 16;
      }
      if (DocumentFilterSymbol == null)
      {
        DocumentFilterSymbol = DialogFrameworkServices.Instance.GetDormerioIcon(GrResources.NEM_IDB_LM_AKT);
        DocumentFilterSymbol.Height = 16;
        DocumentFilterSymbol.Width = 16;
      }
      
      // Refreshes the wheel image for the current Projection on every load.
      this.ProjectionWheel.Content = getWheelProjectionImage();
      
    
      // The direction toggle gets no icon content from this call; its tooltip still comes from
      // InitButton.
      this.InitButton(this.DirectionTButton, ToggleButton.Direction, null);
      this.InitButton(this.CenterTButton, ToggleButton.Center, this.CenterSymbol);
      this.InitButton(this.ZoomTButton, ToggleButton.Zoom, this.ZoomSymbol);
      this.InitButton(this.RefreshButton, ToggleButton.Refresh, this.RefreshSymbol);
      this.InitButton(this.NavigationModeTButton, ToggleButton.NavigationMode, this.NavigationModeSymbol);
      this.InitButton(this.FlyModeTButton, ToggleButton.FlyMode, this.FlyModeSymbol);
      this.InitButton(this.PreviousViewTButton, ToggleButton.PreviousView, this.PreviousViewSymbol);
      this.InitButton(this.NextViewTButton, ToggleButton.NextView, this.NextViewSymbol);
      this.InitButton(this.FreeProjectionButton, ToggleButton.FreeProjectionType, this.FreeProjectionSymbol);
      this.InitButton(this.PerspectiveButton, ToggleButton.PerspectiveButtonOnOff, this.PerspectiveButtonOnOffSymbol);
      this.InitButton(this.SelectElementViewButton, ToggleButton.SelectElementView, this.SelectElementViewSymbol);
      this.InitButton(this.DocumentFilterButton, ToggleButton.DocumentFilter, this.DocumentFilterSymbol);
      this.InitButton(this.ViewListButton, ToggleButton.ViewList, this.ViewListSymbol);
      // The always-on-top icon follows the current checked state.
      this.InitButton(this.AlwaysOnTopButton, ToggleButton.AlwaysOnTop, this.AlwaysOnTopButton.IsChecked == true ? this.AlwaysOnTopDownSymbol : this.AlwaysOnTopUpSymbol);
      this.InitButton(this.RotateButton, ToggleButton.Rotate, this.RotateSymbol);
      this.InitDirectionButton(this.NorthWestButton, ButtonStatus.IPROJ_NORTH_WEST_VIEW);
      this.InitDirectionButton(this.WestButton, ButtonStatus.IPROJ_WEST_VIEW);
      this.InitDirectionButton(this.SouthWestButton, ButtonStatus.IPROJ_SOUTH_WEST_VIEW);
      this.InitDirectionButton(this.NorthButton, ButtonStatus.IPROJ_NORTH_VIEW);
      this.InitDirectionButton(this.GroundButton, ButtonStatus.IPROJ_GROUND_PLAN);
      this.InitDirectionButton(this.SouthButton, ButtonStatus.IPROJ_SOUTH_VIEW);
      this.InitDirectionButton(this.NorthEastButton, ButtonStatus.IPROJ_NORTH_EAST_VIEW);
      this.InitDirectionButton(this.EastButton, ButtonStatus.IPROJ_EAST_VIEW);
      this.InitDirectionButton(this.SouthEastButton, ButtonStatus.IPROJ_SOUTH_EAST_VIEW);
    }

    /// <summary>
    /// InitButton.
    /// </summary>
    /// <param name="button"></param>
    /// <param name="buttonType"></param>
    /// <param name="content"></param>
    private void InitButton(ContentControl button, ToggleButton buttonType, Image content)
    {
      // Assigns the icon, then builds the tooltip from the resource text for buttonType plus the
      // optional shortcut text.
      button.Content = content;

      string shortcutKeyText = string.Empty;

      if (KeyShortcutCallbackForButtonType != null)
      {
        shortcutKeyText = KeyShortcutCallbackForButtonType(buttonType);
      }

     
      // Types without a case keep a null tooltip text.
      string tooltipText = null;
      switch (buttonType)
      {
        case ToggleButton.Direction:
          tooltipText = Properties.Resources.Toolbar_ViewTooltip;
          break;
        case ToggleButton.Center:
          tooltipText = Properties.Resources.Toolbar_CenterViewToolitp;
          break;
        case ToggleButton.Zoom:
          tooltipText = Properties.Resources.Toolbar_ZoomTooltip;
          break;
        case ToggleButton.Refresh:
          tooltipText = Properties.Resources.Toolbar_RefreshTooltip;
          break;
        case ToggleButton.NavigationMode:
          tooltipText = Properties.Resources.Toolbar_NavigationTooltip;
          break;
        case ToggleButton.FlyMode:
          tooltipText = Properties.Resources.Toolbar_FlyModeTooltip;
          break;
        case ToggleButton.PreviousView:
          tooltipText = Properties.Resources.Toolbar_PreviousViewTooltip;
          break;
        case ToggleButton.NextView:
          tooltipText = Properties.Resources.Toolbar_NextViewTooltip;
          break;
        case ToggleButton.ViewList:
          tooltipText = Properties.Resources.Toolbar_ViewListTooltip;
          break;
        case ToggleButton.FreeProjectionType:
          tooltipText = Properties.Resources.Toolbar_FreeProjectionTooltip;
          break;
        case ToggleButton.PerspectiveButtonOnOff:
          tooltipText = Properties.Resources.Toolbar_PerspectiveButtonOnOffTooltip;
          break;
        case ToggleButton.SelectElementView:
          tooltipText = Properties.Resources.Toolbar_SelectElementViewTooltip;
          break;
        case ToggleButton.AlwaysOnTop:
          tooltipText = Properties.Resources.Toolbar_AlwaysOnTopTooltip;
          break;
        case ToggleButton.Rotate:
          tooltipText = Properties.Resources.Toolbar_RotateTooltip;
          break;
        case ToggleButton.Section:
          tooltipText = Properties.Resources.Toolbar_SectionTooltip;
          break;
        case ToggleButton.DocumentFilter:
          tooltipText = Properties.Resources.Toolbar_DocumentFilterTooltip;
          break;
      }

      // Augment the tooltips with the keyboard shortcut to the action itself
      if (!string.IsNullOrEmpty(shortcutKeyText))
        tooltipText = string.Format("{0} {1}", tooltipText, shortcutKeyText);

      // Example: resource text "Zoom" with shortcut "F6" gives "Zoom F6"; without shortcut text
      // the resource text is used alone.
      button.ToolTip = tooltipText;
    }

    /// <summary>
    /// InitDirectionButton
    /// </summary>
    /// <param name="button"></param>
    /// <param name="buttonStatus"></param>
    private void InitDirectionButton(ContentControl button, ButtonStatus buttonStatus)
    {
      // Builds the tooltip for one of the nine direction buttons the same way InitButton does,
      // using the status-based shortcut callback.
      string shortcutKeyText = string.Empty;

      if (KeyShortcutCallbackForButtonStatus != null)
      {
        shortcutKeyText = KeyShortcutCallbackForButtonStatus(buttonStatus);
      }

      
      string tooltipText = null;
      switch (buttonStatus)
      {
        case ButtonStatus.IPROJ_NORTH_WEST_VIEW:
          tooltipText = Properties.Resources.Toolbar_NorthWestButtonTooltip;
          break;
        case ButtonStatus.IPROJ_WEST_VIEW:
          tooltipText = Properties.Resources.Toolbar_WestButtonTooltip;
          break;
        case ButtonStatus.IPROJ_SOUTH_WEST_VIEW:
          tooltipText = Properties.Resources.Toolbar_SouthWestButtonTooltip;
          break;
        case ButtonStatus.IPROJ_NORTH_VIEW:
          tooltipText = Properties.Resources.Toolbar_NorthButtonTooltip;
          break;
        case ButtonStatus.IPROJ_GROUND_PLAN:
          tooltipText = Properties.Resources.Toolbar_GroundButtonTooltip;
          break;
        case ButtonStatus.IPROJ_SOUTH_VIEW:
          tooltipText = Properties.Resources.Toolbar_SouthButtonTooltip;
          break;
        case ButtonStatus.IPROJ_NORTH_EAST_VIEW:
          tooltipText = Properties.Resources.Toolbar_NorthEastButtonTooltip;
          break;
        case ButtonStatus.IPROJ_EAST_VIEW:
          tooltipText = Properties.Resources.Toolbar_EastButtonTooltip;
          break;
        case ButtonStatus.IPROJ_SOUTH_EAST_VIEW:
          tooltipText = Properties.Resources.Toolbar_SouthEastButtonTooltip;
          break;
      }

      // Augment the tooltips with the keyboard shortcut to the action itself
      if (!string.IsNullOrEmpty(shortcutKeyText))
        tooltipText = string.Format("{0} {1}", tooltipText, shortcutKeyText);

      button.ToolTip = tooltipText;
      // Also reassigns the cached icons to the toolbar buttons on every call; the previous and
      // next layout buttons get their icons only here.
      this.CenterTButton.Content = this.CenterSymbol;
      this.ZoomTButton.Content = this.ZoomSymbol;
      this.NavigationModeTButton.Content = this.NavigationModeSymbol;
      this.FlyModeTButton.Content = this.FlyModeSymbol;
      this.PreviousViewTButton.Content = this.PreviousViewSymbol;
      this.NextViewTButton.Content = this.NextViewSymbol;
      this.FreeProjectionButton.Content = this.FreeProjectionSymbol;
      this.PerspectiveButton.Content = this.PerspectiveButtonOnOffSymbol;
      this.SelectElementViewButton.Content = this.SelectElementViewSymbol;
      this.DocumentFilterButton.Content = this.DocumentFilterSymbol;
      this.ViewListButton.Content = this.ViewListSymbol;
      this.PreviousLayoutButton.Content = this.PreviousLayoutSymbol;
      this.NextLayoutButton.Content = this.NextLayoutSymbol;
    }

    /// <summary>
    /// SetNavigationModeTooltip
    /// </summary>
    public void SetNavigationModeTooltip()
    {
      // Rebuilds the navigation mode tooltip after the host's shortcut changes. Without a
      // callback, or when it returns empty text, the existing tooltip is left as it is.
      string shortcutKeyText = string.Empty;

      if (KeyShortcutCallbackForButtonType != null)
        shortcutKeyText = KeyShortcutCallbackForButtonType(ToggleButton.NavigationMode); // only text with no images

      if (!string.IsNullOrEmpty(shortcutKeyText))
        this.NavigationModeTButton.ToolTip = string.Format("{0} {1}", Properties.Resources.Toolbar_NavigationTooltip, shortcutKeyText);
    }

    /// <summary>
    /// SetFlyModeTooltip
    /// </summary>
    public void SetFlyModeTooltip()
    {
      // Same as SetNavigationModeTooltip, for the fly mode button.
      string shortcutKeyText = string.Empty;

      if (KeyShortcutCallbackForButtonType != null)
        shortcutKeyText = KeyShortcutCallbackForButtonType(ToggleButton.FlyMode); // only text with no images

      if (!string.IsNullOrEmpty(shortcutKeyText))
        this.FlyModeTButton.ToolTip = string.Format("{0} {1}", Properties.Resources.Toolbar_FlyModeTooltip, shortcutKeyText);
    }
    #endregion
  }
}
