/*
 * Saves and restores per-window GUI state as XML files. Setting ContainerUid or one of the
 * window-mode attached properties on a Window hooks the shared singleton into that window's
 * Initialized (or SourceInitialized), Closing and Closed events. Setting ControlUid on a control
 * adds a ControlSetting to the settings of the window currently loading, with one PropertySetting
 * for each DormerioPersistenceAttribute on the control's class. When the window initializes, its
 * stored file is read, matching values are pushed to the controls and the stored position is
 * queued with the window helper. On closing, values are pulled back from the controls, the window
 * rectangle is recorded and the file is rewritten.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Shell;

namespace WpfGuiPersistence
{
  public partial class DormerioPersistence
  {
    /// <summary>
    /// Collects the property types declared by the attributes so the XmlSerializer for
    /// WindowSetting also knows them as extra types. The PropertySetting values these types
    /// describe are serialized through this serializer, so a type missing here cannot be written or
    /// read back.
    /// </summary>
    public class PersistenceDataTypesCache
    {
      private XmlSerializer m_XmlSerializer;
      /// <summary>
      /// Set when a new type is added and cleared when Serializer rebuilds, so the serializer is
      /// rebuilt at most once per batch of additions.
      /// </summary>
      private bool m_IsCacheDirty;
      private List<System.Type> m_DataTypesCache;

      public PersistenceDataTypesCache()
      {
        m_DataTypesCache = new List<System.Type>();
        m_IsCacheDirty = false;
        m_XmlSerializer = null;
      }

      /// <summary>
      /// A type already in the list is ignored. The result tells whether a rebuild is pending, not
      /// whether this call added the type: adding int and then int again returns true both times
      /// until Serializer is read.
      /// </summary>
      public bool AddDataTypeToCache(System.Type persistentDataType)
      {
        if(!m_DataTypesCache.Contains(persistentDataType))
        {
          m_DataTypesCache.Add(persistentDataType);
          m_IsCacheDirty = true;
        }
        return m_IsCacheDirty;
      }

      public XmlSerializer Serializer
      {
        get
        {
          // Rebuilt on first use or after any addition. For example, if the cache holds int and
          // string, the new serializer gets WindowSetting as root type and [int, string] as extra
          // types.
          if(m_IsCacheDirty || (m_XmlSerializer == null))
          {
            m_XmlSerializer = new XmlSerializer(typeof(WindowSetting)
                                               , m_DataTypesCache.ToArray());
            m_IsCacheDirty = false;
          }
          return m_XmlSerializer;
        }
      }
    };

    #region field members
    // implementation of attached properties
    public static DependencyProperty ContainerUidProperty;
    public static DependencyProperty ControlUidProperty;
    public static DependencyProperty WindowPositioningModeProperty;
    public static DependencyProperty WindowSizingModeProperty;
    public static DependencyProperty WindowSizeAsDefaultProperty;
    #endregion // field members

    /// <summary>
    /// Registers the five attached properties, each with a change callback that does the real work,
    /// so setting them in XAML hooks a window up. No default value is given, so an unset mode reads
    /// back as the type's default: false for the bool ones and NoAutoPositioning for the enum.
    /// </summary>
    static DormerioPersistence()
    {
      ContainerUidProperty = DependencyProperty.RegisterAttached("ContainerUid", typeof(string), typeof(DormerioPersistence),
                                                                 new PropertyMetadata(new PropertyChangedCallback(OnContainerUidChanged)));
      ControlUidProperty = DependencyProperty.RegisterAttached("ControlUid", typeof(string), typeof(DormerioPersistence),
                                                               new PropertyMetadata(new PropertyChangedCallback(OnControlUidChanged)));
      WindowPositioningModeProperty = DependencyProperty.RegisterAttached("WindowPositioningMode", typeof(WindowPositioningModes), typeof(DormerioPersistence),
                                                                          new PropertyMetadata(new PropertyChangedCallback(OnWindowPositioningModeChanged)));
      WindowSizingModeProperty = DependencyProperty.RegisterAttached("WindowSizingMode", typeof(bool), typeof(DormerioPersistence),
                                                                     new PropertyMetadata(new PropertyChangedCallback(OnWindowSizingModeChanged)));
      WindowSizeAsDefaultProperty = DependencyProperty.RegisterAttached("WindowSizeAsDefault", typeof(bool), typeof(DormerioPersistence),
                                                                        new PropertyMetadata(new PropertyChangedCallback(OnWindowSizeAsDefaultChanged)));
    }

    #region Attached Property implementation (incl. corresponding static Set - and Get - functions)

    public static string GetContainerUid(Window containerWindow)
    {
      return (string) containerWindow.GetValue(ContainerUidProperty);
    }
    public static void SetContainerUid(Window containerWindow, string value)
    {
      containerWindow.SetValue(ContainerUidProperty, value);
    }
    public static void OnContainerUidChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // The designer check comes before the type checks, so in the designer even a non-Window
      // owner is accepted silently.
      if(DesignerProperties.GetIsInDesignMode(d))
      {
        // Do not run logic in design mode
        return;
      }

      Window pWindow = d as Window;
      if(pWindow == null)
      {
        throw new System.ArgumentException("DormerioPersistence.ContainerUidProperty supports Window instances only");
      }

      // Clearing the property to null also reaches this callback and throws here.
      string sNewValue = e.NewValue as string;
      if(sNewValue == null)
      {
        throw new System.ArgumentException("DormerioPersistence.ContainerUidProperty must be of type String");
      }

      // The window is hooked up first because that creates the loading-window settings that
      // receive the uid on the next line.
      DormerioPersistence containerWindowPersistence = DormerioPersistence.Instance();
      containerWindowPersistence.ensureLoadingWindowIsHookedUp(pWindow);

      // The window handle is available only after window.Show(), which is too late,
      // so the container uid is stored with the runtime settings of the loading window.
      containerWindowPersistence.m_RuntimeSettingsOfLoadingWindow.ContainerUid = sNewValue;
    }

    public static string GetControlUid(UIElement control)
    {
      return (string) control.GetValue(ControlUidProperty);
    }
    public static void SetControlUid(UIElement control, string value)
    {
      control.SetValue(ControlUidProperty, value);
    }

    public static void OnControlUidChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Unlike the window callbacks, the owner type is checked before the designer check, so a
      // non-UIElement throws even in design mode.
      UIElement pControl = d as UIElement;
      if(pControl == null)
      {
        throw new System.ArgumentException("DormerioPersistence.ControlUidProperty supports UIElement instances only");
      }

      if(DesignerProperties.GetIsInDesignMode(pControl))
      {
        // Do not run logic in design mode
        return;
      }

      string sNewValue = e.NewValue as string;
      if(sNewValue == null)
      {
        throw new System.ArgumentException("DormerioPersistence.ControlUidProperty must be of type String");
      }

      DormerioPersistence containerWindowPersistence = DormerioPersistence.Instance();
      // A control uid is only recorded while a window's settings are pending; when none is, the
      // control is not tracked and none of its properties are ever saved or restored.
      if(containerWindowPersistence.m_RuntimeSettingsOfLoadingWindow != null)
      {
        ControlSetting pControlSetting = new ControlSetting();
        pControlSetting.controlInstance = pControl;
        pControlSetting.ControlUid = sNewValue;

        containerWindowPersistence.m_RuntimeSettingsOfLoadingWindow.ControlSettings.Add(pControlSetting);

        // getPersistenceAttributes cannot return null here because pControl is non-null. Each
        // declared property becomes a PropertySetting with no value yet, and its type is added to
        // the serializer cache so that values of that type can later be written and read.
        foreach(KeyValuePair<string, System.Type> pair in new Dictionary<string, System.Type>(containerWindowPersistence.getPersistenceAttributes(pControl)))
        {
          string propertyUidOfAttributes = pair.Key;
          System.Type propertyTypeOfAttributes = pair.Value;

          PropertySetting pPropertySetting = new PropertySetting();
          pPropertySetting.PropertyUid = propertyUidOfAttributes;
          pPropertySetting.PropertyDataTypeInControlClass = propertyTypeOfAttributes;

          pControlSetting.PropertySettings.Add(pPropertySetting);
          containerWindowPersistence.m_pPersistenceDataTypesCache.AddDataTypeToCache(propertyTypeOfAttributes);
        }
      }
    }

    public enum WindowPositioningModes
    {
      /// <summary>
      /// Only Persistent and CenterOrPersistent are acted on in this class, when the stored
      /// position is restored.
      /// </summary>
      NoAutoPositioning, // i.e. no relocation at all
      CenterScreen, // i.e. relocation accoriding to the window's width, height and the screen's vertical/horizontal extensions
      PointerBased, // i.e. relocation according to the current position of the mouse-pointer
      Persistent, // i.e. relocation according to a (persistently stored) fixed position value
      CenterOrPersistent // i.e. behaves like "Persistent", but relocates to CenterScreen, if no persistent value was determined beforehand
    };

    public static WindowPositioningModes GetWindowPositioningMode(UIElement control)
    {
      return (WindowPositioningModes) control.GetValue(WindowPositioningModeProperty);
    }
    public static void SetWindowPositioningMode(UIElement control, WindowPositioningModes value)
    {
      control.SetValue(WindowPositioningModeProperty, value);
    }

    public static void OnWindowPositioningModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if(DesignerProperties.GetIsInDesignMode(d))
      {
        // Do not run logic in design mode
        return;
      }

      Window pWindow = d as Window;
      if(pWindow == null)
      {
        throw new System.ArgumentException("DormerioPersistence.WindowPositioningModeProperty supports Window instances only");
      }

      // Boxed values of any other type are rejected.
      if(!(e.NewValue is WindowPositioningModes))
      {
        throw new System.ArgumentException("DormerioPersistence.WindowPositioningModeProperty must be of type WindowPositioningModes");
      }

      DormerioPersistence containerWindowPersistence = DormerioPersistence.Instance();
      containerWindowPersistence.ensureLoadingWindowIsHookedUp(pWindow);
    }


    public static System.Boolean GetWindowSizingMode(UIElement control)
    {
      return (System.Boolean) control.GetValue(WindowSizingModeProperty);
    }
    public static void SetWindowSizingMode(UIElement control, System.Boolean value)
    {
      control.SetValue(WindowSizingModeProperty, value);
    }

    public static void OnWindowSizingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if(DesignerProperties.GetIsInDesignMode(d))
      {
        // Do not run logic in design mode
        return;
      }

      Window pWindow = d as Window;
      if(pWindow == null)
      {
        throw new System.ArgumentException("DormerioPersistence.WindowSizingModeProperty supports Window instances only");
      }

      // Only true is accepted; setting false throws, so this property is either left unset
      // (reading false) or set to true. The same rule holds for WindowSizeAsDefault below.
      System.Boolean bNewValue = (System.Boolean) e.NewValue;
      if(!bNewValue)
      {
        throw new System.ArgumentException("DormerioPersistence.WindowSizingModeProperty must be of type \"bool\"");
      }

      DormerioPersistence containerWindowPersistence = DormerioPersistence.Instance();
      containerWindowPersistence.ensureLoadingWindowIsHookedUp(pWindow);
    }

    public static System.Boolean GetWindowSizeAsDefault(UIElement control)
    {
      return (System.Boolean) control.GetValue(WindowSizeAsDefaultProperty);
    }
    public static void SetWindowSizeAsDefault(UIElement control, System.Boolean value)
    {
      control.SetValue(WindowSizeAsDefaultProperty, value);
    }

    public static void OnWindowSizeAsDefaultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if(DesignerProperties.GetIsInDesignMode(d))
      {
        // Do not run logic in design mode
        return;
      }

      Window pWindow = d as Window;
      if(pWindow == null)
      {
        throw new System.ArgumentException("DormerioPersistence.WindowSizeAsDefaultProperty supports Window instances only");
      }

      System.Boolean bNewValue = (System.Boolean) e.NewValue;
      if(!bNewValue)
      {
        throw new System.ArgumentException("DormerioPersistence.WindowSizeAsDefaultProperty must be of type \"bool\"");
      }

      DormerioPersistence containerWindowPersistence = DormerioPersistence.Instance();
      containerWindowPersistence.ensureLoadingWindowIsHookedUp(pWindow);
    }

    #endregion // Attached Property implementation (incl. corresponding static Set - and Get - functions)


    // singleton access
    public static DormerioPersistence Instance()
    {
      // Created lazily on first call; all attached-property callbacks and window event handlers
      // share this one instance and its state.
      if(m_TheOnlyInstance == null)
        m_TheOnlyInstance = new DormerioPersistence();

      return m_TheOnlyInstance;
    }

    // We need a guarantee, that the windows persistence handling is done also when ALT+F4 is pressed,
    // so we use the strong order guarantee of handlers "Closing" -> "Closed" -> ... to have this ensured
    //
    public static void OnPreCloseSaveRequired(Window windowWithPersistence)
    {
      // Saves at once and then detaches the Closed handler so it does not run again after the
      // window is gone. A save removes the window's entry, so any later save for the same uid
      // returns early anyway.
      DormerioPersistence containerWindowPersistence = DormerioPersistence.Instance();
      containerWindowPersistence.doSaveRequest(windowWithPersistence);

      // avoid shutdown problem with handler getting executed after finished dtor call
      windowWithPersistence.Closed -= new EventHandler(containerWindowPersistence.OnContainerWindowClosed);
    }

    // Other features different from original C++ class design
    public static String Get_PersistenceSubfolderName() { return m_sPersistenceSubfolderName; }
    public static String Get_DormerioUserLocalPath() { return m_DormerioUserLocalPath; }

    public static void InitializeRootPath(System.String persistenceRootPath)
    {
      // Only the first non-null root is kept. If a path was built before this is called, the root
      // has already been filled from the current project directory and this call does nothing.
      if(m_DormerioUserLocalPath == null)
        m_DormerioUserLocalPath = persistenceRootPath;
    }

    #region private part

    private PersistenceDataTypesCache m_pPersistenceDataTypesCache;

    static String m_sPersistenceSubfolderName = "GuiPersistence";
    static String m_DormerioUserLocalPath;
    /// <summary>
    /// Settings of the one window that has been hooked up but has not yet initialized. Control uids
    /// set meanwhile are added to it, and OnContainerWindowInitialized takes it and clears it.
    /// </summary>
    private WindowSetting m_RuntimeSettingsOfLoadingWindow;

    /// <summary>
    /// Windows that have initialized and have not been saved yet, keyed by container uid. A second
    /// window with the same uid replaces the first one's entry.
    /// </summary>
    Dictionary<String, WindowSetting> m_WindowSettingsMap;

    /// <summary>
    /// Window rectangle in device pixels, taken in Closing. Empty means it could not be taken, and
    /// the save then keeps WPF units.
    /// </summary>
    private System.Drawing.Rectangle m_SizeInPixelsOnClosing;

    // singleton instance
    static DormerioPersistence m_TheOnlyInstance = null;
    // singleton constructor
    private DormerioPersistence()
    {
      m_WindowSettingsMap = new Dictionary<String, WindowSetting>();
      m_RuntimeSettingsOfLoadingWindow = null;
      m_pPersistenceDataTypesCache = new PersistenceDataTypesCache();
    }

    /// <summary>
    /// Returns null only for a null control, and otherwise a possibly empty map. Attributes on base
    /// classes are not considered because inherit is false. A class marked with ("Zoom",
    /// typeof(double)) and ("Tab", typeof(int)) yields {Zoom: double, Tab: int}, and a uid given
    /// twice keeps a single entry.
    /// </summary>
    Dictionary<string, System.Type> getPersistenceAttributes(UIElement control)
    {
      Dictionary<string, System.Type> retVal = null;
      if(control != null)
      {
        System.Type controlType = control.GetType();
        if(controlType == null)
        {
          GC.KeepAlive(this);
          return retVal;
        }

        retVal = new Dictionary<string, System.Type>();
        object[] attributesOfControlType = controlType.GetCustomAttributes(typeof(DormerioPersistenceAttribute), false);
        int nOfAttributes  = attributesOfControlType.Length;
        if(nOfAttributes > 0)
        {
          int ii = 0;
          for(; ii < attributesOfControlType.Length; ++ii)
          {
            DormerioPersistenceAttribute pCurrPersistenceAttribute = (DormerioPersistenceAttribute) attributesOfControlType[ii];
            if(pCurrPersistenceAttribute != null)
            {
              string propertyUid = pCurrPersistenceAttribute.PropertyUid;
              System.Type propertyDataType = pCurrPersistenceAttribute.PropertyType;
              retVal[propertyUid] = propertyDataType;
            }
          }
        }
      }
      GC.KeepAlive(this);
      return retVal;
    }

    string getPersistenceXmlFullPath(string containerUid)
    {
      // Falls back to the current project directory on first use and keeps that value for all
      // later calls.
      if(m_DormerioUserLocalPath == null)
        m_DormerioUserLocalPath = CElsatraWpfApp.instance().GetCurrentProjectDir();

      // The root is joined without adding a separator, so it must end with one: root "D:\Proj\"
      // and uid "Main" give "D:\Proj\GuiPersistence\Main.xml". An empty string is returned when no
      // root is known.
      if((m_DormerioUserLocalPath != null) && !m_DormerioUserLocalPath.Equals(string.Empty))
      {
        String retVal = String.Format("{0}{1}\\{2}.xml", m_DormerioUserLocalPath
                                                       , m_sPersistenceSubfolderName
                                                       , containerUid);
        GC.KeepAlive(this);
        return retVal;
      }
      else
      {
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns false for an empty path or a path without a directory part. Only IOException is
    /// turned into false; other exceptions from Directory.CreateDirectory propagate to the caller.
    /// </summary>
    bool ensureContainingDirectoryCreated(string xmlFullPath)
    {
      string containingDir = string.IsNullOrEmpty(xmlFullPath) ? null : System.IO.Path.GetDirectoryName(xmlFullPath);
      if((xmlFullPath != null)
      && !xmlFullPath.Equals(string.Empty)
      && (containingDir != null)
      && !containingDir.Equals(string.Empty))
      {
        bool retVal = true;
        try
        {
          if(!System.IO.Directory.Exists(containingDir))
          {
            System.IO.Directory.CreateDirectory(containingDir);
          }
        }
        catch(System.IO.IOException)
        {
          retVal = false;
        }
        GC.KeepAlive(this);
        return retVal;
      }

      GC.KeepAlive(this);
      return false;
    }

    void ensureLoadingWindowIsHookedUp(Window pWindowBeingLoaded)
    {
      // Only the first call for a loading window does anything; later property callbacks on the
      // same window find the settings already present and skip the hookup, so each handler is
      // attached once.
      if(m_RuntimeSettingsOfLoadingWindow == null)
      {
        // Provide some defaults regarded to DPI and dimensions
        m_RuntimeSettingsOfLoadingWindow = new WindowSetting();
        // These defaults are what gets saved for a window that never had a stored file: position
        // comes from the window itself and Dpi is overwritten when the pixel rectangle is known.
        m_RuntimeSettingsOfLoadingWindow.Dpi = 96; // i.e. the default under WPF
        m_RuntimeSettingsOfLoadingWindow.Top = 48;
        m_RuntimeSettingsOfLoadingWindow.IsDesiredScreenPositionAndSizeValid = true;

        // We must process things as early as possible in the window's load/init process
        // (e.h. "Window.Show()" is to late, since also scrolling in generated auto-nested controls of the window
        // might not restore to the last place stored in the persistence-xmldocument
        // A window marked after its XAML was loaded (Module1.introducePersistenceForDialog) is
        // initialized already; it is loaded when its source is initialized, which still comes
        // before the window helper places it.
        if(pWindowBeingLoaded.IsInitialized)
          pWindowBeingLoaded.SourceInitialized += new EventHandler(OnContainerWindowInitialized);
        else
          pWindowBeingLoaded.Initialized += new EventHandler(OnContainerWindowInitialized);
        // Both Closing and Closed lead to a save; whichever succeeds first removes the map entry,
        // so the other returns early without writing again.
        pWindowBeingLoaded.Closing += new CancelEventHandler(OnContainerWindowClosing);
        pWindowBeingLoaded.Closed += new EventHandler(OnContainerWindowClosed);
      }
      GC.KeepAlive(this);
    }

    // handling WPF-lifecycle-Initialized (or SourceInitialized) event: the uids of the window and
    // of its controls are all set now, so the stored values go to the controls and the stored
    // position and size are queued for the window helper, which applies them when the window's
    // source is initialized.
    void OnContainerWindowInitialized(object sender, EventArgs e)
    {
      Window pWindow = sender as Window;
      // Taken and cleared before any early return, so a window without a container uid still frees
      // the slot for the next loading window.
      WindowSetting runtimeSetting = m_RuntimeSettingsOfLoadingWindow;
      // The next window being loaded starts settings of its own.
      m_RuntimeSettingsOfLoadingWindow = null;
      // Without a container uid the window is never put in the map, so nothing is saved for it on
      // close.
      if((runtimeSetting == null) || string.IsNullOrEmpty(runtimeSetting.ContainerUid))
      {
        GC.KeepAlive(this);
        return;
      }

      WindowSetting storedSetting = null;
      string loadingFilePath = getPersistenceXmlFullPath(runtimeSetting.ContainerUid);
      // With no file the window is still registered below, so a first close creates the file.
      if(File.Exists(loadingFilePath))
      {
        try
        {
          using(System.IO.Stream fileStreamToRead = File.OpenRead(loadingFilePath))
            storedSetting = (WindowSetting) m_pPersistenceDataTypesCache.Serializer.Deserialize(fileStreamToRead);
        }
        catch(System.Exception ex)
        {
          // An unreadable file is treated like a missing one.
          Debug.WriteLine(ex.Message);
        }
      }

      if(storedSetting != null)
      {
        foreach(ControlSetting ctlSettingIter in runtimeSetting.ControlSettings)
        {
          // Stored controls are matched by uid only; stored controls with no counterpart in the
          // current window are ignored and are dropped on the next save.
          ControlSetting storedCtlSetting = storedSetting.GetControlSetting(ctlSettingIter.ControlUid);
          if(storedCtlSetting == null)
            continue;

          IDormerioPersistentControl pPersistentCtrlToLoad = ctlSettingIter.controlInstance as IDormerioPersistentControl;
          foreach(PropertySetting propSettingIter in ctlSettingIter.PropertySettings)
          {
            // As on saving, only a value of the type declared in the attribute is used; it is also
            // kept, so it is saved again when the control gives no value on closing.
            PropertySetting storedPropSetting = storedCtlSetting.GetPropertySetting(propSettingIter.PropertyUid);
            // The stored value must have exactly the declared type, not a derived or convertible
            // one: for a declared int, a stored double is skipped.
            if((storedPropSetting == null) || (storedPropSetting.PropertyValue == null)
            || !storedPropSetting.PropertyValue.GetType().Equals(propSettingIter.PropertyDataTypeInControlClass))
              continue;

            // Kept in the runtime setting so that, if the control returns null on save, this
            // loaded value is written out again.
            propSettingIter.PropertyValue = storedPropSetting.PropertyValue;
            if(pPersistentCtrlToLoad != null)
              pPersistentCtrlToLoad.OnLoadFromStorage(propSettingIter.PropertyUid, propSettingIter.PropertyValue);
          }
        }

        WindowPositioningModes positioningMode = GetWindowPositioningMode(pWindow);
        if((positioningMode == WindowPositioningModes.Persistent) || (positioningMode == WindowPositioningModes.CenterOrPersistent))
        {
          // The stored values are WPF units at the stored DPI; they are rescaled so the window
          // comes back to the same pixels under another DPI. A size of 0 keeps the window's own
          // size, which is the case unless WindowSizingMode is set.
          double dDpiFactor = 1.0;
          // Example: saved at 144 DPI and restored at 96 gives a factor of 1.5, so a stored Left
          // of 200 becomes 300, which is the same 300 pixels the window had when it was saved.
          if((storedSetting.Dpi > 0.0) && (WpfGuiHelpers.DialogFrameworkServices.Instance != null))
            dDpiFactor = storedSetting.Dpi / WpfGuiHelpers.DialogFrameworkServices.Instance.GetCurrentDPISetting();

          // A stored Width or Height is NaN when no pixel rectangle was captured on save and the
          // window's own Width or Height was unset; position is then still restored.
          bool bRestoreSize = GetWindowSizingMode(pWindow) && !Double.IsNaN(storedSetting.Width) && !Double.IsNaN(storedSetting.Height);
          CWPFWindowHelper.instance().AddDeferredPersistentPositioningAndSizingRequest(pWindow
                                                                                      , storedSetting.Left * dDpiFactor
                                                                                      , storedSetting.Top * dDpiFactor
                                                                                      , bRestoreSize ? storedSetting.Width * dDpiFactor : 0
                                                                                      , bRestoreSize ? storedSetting.Height * dDpiFactor : 0);
        }
      }

      // Registered whether or not a file was read, so that closing saves this window.
      m_WindowSettingsMap[runtimeSetting.ContainerUid] = runtimeSetting;
      GC.KeepAlive(this);
    }

    // handling WPF-lifecycle-Closing event: the window's frame is still on screen, so its pixel
    // rectangle is recorded here, and the settings are saved.
    void OnContainerWindowClosing(object sender, CancelEventArgs e)
    {
      Window pWindow = sender as Window;
      // Reset first so a rectangle left over from an earlier window is never saved with this one.
      m_SizeInPixelsOnClosing = System.Drawing.Rectangle.Empty;
      // A Closing handler that ran before this one may already have cancelled; then nothing is
      // saved and the window stays in the map for a later close.
      if(e.Cancel)
      {
        GC.KeepAlive(this);
        return;
      }

      PresentationSource pSource = PresentationSource.FromVisual(pWindow);
      // Skipped when the window has no presentation source yet or an unset Left or Top; the save
      // then falls back to WPF units.
      if((pSource != null) && (pSource.CompositionTarget != null) && !Double.IsNaN(pWindow.Left) && !Double.IsNaN(pWindow.Top))
      {
        // M11 and M22 are the WPF-unit-to-pixel factors: at 144 DPI both are 1.5, so Left 200
        // becomes 300 pixels. ActualWidth and ActualHeight give the rendered size even when Width
        // and Height are unset.
        System.Windows.Media.Matrix toDevice = pSource.CompositionTarget.TransformToDevice;
        m_SizeInPixelsOnClosing = new System.Drawing.Rectangle((int) Math.Round(pWindow.Left * toDevice.M11)
                                                              , (int) Math.Round(pWindow.Top * toDevice.M22)
                                                              , (int) Math.Round(pWindow.ActualWidth * toDevice.M11)
                                                              , (int) Math.Round(pWindow.ActualHeight * toDevice.M22));
      }

      // Saving already here removes the entry, so the Closed event that follows finds nothing left
      // to do.
      doSaveRequest(pWindow);
      GC.KeepAlive(this);
    }

    // handling WPF-lifecycle-Closed event
    void OnContainerWindowClosed(object sender, EventArgs e)
    {
      doSaveRequest(sender as Window);
    }

    void doSaveRequest(Window windowWithPersistence)
    {
      if(windowWithPersistence != null)
      {
        // The uid is read from the window itself, not from the pending settings, which have been
        // cleared by now.
        string containerUid = (string) windowWithPersistence.GetValue(ContainerUidProperty);
        if(string.IsNullOrEmpty(containerUid))
        {
          GC.KeepAlive(this);
          return;
        }
        // Returns for windows that were never initialized with a uid and for windows that have
        // already been saved.
        if(!m_WindowSettingsMap.ContainsKey(containerUid))
        {
          GC.KeepAlive(this);
          return;
        }

        // Drops any positioning request still queued for this window at the window helper.
        CWPFWindowHelper.instance().RemoveDeferredPersistentPositioningAndSizingRequest(windowWithPersistence);

        WindowSetting usedWindowSetting = (WindowSetting) m_WindowSettingsMap[containerUid];
        if(usedWindowSetting != null)
        {
          // We have observed tests where the list field member "ControlSettings" has an explicit NULL-value.
          if(usedWindowSetting.ControlSettings != null)
          {
            foreach(ControlSetting ctlSettingIter in  usedWindowSetting.ControlSettings)
            {
              if(ctlSettingIter == null)
                continue;

              if(ctlSettingIter.PropertySettings == null)
                continue;

              System.Windows.UIElement pElementToSerialize = ctlSettingIter.controlInstance as System.Windows.UIElement;
              if(pElementToSerialize != null)
              {
                IDormerioPersistentControl pPersistentCtrlToSerialize = pElementToSerialize as IDormerioPersistentControl;
                if(pPersistentCtrlToSerialize != null)
                {
                  foreach(PropertySetting propSettingIter in ctlSettingIter.PropertySettings)
                  {
                    // A null from the control keeps the previous value, which is either the loaded
                    // one or none. A value of any type other than the declared one is also
                    // ignored.
                    object valueToSerialize = pPersistentCtrlToSerialize.OnSaveToStorage(propSettingIter.PropertyUid);
                    if(valueToSerialize != null)
                    {
                      System.Type desiredRuntimeType = propSettingIter.PropertyDataTypeInControlClass;
                      if(valueToSerialize.GetType().Equals(desiredRuntimeType))
                        propSettingIter.PropertyValue = valueToSerialize;
                    }
                  }
                }
              }
            }
          }

          // WPF units from the window; these stay in use only when no pixel rectangle was captured
          // during Closing.
          usedWindowSetting.Left = windowWithPersistence.Left;
          usedWindowSetting.Top = windowWithPersistence.Top;
          usedWindowSetting.Width = windowWithPersistence.Width;
          usedWindowSetting.Height = windowWithPersistence.Height;

          // Pixels are divided by the current scaling and saved together with the current DPI,
          // which the restore step uses to rescale. Example: 1200 pixels wide at scaling 1.5 is
          // saved as 800 with Dpi 144. Without framework services, Dpi is 96 and the scaling is 1.
          if(!m_SizeInPixelsOnClosing.IsEmpty)
          {
            // Try to apply window dimensions as actual pixel values without the effect of a DPI setting
            double dDPIscaling = 1.0;
            usedWindowSetting.Dpi = 96.0;
            if(WpfGuiHelpers.DialogFrameworkServices.Instance != null)
            {
              usedWindowSetting.Dpi = WpfGuiHelpers.DialogFrameworkServices.Instance.GetCurrentDPISetting();
              dDPIscaling = WpfGuiHelpers.DialogFrameworkServices.Instance.GetCurrentDPIScaling();
            }

            usedWindowSetting.Left = m_SizeInPixelsOnClosing.Left/dDPIscaling;
            usedWindowSetting.Top = m_SizeInPixelsOnClosing.Top/dDPIscaling;
            usedWindowSetting.Width = m_SizeInPixelsOnClosing.Width/dDPIscaling;
            usedWindowSetting.Height = m_SizeInPixelsOnClosing.Height/dDPIscaling;
          }

          // With an unset position no file is written, but the entry is still removed below.
          if(!Double.IsNaN(usedWindowSetting.Left) && !Double.IsNaN(usedWindowSetting.Top))
          {
            string savingFilePath = getPersistenceXmlFullPath(containerUid);
            ensureContainingDirectoryCreated(savingFilePath);
            System.Exception processingException = null;

            System.IO.Stream fileStreamToGo = null;

            XmlSerializer serializer = null;
            try
            {
              // FileMode.Create truncates an existing file, and FileShare.None keeps other readers
              // out while writing. Any failure is only logged.
              fileStreamToGo = File.Open(savingFilePath, System.IO.FileMode.Create,
                                         System.IO.FileAccess.Write, System.IO.FileShare.None);
              // The serializer is built with every property type cached so far, so values of every
              // registered type can be written.
              serializer = m_pPersistenceDataTypesCache.Serializer;
              serializer.Serialize(fileStreamToGo, usedWindowSetting);
              fileStreamToGo.Close();
            }
            catch(System.Exception ex)
            {
              processingException = ex;
              Debug.WriteLine(processingException.Message);
            }
          }

          // m_WindowSettingsMap is map of [string, WindowSetting]
          m_WindowSettingsMap.Remove(containerUid);
          //
          // Dispose the removed setting explicitly, if it supports this
          IDisposable pValToRemove_as_Dtorable = usedWindowSetting as IDisposable;
          if(pValToRemove_as_Dtorable != null)
            pValToRemove_as_Dtorable.Dispose();

          GC.KeepAlive(this);
          return;
        }
        GC.KeepAlive(this);
      }
    }
    #endregion
  }
}
