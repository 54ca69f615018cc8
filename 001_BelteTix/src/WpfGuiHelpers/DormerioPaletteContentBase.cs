using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Diagnostics.CodeAnalysis;
namespace WpfGuiHelpers
{
    //=============================================================================
    /// <summary>
    /// Base class for palette contents.
    /// Only extends an ordinary wpf user control with properties and methods used in Dormerio.
    /// </summary>
    //=============================================================================
    public class DormerioPaletteContentBase : UserControl, IObservableGuiObject, IDisposable
    {
        //=====================================================================================
        // static.
        /// <summary>
        /// CommonPanel property.
        /// </summary>
        public static DependencyProperty CommonPanelProperty = DependencyProperty.Register(
          "CommonPanel",
          typeof(Panel),
          typeof(DormerioPaletteContentBase),
          new UIPropertyMetadata(null));

        //=====================================================================================
        /// <summary>
        /// Constructor.
        /// </summary>
        //=====================================================================================
        public DormerioPaletteContentBase()
        {
            // Defaults set before any view model is attached, so a content that never gets
            // SetViewModel still has a master palette title, animation enabled and a togglable
            // search bar.
            PaletteVerticalOffset = 0.0;
            IsAnimationDisabled   = false;
            IsMasterPalette       = true;
            KeepSearchOpen        = false;

            // Loaded and Unloaded are paired so the focused element saved on unload can be
            // restored when the content is loaded again.
            Loaded   += OnLoaded;
            Unloaded += OnUnloaded;
            // Layout rounding snaps sizes to whole pixels, which keeps edges sharp while palette
            // widths are animated.
            UseLayoutRounding =true;
        }

        //=====================================================================================
        /// <summary>
        /// <see cref="IDisposable"/>.
        /// </summary>
        //=====================================================================================
        public void Dispose()
        {
            // GC.SuppressFinalize follows the dispose pattern; this class declares no finalizer,
            // so it only matters for subclasses that add one.
            Dispose(true);
            GC.SuppressFinalize(this);
            // KeepAlive keeps this instance reachable until the end of the method while native
            // callers may still hold a raw reference to it.
            GC.KeepAlive(this);
        }

        //=====================================================================================
        /// <summary>
        /// Dispose pattern.
        /// 
        /// MSDN: http://msdn.microsoft.com/en-us/library/ms244737.aspx
        /// </summary>
        /// <param name="pIsDisposing">true for Dispose(), false for finalizer</param>
        //=====================================================================================
        protected virtual void Dispose(bool pIsDisposing)
        {
            // Managed cleanup runs only on an explicit Dispose; on the finalizer path other
            // managed objects may already be collected.
            if (pIsDisposing)
            {
                onDispose();
            }
        }

        //=====================================================================================
        void onDispose()
        {
        }

        //=====================================================================================
        /// <summary>
        /// To be called by creator native object as soon as our ctor has been called 
        /// for each managed palette content view model
        /// This "second (.net) ctor" stage ends when the palette view model setter is called and
        /// its palette dispatcher thread thus is running
        /// </summary>
        //=====================================================================================
        public void SetViewModel(object pViewModel)
        {
            // To avoid "System.Windows.Threading.DispatcherObject in state Invalid" Exceptions on exit
            // we need to handle thread setting at ctor stage of palette dialog (=here)
            if (!Dispatcher.CheckAccess())
            {
                // Marshals the call synchronously onto the dispatcher thread that owns this
                // control, so DataContext is always set on the owning thread. Send priority runs
                // it ahead of queued work, and the call blocks until it has run.
                Dispatcher.Invoke(
                  DispatcherPriority.Send,
                  (Action<object>)SetViewModel,
                  pViewModel);
                // Keeps this alive until the cross-thread invoke has returned.
                GC.KeepAlive(this);
            }
            else
            {
                // The view model becomes the DataContext of this control and, below, of the shared
                // panel as well, because the shared panel may not inherit it from this control.
                DataContext = pViewModel;
                // CommonPanel is optional; when it is null only this control gets the view model.
                if (CommonPanel != null)
                {
                    CommonPanel.DataContext = pViewModel;
                }

                GC.KeepAlive(this);
            }
        }

        //=====================================================================================
        /// <summary>
        /// To get a managed palette content instance from a native transaction palette controller
        /// This mechanism relies on weakly held data in native arguments passed with the palette
        /// loading process
        ///
        /// Preconditions for successfully obtaining content
        /// - The native controller must be either notified about the wpf gui object 
        ///   which is running the transaction's palette via GetPaletteContent 
        /// - Or by notifying the palette come alive by calling 
        ///   IDormerioWpfDialogNativeController::onGuiObjectRelatedPanelsLoaded 
        /// - Or by sharing the controllers object ptr with all palette content objects 
        ///   when using pragma objectparams = [cppobjectptr]
        ///   for all palette-object's catalog object controllers (all measure point handlers need this!)
        /// </summary>
        //=====================================================================================
        public static unsafe DormerioPaletteContentBase GetPaletteContent(
          IDormerioWpfDialogNativeController* pPaletteController)
        {
            // Returns null when the controller has no presentation registered or when that
            // presentation is not a palette content.
            return
              NativeControllerGuiPresentationAccessor.GetGuiObjectPresentation(
                                                        pPaletteController) as
              DormerioPaletteContentBase;
        }

        //=====================================================================================
        /// <summary>
        /// Wire up a dialog bar full object
        /// </summary>
        //=====================================================================================
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
            MessageId = "0")]
        public void AttachStandardDialogBarAdapter(
          DormerioStandardDialogBarAdapter dialogBarAdapterFullObject)
        {
            // The view model is read once here and used for every reflection lookup below.
            object dataContext = DataContext;

            // [m] init() of the dialog bar
            dialogBarAdapterFullObject.OnBeforeAttachPalette();

            // if the palette is filedialog, set additional properties
            dialogBarAdapterFullObject.DefaultExtension = DefaultExtension;
            // The file dialog values are copied onto the adapter before its buttons are requeried,
            // so the requery already sees them.
            dialogBarAdapterFullObject.InitialFileName  = InitialFileName;
            dialogBarAdapterFullObject.FavoritesFilter  = FavoritesFilter;
            dialogBarAdapterFullObject.FavoritesInitialDirectory = FavoritesInitialDirectory;
            dialogBarAdapterFullObject.FavoritesCustomPlaces     = FavoritesCustomPlaces;

            // Reads the command by name through reflection, so the view model needs no shared
            // interface. If the view model does not expose a property with this name, the requery
            // has no command.
            dialogBarAdapterFullObject.ButtonsQueryCommand =
              (ICommand)ReflectionHelper.Read(
                dataContext, "DialogBarButtonsQueryCommand");

            // Requery order is visibility, then enabling, then focus; focus can only go to a
            // button that is visible and enabled.
            dialogBarAdapterFullObject.RequeryButtonsVisibility();
            dialogBarAdapterFullObject.RequeryButtonsEnabling();
            dialogBarAdapterFullObject.RequeryButtonFocusing();
            GC.KeepAlive(this);
        }

        //=====================================================================================
        /// <summary>
        /// Unwire the dialog bar full object
        /// </summary>
        //=====================================================================================
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
            MessageId = "0")]
        public void DetachStandardDialogBarAdapter(
          DormerioStandardDialogBarAdapter dialogBarAdapterFullObject)
        {
            // unwire QueryCommand
            dialogBarAdapterFullObject.ButtonsQueryCommand = null;
            // The query command is cleared before the detach notification, so the adapter no
            // longer calls into the detached view model.
            dialogBarAdapterFullObject.OnAfterDetachPalette();
            GC.KeepAlive(this);
        }

        #region file dialog properties

        /// <summary>
        /// Default file extension which is added to the filename if the user hasn't added one
        /// </summary>
        public virtual string DefaultExtension { get; set; }

        /// <summary>
        /// Initial file name. A non-empty string with full path overrides the actually selected file.
        /// </summary>
        public virtual string InitialFileName { get; set; }

        #endregion file dialog properties

        #region Favorites

        /// <summary>
        /// Should be provided for proper functionality of favorites
        /// </summary>
        public virtual string FavoritesFilter { get; set; }

        /// <summary>
        /// Should be provided for proper functionality of favorites
        /// </summary>
        public virtual string FavoritesInitialDirectory { get; set; }

        /// <summary>
        /// Should be provided for proper functionality of favorites
        /// </summary>
        public virtual List<string> FavoritesCustomPlaces { get; set; }

        #endregion
        #region Search / Filtering Support
        /// <summary>
        /// Get/Set Show/Hide search options. True ->show search, false -> hide search
        /// </summary>
        public virtual bool HasSearchSupport { get; set; }
        /// <summary>
        /// To check if the Search Bar has to be displayed always! or should be togglable.
        /// </summary>
        public virtual bool KeepSearchOpen { get; set; }

        /// <summary>
        /// Just add events like this in the subclasses
        /// 
        /// public override event EventHandler<SearchFilterRequestArgs> SearchFilteringRequested
        /// {
        ///  add    { raise_SearchFilteringRequested += value; GC.KeepAlive(this); }
        ///  remove { raise_SearchFilteringRequested -= value; GC.KeepAlive(this); }
        /// }
        /// </summary>
        public virtual event EventHandler<SearchFilterRequestArgs> SearchFilteringRequested;
        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null reference.
        /// </summary>
        protected virtual void raise_SearchFilteringRequested(
          object value0, SearchFilterRequestArgs value1)
        {
            EventHandler<SearchFilterRequestArgs> ourEvtHdlr = SearchFilteringRequested;
            if (ourEvtHdlr != null)
            {
                ourEvtHdlr(value0, value1);
            }
        }
        public virtual void OnSearchFilteringStart([MarshalAs(UnmanagedType.U1)] bool start)
        {
            // The command is looked up on every call, so a view model swapped in by SetViewModel
            // is picked up. Nothing runs unless the view model has the command and
            // HasSearchSupport is true.
            ICommand cmd = (ICommand)ReflectionHelper.Read(DataContext, "SearchCommand");
            if (cmd != null && HasSearchSupport)
            {
                cmd.Execute(start);
            }
            GC.KeepAlive(this);
        }
        public virtual void OnSearchFilteringRequest(String searchString)
        {
            // The arguments are created even when no command runs.
            SearchFilterRequestArgs searchFilterRequestArgs = new SearchFilterRequestArgs(this, searchString);
            ICommand commandToUpdate = (ICommand)ReflectionHelper.Read(DataContext, "SearchFilteringCommand");
            if (commandToUpdate != null && HasSearchSupport)
            {
                commandToUpdate.Execute(searchFilterRequestArgs);
            }
            GC.KeepAlive(this);
        }
        #endregion // Filtering Support ==========================================================
        #region common content properties / events

        /// <summary>
        /// Get / set content of the panel which is shared by all palettes of the same type
        /// </summary>
        public Panel CommonPanel
        {
            get
            {
                return (Panel)GetValue(CommonPanelProperty);
            }
            set
            {
                SetValue(CommonPanelProperty, value);
            }
        }

        //=====================================================================================
        /// <summary>
        /// Called after palette has been brought into foreground
        /// This function will search for a pragma property called "PaletteTransitionCompleteCommand"
        /// in our data context (should be a palette gui handler) and call this property if present
        /// Particularly useful to initiate OUID operations after foreground animation completed
        /// </summary>
        //=====================================================================================
        public virtual void OnPaletteTransitionComplete()
        {
            // Optional hook. A view model without this command is skipped silently.
            var pragmatic =
              ReflectionHelper.Read(DataContext, "PaletteTransitionCompleteCommand") as ICommand;
            if (pragmatic != null)
            {
                pragmatic.Execute(null);
            }

            GC.KeepAlive(this);
        }

        //=====================================================================================
        /// <summary>
        /// Called after content visibility has changed 
        /// This function will search for a pragma property called "ContentVisibilityChangedCommand" 
        /// in our data context (should be a palette gui handler) and call this property if present
        /// Particularly useful for resuming joint GUI operations in studio loop when paletteviews were replaced
        /// </summary>
        //=====================================================================================
        public virtual void OnContentVisibilityChanged(
          [MarshalAs(UnmanagedType.U1)] bool pIsVisible)
        {
            // Optional hook. The visibility flag is passed as the command parameter.
            var pragmatic =
              ReflectionHelper.Read(DataContext, "ContentVisibilityChangedCommand") as ICommand;
            if (pragmatic != null)
            {
                pragmatic.Execute(pIsVisible);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Just do <see cref="SearchFilteringRequested"/>.
        /// </summary>
        public virtual event System.EventHandler<PalettePersistenceRequestArgs>
          RegistryPersistenceRequested;
        
        protected virtual void raise_RegistryPersistenceRequested(
          object value0, PalettePersistenceRequestArgs value1)
        {
            EventHandler<PalettePersistenceRequestArgs> ourEvtHdlr = RegistryPersistenceRequested;
            if (ourEvtHdlr != null)
            {
                ourEvtHdlr(value0, value1);
            }
        }
        public void OnRegistryPersistenceRequested(
          [MarshalAs(UnmanagedType.U1)] bool isSaving, string fullRegistryPath)
        {
            var args = new PalettePersistenceRequestArgs(isSaving, fullRegistryPath);
            // The sender is null here, so handlers cannot use it to find the palette.
            raise_RegistryPersistenceRequested(null, args);
        }

        #endregion // common content properties / events

        #region layout properties

        /// <summary>
        /// Palette title
        /// </summary>
        public virtual string PaletteTitle { get; set; }

        /// <summary>
        /// Palette title for frame
        /// </summary>
        public virtual string PaletteFrameTitle
        {
            get
            {
                // Only the master palette of a palette pair shows a frame title; the second
                // palette returns null so the title is not shown twice.
                if (IsMasterPalette == true) // '==' to avoid implicit conversion warning
                {
                    return PaletteTitle;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        ///  Palette icon id
        /// </summary>
        public virtual int PaletteIconId { get; set; }

        /// <summary>
        /// ID for context sensitive help
        /// </summary>
        public virtual int ContextHelpId { get; set; }

        /// <summary>
        /// ID for help context id 
        /// </summary>
        public virtual int HelpId { get; set; }

        /// <summary>
        /// Boolean flag. true -> forbids breadcrumb
        /// </summary>
        public virtual bool IsBreadcrumbForbidden { get; set; }

        /// <summary>
        /// Boolean flag. true -> forbids the palette to have standard buttons
        /// </summary>
        public virtual bool HasStandardDialogBar { get; set; }

        /// <summary>
        /// Can the content be closed? Actually this presenter property is NOT an observable 
        /// gui object event in the classic sense of this concept as it is invoked by Dormerio 
        /// synchronously when a user calls the close command. This additional property is 
        /// observable for Dormerio however, so we can put here into the base class and avoid 
        /// the need to add this property to all present palette presenter classes.
        /// </summary>
        public System.Func<bool> CanBeClosed { get; set; }

        /// <summary>
        /// Event to request closing of the palette. It is raised by the palette, internally. To 
        /// process this request in AGF, the presenter has to invoke <see cref="RaiseCloseRequest"/>.
        /// </summary>
        public virtual event System.Action CloseRequest;

        /// <summary>
        /// Local copy guards against concurrent unsubscription between the check and the call.
        /// </summary>
        protected virtual void raise_CloseRequest()
        {
            Action ourEvtHdlr = CloseRequest;
            if (ourEvtHdlr != null)
            {
                ourEvtHdlr();
            }
        }

        /// <summary>
        /// Request close so AGF can intervene.
        /// </summary>
        public virtual void RaiseCloseRequest()
        {
            raise_CloseRequest();
        }

        #endregion // layout properties
        #region IObservableGuiObject

        /// <summary>
        /// Just add events like this in the subclasses
        /// 
        /// public override event EventHandler<GuiObjectClosedArgs> GuiObjectClosed
        /// {
        ///   add    { raise_GuiObjectClosed += value; GC.KeepAlive(this); }
        ///   remove { raise_GuiObjectClosed -= value; GC.KeepAlive(this); }
        /// }
        /// </summary>
        public virtual event EventHandler<GuiObjectClosedArgs> GuiObjectClosed;

        /// <summary>
        /// Just create the arguments object and call the event handler.
        /// </summary>
        protected virtual void raise_GuiObjectClosed(object value0, GuiObjectClosedArgs value1)
        {
            EventHandler<GuiObjectClosedArgs> eventHandler = GuiObjectClosed;
            if (eventHandler != null)
            {
                eventHandler(value0, value1);
            }
        }

        /// <summary>
        /// As all presenters have to implement IObservableGuiObject
        /// but do not have to define a code name, we can provide a standard implementation here 
        /// and override it where needed
        /// </summary>
        /// <exception cref="System.NotImplementedException">
        /// Provide your own GuiObjectCodeName please</exception>
        public virtual string GuiObjectCodeName
        {
            get
            {
                // Throws unless a subclass overrides it. OnClosed reads this value, so a subclass
                // that does not override it gets this exception from OnClosed.
                throw new System.NotImplementedException(
                    "Provide your own GuiObjectCodeName please");
            }
            set { }
        }

        public virtual void OnClosed()
        {
            // The false flag marks the palette itself as closed; OnChildClosed passes true for a
            // child.
            var closedArgs = new GuiObjectClosedArgs(GuiObjectCodeName, false);
            raise_GuiObjectClosed(this, closedArgs);
        }

        public virtual void OnChildClosed(string childCodeName)
        {
            var closedArgs = new GuiObjectClosedArgs(childCodeName, true);
            raise_GuiObjectClosed(this, closedArgs);
        }

        #endregion  //IObservableGuiObject


        //=====================================================================================
        // [s] 62888 GUI use 'TAB'  key to move focus between fields
        public void MoveFocus()
        {
            // Nothing happens when no element has keyboard focus.
            IInputElement keyboardFocus = System.Windows.Input.Keyboard.FocusedElement;
            if (keyboardFocus == null)
            {
                GC.KeepAlive(this);
                return;
            }
            FrameworkElement keyboardFocusFrameworkElement = keyboardFocus as FrameworkElement;
            // List box items are left alone, so the list keeps its own keyboard navigation.
            if (keyboardFocusFrameworkElement != null && !(
                     keyboardFocusFrameworkElement is ListBoxItem))
            {
                keyboardFocusFrameworkElement.MoveFocus(
                  new TraversalRequest(FocusNavigationDirection.Next));
                GC.KeepAlive(this);
            }
        }
        // [e] 62888 GUI use 'TAB'  key to move focus between fields
        //=====================================================================================

        #region navigation

        /// <summary>
        /// Currently called when user taps into a palette
        /// </summary>
        public bool IsForegroundPalette
        {
            get
            {
                return m_IsCurrentlyNavigatedIntoForeground;
            }
            private set
            {
                m_IsCurrentlyNavigatedIntoForeground = value;
            }
        }

        /// <summary>
        /// Default implementation passes foreground navigation through to view model as bool 
        /// property named IsForegroundPalette
        /// </summary>
        public virtual void OnPaletteNavigation(
          [MarshalAs(UnmanagedType.U1)] bool intoForeground)
        {
            // The flag is stored locally and also written by name into the view model. A view
            // model without that property only loses the mirrored value.
            IsForegroundPalette = intoForeground;
            ReflectionHelper.Write(DataContext, "IsForegroundPalette", intoForeground);
            GC.KeepAlive(this);
        }

        #endregion // navigation

        #region animation properties

        /// <summary>
        /// Is animation time locked to zero?
        /// </summary>
        public bool IsAnimationDisabled { get; set; }

        /// <summary>
        /// True if client belongs to the first palette of a palette pair
        /// Flag has explicit effect on title display at this point and (might) be implicitly effect 
        /// default navigation into foreground
        /// </summary>
        public bool IsMasterPalette { get; set; }

        #endregion // animation properties

        //=====================================================================================
        /// <summary>
        ///    Loaded event handler
        /// </summary>
        //=====================================================================================
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The hosting page is cached on every load, because OnUnloaded needs it to read the
            // focused element.
            m_WpfPaletteFrame = DormerioLogicalTreeHelper.FindAncestorPage(this);
            if (m_LastFocusedElement != null)
            {
                // A NullReferenceException from setting the page's focus scope is swallowed so
                // keyboard focus is still restored on the next line.
                try
                {
                    FocusManager.SetFocusedElement(m_WpfPaletteFrame, m_LastFocusedElement);
                }
                catch (NullReferenceException)
                {
                }

                Keyboard.Focus(m_LastFocusedElement);
            }

            GC.KeepAlive(this);
        }

        //=====================================================================================
        /// <summary>
        ///    Unloaded event handler
        /// </summary>
        //=====================================================================================
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Nothing is recorded if the content was never loaded into a page.
            Page wpfPaletteFrame = m_WpfPaletteFrame;
            if (wpfPaletteFrame != null)
            {
                m_LastFocusedElement = FocusManager.GetFocusedElement(wpfPaletteFrame);
            }

            GC.KeepAlive(this);
        }

        //=====================================================================================
        // data members.

        /// <summary>
        /// Vertical offset of the palette
        /// </summary>
        public double PaletteVerticalOffset;

        /// <summary>
        /// Last focused element for restoring keyboard focus
        /// </summary>
        IInputElement m_LastFocusedElement;

        /// <summary>
        /// Cached pallete frame for restoring keyboard focus
        /// </summary>
        Page m_WpfPaletteFrame;

        /// <summary>
        /// Flag for remembering current palette navigation state
        /// </summary>
        bool m_IsCurrentlyNavigatedIntoForeground;
    }
}
