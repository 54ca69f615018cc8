/*
 * Connects a standard dialog bar's buttons to one command, ButtonsQueryCommand, which both answers
 * queries about the bar and handles clicks. Initialize subscribes one handler per button type,
 * each passing its type to onDialogBarButtonClicked, and Uninitialize removes them. The Requery
 * methods execute the same command with a fresh args object whose allocated lists and focus flag
 * show which question is asked, then apply the answer to the bar. The visibility pass records
 * whether the default file dialog is wanted, which the favorites load and save clicks read later,
 * and saves original captions of renamed buttons for the palette hooks to restore.
 */
using BelteTix;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WpfGuiHelpers
{
  /**
   * A default implementation of StandardDialogBar adapter
   */
  public class DormerioStandardDialogBarAdapter : IDormerioStandardDialogBarAdapter
  {
    /// <summary>
    /// The one command behind every query and every click; while it is null, the Requery methods
    /// and button clicks do nothing.
    /// </summary>
    public ICommand ButtonsQueryCommand
    {
      get;
      set;
    }

    /// <summary>
    /// Default extension handed to the favorites open and save dialogs.
    /// </summary>
    public string DefaultExtension
    {
      get;
      set;
    }

    /// <summary>
    /// File name the favorites dialogs start with.
    /// </summary>
    public string InitialFileName
    {
      get;
      set;
    }

    /// <summary>
    /// Filter string of the favorites dialogs.
    /// </summary>
    public string FavoritesFilter
    {
      get;
      set;
    }

    /// <summary>
    /// Directory the favorites dialogs open in.
    /// </summary>
    public string FavoritesInitialDirectory
    {
      get;
      set;
    }
    /// <summary>
    /// Extra places shown in the favorites dialogs; when null or empty, a click uses
    /// FileOpenSaveDialog.GetDefaultCustomPlacesList instead, asked with true for opening and false
    /// for saving.
    /// </summary>
    public List<string> FavoritesCustomPlaces;

    /// <summary>
    /// Only stores the bar; no button is wired until Initialize runs.
    /// </summary>
    public DormerioStandardDialogBarAdapter(DormerioStandardDialogBar dialogBarWrapped)
    {
      m_DialogBarWrapped = dialogBarWrapped;
      m_FileOpenSaveDialog = new FileOpenSaveDialog();
    }
    /// <summary>
    /// Each of these handlers ties one button to its SDBButtonType and drops the sender and event
    /// data, so the command learns only which button was clicked.
    /// </summary>
    void On_eAPPLY_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eAPPLY_BUTTON);}
    void On_ePP_OK_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.ePP_OK_BUTTON);}
    void On_ePP_CANCEL_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.ePP_CANCEL_BUTTON);}
    void On_ePP_PLOT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.ePP_PLOT_BUTTON);}
    void On_ePP_ARCHIVE_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.ePP_ARCHIVE_BUTTON);}
    void On_eCANCEL_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eCANCEL_BUTTON);}
    void On_eOK_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eOK_BUTTON);}
    void On_eAUTO_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eAUTO_BUTTON);}
    void On_ePRINT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.ePRINT_BUTTON);}
    void On_eSTANDARD_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eSTANDARD_BUTTON);}
    void On_eSTART_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eSTART_BUTTON);}
    void On_eB121_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eB121_BUTTON);}
    void On_eB123_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eB123_BUTTON);}
    void On_eOPTIONS_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eOPTIONS_BUTTON);}
    void On_eEXTEND_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eEXTEND_BUTTON);}
    void On_eDELETE_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eDELETE_BUTTON);}
    void On_eINSERT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eINSERT_BUTTON);}
    void On_eMOD_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eMOD_BUTTON);}
    void On_eENDE_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eENDE_BUTTON);}
    void On_eZURUECK_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eZURUECK_BUTTON);}
    void On_eWEITER_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eWEITER_BUTTON);}
    void On_eHELP_TEXT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eHELP_TEXT_BUTTON);}
    void On_eCUSTOM_ICON_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON);}
    void On_eCUSTOM_ICON_BUTTON_2_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON_2);}
    /// <summary>
    /// Runs after the toggle button has already flipped its own IsChecked, so
    /// onDialogBarButtonClicked reads the new state.
    /// </summary>
    void On_eCUSTOM_ICON_TOGGLE_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON);}
    void On_eCUSTOM_ICON_RIGHT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON);}
    void On_eADOPT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eADOPT_BUTTON);}
    /// <summary>
    /// Load favorites: the click may first show a file open dialog, as set out in
    /// onDialogBarButtonClicked.
    /// </summary>
    void On_eAR_STD_IN_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eAR_STD_IN_BUTTON);}
    void On_eAR_STD_OUT_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eAR_STD_OUT_BUTTON);}
    void On_eOFF_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eOFF_BUTTON);}
    void On_eRESET_BUTTON_Click(object sender, RoutedEventArgs e)
    {
      onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eRESET_BUTTON);
    }
    void On_eRGB_BUTTON_Click(object sender, RoutedEventArgs e)
    { onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType.eRGB_BUTTON);}
    /// <summary>
    /// Subscribes the handlers above, one per button type. Calling it twice without Uninitialize in
    /// between subscribes each handler twice, and every click then executes the command twice.
    /// </summary>
    public void Initialize()
    {
      if (m_DialogBarWrapped != null)
      {
        // The indexer must return a button for each type listed here, since the Click access has
        // no null check as RequeryButtonsEnabling has.
        m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAPPLY_BUTTON].Click += new RoutedEventHandler(On_eAPPLY_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_OK_BUTTON].Click += new RoutedEventHandler(On_ePP_OK_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_CANCEL_BUTTON].Click += new RoutedEventHandler(On_ePP_CANCEL_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_PLOT_BUTTON].Click += new RoutedEventHandler(On_ePP_PLOT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_ARCHIVE_BUTTON].Click += new RoutedEventHandler(On_ePP_ARCHIVE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCANCEL_BUTTON].Click += new RoutedEventHandler(On_eCANCEL_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eOK_BUTTON].Click += new RoutedEventHandler(On_eOK_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAUTO_BUTTON].Click += new RoutedEventHandler(On_eAUTO_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePRINT_BUTTON].Click += new RoutedEventHandler(On_ePRINT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eSTANDARD_BUTTON].Click += new RoutedEventHandler(On_eSTANDARD_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eSTART_BUTTON].Click += new RoutedEventHandler(On_eSTART_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eB121_BUTTON].Click += new RoutedEventHandler(On_eB121_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eB123_BUTTON].Click += new RoutedEventHandler(On_eB123_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eOPTIONS_BUTTON].Click += new RoutedEventHandler(On_eOPTIONS_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eEXTEND_BUTTON].Click += new RoutedEventHandler(On_eEXTEND_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eDELETE_BUTTON].Click += new RoutedEventHandler(On_eDELETE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eINSERT_BUTTON].Click += new RoutedEventHandler(On_eINSERT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eMOD_BUTTON].Click += new RoutedEventHandler(On_eMOD_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eENDE_BUTTON].Click += new RoutedEventHandler(On_eENDE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eZURUECK_BUTTON].Click += new RoutedEventHandler(On_eZURUECK_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eWEITER_BUTTON].Click += new RoutedEventHandler(On_eWEITER_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eHELP_TEXT_BUTTON].Click += new RoutedEventHandler(On_eHELP_TEXT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON].Click += new RoutedEventHandler(On_eCUSTOM_ICON_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON_2].Click += new RoutedEventHandler(On_eCUSTOM_ICON_BUTTON_2_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON].Click += new RoutedEventHandler(On_eCUSTOM_ICON_TOGGLE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON].Click += new RoutedEventHandler(On_eCUSTOM_ICON_RIGHT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eADOPT_BUTTON].Click += new RoutedEventHandler(On_eADOPT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAR_STD_IN_BUTTON].Click += new RoutedEventHandler(On_eAR_STD_IN_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAR_STD_OUT_BUTTON].Click += new RoutedEventHandler(On_eAR_STD_OUT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eOFF_BUTTON].Click += new RoutedEventHandler(On_eOFF_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eRESET_BUTTON].Click += new RoutedEventHandler(On_eRESET_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eRGB_BUTTON].Click += new RoutedEventHandler(On_eRGB_BUTTON_Click);
        // Keeps this adapter reachable until all subscriptions are made.
        GC.KeepAlive(this);
      }
    }
    /// <summary>
    /// Removing with a new delegate works because delegates compare equal when target and method
    /// match, so each line removes the handler Initialize added.
    /// </summary>
    public void Uninitialize()
    {
      if (m_DialogBarWrapped != null)
      {
        m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAPPLY_BUTTON].Click -= new RoutedEventHandler(On_eAPPLY_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_OK_BUTTON].Click -= new RoutedEventHandler(On_ePP_OK_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_CANCEL_BUTTON].Click -= new RoutedEventHandler(On_ePP_CANCEL_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_PLOT_BUTTON].Click -= new RoutedEventHandler(On_ePP_PLOT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePP_ARCHIVE_BUTTON].Click -= new RoutedEventHandler(On_ePP_ARCHIVE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCANCEL_BUTTON].Click -= new RoutedEventHandler(On_eCANCEL_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eOK_BUTTON].Click -= new RoutedEventHandler(On_eOK_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAUTO_BUTTON].Click -= new RoutedEventHandler(On_eAUTO_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.ePRINT_BUTTON].Click -= new RoutedEventHandler(On_ePRINT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eSTANDARD_BUTTON].Click -= new RoutedEventHandler(On_eSTANDARD_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eSTART_BUTTON].Click -= new RoutedEventHandler(On_eSTART_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eB121_BUTTON].Click -= new RoutedEventHandler(On_eB121_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eB123_BUTTON].Click -= new RoutedEventHandler(On_eB123_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eOPTIONS_BUTTON].Click -= new RoutedEventHandler(On_eOPTIONS_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eEXTEND_BUTTON].Click -= new RoutedEventHandler(On_eEXTEND_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eDELETE_BUTTON].Click -= new RoutedEventHandler(On_eDELETE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eINSERT_BUTTON].Click -= new RoutedEventHandler(On_eINSERT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eMOD_BUTTON].Click -= new RoutedEventHandler(On_eMOD_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eENDE_BUTTON].Click -= new RoutedEventHandler(On_eENDE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eZURUECK_BUTTON].Click -= new RoutedEventHandler(On_eZURUECK_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eWEITER_BUTTON].Click -= new RoutedEventHandler(On_eWEITER_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eHELP_TEXT_BUTTON].Click -= new RoutedEventHandler(On_eHELP_TEXT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON].Click -= new RoutedEventHandler(On_eCUSTOM_ICON_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON_2].Click -= new RoutedEventHandler(On_eCUSTOM_ICON_BUTTON_2_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON].Click -= new RoutedEventHandler(On_eCUSTOM_ICON_TOGGLE_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON].Click -= new RoutedEventHandler(On_eCUSTOM_ICON_RIGHT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eADOPT_BUTTON].Click -= new RoutedEventHandler(On_eADOPT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAR_STD_IN_BUTTON].Click -= new RoutedEventHandler(On_eAR_STD_IN_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eAR_STD_OUT_BUTTON].Click -= new RoutedEventHandler(On_eAR_STD_OUT_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eOFF_BUTTON].Click -= new RoutedEventHandler(On_eOFF_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eRESET_BUTTON].Click -= new RoutedEventHandler(On_eRESET_BUTTON_Click);
      m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eRGB_BUTTON].Click -= new RoutedEventHandler(On_eRGB_BUTTON_Click);
        GC.KeepAlive(this);
      }
    }
    /// <summary>
    /// Must run before a visibility requery that renames buttons and before OnAfterDetachPalette,
    /// because the caption map is created only here.
    /// </summary>
    public void OnBeforeAttachPalette()
    {
      if (m_OriginalButtonTextsMap == null)
        m_OriginalButtonTextsMap = new Dictionary<DormerioStandardDialogBar.SDBButtonType, string>();
      // Restores captions left from a previous palette, so its renames do not carry over to the
      // next one.
      resetRenamedButtonTexts();
    }
    /// <summary>
    /// Puts back every caption renamed while the palette was attached.
    /// </summary>
    public void OnAfterDetachPalette()
    {
      resetRenamedButtonTexts();
    }
    /// <summary>
    /// Writes each saved original caption back to its button and empties the map, so the next
    /// rename records the caption it replaces anew.
    /// </summary>
    void resetRenamedButtonTexts()
    {
      foreach (DormerioStandardDialogBar.SDBButtonType type in m_OriginalButtonTextsMap.Keys)
      {
        m_DialogBarWrapped[type].Content = m_OriginalButtonTextsMap[type];
      }
      m_OriginalButtonTextsMap.Clear();
      GC.KeepAlive(this);
    }
    /// <summary>
    /// Visibility query: the command gets empty ButtonsToMakeVisible and ButtonsToRename to fill,
    /// while ButtonsToMakeDisabled stays null and SettingButtonToMakeFocused is false.
    /// </summary>
    public virtual void RequeryButtonsVisibility()
    {
      if ((ButtonsQueryCommand != null) && (m_DialogBarWrapped != null))
      {
        // A new args object for each query, so no answer from an earlier query carries over.
        DormerioStandardDialogBarAdapterArgs allplanStandardDialogBarAdapterArgs = new DormerioStandardDialogBarAdapterArgs();
        allplanStandardDialogBarAdapterArgs.Adapter = this;
        // Preset to true, so a command that leaves it alone keeps the default file dialog for the
        // favorites buttons.
        allplanStandardDialogBarAdapterArgs.RequireDefaultFileOpenSaveDialog = true;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible = new List<DormerioStandardDialogBar.SDBButtonType>();
        allplanStandardDialogBarAdapterArgs.ButtonsToRename = new Dictionary<DormerioStandardDialogBar.SDBButtonType, string>();
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeDisabled = null;
        allplanStandardDialogBarAdapterArgs.SettingButtonToMakeFocused = false;
        ButtonsQueryCommand.Execute(allplanStandardDialogBarAdapterArgs);
        // Kept for later clicks on the favorites load and save buttons.
        m_IsDefaultFileOpenSaveDialogRequired = allplanStandardDialogBarAdapterArgs.RequireDefaultFileOpenSaveDialog;
        // Every button type is set, so any type the command does not add is hidden; if it adds
        // only eOK_BUTTON and eCANCEL_BUTTON, all other buttons disappear.
        foreach (DormerioStandardDialogBar.SDBButtonType key in Enum.GetValues(typeof(DormerioStandardDialogBar.SDBButtonType)))
        {
          bool isVisible = allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible.Contains(key);
          m_DialogBarWrapped.SetHasButtonId(key, isVisible);
          // A rename is applied only to a button made visible; renames for hidden buttons are
          // ignored.
          if ((isVisible == true) && allplanStandardDialogBarAdapterArgs.ButtonsToRename.ContainsKey(key))
          {
            // Renaming replaces Content, so only buttons whose content is a string caption can
            // take a new title.
            if (!(m_DialogBarWrapped[key].Content is string))
              throw new ArgumentException("Cannot set title text for icon-based buttons of StandardDialogBar");
            // Only the first original is saved: renaming OK to Apply and then to Save before a
            // reset keeps OK in the map, and OK is what the reset restores.
            if (!m_OriginalButtonTextsMap.ContainsKey(key))
              m_OriginalButtonTextsMap[key] = (m_DialogBarWrapped[key].Content as string);
            string newCaption = allplanStandardDialogBarAdapterArgs.ButtonsToRename[key];
            m_DialogBarWrapped[key].Content = newCaption;
          }
        }
        // Icon ids and tool tips are copied only for custom icon buttons that are visible; hidden
        // ones keep their previous values.
        if (allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible.Contains(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON))
        {
          m_DialogBarWrapped.CustomIconId = allplanStandardDialogBarAdapterArgs.CustomIconBitmapId;
          m_DialogBarWrapped.CustomIconToolTip = allplanStandardDialogBarAdapterArgs.CustomIconToolTip;
        }
        if (allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible.Contains(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_BUTTON_2))
        {
          m_DialogBarWrapped.CustomIcon2Id = allplanStandardDialogBarAdapterArgs.CustomIcon2BitmapId;
          m_DialogBarWrapped.CustomIcon2ToolTip = allplanStandardDialogBarAdapterArgs.CustomIcon2ToolTip;
        }
        if (allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible.Contains(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON))
        {
          m_DialogBarWrapped.CustomIconToggleId = allplanStandardDialogBarAdapterArgs.CustomIconToggleBitmapId;
          m_DialogBarWrapped.CustomIconToggleToolTip = allplanStandardDialogBarAdapterArgs.CustomIconToggleToolTip;
        }
        if (allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible.Contains(DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_RIGHT_BUTTON))
        {
          m_DialogBarWrapped.CustomIconRightId = allplanStandardDialogBarAdapterArgs.CustomIconRightBitmapId;
          m_DialogBarWrapped.CustomIconRightToolTip = allplanStandardDialogBarAdapterArgs.CustomIconRightToolTip;
        }
        GC.KeepAlive(this);
      }
    }
    /// <summary>
    /// Enabling query: the command fills ButtonsToMakeDisabled, while ButtonsToMakeVisible stays
    /// null and SettingButtonToMakeFocused is false.
    /// </summary>
    public virtual void RequeryButtonsEnabling()
    {
      if ((ButtonsQueryCommand != null) && (m_DialogBarWrapped != null))
      {
        DormerioStandardDialogBarAdapterArgs allplanStandardDialogBarAdapterArgs = new DormerioStandardDialogBarAdapterArgs();
        allplanStandardDialogBarAdapterArgs.Adapter = this;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible = null;
        allplanStandardDialogBarAdapterArgs.SettingButtonToMakeFocused = false;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeDisabled = new List<DormerioStandardDialogBar.SDBButtonType>();
        ButtonsQueryCommand.Execute(allplanStandardDialogBarAdapterArgs);
        foreach (DormerioStandardDialogBar.SDBButtonType type in Enum.GetValues(typeof(DormerioStandardDialogBar.SDBButtonType)))
        {
          // A button is enabled unless listed, so an empty list enables every button.
          bool isEnabled = !allplanStandardDialogBarAdapterArgs.ButtonsToMakeDisabled.Contains(type);
          // The toggle button is handled in a branch of its own.
          if (type == DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON)
          {
            // Same null check and assignment as the other branch, applied to the toggle button.
            if (m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON] != null)
              m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON].IsEnabled = isEnabled;
          }
          else
          {
            // Buttons that the indexer returns as null are skipped instead of failing the whole
            // pass.
            if (m_DialogBarWrapped[type] != null)
              m_DialogBarWrapped[type].IsEnabled = isEnabled;
          }
        }
        GC.KeepAlive(this);
      }
    }
    /// <summary>
    /// Focus query: SettingButtonToMakeFocused is true and ButtonToMakeFocused starts null; the
    /// command may set it to the button that should get focus.
    /// </summary>
    public virtual void RequeryButtonFocusing()
    {
      if ((ButtonsQueryCommand != null) && (m_DialogBarWrapped != null))
      {
        DormerioStandardDialogBarAdapterArgs allplanStandardDialogBarAdapterArgs = new DormerioStandardDialogBarAdapterArgs();
        allplanStandardDialogBarAdapterArgs.Adapter = this;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible = null;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeDisabled = null;
        allplanStandardDialogBarAdapterArgs.ButtonToMakeFocused = null;
        allplanStandardDialogBarAdapterArgs.SettingButtonToMakeFocused = true;
        ButtonsQueryCommand.Execute(allplanStandardDialogBarAdapterArgs);
        var focusedButton = allplanStandardDialogBarAdapterArgs.ButtonToMakeFocused;
        // When the command names no button, focus is left where it is.
        if (focusedButton != null)
          m_DialogBarWrapped.SetFocus((DormerioStandardDialogBar.SDBButtonType)focusedButton);
        GC.KeepAlive(this);
      }
    }
    /// <summary>
    /// Clicks a button from code without raising its Click event, by calling
    /// onDialogBarButtonClicked directly.
    /// </summary>
    public virtual void InvokeButtonClick(DormerioStandardDialogBar.SDBButtonType buttonToClick)
    {
      if (buttonToClick == DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON)
      {
        // Toggles the state first, as a real click does before its handler runs, so the command
        // sees the new state; IsChecked must hold a value for the cast to bool.
        ToggleButton button = (ToggleButton)m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON];
        button.IsChecked = !(bool)button.IsChecked;
      }
      onDialogBarButtonClicked(buttonToClick);
    }
    /// <summary>
    /// Click message: ClickedButton names the button, the query lists are null, and
    /// AdditionalEventArgs carries what some buttons add.
    /// </summary>
    void onDialogBarButtonClicked(DormerioStandardDialogBar.SDBButtonType buttonClicked)
    {
      if (ButtonsQueryCommand != null)
      {
        DormerioStandardDialogBarAdapterArgs allplanStandardDialogBarAdapterArgs = new DormerioStandardDialogBarAdapterArgs();
        allplanStandardDialogBarAdapterArgs.Adapter = this;
        allplanStandardDialogBarAdapterArgs.AdditionalEventArgs = null;
        // Passes on the choice recorded by the last visibility requery; true until one has run.
        allplanStandardDialogBarAdapterArgs.RequireDefaultFileOpenSaveDialog = m_IsDefaultFileOpenSaveDialogRequired;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeVisible = null;
        allplanStandardDialogBarAdapterArgs.ButtonsToMakeDisabled = null;
        allplanStandardDialogBarAdapterArgs.SettingButtonToMakeFocused = false;
        allplanStandardDialogBarAdapterArgs.ClickedButton = buttonClicked;
        // Load favorites. With the default dialog wanted, a file open dialog is shown first, and
        // if it returns null, AdditionalEventArgs stays null. Without it, the request carries no
        // path and index 0.
        if (buttonClicked == DormerioStandardDialogBar.SDBButtonType.eAR_STD_IN_BUTTON)
        {
          if (m_IsDefaultFileOpenSaveDialogRequired)
          {
            List<string> customPlaces = FavoritesCustomPlaces;
            // An empty list counts as none and is replaced by the default list for opening.
            if ((customPlaces == null) || (customPlaces.Count == 0))
              customPlaces = FileOpenSaveDialog.GetDefaultCustomPlacesList(true);
            string defaultExt = DefaultExtension;
            string initialFileName = InitialFileName;
            string initialDirPathName = FavoritesInitialDirectory;
            // The filter index starts at 1 and goes by ref into the dialog, which may change it;
            // the value after the dialog goes into the request.
            int defaultFilterIndex = 1;
            string fullPathName = FileOpenSaveDialog.GetFileOpenDialog(FavoritesFilter, initialDirPathName,
                                                                       initialFileName, customPlaces, ref defaultFilterIndex,
                                                                       null, defaultExt);
            if (fullPathName != null)
              allplanStandardDialogBarAdapterArgs.AdditionalEventArgs = new LoadSaveFavoritesRequestArgs(false, fullPathName, defaultFilterIndex);
          }
          else
            allplanStandardDialogBarAdapterArgs.AdditionalEventArgs = new LoadSaveFavoritesRequestArgs(false, null, 0);
        }
        else if (buttonClicked == DormerioStandardDialogBar.SDBButtonType.eAR_STD_OUT_BUTTON)
        {
          // Save favorites: the same steps as loading, but with the file save dialog, the custom
          // places for saving and true as the first request argument.
          if (m_IsDefaultFileOpenSaveDialogRequired)
          {
            List<string> customPlaces = FavoritesCustomPlaces;
            if ((customPlaces == null) || (customPlaces.Count == 0))
              customPlaces = FileOpenSaveDialog.GetDefaultCustomPlacesList(false);
            int defaultFilterIndex = 1;
            string initialDirPathName = FavoritesInitialDirectory;
            string initialFileName = InitialFileName;
            string defaultExt = DefaultExtension;
            string fullPathName = FileOpenSaveDialog.GetFileSaveDialog(FavoritesFilter, initialDirPathName,
                                                                       initialFileName, customPlaces, ref defaultFilterIndex,
                                                                       null, defaultExt);
            if (fullPathName != null)
              allplanStandardDialogBarAdapterArgs.AdditionalEventArgs = new LoadSaveFavoritesRequestArgs(true, fullPathName, defaultFilterIndex);
          }
          else
            allplanStandardDialogBarAdapterArgs.AdditionalEventArgs = new LoadSaveFavoritesRequestArgs(true, null, 0);
        }
        else if (buttonClicked == DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON)
        {
          // Reads the state the toggle holds after the click, or after InvokeButtonClick flipped
          // it.
          bool isChecked = (bool)((ToggleButton)m_DialogBarWrapped[DormerioStandardDialogBar.SDBButtonType.eCUSTOM_ICON_TOGGLE_BUTTON]).IsChecked;
          allplanStandardDialogBarAdapterArgs.AdditionalEventArgs = new DormerioToggleButtonClickEventArgs(isChecked);
        }
        // Executed for every button, the favorites buttons included when their dialog returned no
        // path.
        ButtonsQueryCommand.Execute(allplanStandardDialogBarAdapterArgs);
        GC.KeepAlive(this);
      }
    }
    FileOpenSaveDialog m_FileOpenSaveDialog;
    /// <summary>
    /// Set by each visibility requery; true until the first one runs.
    /// </summary>
    bool m_IsDefaultFileOpenSaveDialogRequired = true;
    /// <summary>
    /// Captions of renamed buttons as they were before their first rename; null until
    /// OnBeforeAttachPalette runs.
    /// </summary>
    Dictionary<DormerioStandardDialogBar.SDBButtonType, string> m_OriginalButtonTextsMap;
    /// <summary>
    /// The bar whose buttons are wired; while it is null, Initialize, Uninitialize and the Requery
    /// methods do nothing.
    /// </summary>
    DormerioStandardDialogBar m_DialogBarWrapped;
  }
}
