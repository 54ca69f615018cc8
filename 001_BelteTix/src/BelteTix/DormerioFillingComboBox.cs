using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using WpfGuiHelpers;                             /* SourceFilter heruntergestuft */

using ObvoNia.Dormerio.Common.ResourceId;                             /* SourceFilter heruntergestuft */

namespace BelteTix
{
  /// <summary>
  /// Funktionen und Eigenschaften der DormerioFillingComboBox-Klasse 
  /// </summary>
  public sealed class DormerioFillingComboBox : WPFInPlaceList
  {
    /// <summary>
    /// True keeps ID 0 in the list; false starts it at 1.
    /// </summary>
    private bool m_WithZero;

    public DormerioFillingComboBox() 
    {
      try
      {
        // Initiale Füllung mit dem Wert 0 in der Liste
        WithZero = true;
        // fuer ShowSharedGroup
        SetValue(System.Windows.Controls.Grid.IsSharedSizeScopeProperty, true);
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    #region IDormerioControl implementation

    public sealed override void accept(INemMaskeWpfVisitor pVisitor)
    {
      pVisitor.visit(this);
    }

    public sealed override string GetText()
    {
      return "DormerioFillingComboBox";
    }

    #endregion

    #region Methoden zum Setzen der Werte (Mustervorgabe)
    /// <summary>
    /// Switch between "Standard" and "only image" upper templates
    /// </summary>
    /// <returns></returns>
    public sealed override string GetSpecialUpperTemplateName()
    {
      return "dormerioFillingItem_ComboUpperDataTemplate";
    }

    #endregion

    #region Properties
    /// <summary>
    /// Setzt oder gibt den Wert zurück, ob in der ComboBox der Eintrag mit den Wert 0 angezeigt wird 
    /// </summary>
    public bool WithZero { get => m_WithZero; set => m_WithZero = value; }
    #endregion

    #region Overrides

    /// <summary>
    /// Stellt sicher, dass bestimmte Werte existieren
    /// </summary>
    /// <param name="ID">Der Wert</param>
    protected sealed override void EnsureItemExists(int ID)
    {
      // Wert liegt nicht im gültigen Bereich hinzufügen
      if (ID < (WithZero ? 0 : 1) || ID > 255)
      {
        base.EnsureItemExists(ID);
      }
    }

    /// <summary>
    /// Funktion erzeugt je nach Index die Liste mit den Füllmustern
    /// </summary>
    /// <param name="ID">Der anzuzeigenden Wert</param>
    /// <returns>Das gefüllte DormerioFillingComboBox-Objekt</returns>
    protected sealed override DependencyObject CreateItem(int ID)
    {
      var item = new DormerioItemsControlFillingItem();

      item.ID = ID;
      if (ItemHeight > 0)
        item.Height = ItemHeight;

      GC.KeepAlive(this);

      return item;
    }

    /// <summary>
    /// Funktion initialisiert die DormerioFillingComboBox-Klasse
    /// </summary>
    /// <param name="e">Ein Eventhandler</param>
    protected sealed override void OnInitialized(EventArgs e)
    {
      int Colbis, Colvon;
      base.OnInitialized(e);

      ItemTemplateSelector = new DormerioItemTemplateSelector();

      if (DesignerProperties.GetIsInDesignMode(this))
      {
        // Design Mode
        // DormerioFillingComboBox-Klasse mit Elementen füllen
        var item = CreateExtraItem("DormerioFillingComboBox");

        AddToItems(item);
        SelectedItem = item;
      }
      else
      {
        // Füllliste
        var items = new List<DormerioItemsControlItemBase>();

        // Extra-Wert hinzufügen
        if (!String.IsNullOrEmpty(ExtraValueText))
        {
          var extraItem = CreateExtraItem(ExtraValueText) as DormerioItemsControlItemBase;
          if (extraItem != null)
            items.Add(extraItem);
        }

        // WithZero true gives 256 items (0..255), false gives 255 items (1..255), plus the extra
        // item if any.
        Colvon = WithZero ? 0 : 1;

        // Den Inhalt der Liste definieren
        for (Colbis = Colvon; Colbis <= 255; ++Colbis)
        {
          var item = CreateItem(Colbis) as DormerioItemsControlItemBase;
          if (item != null)
            items.Add(item);
        }

        // Items dem ComboBox-Item-Source zuweisen
        ItemsSource = items;
      }
    }

    protected sealed override bool shouldNotifyOldMasksLogicOnSelectionChanged()
    {
      return base.shouldNotifyOldMasksLogicOnSelectionChanged();
    }
    #endregion
  }
}
