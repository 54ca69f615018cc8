/*
 * Shows a preview of native array data either as a 2D drawing in a templated image (WireFrame) or
 * through an embedded 3D control (Animation and Hidden). The ViewType and ViewDirection dependency
 * properties drive the control: their setters swap which part is visible and update the toolbar
 * and wheel image. They then redraw, hand the projection to the 3D control, or, when
 * ExternalHandling is set, send ChangePreviewView to the top window. SetData stores the pointers
 * and range that every later draw uses. Template parts are looked up in OnApplyTemplate and stay
 * null until then. Load, unload and visibility changes create or dispose the 3D control and save
 * or restore the view.
 */
using System;

using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;

using LanveNix;
using WpfCustomControls;
using WpfGuiHelpers;
using WpfGuiPersistence;



namespace BelteTix
{
    [DormerioPersistence("Projection", typeof(int))]
    [DormerioPersistence("ViewType", typeof(int))]
    public partial class UniDataViewControl : UserControl, INemMaskeWpfControl, IDormerioPersistentControl, IDisposable
    {
        /// <summary>
        /// The numeric values are persisted by OnSaveToStorage and passed as render type to the
        /// toolbar and the 3D control, so renumbering changes stored data.
        /// </summary>
        public enum ViewTypeEnum
        {
            WireFrame = 0,
            Hidden = 1,
            Animation = 2,
        }

        /// <summary>
        /// These are registered without metadata, so their defaults are the type defaults:
        /// WireFrame (0), projection 0, and false.
        /// </summary>
        public static DependencyProperty ViewTypeProperty;
        public static DependencyProperty ViewDirectionProperty;
        public static DependencyProperty ExternalHandlingProperty;
        public static DependencyProperty LibraryPersistenceProperty;
        protected WpfPopupWnd m_Toolbar;
        /// <summary>
        /// Loaded once in the static constructor from an embedded resource and shared by all
        /// instances. It is assigned to each instance in OnInitialized.
        /// </summary>
        private static ControlTemplate m_pControlTemplate;
        private DormerioImage m_PreviewImage;
        private WpfUniDataViewControl m_AnimControl;
        private Border m_AnimBorder;
        private Button m_ToolbarWheel;
        private DormerioImage m_WheelImage;
        private bool m_AnimControlInitialized;
        /// <summary>
        /// Native data and view pointers handed to ArrayDataDrawer and the 3D control. SetData
        /// zeroes them together with the range when the data pointer is zero.
        /// </summary>
        private IntPtr m_ArrayData;
        private IntPtr m_AnsichtData;
        private int m_ArrayDataStart;
        private int m_ArrayDataEnd;
        private bool m_IsVisible;
        private bool m_AnimationsComplete;
        private DispatcherTimer m_ToolbarTimer;
        /// <summary>
        /// While true, the toolbar timer keeps the toolbar visible even after the mouse has left
        /// it.
        /// </summary>
        private bool m_AnyToolbarPopupOpen;
        /// <summary>
        /// Set to true at the end of OnApplyTemplate.
        /// </summary>
        private bool m_IsAnimationTemplated;
        unsafe private UniDataViewControlHelper* m_UpdateHelper;
        unsafe private ArrayData* m_ptrArrayDataCopy;
        /// <summary>
        /// Passed to Module1.DestroyCadData in ReleaseResources when it is not null.
        /// </summary>
        unsafe private CadData* m_CadData;

        static UniDataViewControl()
        {
            UniDataViewControl.ViewTypeProperty = DependencyProperty.Register("ViewType", typeof(UniDataViewControl.ViewTypeEnum), typeof(UniDataViewControl));
            UniDataViewControl.ViewDirectionProperty = DependencyProperty.Register("ViewDirection", typeof(int), typeof(UniDataViewControl));
            UniDataViewControl.ExternalHandlingProperty = DependencyProperty.Register("ExternalHandling", typeof(bool), typeof(UniDataViewControl));
            UniDataViewControl.LibraryPersistenceProperty = DependencyProperty.Register("LibraryPersistence", typeof(bool), typeof(UniDataViewControl));
            // The resource is read as a ControlTemplate; any other root type leaves the shared
            // template null.
            UniDataViewControl.m_pControlTemplate = XamlReader.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream("res.UniDataViewControlTemplate.xaml")) as ControlTemplate;
        }

        public unsafe UniDataViewControl()
        {
            this.m_PreviewImage = null;
            this.m_AnimControl = null;
            this.m_AnimBorder = null;
            this.m_Toolbar = null;
            this.m_ToolbarWheel = null;
            this.m_ToolbarTimer = new DispatcherTimer();
            this.m_ArrayData = IntPtr.Zero;
            this.m_AnsichtData = IntPtr.Zero;
            this.m_AnimControlInitialized = false;
            this.m_CadData = null;
            // In the constructor the template parts are still null, so this setter only stores the
            // value and draws nothing. The WireFrame and false assignments below equal the
            // defaults, so those setters do nothing.
            ViewDirection = iProjType.eAXONO;
            ViewType = UniDataViewControl.ViewTypeEnum.WireFrame;
            LibraryPersistence = false;
            this.m_IsVisible = false;
            this.m_AnimationsComplete = false;
            this.m_AnyToolbarPopupOpen = false;
            this.m_IsAnimationTemplated = false;
            // Load, unload and visibility changes create, dispose or redraw the preview, so these
            // hooks tie the 3D control's life to the element tree.
            base.Loaded += new RoutedEventHandler(this.OnLoaded);
            base.Unloaded += new RoutedEventHandler(this.OnUnLoaded);
            IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.OnIsVisibleChanged);
        }

        private void DisposeResources()
        {
            ReleaseResources();
        }

        /// <summary>
        /// Both Dispose paths end here, because DisposeResources only forwards to this method. It
        /// disposes the 3D control, then destroys the native CAD data.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            DisposeAnimControl();
            CadData* cadData = this.m_CadData;
            if (cadData != null)
            {
                Module1.DestroyCadData(cadData);
            }
            GC.KeepAlive(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each named part is looked up separately. A part that is missing or of another type
            // leaves its field null, and later code checks these fields before use.
            object obj = findNameInControlTemplate(Template, "previewImage");
            if (obj != null)
            {
                DormerioImage previewImagePart = obj as DormerioImage;
                m_PreviewImage = previewImagePart;
                if (previewImagePart != null)
                {
                    m_PreviewImage.MouseLeftButtonUp += new MouseButtonEventHandler(OnPreviewImageClick);
                    m_PreviewImage.MouseRightButtonUp += new MouseButtonEventHandler(OnPreviewImageContextMenu);
                }
            }
            object obj1 = findNameInControlTemplate(Template, "animBorder");
            if (obj1 != null)
            {
                m_AnimBorder = obj1 as Border;
            }
            object obj2 = findNameInControlTemplate(Template, "toolbarWheel");
            if (obj2 != null)
            {
                Button wheelButton = obj2 as Button;
                m_ToolbarWheel = wheelButton;
                if (wheelButton != null)
                {
                    m_ToolbarWheel.Click += new RoutedEventHandler(OnToolbarWheelHover);
                }
            }
            object obj3 = findNameInControlTemplate(Template, "wheelImage");
            if (obj3 != null)
            {
                DormerioImage wheelImagePart = obj3 as DormerioImage;
                m_WheelImage = wheelImagePart;
                if (wheelImagePart != null)
                {
                    // The wheel shows the bitmap for the current projection; the ViewDirection
                    // setter updates it on each change.
                    m_WheelImage.NemBitmapId = (int)Module1.GetProjectionResourceId(ViewDirection);
                }
            }
            object obj4 = findNameInControlTemplate(Template, "toolbar");
            if (obj4 != null)
            {
                WpfPopupWnd toolbarPart = obj4 as WpfPopupWnd;
                m_Toolbar = toolbarPart;
                if (toolbarPart != null)
                {
                    m_Toolbar.StatusChanged += new StatusEventHandler(OnToolbarStatusChanged);
                    // The toolbar starts collapsed and appears on a wheel click. The rotate,
                    // orbit, combo and explode buttons stay hidden for this control.
                    m_Toolbar.Visibility = Visibility.Collapsed;
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eRotateLeft, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eRotateUp, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eRotateDown, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eRotateRight, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eRotateCircleClockwise, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eOrbit, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eOrbit2, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eOrbit3, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eCombo2, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eCombo3, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eCombo4, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eCombo6, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eCombo8, false);
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eExplode, false);
                    m_Toolbar.SetProjection((int)ViewDirection);
                    // The ViewType setter shows Axono when switching into Animation or Hidden and
                    // hides it again when switching back to WireFrame.
                    m_Toolbar.SetToggleButtonVisibility(ToggleButton.eAxono, false);
                    initViewTypeComboTexts(m_Toolbar);
                }
            }
            m_IsAnimationTemplated = true;
        }

        public void ZoomShowAll()
        {
        }

        /// <summary>
        /// Stores the data for later redraws, then renders it in the current mode: a 2D redraw for
        /// WireFrame, or the 3D path for Animation and Hidden.
        /// </summary>
        public void SetData(IntPtr arrayData, int arrayDataStart, int arrayDataEnd, IntPtr ansichtData)
        {
            this.m_ArrayData = arrayData;
            this.m_ArrayDataStart = arrayDataStart;
            this.m_ArrayDataEnd = arrayDataEnd;
            this.m_AnsichtData = ansichtData;
            // A zero data pointer resets the range to 0..0 and clears the view pointer, so the
            // drawer never gets a view without data.
            if (this.m_ArrayData == IntPtr.Zero)
            {
                this.m_ArrayDataEnd = 0;
                this.m_ArrayDataStart = 0;
                this.m_AnsichtData = IntPtr.Zero;
            }
            // The inner WireFrame test only matters for values outside the enum. For example,
            // (ViewTypeEnum)5 passes the outer test but draws nothing.
            if (ViewType != ViewTypeEnum.Animation && ViewType != ViewTypeEnum.Hidden)
            {
                if (ViewType == ViewTypeEnum.WireFrame)
                {
                    DrawPreviewData();
                }
            }
            else if (!CreateAnimControl() && this.m_AnimControlInitialized)
            {
                // Data is pushed only when CreateAnimControl returns false and the 3D control is
                // already initialized. When it returns true, no SetData call is made here.
                this.m_AnimControl.SetData(this.m_ArrayData);
            }
        }

        public void SetAnimationsComplete([MarshalAs(UnmanagedType.U1)] bool animationsComplete)
        {
            this.m_AnimationsComplete = animationsComplete;
        }

        public UniDataViewControl.ViewTypeEnum ViewType
        {
            get
            {
                return (UniDataViewControl.ViewTypeEnum)GetValue(ViewTypeProperty);
            }
            set
            {
                WpfPopupWnd wpfPopupWnd;
                DormerioImage dormerioImage;
                // The old value is captured before SetValue so the 3D branch can tell a switch
                // between Animation and Hidden from an entry out of WireFrame.
                UniDataViewControl.ViewTypeEnum viewType = ViewType;
                // Setting the current value is a no-op: nothing is redrawn and no event is raised.
                if (ViewType != value)
                {
                    SetValue(ViewTypeProperty, value);
                    if (ViewType != UniDataViewControl.ViewTypeEnum.Animation && ViewType != UniDataViewControl.ViewTypeEnum.Hidden)
                    {
                        // With ExternalHandling set, the 2D drawing is skipped here and the top
                        // window is told through ChangePreviewView instead.
                        if (!ExternalHandling)
                        {
                            DrawPreviewData();
                        }
                        if (m_AnimControlInitialized)
                        {
                            m_AnimControl.Visibility = Visibility.Collapsed;
                        }
                        dormerioImage = m_PreviewImage;
                        if (dormerioImage != null)
                        {
                            dormerioImage.Visibility = Visibility.Visible;
                        }
                        if (ExternalHandling)
                        {
                            FireEventInZmaske(AllWIN_ActionType.ChangePreviewView);
                        }
                        wpfPopupWnd = m_Toolbar;
                        if (wpfPopupWnd != null)
                        {
                            // Render type 0 matches WireFrame's enum value.
                            wpfPopupWnd.SetRenderType(0);
                            m_Toolbar.SetToggleButtonVisibility(ToggleButton.eAxono, false);
                        }
                    }
                    else
                    {
                        // Switching between Animation and Hidden keeps the 3D control's projection;
                        // only entering 3D from wire frame sets it again.
                        bool switchBetween3DModes = (viewType == UniDataViewControl.ViewTypeEnum.Animation && value == UniDataViewControl.ViewTypeEnum.Hidden) || (viewType == UniDataViewControl.ViewTypeEnum.Hidden && value == UniDataViewControl.ViewTypeEnum.Animation);
                        dormerioImage = m_PreviewImage;
                        if (dormerioImage != null)
                        {
                            dormerioImage.Visibility = Visibility.Collapsed;
                        }
                        // When CreateAnimControl returns true, the projection and render type
                        // calls below are skipped for this change.
                        bool flag2 = CreateAnimControl();
                        if (m_AnimControlInitialized)
                        {
                            m_AnimControl.Visibility = Visibility.Visible;
                        }
                        if (!flag2 && m_AnimControlInitialized)
                        {
                            if (!switchBetween3DModes)
                            {
                                m_AnimControl.SetProjection((int)ViewDirection);
                            }
                            // The enum goes through int to ulong, so Hidden passes 1 and Animation
                            // passes 2.
                            m_AnimControl.SetRenderType((ulong)(int)ViewType);
                        }
                        wpfPopupWnd = m_Toolbar;
                        if (wpfPopupWnd != null)
                        {
                            wpfPopupWnd.SetRenderType((int)ViewType);
                            m_Toolbar.SetToggleButtonVisibility(ToggleButton.eAxono, true);
                        }
                        if (ExternalHandling)
                        {
                            FireEventInZmaske(AllWIN_ActionType.ChangePreviewView);
                        }
                    }
                    GC.KeepAlive(this);
                }
            }
        }

        public iProjType ViewDirection
        {
            get
            {
                // The property is registered as int, so the setter stores (int)value. Storing the
                // enum itself would make SetValue throw an ArgumentException for the wrong type.
                return (iProjType)(int)GetValue(ViewDirectionProperty);
            }
            set
            {
                if (ViewDirection != value)
                {
                    SetValue(ViewDirectionProperty, (int)value);
                    WpfUniDataViewControl animControl;
                    DormerioImage dormerioImage;
                    WpfPopupWnd toolbar = m_Toolbar;
                    if (toolbar != null)
                    {
                        toolbar.SetProjection((int)value);
                    }
                    dormerioImage = m_WheelImage;
                    if (dormerioImage != null)
                    {
                        m_WheelImage.NemBitmapId = (int)Module1.GetProjectionResourceId(value);
                    }
                    // In Animation or Hidden with an initialized 3D control, only that control
                    // gets the new projection. No event is raised and nothing is drawn. Without
                    // such a control, the code falls through to the event or the 2D redraw.
                    if (ViewType == UniDataViewControl.ViewTypeEnum.Animation || ViewType == UniDataViewControl.ViewTypeEnum.Hidden)
                    {
                        animControl = m_AnimControl;
                        if (animControl != null && m_AnimControlInitialized)
                        {
                            animControl.SetProjection((int)ViewDirection);
                            return;
                        }
                    }
                    // With ExternalHandling set, the top window gets ChangePreviewView and no
                    // local 2D drawing happens.
                    if (ExternalHandling)
                    {
                        FireEventInZmaske(AllWIN_ActionType.ChangePreviewView);
                    }
                    else
                    {
                        DrawPreviewData();
                    }
                }
            }
        }

        /// <summary>
        /// When true, view changes are reported to the top window as ChangePreviewView instead of,
        /// or as well as, local drawing (see the ViewType and ViewDirection setters).
        /// </summary>
        public bool ExternalHandling
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (bool)GetValue(ExternalHandlingProperty);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetValue(ExternalHandlingProperty, value);
            }
        }

        /// <summary>
        /// When true, OnLoaded restores ViewType and projection from Module1, and OnUnLoaded writes
        /// them back.
        /// </summary>
        public bool LibraryPersistence
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (bool)GetValue(LibraryPersistenceProperty);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                SetValue(LibraryPersistenceProperty, value);
            }
        }

        /// <summary>
        /// eNODRAW selects 3D: front projection plus Animation. Any other value changes only the
        /// direction and keeps ViewType.
        /// </summary>
        public void SetViewFromIProjType(iProjType projType)
        {
            if (projType == iProjType.eNODRAW)
            {
                ViewDirection = iProjType.eFRONT0;
                ViewType = UniDataViewControl.ViewTypeEnum.Animation;
            }
            else
            {
                ViewDirection = projType;
            }
        }

        /// <summary>
        /// The switch is offset by 3, so projNr -3..9 maps to cases 0..12. For example, -3 gives
        /// eGIVEN360, both -1 and 0 give eABOVE, and 9 gives eNODRAW. Any other number, such as 10
        /// or -4, gives eABOVE.
        /// </summary>
        public void SetViewFromInt(int projNr)
        {
            switch (projNr + 3)
            {
                case 0:
                    ViewDirection = iProjType.eGIVEN360;
                    break;
                case 1:
                    ViewDirection = iProjType.eGIVEN180;
                    break;
                case 2:
                    ViewDirection = iProjType.eABOVE;
                    break;
                case 3:
                    ViewDirection = iProjType.eABOVE;
                    break;
                case 4:
                    ViewDirection = iProjType.eAXONO;
                    break;
                case 5:
                    ViewDirection = iProjType.eFROMFILE;
                    break;
                case 6:
                    ViewDirection = iProjType.eBACK0;
                    break;
                case 7:
                    ViewDirection = iProjType.eLEFT0;
                    break;
                case 8:
                    ViewDirection = iProjType.eRIGHT0;
                    break;
                case 9:
                    ViewDirection = iProjType.eUSER;
                    break;
                case 10:
                    ViewDirection = iProjType.eFRONT0;
                    break;
                case 11:
                    ViewDirection = iProjType.eBELOW;
                    break;
                case 12:
                    ViewDirection = iProjType.eNODRAW;
                    break;
                default:
                    ViewDirection = iProjType.eABOVE;
                    break;
            }
            // Unlike SetViewFromIProjType, this also resets ViewType: eNODRAW gives Animation and
            // every other direction gives WireFrame. The direction is set first, while the old
            // view type is still active.
            if (ViewDirection == iProjType.eNODRAW)
            {
                ViewType = ViewTypeEnum.Animation;
            }
            else
            {
                ViewType = ViewTypeEnum.WireFrame;
            }
        }

        /// <summary>
        /// Animation and Hidden report eNODRAW, which is the value SetViewFromIProjType turns back
        /// into a 3D view.
        /// </summary>
        public iProjType GetIProjTypeFromProjection()
        {
            if (ViewType != UniDataViewControl.ViewTypeEnum.Animation && ViewType != UniDataViewControl.ViewTypeEnum.Hidden)
            {
                return ViewDirection;
            }
            return iProjType.eNODRAW;
        }

        public virtual void accept(INemMaskeWpfVisitor pVisitor)
        {
            pVisitor.visit(this);
        }

        public virtual string GetText()
        {
            return "eUniDataViewControl";
        }

        /// <summary>
        /// The reported item type follows the mode: PreviewEdit for 2D, PreviewEditDynamic for
        /// Animation and Hidden.
        /// </summary>
        public virtual AllWIN_TypeItem GetDormerioType()
        {
            if (ViewType != UniDataViewControl.ViewTypeEnum.Animation && ViewType != UniDataViewControl.ViewTypeEnum.Hidden)
            {
                return AllWIN_TypeItem.PreviewEdit;
            }
            return AllWIN_TypeItem.PreviewEditDynamic;
        }

        public void Redraw()
        {
            if (this.ViewType != UniDataViewControl.ViewTypeEnum.Animation && this.ViewType != UniDataViewControl.ViewTypeEnum.Hidden)
            {
                if (this.ViewType == UniDataViewControl.ViewTypeEnum.WireFrame)
                {
                    DrawPreviewData();
                }
            }
            else if (!CreateAnimControl() && this.m_AnimControlInitialized)
            {
                this.m_AnimControl.SetData(this.m_ArrayData);
            }
        }

        /// <summary>
        /// Returns true only for the two known ids and valid values. The value must be a boxed int,
        /// or the cast throws InvalidCastException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool OnLoadFromStorage(string propertyUid, object value)
        {
            // Projection is read back through SetViewFromInt, which also resets ViewType. If this
            // id is loaded after ViewType, it overrides that stored mode.
            if (propertyUid == "Projection")
            {
                SetViewFromInt((int)value);
                return true;
            }
            if (propertyUid == "ViewType")
            {
                if ((int)value == 0)
                {
                    ViewType = UniDataViewControl.ViewTypeEnum.WireFrame;
                    return true;
                }
                if ((int)value == 2)
                {
                    ViewType = UniDataViewControl.ViewTypeEnum.Animation;
                    return true;
                }
                if ((int)value == 1)
                {
                    ViewType = UniDataViewControl.ViewTypeEnum.Hidden;
                    return true;
                }
            }
            // Unknown ids and ViewType numbers other than 0, 1 or 2 return false and leave the
            // control unchanged.
            return false;
        }

        /// <summary>
        /// Returns the raw enum ints, or null for an unknown id.
        /// </summary>
        public virtual object OnSaveToStorage(string propertyUid)
        {
            if (propertyUid == "Projection")
            {
                return (int)ViewDirection;
            }
            if (propertyUid == "ViewType")
            {
                return (int)ViewType;
            }
            return null;
        }

        /// <summary>
        /// The template is assigned here; OnApplyTemplate then runs when WPF applies it and fills
        /// the part fields.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Template = m_pControlTemplate;
        }

        /// <summary>
        /// Looks up the part in the template applied to this control. A null template gives null.
        /// </summary>
        protected virtual object findNameInControlTemplate(ControlTemplate controlTemplate, string partName)
        {
            object obj;
            if (controlTemplate != null)
            {
                obj = controlTemplate.FindName(partName, this);
            }
            else
            {
                obj = null;
            }
            return obj;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Stored settings are applied before drawing. ViewType is set first, so the following
            // ViewDirection change goes to the 3D control when one is initialized.
            if (LibraryPersistence)
            {
                ViewType = (ViewTypeEnum)Module1.GetPreviewViewType();
                ViewDirection = (iProjType)Module1.GetPreviewProjection();
            }
            // A stored view type outside the enum matches neither branch, so nothing is drawn or
            // created.
            if (ViewType != ViewTypeEnum.Animation && ViewType != ViewTypeEnum.Hidden)
            {
                if (ViewType == ViewTypeEnum.WireFrame)
                {
                    DrawPreviewData();
                }
            }
            else CreateAnimControl();
        }

        private void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            if (LibraryPersistence)
            {
                Module1.SetPreviewViewType((int)ViewType);
                Module1.SetPreviewProjection((int)ViewDirection);
            }
            // Unloading always drops the 3D control; a later OnLoaded creates it again for 3D
            // modes.
            DisposeAnimControl();
        }

        /// <summary>
        /// Registered on this control only, so sender is this instance. Becoming visible redraws or
        /// creates the 3D control. Becoming hidden frees the 3D control and shuts the toolbar down.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is UniDataViewControl)
            {
                bool isVisible = (sender as UniDataViewControl).IsVisible;
                this.m_IsVisible = isVisible;
                if (isVisible)
                {
                    if ((sender as UniDataViewControl).ViewType != UniDataViewControl.ViewTypeEnum.Animation && (sender as UniDataViewControl).ViewType != UniDataViewControl.ViewTypeEnum.Hidden)
                    {
                        if ((sender as UniDataViewControl).ViewType == UniDataViewControl.ViewTypeEnum.WireFrame)
                        {
                            DrawPreviewData();
                        }
                    }
                    else CreateAnimControl();
                }
                else
                {
                    DisposeAnimControl();
                    m_Toolbar.Visibility = Visibility.Collapsed;
                    m_ToolbarTimer.Stop();
                    // Removing with a new delegate works because delegates compare equal by target
                    // and method, so a tick handler added earlier is detached.
                    m_ToolbarTimer.Tick -= new EventHandler(OnToolbarTimerTick);
                }
                GC.KeepAlive(this);
            }
        }

        private void OnToolbarWheelHover(object sender, RoutedEventArgs e)
        {
            // The collapsed check keeps a second click from adding the tick handler twice while
            // the toolbar is shown.
            if (m_Toolbar.Visibility == Visibility.Collapsed)
            {
                m_Toolbar.Visibility = Visibility.Visible;
                m_ToolbarTimer.Tick += new EventHandler(OnToolbarTimerTick);
                // The toolbar is checked every 400 ms to decide whether to hide it.
                m_ToolbarTimer.Interval = new TimeSpan(0, 0, 0, 0, 400);
                m_ToolbarTimer.Start();
            }
            GC.KeepAlive(this);
        }

        private void OnToolbarTimerTick(object sender, EventArgs e)
        {
            m_ToolbarTimer.Stop();
            // Hides the toolbar only when no toolbar popup is open and the mouse is off it;
            // otherwise the check runs again. For example, if the mouse leaves 1 s after a click,
            // the toolbar hides at the next tick, up to 400 ms later.
            if (!m_AnyToolbarPopupOpen && !m_Toolbar.IsMouseOver)
            {
                m_Toolbar.Visibility = Visibility.Collapsed;
                m_ToolbarTimer.Tick -= new EventHandler(OnToolbarTimerTick);
            }
            else
            {
                // The timer is stopped and started again, so each check waits a full 400 ms.
                m_ToolbarTimer.Interval = new TimeSpan(0, 0, 0, 0, 400);
                m_ToolbarTimer.Start();
            }
            GC.KeepAlive(this);
        }

        private void OnPreviewImageClick(object sender, MouseButtonEventArgs e)
        {
            FireEventInZmaske(AllWIN_ActionType.ClickInEditor);
        }

        private void OnPreviewImageContextMenu(object sender, MouseButtonEventArgs e)
        {
            FireEventInZmaske(AllWIN_ActionType.RightClickInMask);
        }

        /// <summary>
        /// Does nothing until the template has supplied the preview image.
        /// </summary>
        private void DrawPreviewData()
        {
            if (m_PreviewImage != null)
            {
                m_PreviewImage.IsDPIDependentDrawing = true;
                // A new drawer is built on each call from the current range, pointers and
                // direction, so it reflects the latest SetData and ViewDirection.
                ArrayDataDrawer arrayDataDrawer = new ArrayDataDrawer();
                arrayDataDrawer.SetParams(m_ArrayDataStart, m_ArrayDataEnd, m_ArrayData, m_AnsichtData, (int)ViewDirection);
                m_PreviewImage.ImageDrawer = arrayDataDrawer;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Forwards a preview action as a routed Click event to the top window, together with the
        /// action type.
        /// </summary>
        private void FireEventInZmaske(AllWIN_ActionType actionType)
        {
            CNemMaskeWpfWindow top = CWPFWindowHelper.instance().GetTopWindow();
            // When there is no top window, the action is dropped.
            if (top != null)
            {
                top.ClickEventEx(this, new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent), actionType);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches reach ReleaseResources, so disposing and finalizing release the same
            // resources.
            if (disposing)
            {
                DisposeResources();
            }
            else
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Releases the 3D control and the native CAD data, then removes this object from the
        /// finalizer queue.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
