/*
 * Hosts, as a WPF window, a dialog whose controls are addressed by pairs of integers (an Ablauf
 * number and a Bereich number) kept in attached properties, and lets native code drive it through
 * pointers and int arrays. Almost every public entry point first checks Dispatcher.CheckAccess
 * and, from a foreign thread, calls itself again through a synchronous Dispatcher.Invoke at Send
 * priority, so the real work always runs on the window's GUI thread while the caller blocks.
 * Runtime state travels as one DialogRuntimeSettings object in a dependency property, read and
 * written field by field through bit flags. Native init data reaches the hosted controls through a
 * WpfControlInitObject. A process-wide window stack and a shared mutex handle tie the open windows
 * together, and OnClosed and Dispose release what each window holds.
 */
using System;
using System.Windows;
using BelteTix;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using std2;
using WpfDialogService;
using WpfControls;
using WpfGuiHelpers;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using WpfGuiPersistence;
using System.Diagnostics;

using Dormebex.UtilityUserInfo;

using ObvoNia.Dialog.WpfStyles;


namespace BelteTix
{
    public partial class CNemMaskeWpfWindow : DormerioDialog, IDisposable
    {
        /// <summary>
        /// Delegates that return a value. Dispatcher.Invoke returns object, so every marshalled
        /// call below wraps its own method in one of these and casts the boxed result back to the
        /// declared return type.
        /// </summary>
        public delegate R Action0WithReturn<R>();
        public delegate R Action1WithReturn<R, T1>(T1 obj1);
        public delegate R Action2WithReturn<R, T1, T2>(T1 obj1, T2 obj2);
        public delegate R Action3WithReturn<R, T1, T2, T3>(T1 obj1, T2 obj2, T3 obj3);
        public delegate R Action4WithReturn<R, T1, T2, T3, T4>(T1 obj1, T2 obj2, T3 obj3, T4 obj4);
        public delegate R ActionWithReturn<R, T>(T obj);


        /// <summary>
        /// Dialog-level integer identifiers. When NemMaskenTb and NemMaskenFolge are both -1, the
        /// window is treated as a dynamic dialog (see IsDynamicWinDialog and
        /// introduceDynamicLayoutForDynamicDialog).
        /// </summary>
        public static DependencyProperty NemMaskenDateiProperty = DependencyProperty.Register("NemMaskenDatei", typeof(int), typeof(CNemMaskeWpfWindow));

        public int NemMaskenDatei
        {
            get { return (int)GetValue(NemMaskenDateiProperty); }
            set { SetValue(NemMaskenDateiProperty, value); }
        }

        public static DependencyProperty NemMaskenTbProperty = DependencyProperty.Register("NemMaskenTb", typeof(int), typeof(CNemMaskeWpfWindow));

        public int NemMaskenTb
        {
            get { return (int)GetValue(NemMaskenTbProperty); }
            set { SetValue(NemMaskenTbProperty, value); }
        }

        public static DependencyProperty NemMaskenFolgeProperty = DependencyProperty.Register("NemMaskenFolge", typeof(int), typeof(CNemMaskeWpfWindow));

        public int NemMaskenFolge
        {
            get { return (int)GetValue(NemMaskenFolgeProperty); }
            set { SetValue(NemMaskenFolgeProperty, value); }
        }

        /// <summary>
        /// Holds the one DialogRuntimeSettings object that _GetDialogRuntimeSetting,
        /// _SetDialogRuntimeSetting, OnNextActionButonChanged and SetInitialFocus read and write.
        /// Those writers expect it to be set, because they dereference it without a null check.
        /// </summary>
        public static DependencyProperty NemMaskenDialogRuntimeSettingsProperty = DependencyProperty.Register(
                                                    "NemMaskenDialogRuntimeSettings",
                                                    typeof(DialogRuntimeSettings),
                                                    typeof(CNemMaskeWpfWindow));

        public DialogRuntimeSettings NemMaskenDialogRuntimeSettings
        {
            get { return (DialogRuntimeSettings)GetValue(NemMaskenDialogRuntimeSettingsProperty); }
            set { SetValue(NemMaskenDialogRuntimeSettingsProperty, value); }
        }
        /// <summary>
        /// Changing this property is mirrored into NextActionButtonID of the runtime settings
        /// through the change callback. Bindings or XAML can therefore set the next action button
        /// without touching the settings object.
        /// </summary>
        public static DependencyProperty NemMaskenNextActionButonProperty = DependencyProperty.Register("NemMaskenNextActionButon",
                                                        typeof(int),
                                                        typeof(CNemMaskeWpfWindow),
                                                        new PropertyMetadata(OnNextActionButonChanged));
        public int NemMaskenNextActionButon
        {
            get { return (int)GetValue(NemMaskenNextActionButonProperty); }
            set { SetValue(NemMaskenNextActionButonProperty, value); }
        }
        /// <summary>
        /// Skips all work in the designer. For a real window it converts the new value, stores it
        /// in the settings object and sets that object back on the property, so the window holds
        /// the updated settings. Any DependencyObject that is not this window type is ignored.
        /// </summary>
        public static void OnNextActionButonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d))
            {
                return;
            }
            int iNextAction = Convert.ToInt32(e.NewValue);
            if (d as CNemMaskeWpfWindow != null)
            {
                DialogRuntimeSettings dialogRuntimeSettings = (DialogRuntimeSettings)d.GetValue(NemMaskenDialogRuntimeSettingsProperty);
                dialogRuntimeSettings.NextActionButtonID = iNextAction;
                d.SetValue(NemMaskenDialogRuntimeSettingsProperty, dialogRuntimeSettings);

                return;
            }
        }
        /// <summary>
        /// Excluded from serialization together with NemMaskenNextActionButon (see
        /// ShouldSerializeProperty).
        /// </summary>
        public static DependencyProperty SetKeyboardFocusAsyncOnProperty = DependencyProperty.Register("SetKeyboardFocusAsyncOn", typeof(bool), typeof(CNemMaskeWpfWindow));
        public bool SetKeyboardFocusAsyncOn
        {
            get { return (bool)GetValue(SetKeyboardFocusAsyncOnProperty); }
            set { SetValue(SetKeyboardFocusAsyncOnProperty, value); }
        }

        /// <summary>
        /// When false, SetIsCreatedFromXaml puts MainCanvasForDialogItems in as the window content.
        /// </summary>
        private bool m_IsCreatedFromXaml = false;
        private System.Windows.Controls.Panel m_pMainCanvasForDialogItems = null;
        private WpfControlInitObject m_InitObject = null;

        /// <summary>
        /// Xaml Canvas
        /// </summary>
        public System.Windows.Controls.Panel MainCanvasForDialogItems
        {
            get
            {
                return m_pMainCanvasForDialogItems;
            }
            private set
            {
                m_pMainCanvasForDialogItems = value;
            }
        }

        public bool RunDialogInGuiThread { get; set; }
        /// <summary>
        /// Handles reset with null in OnClosed and disposed in Dispose. Closing and disposing both
        /// touch them, so either order of the two calls leaves them released.
        /// </summary>
        readonly BbmHandle m_pItemsDataToInitialize = new BbmHandle();
        readonly BbnHandle m_pLastActionDataQueue = new BbnHandle();

        /// <summary>
        /// Native event handle exposed by GetThreadGetsIdleEvent. OnClosed signals it and then
        /// closes it, so a thread waiting on it is woken before the handle goes away.
        /// </summary>
        unsafe private void* m_ThreadGetsIdleEvent = null;

        /// <summary>
        /// ID of the thread that controls the dialog. It stays 0 until AddDialogItemsCompleted
        /// records the first caller's thread, and later calls never overwrite it.
        /// </summary>
        private uint m_ZmaskeThreadId = 0;

        /// <summary>
        /// Hosted controls collected by SetupHostedControlInitRequests. OnClosed disposes every
        /// entry that implements IDisposable.
        /// </summary>
        private List<INemMaskeWpfControl> m_ControlsCollection = new List<INemMaskeWpfControl>();
        private bool m_IsProcessingDlgItems = false;
        private int m_TitleTextId = 0;

        /// <summary>
        /// Static, so the redraw callback pointer is shared by all windows. The most recent
        /// SetHostedControlInitInfo call decides what GetRedrawButtonAllplanFuncPtr returns.
        /// </summary>
        static int m_VisibleWindowsCount;
        static IntPtr m_RedrawButtonAllplanFuncPtr = new IntPtr();

        /// <summary>
        /// Attached properties that identify and describe each dialog control. The Ablauf and
        /// Bereich pair is the address used by lookups, focus, automation IDs and the native
        /// forwarders. SettingsOfControl carries the ControlProperty object that the static helpers
        /// below fill lazily.
        /// </summary>
        public static DependencyProperty AblaufNumProperty = DependencyProperty.RegisterAttached("AblaufNum", typeof(int), typeof(CNemMaskeWpfWindow));
        public static DependencyProperty BereichNumProperty = DependencyProperty.RegisterAttached("BereichNum", typeof(int), typeof(CNemMaskeWpfWindow));
        public static DependencyProperty InternalProperty = DependencyProperty.RegisterAttached("Internal", typeof(int), typeof(CNemMaskeWpfWindow));
        public static DependencyProperty LocalizedTextIdProperty = DependencyProperty.RegisterAttached("LocalizedTextId", typeof(int), typeof(CNemMaskeWpfWindow));
        public static DependencyProperty ButtonTextProperty = DependencyProperty.RegisterAttached("ButtonText", typeof(string), typeof(CNemMaskeWpfWindow));

        public static DependencyProperty NemBinaryDataProperty = DependencyProperty.RegisterAttached("NemBinaryData", typeof(string), typeof(CNemMaskeWpfWindow));

        public static DependencyProperty SettingsOfControlProperty = DependencyProperty.RegisterAttached("SettingsOfControl", typeof(ControlProperty), typeof(CNemMaskeWpfWindow));

        public static DependencyProperty ImageWidthProperty = DependencyProperty.RegisterAttached("ImageWidth", typeof(int), typeof(CNemMaskeWpfWindow));
        public static DependencyProperty ImageHeightProperty = DependencyProperty.RegisterAttached("ImageHeight", typeof(int), typeof(CNemMaskeWpfWindow));

        /// <summary>
        /// Disposed in Dispose together with the two data-queue handles.
        /// </summary>
        readonly WpfDialogIdHandle m_pDialogIdCopyForNonGuiThreadAccess = new WpfDialogIdHandle();

        #region AWO helper native calls
        /// <summary>
        /// All the attached-property accessors in this region treat a null control as a no-op for
        /// setters. Getters return the neutral value for null: 0, an empty string or null.
        /// </summary>
        public static int GetAblaufNum(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (int)pControl.GetValue(AblaufNumProperty);
            }
            return 0;
        }

        public static void SetAblaufNum(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                pControl.SetValue(AblaufNumProperty, value);
            }
        }

        public static int GetBereichNum(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (int)pControl.GetValue(BereichNumProperty);
            }
            return 0;
        }

        public static void SetBereichNum(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                pControl.SetValue(BereichNumProperty, value);
            }
        }

        public static int GetInternal(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (int)pControl.GetValue(InternalProperty);
            }
            return 0;
        }

        /// <summary>
        /// Besides storing the value, this seeds the control's ControlProperty from it, but only
        /// while that object has no additional info yet. A value written after initialization
        /// changes the attached property but not the settings (use ActualiseInternal for that).
        /// </summary>
        public static void SetInternal(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                pControl.SetValue(InternalProperty, value);
                ControlProperty controlProperty = GetSettingsOfControl(pControl);
                if (controlProperty != null)
                {
                    if (!controlProperty.IsAdditionalInfoInitialized())
                    {
                        controlProperty.SetAdditionalInfoOfControlFromButtonProperty(value);
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the button property held in the ControlProperty and falls back to the attached
        /// Internal value when that returns 0 or the control has no settings. For example, a button
        /// property of 0 and an Internal of 7 yield 7, and a button property of 5 yields 5 whatever
        /// Internal holds.
        /// </summary>
        public static int GetActualisedInternal(DependencyObject pControl)
        {
            int iRet = 0;
            if (pControl != null)
            {
                ControlProperty controlProperty = GetSettingsOfControl(pControl);
                if (controlProperty != null)
                {
                    iRet = controlProperty.GetButtonProperty();
                    if (iRet == 0)
                    {
                        iRet = (int)pControl.GetValue(InternalProperty);
                    }
                }
                else
                {
                    iRet = (int)pControl.GetValue(InternalProperty);
                }
            }
            return iRet;
        }

        /// <summary>
        /// Writes the value only into the ControlProperty, always, whether or not it was
        /// initialized. The attached Internal property keeps its old value, and controls without
        /// settings are left untouched.
        /// </summary>
        public static void ActualiseInternal(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                ControlProperty controlProperty = GetSettingsOfControl(pControl);
                if (controlProperty != null)
                {
                    controlProperty.SetAdditionalInfoOfControlFromButtonProperty(value);
                }
            }
        }

        public static int GetLocalizedTextId(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (int)pControl.GetValue(LocalizedTextIdProperty);
            }
            return 0;
        }

        public static void SetLocalizedTextId(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                pControl.SetValue(LocalizedTextIdProperty, value);
            }
        }

        public static string GetButtonText(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (string)pControl.GetValue(ButtonTextProperty);
            }
            return "";
        }

        public static void SetButtonText(DependencyObject pControl, string value)
        {
            if (pControl != null)
            {
                pControl.SetValue(ButtonTextProperty, value);
            }
        }

        public static string GetNemBinaryData(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (string)pControl.GetValue(NemBinaryDataProperty);
            }
            return "";
        }

        public static void SetNemBinaryData(DependencyObject pControl, string value)
        {
            if (pControl != null)
            {
                pControl.SetValue(NemBinaryDataProperty, value);
            }
        }

        /// <summary>
        /// Completes the ControlProperty on first use. Missing Ablauf and Bereich numbers are
        /// copied from the attached properties, and missing additional info is derived from the
        /// Internal value. Only in that last case is the object written back with SetValue. The
        /// result is read again from the property, so callers get null when no settings were
        /// attached.
        /// </summary>
        public static ControlProperty GetSettingsOfControl(DependencyObject pControl)
        {
            if (pControl != null)
            {
                ControlProperty controlProperty = (ControlProperty)pControl.GetValue(SettingsOfControlProperty);
                if (controlProperty != null)
                {
                    if (!controlProperty.IsAblaufNumValid())
                    {
                        controlProperty.SetAblaufNum(GetAblaufNum(pControl));
                    }
                    if (!controlProperty.IsBereichNumValid())
                    {
                        controlProperty.SetBereichNum(GetBereichNum(pControl));
                    }
                    if (!controlProperty.IsAdditionalInfoInitialized())
                    {
                        controlProperty.SetAdditionalInfoOfControlFromButtonProperty(GetInternal(pControl));
                        pControl.SetValue(SettingsOfControlProperty, controlProperty);
                    }
                }
            }
            return pControl != null ? (ControlProperty)pControl.GetValue(SettingsOfControlProperty) : null;
        }

        public static void SetSettingsOfControl(DependencyObject pControl, ControlProperty value)
        {
            if (pControl != null)
            {
                pControl.SetValue(SettingsOfControlProperty, value);
            }
        }

        public static int GetImageWidth(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (int)pControl.GetValue(ImageWidthProperty);
            }
            return 0;
        }

        public static void SetImageWidth(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                pControl.SetValue(ImageWidthProperty, value);
            }
        }

        public static int GetImageHeight(DependencyObject pControl)
        {
            if (pControl != null)
            {
                return (int)pControl.GetValue(ImageHeightProperty);
            }
            return 0;
        }

        public static void SetImageHeight(DependencyObject pControl, int value)
        {
            if (pControl != null)
            {
                pControl.SetValue(ImageHeightProperty, value);
            }
        }

        public static IntPtr GetRedrawButtonAllplanFuncPtr()
        {
            return m_RedrawButtonAllplanFuncPtr;
        }

        /// <summary>
        /// Builds "TypeName_Ablauf_Bereich" from the control's runtime type name and its two
        /// numbers. A DormerioButton with Ablauf 12 and Bereich 3 gives "DormerioButton_12_3". A
        /// null control gives null.
        /// </summary>
        public static String CreateAutomationIdText(DependencyObject /*AllplanControl*/ pAllplanControl)
        {
            String szAutomationIdentifier = null;
            if (pAllplanControl != null)
            {
                int ablaufNum = GetAblaufNum(pAllplanControl);
                int bereichNum = GetBereichNum(pAllplanControl);

                String szTypename = pAllplanControl.GetType().Name;

                szAutomationIdentifier = String.Format("{0}_{1}_{2}", szTypename, ablaufNum, bereichNum);
            }
            return szAutomationIdentifier;
        }

        #endregion

        #region Dialog builder/initialising calls
        /// <summary>
        /// Gives a control the init object of the window on top of the helper's window stack, not
        /// necessarily the window it belongs to. Nothing happens when no window is on the stack or
        /// the control is null.
        /// </summary>
        public static void RequestControlInitObject(DependencyObject /*AllplanControl*/ pAllplanControl)
        {
            CNemMaskeWpfWindow pAllplanDialog = CWPFWindowHelper.instance().GetTopWindow();
            if (pAllplanDialog != null)
            {
                if (pAllplanControl != null)
                {
                    DormerioDialog.SetWpfControlInitObject(pAllplanControl, pAllplanDialog.m_InitObject);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns bool marshalled as a one-byte value, like the other U1-attributed members called
        /// from native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDynamicWinDialog() // const
        {
            if (NemMaskenTb == -1 && NemMaskenFolge == -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// From a foreign thread it re-enters itself synchronously on the GUI thread and returns
        /// after the window is closed. On the GUI thread it closes the window, which runs OnClosed,
        /// and then calls Dispose, which releases the handle objects.
        /// </summary>
        public void DestroyNemMaske()
        {
            if (this != null)
            {
                if (!Dispatcher.CheckAccess())
                {
                    Action action = new Action(DestroyNemMaske);
                    Dispatcher.Invoke(DispatcherPriority.Send, action);
                    GC.KeepAlive(this);
                    return;
                }
                Close();
                Dispose();
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Keeps the two properties from being written by XAML serialization.
        /// NemMaskenNextActionButon is redundant with the runtime settings, and
        /// SetKeyboardFocusAsyncOn is also left out. All other properties use the base rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override Boolean ShouldSerializeProperty(DependencyProperty /*const DependencyProperty*/dp)
        {
            if (dp.Name == "NemMaskenNextActionButon")
            {
                GC.KeepAlive(this);
                return false;
            }
            if (dp.Name == "SetKeyboardFocusAsyncOn")
            {
                GC.KeepAlive(this);
                return false;
            }
            return base.ShouldSerializeProperty(dp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean GetIsCreatedFromXaml() // const
        {
            return m_IsCreatedFromXaml;
        }

        /// <summary>
        /// Passing false makes the main items panel the window content. If MainCanvasForDialogItems
        /// has not been set yet, the content becomes null.
        /// </summary>
        public void SetIsCreatedFromXaml([MarshalAs(UnmanagedType.U1)]Boolean newValue)
        {
            m_IsCreatedFromXaml = newValue;
            if (!newValue)
            {
                this.Content = MainCanvasForDialogItems;
            }
        }

        /// <summary>
        /// Subscribes OnRequireCommonControlInit on every Win32HostedWindow found under the window
        /// and records each one in m_ControlsCollection, so OnClosed can dispose them. Calling it
        /// twice subscribes and records the same windows again.
        /// </summary>
        public void SetupHostedControlInitRequests()
        {
            List<Win32HostedWindow> pItemsHostedList = new List<Win32HostedWindow>();
            Module1.CollectWin32HostedWindows(this, pItemsHostedList);

            foreach (Win32HostedWindow hostedWindow in pItemsHostedList)
            {
                hostedWindow.RequireCommonControlInit += new EventHandler<EventArgs>(OnRequireCommonControlInit);
                if (hostedWindow != null)
                {
                    m_ControlsCollection.Add(hostedWindow);
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Wraps the native pointers and document ID in a new init object and pushes it to all
        /// controls. It also replaces the static redraw pointer used by every window. GetDocID,
        /// RequestControlInitObject and OnRequireCommonControlInit read the object created here, so
        /// this must run before them.
        /// </summary>
        unsafe public void SetHostedControlInitInfo(double* /*[OUT] const double*/ pStw, /*In*/ int DocID, /*In*/ void* /*const void */ptrArrayData, /*In*/ void* /*void */redrawButtonFuncPtr)
        {
            m_InitObject = new WpfControlInitObject();
            m_InitObject.DormerioArrayDataPointer = new IntPtr(ptrArrayData);
            m_InitObject.DormerioDocID = DocID;
            m_InitObject.DormerioStwPointer = new IntPtr(pStw);
            Module1.ApplyInitObjectToControls(m_InitObject, this);
            m_RedrawButtonAllplanFuncPtr = new IntPtr(redrawButtonFuncPtr);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Requires SetHostedControlInitInfo to have run first; before that m_InitObject is null
        /// and this throws NullReferenceException.
        /// </summary>
        public int GetDocID() // const
        {
            int docID = m_InitObject.DormerioDocID;
            GC.KeepAlive(this);
            return docID;
        }

        /// <summary>
        /// GUI-thread body of SetStateItemAllWinDialog. It returns 0 for a null item pointer and 1
        /// after the visitor has updated the matching control.
        /// </summary>
        unsafe public int _GUI_callback_SetStateItemAllWinDialog(IntPtr pDataPtr)
        {
            ALLWIN_DlgItemTemplate* pDlgItem = (ALLWIN_DlgItemTemplate*)(pDataPtr.ToPointer());

            if (pDlgItem == null)
            {
                GC.KeepAlive(this);
                return 0;
            }

            UpdateControl(pDlgItem);
            return 1;
        }

        /// <summary>
        ///   Only call if Antipode thread is blocked
        /// </summary>
        /// <param name="runtimeSettingsFlag"></param> <param name="RTP_settings"></param>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean _GetDialogRuntimeSetting(int runtimeSettingsFlag, int[] RTP_settings) // const
        {
            Boolean bRetval = true;
            DialogRuntimeSettings dialogRuntimeSettings = (DialogRuntimeSettings)GetValue(NemMaskenDialogRuntimeSettingsProperty);
            // Each bit in runtimeSettingsFlag selects one field and one fixed array slot: 1→[0]
            // LeavingFlag, 2→[1] ExitFlag, 4→[2] EvaluateFlag, 8→[3] EventOrderFlag, 16→[4]
            // NextActionButtonID, 32→[5] GroupID, 64→[6] MaxButtonID, 128→[7] EnabledButtonID. A
            // flag of 18 (2|16) fills only [1] and [4]. Booleans are written as 1 or 0, and slots
            // that are not selected keep the caller's values.
            if ((runtimeSettingsFlag & 1) != 0)            //1
            {
                RTP_settings[0] = dialogRuntimeSettings.LeavingFlag ? 1 : 0;
            }

            if ((runtimeSettingsFlag & 2) != 0)            //2
            {
                RTP_settings[1] = dialogRuntimeSettings.ExitFlag ? 1 : 0;
            }

            if ((runtimeSettingsFlag & 4) != 0)            //4
            {
                RTP_settings[2] = dialogRuntimeSettings.EvaluateFlag ? 1 : 0;
            }

            if ((runtimeSettingsFlag & 8) != 0)            //8
            {
                RTP_settings[3] = dialogRuntimeSettings.EventOrderFlag ? 1 : 0;
            }

            if ((runtimeSettingsFlag & 16) != 0)            //16
            {
                RTP_settings[4] = dialogRuntimeSettings.NextActionButtonID;
            }

            if ((runtimeSettingsFlag & 64) != 0)            //64
            {
                RTP_settings[6] = dialogRuntimeSettings.MaxButtonID;
            }

            if ((runtimeSettingsFlag & 32) != 0)            //32
            {
                RTP_settings[5] = dialogRuntimeSettings.GroupID;
            }

            // The array must reach the highest selected slot; with bit 128 set it needs at least 8
            // entries, or an IndexOutOfRangeException is thrown. Bits above 128 are ignored.
            if ((runtimeSettingsFlag & 128) != 0)            //128
            {
                RTP_settings[7] = dialogRuntimeSettings.EnabledButtonID;
            }
            GC.KeepAlive(this);
            return bRetval;
        }

        /// <summary>
        ///   Only call if Antipode thread is blocked
        /// </summary>
        /// <param name="runtimeSettingsFlag"></param> <param name="RTP_settings"></param>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean _SetDialogRuntimeSetting(int runtimeSettingsFlag, int[] RTP_settings)
        {
            // Mirror of _GetDialogRuntimeSetting with the same bit-to-slot map. Convert.ToBoolean
            // turns any nonzero slot into true, so 2 and -1 both set a flag. After the selected
            // fields are changed, the settings object is stored back in the property.
            DialogRuntimeSettings dialogRuntimeSettings = (DialogRuntimeSettings)GetValue(NemMaskenDialogRuntimeSettingsProperty);
            if ((runtimeSettingsFlag & 1) != 0)            //1
            {
                dialogRuntimeSettings.LeavingFlag = Convert.ToBoolean(RTP_settings[0]);
            }

            if ((runtimeSettingsFlag & 2) != 0)            //2
            {
                dialogRuntimeSettings.ExitFlag = Convert.ToBoolean(RTP_settings[1]);
            }

            if ((runtimeSettingsFlag & 4) != 0)            //4
            {
                dialogRuntimeSettings.EvaluateFlag = Convert.ToBoolean(RTP_settings[2]);
            }

            if ((runtimeSettingsFlag & 8) != 0)          //8
            {
                NemMaskenDialogRuntimeSettings.EventOrderFlag = Convert.ToBoolean(RTP_settings[3]);
            }

            if ((runtimeSettingsFlag & 16) != 0)          //16
            {
                dialogRuntimeSettings.NextActionButtonID = RTP_settings[4];
            }

            if ((runtimeSettingsFlag & 64) != 0)          //64
            {
                dialogRuntimeSettings.MaxButtonID = RTP_settings[6];
            }

            if ((runtimeSettingsFlag & 32) != 0)          //32
            {
                NemMaskenDialogRuntimeSettings.GroupID = RTP_settings[5];
            }

            // Always returns true, whatever the flags were.
            if ((runtimeSettingsFlag & 128) != 0)          //128
            {
                dialogRuntimeSettings.EnabledButtonID = RTP_settings[7];
            }
            SetValue(NemMaskenDialogRuntimeSettingsProperty, dialogRuntimeSettings);

            return true;
        }

        /// <summary>
        /// Thread-safe wrapper. The int[] is passed inside a one-element object array so it arrives
        /// as the second argument, and the GUI-thread body writes into the caller's own array
        /// instance.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean GetDialogRuntimeSetting(int runtimeSettingsFlag, int[] RTP_settings)
        {
            Boolean bResult = false;
            if (!Dispatcher.CheckAccess())
            {
                Action2WithReturn<Boolean, int, int[]> action = new Action2WithReturn<Boolean, int, int[]>(_GetDialogRuntimeSetting);
                bResult = (Boolean)Dispatcher.Invoke(DispatcherPriority.Send, action, runtimeSettingsFlag, new object[1] { RTP_settings });
                return bResult;
            }
            else
            {
                bResult = _GetDialogRuntimeSetting(runtimeSettingsFlag, RTP_settings);
            }
            return bResult;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean SetDialogRuntimeSetting(int runtimeSettingsFlag, int[] RTP_settings)
        {
            Boolean bResult = false;
            if (!Dispatcher.CheckAccess())
            {
                Action2WithReturn<Boolean, int, int[]> action = new Action2WithReturn<Boolean, int, int[]>(_SetDialogRuntimeSetting);
                bResult = (Boolean)Dispatcher.Invoke(DispatcherPriority.Send, action, runtimeSettingsFlag, new object[1] { RTP_settings });
                return bResult;
            }
            else
            {
                bResult = _SetDialogRuntimeSetting(runtimeSettingsFlag, RTP_settings);
            }
            return bResult;
        }

        /// <summary>
        /// The pointer is boxed as an IntPtr for Dispatcher.Invoke and turned back into an item
        /// template by the GUI-thread callback. The caller must keep the memory valid until the
        /// call returns, which the synchronous Send-priority invoke covers.
        /// </summary>
        unsafe public int AddItemTmpAllWinDialog(ALLWIN_DlgItemTemplate* pDlgItemTmp)
        {
            if (!Dispatcher.CheckAccess())
            {
                ValueType valueType = (IntPtr)pDlgItemTmp;
                ActionWithReturn<int, IntPtr> action = new ActionWithReturn<int, IntPtr>(_GUI_callback_AddItemTmpAllWinDialog);
                int iRet = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, valueType);
                GC.KeepAlive(this);
                return iRet;
            }

            int iReturn = _GUI_callback_AddItemTmpAllWinDialog(new IntPtr(pDlgItemTmp));
            GC.KeepAlive(this);
            return iReturn;
        }

        /// <summary>
        /// The order of steps sets the controlling thread. Called from a non-GUI thread, it marks
        /// the dialog as not running in the GUI thread, records that caller's thread ID and then
        /// repeats on the GUI thread, where the ID is already nonzero and stays. Called directly on
        /// the GUI thread with no ID yet, it records the GUI thread and sets RunDialogInGuiThread.
        /// In both cases the XAML timing sections are stopped and the passed-in items are processed
        /// on the GUI thread.
        /// </summary>
        public void AddDialogItemsCompleted()
        {
            if (!Dispatcher.CheckAccess())
            {
                RunDialogInGuiThread = false;
                m_ZmaskeThreadId = Module1.GetCurrentThreadId();
                Action action = new Action(AddDialogItemsCompleted);
                Dispatcher.Invoke(DispatcherPriority.Send, action);
                GC.KeepAlive(this);
                return;
            }

            if (m_ZmaskeThreadId == 0)
            {
                RunDialogInGuiThread = true;
                m_ZmaskeThreadId = Module1.GetCurrentThreadId();
            }

            PerfCountHelper.instance().Stop("XAML init");
            PerfCountHelper.instance().Stop("Load XAML + XAML init");

            ProcessDlgItemsPassedIn();
        }

        unsafe public int SetStateItemAllWinDialog(ALLWIN_DlgItemTemplate* pData)
        {
            if (!Dispatcher.CheckAccess())
            {
                ActionWithReturn<int, IntPtr> action = new ActionWithReturn<int, IntPtr>(_GUI_callback_SetStateItemAllWinDialog);
                int iRet = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, (IntPtr)pData);
                GC.KeepAlive(this);
                return iRet;
            }

            int iReturn = _GUI_callback_SetStateItemAllWinDialog(new IntPtr(pData));
            GC.KeepAlive(this);
            return iReturn;
        }

        unsafe public void* GetThreadGetsIdleEvent() // const
        {
            return m_ThreadGetsIdleEvent;
        }

        public void ClickEvent(object sender, System.Windows.RoutedEventArgs e)
        {
            ClickEventEx(sender, e, AllWIN_ActionType.ClickButton);
        }

        /// <summary>
        /// Runs the item processing with its false flag.
        /// </summary>
        public void ProcessDlgItemsPassedIn()
        {
            ProcessDlgItemsPassedIn(false);
        }

        /// <summary>
        /// Forwards the native list of cached set-state parameters, as an IntPtr, to the GUI-thread
        /// callback. It waits for that callback to finish when called from another thread.
        /// </summary>
        unsafe public void FlushSetItemStateCallsCached(std2.IteratorSource* pSetItemStateParamsList)
        {
            if (!Dispatcher.CheckAccess())
            {
                Action<IntPtr> action = new Action<IntPtr>(_GUI_callback_FlushSetItemStateCallsCached);
                Dispatcher.Invoke(DispatcherPriority.Send, action, new IntPtr(pSetItemStateParamsList));
            }
            else
            {
                _GUI_callback_FlushSetItemStateCallsCached(new IntPtr(pSetItemStateParamsList));
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Searches the top window of the helper's stack, not a given window. The node cache is
        /// consulted first. When that misses and bereichNum is -1, ablaufNum is read as a standard
        /// dialog bar button ID and that button is returned from the window's dialog bar. The
        /// result is null when there is no window, no match or no dialog bar.
        /// </summary>
        public static DependencyObject GetLogicalTreeNode(int ablaufNum, int bereichNum)
        {
            DependencyObject pControl = null;

            CNemMaskeWpfWindow pNemMaskeMainWindow = CWPFWindowHelper.instance().GetTopWindow();
            if (pNemMaskeMainWindow != null)
            {
                pControl = pNemMaskeMainWindow.m_LogicalTreeNodeCache.GetLogicalTreeNode(ablaufNum, bereichNum);

                if (pControl == null && bereichNum == -1)
                {
                    DormerioStandardDialogBar pStdDlgBar = DormerioLogicalTreeHelper.FindDescendantDialogBar(pNemMaskeMainWindow);
                    if (pStdDlgBar != null)
                    {
                        DormerioStandardDialogBar.SDBButtonType eButton = DormerioStandardDialogBar.ConvertButtonIdToButtonType(ablaufNum);
                        pControl = pStdDlgBar[eButton];
                    }
                }
            }

            return pControl;
        }

        unsafe public void UpdateControl(ALLWIN_DlgItemTemplate* pDlgItem)
        {
            CElsatraWpfUpdateControlVisitor.instance().UpdateControl(pDlgItem);
            GC.KeepAlive(this);
        }

        #region AnalysieDlgItemTmp_elements

        /// <summary>
        /// Only the first nonzero ID sticks. With m_TitleTextId 0, a call with 42 stores it and
        /// returns true, and a later call with 7 returns false and keeps 42. A call with 0 returns
        /// true but leaves the field at 0, so a later nonzero ID is still accepted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean SetTitleTextId(int titleTextId)
        {
            if (m_TitleTextId == 0)
            {
                m_TitleTextId = titleTextId;
                return true;
            }
            return false;
        }

        public int GetTitleTextId()//const
        {
            return m_TitleTextId;
        }

        public uint GetControllingThreadId() // const
        {
            return m_ZmaskeThreadId;
        }

        #endregion

        /// <summary>
        /// Sets the items panel to the first descendant Panel found.
        /// introduceDynamicLayoutForDynamicDialog calls this again after rebuilding the content, so
        /// the property follows the new tree.
        /// </summary>
        public void RefreshMainCanvasForDialogItems()
        {
            MainCanvasForDialogItems = DormerioLogicalTreeHelper.FindDescendantPanel(this);
        }

        /// <summary>
        /// Key of an Ablauf and Bereich pair. As a struct it compares field by field, which is what
        /// lets LogicalTreeNodeCache use it as a dictionary key.
        /// </summary>
        public struct OldDialogsControlID
        {
            public int Ablauf;
            public int Bereich;
        };

        /// <summary>
        /// Returns the Ablauf and Bereich of every NEM control whose button attribute, converted by
        /// its ControlProperty, equals buttonAttributeIn, in the order the controls are collected.
        /// With bConsiderBereichNr true, only controls whose Bereich equals bereichNrIn are kept.
        /// The list is empty when nothing matches.
        /// </summary>
        public List<OldDialogsControlID> MapButtonAttributeToAblaufBereich(int buttonAttributeIn, int bereichNrIn, [MarshalAs(UnmanagedType.U1)] Boolean bConsiderBereichNr)
        {
            if (!Dispatcher.CheckAccess())
            {
                Action3WithReturn<List<OldDialogsControlID>, int, int, bool> action = new Action3WithReturn<List<OldDialogsControlID>, int, int, bool>(MapButtonAttributeToAblaufBereich);
                List<OldDialogsControlID> OldIds = (List<OldDialogsControlID>)Dispatcher.Invoke(DispatcherPriority.Send, action, buttonAttributeIn, bereichNrIn, bConsiderBereichNr);
                GC.KeepAlive(this);
                return OldIds;
            }

            List<OldDialogsControlID> ablaufBereichList = new List<OldDialogsControlID>();
            List<INemMaskeWpfControl> itemsList = new List<INemMaskeWpfControl>();
            Module1.CollectNemMaskeControls(this, itemsList);

            foreach (INemMaskeWpfControl item in itemsList)
            {
                DependencyObject control = item as DependencyObject;
                if (control != null)
                {
                    ControlProperty controlProperty = GetSettingsOfControl(control);
                    if (controlProperty != null)
                    {
                        if (controlProperty.ConvertButtonAttributeToDormerio() == buttonAttributeIn)
                        {
                            if (!bConsiderBereichNr || GetBereichNum(control) == bereichNrIn)
                            {
                                OldDialogsControlID id;
                                id.Ablauf = GetAblaufNum(control);
                                id.Bereich = GetBereichNum(control);
                                ablaufBereichList.Add(id);
                            }
                        }
                    }
                }
            }
            GC.KeepAlive(this);
            return ablaufBereichList;
        }

        /// <summary>
        /// Returns the Ablauf number of the first checked radio button whose Bereich equals the
        /// given group. It returns 0 when none in that group is checked or the group has no radio
        /// buttons.
        /// </summary>
        public int GetActiveRadioAblaufNum(int radiosBeriechNum)
        {
            if (!Dispatcher.CheckAccess())
            {
                ActionWithReturn<int, int> action = new ActionWithReturn<int, int>(GetActiveRadioAblaufNum);
                int iAblaufNr = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, radiosBeriechNum);
                GC.KeepAlive(this);
                return iAblaufNr;
            }

            List<RadioButton> radioButtonsList = new List<RadioButton>();
            Module1.CollectRadioButtons2(this, radioButtonsList);

            foreach (RadioButton pRadioButton in radioButtonsList)
            {
                int iAblaufNum = GetAblaufNum(pRadioButton);
                if (GetBereichNum(pRadioButton) == radiosBeriechNum && pRadioButton.IsChecked == true)
                {
                    GC.KeepAlive(this);
                    return iAblaufNum;
                }
            }
            return 0;
        }

        /// <summary>
        /// For each FrameworkElement under the window whose settings have the custom method
        /// switched on, this starts the native methods with that control's Ablauf and Bereich.
        /// Controls without settings are skipped. It always returns 1.
        /// </summary>
        public int InitialiseWPFControls(IntPtr /*void * const */ arrayDataPointer)
        {
            if (!Dispatcher.CheckAccess())
            {
                ActionWithReturn<int, IntPtr> action = new ActionWithReturn<int, IntPtr>(InitialiseWPFControls);
                int eRetVal = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, arrayDataPointer);
                GC.KeepAlive(this);
                return eRetVal;
            }

            NativeCallForwarders.ControlPropertyForwarder nativeFunctions = new NativeCallForwarders.ControlPropertyForwarder();
            List<DependencyObject> itemsList = new List<DependencyObject>();
            Module1.CollectDependencyObjects(this, itemsList);
            foreach (DependencyObject item in itemsList)
            {
                if (item != null)
                {
                    if (item is FrameworkElement)
                    {
                        ControlProperty controlProperty = GetSettingsOfControl(item);
                        if (controlProperty != null)
                        {
                            if (controlProperty.IsCustomMethodOn())
                            {
                                int iAblaufNr = GetAblaufNum(item);
                                int iBereichNr = GetBereichNum(item);
                                nativeFunctions.StartMethodsOfInternalRespons(controlProperty, arrayDataPointer, iAblaufNr, iBereichNr, false);
                            }
                        }
                    }
                }
            }

            GC.KeepAlive(this);
            return 1;
        }

        /// <summary>
        /// Counterpart of InitialiseWPFControls: it runs the native close methods for the same set
        /// of custom-method controls. klupePointer and bRemoveInternDB are passed through
        /// unchanged. It always returns 1.
        /// </summary>
        public int CloseWPFControls(IntPtr arrayDataPointer, IntPtr klupePointer, [MarshalAs(UnmanagedType.U1)] Boolean bRemoveInternDB)
        {
            if (!Dispatcher.CheckAccess())
            {
                Action3WithReturn<int, IntPtr, IntPtr, bool> action = new Action3WithReturn<int, IntPtr, IntPtr, bool>(CloseWPFControls);
                int eRetVal = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, arrayDataPointer, klupePointer, bRemoveInternDB);
                GC.KeepAlive(this);
                return eRetVal;
            }
            NativeCallForwarders.ControlPropertyForwarder nativeFunctions = new NativeCallForwarders.ControlPropertyForwarder();
            List<DependencyObject> itemsList = new List<DependencyObject>();
            Module1.CollectDependencyObjects(this, itemsList);
            foreach (DependencyObject item in itemsList)
            {
                if (item != null)
                {
                    if (item as FrameworkElement != null)
                    {
                        ControlProperty controlProperty = GetSettingsOfControl(item);
                        if (controlProperty != null)
                        {
                            if (controlProperty.IsCustomMethodOn())
                            {
                                int iAblaufNr = GetAblaufNum(item);
                                int iBereichNr = GetBereichNum(item);
                                nativeFunctions.CloseMethodsOfInternalRespons(controlProperty, arrayDataPointer, iAblaufNr, iBereichNr, klupePointer, false, bRemoveInternDB);
                            }
                        }
                    }
                }
            }
            GC.KeepAlive(this);
            return 1;
        }

        /// <summary>
        /// Tests only labels and buttons whose content is a DormerioImage and that carry settings.
        /// It returns the sum of the counts reported by the native test for each of them, so 0
        /// means none qualified or all reported 0.
        /// </summary>
        public int RunArrayDatatestOfXaml(IntPtr arrayDataPointer, int iWPFBinaryDataTestType, int iWPFCheckButtonTextLength)
        {
            if (!Dispatcher.CheckAccess())
            {
                Action3WithReturn<int, IntPtr, int, int> action = new Action3WithReturn<int, IntPtr, int, int>(RunArrayDatatestOfXaml);
                int iReturn = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, arrayDataPointer, iWPFBinaryDataTestType, iWPFCheckButtonTextLength);
                GC.KeepAlive(this);
                return iReturn;
            }

            int iLoopCount = 0;

            NativeCallForwarders.ControlPropertyForwarder nativeFunctions = new NativeCallForwarders.ControlPropertyForwarder();

            List<DependencyObject> itemsList = new List<DependencyObject>();
            Module1.CollectDependencyObjects(this, itemsList);

            foreach (DependencyObject item in itemsList)
            {
                if (item != null)
                {
                    // Only labels or buttons whose content is a DormerioImage are tested; the sum
                    // of the counts from the native tests is returned.
                    if (item as FrameworkElement != null && (item as DormerioLabel != null || item as DormerioButton != null) && (item as ContentControl) != null && (((ContentControl)item).Content as DormerioImage) != null)
                    {
                        ControlProperty controlProperty = GetSettingsOfControl(item);
                        if (controlProperty != null)
                        {
                            int iAblaufNr = GetAblaufNum(item);
                            int iBereichNr = GetBereichNum(item);
                            iLoopCount += nativeFunctions.StartMethodsOfArrayDatatestForXaml(arrayDataPointer, iAblaufNr, iBereichNr, iWPFBinaryDataTestType, iWPFCheckButtonTextLength);
                        }
                    }
                }
            }
            GC.KeepAlive(this);
            return iLoopCount;
        }

        /// <summary>
        /// Has two matching modes. With bFromBusinessLogic false, the first visible control with
        /// settings whose numbers match decides the result: true only if it is focusable, enabled
        /// and Keyboard.Focus succeeds, otherwise false without trying further matches. With true,
        /// labels, the dialog bar, its placeholders and its own buttons are excluded, and among the
        /// visible, focusable, enabled matches the last one in collection order gets focus.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool _setFocusToControl(CNemMaskeWpfWindow pWindow, int ablaufNr, int bereichNr, [MarshalAs(UnmanagedType.U1)] bool bFromBusinessLogic)
        {
            List<DependencyObject> itemsList = new List<DependencyObject>();
            Module1.CollectDependencyObjects(pWindow, itemsList);
            if (!bFromBusinessLogic)
            {
                foreach (DependencyObject control in itemsList)
                {
                    if (control != null)
                    {
                        FrameworkElement element = control as FrameworkElement;
                        if (element != null && element.IsVisible && GetSettingsOfControl(control) != null)
                        {
                            int iAblaufNum = GetAblaufNum(control);
                            int iBereichNum = GetBereichNum(control);
                            if (iAblaufNum == ablaufNr && iBereichNum == bereichNr)
                            {
                                if (element.Focusable == true && element.IsEnabled == true && System.Windows.Input.Keyboard.Focus(element) != null)
                                {
                                    GC.KeepAlive(this);
                                    return true;
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            else
            {
                bool bTargetControlFoundToBeFocused = false;
                FrameworkElement pTargetControlFoundToBeFocused = null;
                foreach (DependencyObject control in itemsList)
                {
                    if (control != null)
                    {
                        if (!(control is DormerioLabel) &&
                            !(control is DormerioStandardDialogBar) &&
                            !DormerioStandardDialogBar.IsButtonPlaceholder(control))
                        {
                            {
                                if (control is DormerioButton)
                                {
                                    int iAblaufNum = GetAblaufNum(control);
                                    // A button counts as a dialog bar button only when it sits in
                                    // the dialog bar's Bereich and its Ablauf number is a defined
                                    // SDBButtonType value. Other buttons in that Bereich remain
                                    // focusable targets.
                                    if (GetBereichNum(control) == DormerioStandardDialogBar.DialogBarBereichNum)
                                    {
                                        if (Enum.IsDefined(typeof(DormerioStandardDialogBar.SDBButtonType), (DormerioStandardDialogBar.SDBButtonType)iAblaufNum))
                                        {
                                            continue; // skip all SdbButton controls - shall only be addressed by internal logic
                                        }
                                    }
                                }
                            }
                            FrameworkElement element = control as FrameworkElement;
                            if (element != null && element.IsVisible && element.Focusable == true && element.IsEnabled == true && GetSettingsOfControl(control) != null)
                            {
                                int iAblaufNum = GetAblaufNum(control);
                                int iBereichNum = GetBereichNum(control);
                                if (iAblaufNum == ablaufNr && iBereichNum == bereichNr)
                                {
                                    bTargetControlFoundToBeFocused = true;
                                    pTargetControlFoundToBeFocused = element;
                                }
                            }
                        }
                    }
                }
                // Keyboard.Focus returns the element that actually holds focus. If that is a
                // DormerioComboBox, its drop-down is opened as well. The call reports success only
                // when some element ended up focused.
                if (bTargetControlFoundToBeFocused == true)
                {
                    var InputElementHasFocus = System.Windows.Input.Keyboard.Focus(pTargetControlFoundToBeFocused);
                    if (InputElementHasFocus != null)
                    {
                        DormerioComboBox pComboXamlControl = InputElementHasFocus as DormerioComboBox;
                        if (pComboXamlControl != null)
                        {
                            pComboXamlControl.IsDropDownOpen = true;
                        }
                        GC.KeepAlive(this);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Native-facing wrapper that always uses the business-logic mode and reports 1 for focused
        /// and 0 otherwise.
        /// </summary>
        public int SetFocusToControl(int ablaufNr, int bereichNr)
        {
            if (!Dispatcher.CheckAccess())
            {
                Action2WithReturn<int, int, int> action = new Action2WithReturn<int, int, int>(SetFocusToControl);
                int iReturn = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, ablaufNr, bereichNr);
                GC.KeepAlive(this);
                return iReturn;
            }

            return _setFocusToControl(this, ablaufNr, bereichNr, true) ? 1 : 0;
        }
        /// <summary>
        /// Only controls with button style BStyle_19th or BStyle_Method and with a positive
        /// attribute or ATTRNR_CUSTOM_NUMBER are updated from the native attribute data. When the
        /// forwarder reports that it created the control, the ControlProperty is set back on the
        /// element so the attached property holds the result. It always returns 1.
        /// </summary>
        public int InitialiseWPFControlsByAttributes(IntPtr attribDataPointer)
        {
            if (!Dispatcher.CheckAccess())
            {
                ActionWithReturn<int, IntPtr> action = new ActionWithReturn<int, IntPtr>(InitialiseWPFControlsByAttributes);
                int iRetVal = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, attribDataPointer);
                GC.KeepAlive(this);
                return iRetVal;
            }
            NativeCallForwarders.ControlPropertyForwarder nativeFunctions = new NativeCallForwarders.ControlPropertyForwarder();
            List<DependencyObject> itemsList = new List<DependencyObject>();
            Module1.CollectDependencyObjects(this, itemsList);
            foreach (DependencyObject item in itemsList)
            {
                if (item != null)
                {
                    FrameworkElement element = item as FrameworkElement;
                    if (element != null)
                    {
                        ControlProperty controlProperty = GetSettingsOfControl(item);
                        if (controlProperty != null)
                        {
                            {
                                if (controlProperty.ButtonStyle == ControlProperty.ButtonStyleEnum.BStyle_19th ||
                                    controlProperty.ButtonStyle == ControlProperty.ButtonStyleEnum.BStyle_Method)
                                {
                                    if (controlProperty.ButtonAttribute > 0 ||
                                        controlProperty.ButtonAttribute == ControlProperty.ButtonAttrEnum.ATTRNR_CUSTOM_NUMBER)
                                    {
                                        Boolean bControlCreated = false;
                                        if (nativeFunctions.UpdateControlFromAttributes(element, controlProperty, attribDataPointer, ref bControlCreated))
                                        {
                                            if (bControlCreated == true)
                                            {
                                                SetSettingsOfControl(item, controlProperty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            GC.KeepAlive(this);
            return 1;
        }

        /// <summary>
        /// Reverse of InitialiseWPFControlsByAttributes with the same style and attribute filter:
        /// each qualifying control writes its values into the native result buffer.
        /// resBufferPointer is wrapped in an object array so it reaches the second parameter. It
        /// always returns 1.
        /// </summary>
        public int GetAttributesFromWPFControls(IntPtr attribDataPointer, IntPtr resBufferPointer)
        {
            if (!Dispatcher.CheckAccess())
            {
                Action2WithReturn<int, IntPtr, IntPtr> action = new Action2WithReturn<int, IntPtr, IntPtr>(GetAttributesFromWPFControls);
                int iRetVal = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, attribDataPointer, new object[1] { resBufferPointer });
                GC.KeepAlive(this);
                return iRetVal;
            }
            NativeCallForwarders.ControlPropertyForwarder nativeFunctions = new NativeCallForwarders.ControlPropertyForwarder();
            List<DependencyObject> itemsList = new List<DependencyObject>();
            Module1.CollectDependencyObjects(this, itemsList);
            foreach (DependencyObject item in itemsList)
            {
                if (item != null)
                {
                    FrameworkElement element = item as FrameworkElement;
                    if (element != null)
                    {
                        ControlProperty controlProperty = GetSettingsOfControl(item);
                        if (controlProperty != null)
                        {
                            {
                                if (controlProperty.ButtonStyle == ControlProperty.ButtonStyleEnum.BStyle_19th ||
                                    controlProperty.ButtonStyle == ControlProperty.ButtonStyleEnum.BStyle_Method)
                                {
                                    if (controlProperty.ButtonAttribute > 0 ||
                                        controlProperty.ButtonAttribute == ControlProperty.ButtonAttrEnum.ATTRNR_CUSTOM_NUMBER)
                                    {
                                        nativeFunctions.UpdateAttributesFromControl(element, controlProperty, attribDataPointer, resBufferPointer);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            GC.KeepAlive(this);
            return 1;
        }

        /// <summary>
        /// Returns null until SetHostedControlInitInfo has run.
        /// </summary>
        public WpfControlInitObject GetInitObject()
        {
            return m_InitObject;
        }

        /// <summary>
        /// Measures the top window of the helper's stack, not this one. It fills a six-slot array:
        /// [0] left and [1] top are always 0, [2] right and [3] bottom equal [4] width and [5]
        /// height. An unset (NaN) Width or Height falls back to the laid-out size, truncated to
        /// int: ActualWidth 412.7 with Height 300 gives 0,0,412,300,412,300. It returns 0 without
        /// touching the array when no window is on the stack.
        /// </summary>
        public int GetDialogRectForTopWPFDialog(int[] dRectDataArray)
        {
            if (!Dispatcher.CheckAccess())
            {
                ActionWithReturn<int, int[]> action = new ActionWithReturn<int, int[]>(GetDialogRectForTopWPFDialog);
                int iRetVal = (int)Dispatcher.Invoke(DispatcherPriority.Send, action, dRectDataArray);
                GC.KeepAlive(this);
                return iRetVal;
            }

            CNemMaskeWpfWindow pNemMaskeMainWindow = CWPFWindowHelper.instance().GetTopWindow();
            if (pNemMaskeMainWindow != null)
            {
                if (Double.IsNaN(pNemMaskeMainWindow.MainCanvasForDialogItems.Width))
                {
                    dRectDataArray[4] = (int)pNemMaskeMainWindow.MainCanvasForDialogItems.ActualWidth;
                }
                else
                {
                    dRectDataArray[4] = (int)pNemMaskeMainWindow.MainCanvasForDialogItems.Width;
                }
                if (Double.IsNaN(pNemMaskeMainWindow.MainCanvasForDialogItems.Height))
                {
                    dRectDataArray[5] = (int)pNemMaskeMainWindow.MainCanvasForDialogItems.ActualHeight;
                }
                else
                {
                    dRectDataArray[5] = (int)pNemMaskeMainWindow.MainCanvasForDialogItems.Height;
                }

                dRectDataArray[0] = 0; // left
                dRectDataArray[1] = 0; // top
                dRectDataArray[2] = dRectDataArray[4] + dRectDataArray[0]; // right
                dRectDataArray[3] = dRectDataArray[5] + dRectDataArray[1]; // bottom

                GC.KeepAlive(this);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Hidden from designer serialization because it is a timing measurement, read from the
        /// "Dlg ctor to Show" section, rather than dialog state.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double DialogLoadDuration
        {
            get
            {
                double dur = PerfCountHelper.instance().Duration("Dlg ctor to Show");
                GC.KeepAlive(this);
                return dur;
            }
        }

        /// <summary>
        /// Moves focus to the control named by NextControlANr and NextControlBNr, using the
        /// non-business matching mode on the window that contains pDepObject. It returns false when
        /// the next-control option is off, the target Ablauf is 0 or less, the control has no
        /// enclosing window, or focusing fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool AnalyzeFocuseNextControl(DependencyObject pDepObject)
        {
            bool bFocused = false;
            ControlProperty controlProperty = GetSettingsOfControl(pDepObject);
            if (controlProperty != null && controlProperty.IsNextControlOn() && controlProperty.NextControlANr > 0)
            {
                CNemMaskeWpfWindow pWindow = DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(pDepObject);
                if (pWindow != null)
                {
                    bFocused = pWindow._setFocusToControl(pWindow, controlProperty.NextControlANr, controlProperty.NextControlBNr, false);
                }
            }
            return bFocused;
        }

        /// <summary>
        /// Builds the numbered context menu from the native menu data and shows it over this
        /// window. Any exception while building or showing, or a menu that is not loaded
        /// afterwards, yields false instead of propagating.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ShowContextMenu(IntPtr menuDataPointer)
        {
            if (!Dispatcher.CheckAccess())
            {
                ActionWithReturn<bool, IntPtr> action = new ActionWithReturn<bool, IntPtr>(ShowContextMenu);
                bool bRet = (bool)Dispatcher.Invoke(DispatcherPriority.Send, action, menuDataPointer);
                GC.KeepAlive(this);
                return bRet;
            }

            NativeCallForwarders.ContextMenuForwarder contextMenuForwarder = new NativeCallForwarders.ContextMenuForwarder(menuDataPointer);
            bool bShown = true;
            try
            {
                NumberedContextMenu contextMenu = contextMenuForwarder.CreateContextMenu();
                contextMenu.ShowMenu(this);
                if (!contextMenu.IsLoaded)
                {
                    bShown = false;
                }
            }
            catch (Exception)
            {
                bShown = false;
            }
            GC.KeepAlive(this);
            return bShown;
        }

        #region helpers
        /// <summary>
        /// Scope guard around a process-wide mutex handle. Construction waits on it with
        /// uint.MaxValue as the timeout and Dispose releases it, so it is meant for a using block.
        /// OnClosed closes the handle and sets it to null once the last window on the stack is
        /// gone.
        /// </summary>
        class SafeActionDataAccess : IDisposable
        {
            static public unsafe void* /*HANDLE*/ m_SafeActionDataAccessMutex = null;
            public unsafe SafeActionDataAccess()
            {
                Module1.WaitForSingleObject(m_SafeActionDataAccessMutex, uint.MaxValue);
            }
            unsafe private void releaseMutex()
            {
                Module1.ReleaseMutex(m_SafeActionDataAccessMutex);
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
            {
                if (A_0)
                {
                    releaseMutex();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Maps Ablauf and Bereich pairs to tree nodes of one window. Only successful lookups are
        /// stored, so a missing control is searched for again on every call, and a cached node
        /// stays in place until Dispose clears the dictionary.
        /// </summary>
        class LogicalTreeNodeCache : IDisposable
        {
            CNemMaskeWpfWindow m_pNemMaskeWindowToCache = null;

            Dictionary<OldDialogsControlID, DependencyObject> m_LogicalTreeNodesCache = null;

            public LogicalTreeNodeCache(CNemMaskeWpfWindow pNemMaskeWindowToCache)
            {
                this.m_pNemMaskeWindowToCache = pNemMaskeWindowToCache;
                m_LogicalTreeNodesCache = new Dictionary<OldDialogsControlID, DependencyObject>();
            }

            /// <summary>
            /// Also drops the window reference, so lookups after Dispose no longer search the
            /// original window.
            /// </summary>
            private void ClearNodesCache()
            {
                m_LogicalTreeNodesCache.Clear();
                m_pNemMaskeWindowToCache = null;
            }

            public DependencyObject GetLogicalTreeNode(int ablauf, int bereich)
            {
                DependencyObject node = null;

                OldDialogsControlID id = new OldDialogsControlID();

                id.Ablauf = ablauf;
                id.Bereich = bereich;

                if (!m_LogicalTreeNodesCache.TryGetValue(id, out node))
                {
                    node = Module1._findLogicalTreeNode(m_pNemMaskeWindowToCache, ablauf, bereich);
                    if (node != null)
                    {
                        m_LogicalTreeNodesCache[id] = node;
                    }
                }

                GC.KeepAlive(this);
                return node;
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
            {
                if (A_0)
                {
                    ClearNodesCache();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.KeepAlive(this);
            }
        }

        // logging and profilling inits/helpers
        class DialogSpecificLog
        {
            CNemMaskeWpfWindow m_pAttachedDialog = null;

            static bool m_IsLogEnabled = false;
            long memUsageBefore = 0;
            public long MemUsageBefore { get { return memUsageBefore; } set { memUsageBefore = value; } }
            long memUsageAfter = 0;
            public long MemUsageAfter { get { return memUsageAfter; } set { memUsageAfter = value; } }
            int startupTime = 0;
            public int StartupTime { get { return startupTime; } set { startupTime = value; } }

            void OnAttachedDialogSourceInitialized(object sender, EventArgs e)
            {
                CNemMaskeWpfWindow pDlg = m_pAttachedDialog; // protect from undefined refences under stress
                pDlg.SourceInitialized -= OnAttachedDialogSourceInitialized;

                foreach (PerfCountHelper.PerfCountSection section in PerfCountHelper.instance().ExistingSections)
                {
                    if (section.Name == "Whole dialog time")
                    {
                        startupTime = (int)section.Duration;
                        break;
                    }
                }
                GC.KeepAlive(this);
            }

            void OnAttachedDialogClosed(object sender, EventArgs e)
            {
                CNemMaskeWpfWindow pDlg = m_pAttachedDialog; // protect from undefined refences under stress
                pDlg.Closed -= OnAttachedDialogClosed;

                // WorkingSet64 is in bytes, and dividing by 1024 gives KB. 104857600 bytes becomes
                // 102400 KB.
                memUsageAfter = Process.GetCurrentProcess().WorkingSet64 / 1024;
                logToFile(String.Format("{0}\tDialog: {1}/{2}\tStartup Time: {3} msec\tMem Usage: {4} KB -> {5} KB (delta={6} KB)\t",
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo),
                        m_pAttachedDialog.NemMaskenTb,
                        m_pAttachedDialog.NemMaskenFolge,
                        startupTime,
                        memUsageBefore,
                        memUsageAfter,
                        memUsageAfter-memUsageBefore));

                GC.KeepAlive(this);
            }

            /// <summary>
            /// Appends one line to a log file in the user's temp folder, only while m_IsLogEnabled
            /// is true. I/O errors are only written to the debug output, and the writer is closed
            /// in every case.
            /// </summary>
            static void logToFile(string msg)
            {
                StreamWriter sw = null;
                Exception exc = null;
                if (m_IsLogEnabled)
                {
                    sw = null;
                    try
                    {
                        sw = System.IO.File.AppendText(System.IO.Path.GetTempPath() + @"Allplan.WPFDialogLog.txt");
                        sw.WriteLine(msg);
                    }
                    catch (Exception e)
                    {
                        exc = e;
                        Debug.WriteLine(exc.Message);
                    }
                    finally
                    {
                        if (sw != null)
                        {
                            sw.Close();
                        }
                    }
                }
            }
            public DialogSpecificLog(CNemMaskeWpfWindow pAttachedDialog)
            {
                m_pAttachedDialog = pAttachedDialog;
                CNemMaskeWpfWindow pDlg = m_pAttachedDialog; // protect from undefined refences under stress
                if (pDlg != null)
                {
                    pDlg.SourceInitialized += OnAttachedDialogSourceInitialized;
                    pDlg.Closed += OnAttachedDialogClosed;
                }
                memUsageBefore = Process.GetCurrentProcess().WorkingSet64 / 1024;
                GC.KeepAlive(this);
            }
        }

        #endregion

        DialogSpecificLog m_pDialogSpecificLog = null;

        /// <summary>
        /// Skipped in the designer apart from the base call. The order matters. The window is
        /// popped from the shared stack first, and once the stack is empty the shared mutex handle
        /// is closed and cleared. Handles are reset and pending waits released next. The idle event
        /// is signalled before its handle is closed, so a thread blocked on it wakes up.
        /// Persistence is saved, hosted controls and the node cache are disposed, and the content
        /// is cleared last.
        /// </summary>
        protected override unsafe void OnClosed(EventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                base.OnClosed(e);
                return;
            }
            // Pop removes the top entry, whichever window that is, so windows are expected to
            // close in the reverse of their opening order.
            CWPFWindowHelper.instance().m_WpfWindowStack.Pop();
            if (CWPFWindowHelper.instance().m_WpfWindowStack.Count == 0)
            {
                Module1.CloseHandle(CNemMaskeWpfWindow.SafeActionDataAccess.m_SafeActionDataAccessMutex);
                CNemMaskeWpfWindow.SafeActionDataAccess.m_SafeActionDataAccessMutex = null;
            }
            m_pItemsDataToInitialize.Reset(null);
            m_pLastActionDataQueue.Reset(null);
            this.IsVisibleChanged -= OnWindowVisibilityChanged;
            // A wait for the next action looks again and, the dialog closing, returns 0.
            if (m_WaitForActionFrame != null)
                m_WaitForActionFrame.Continue = false;
            Module1.SetEvent(m_ThreadGetsIdleEvent);

            Module1.CloseHandle(m_ThreadGetsIdleEvent);
            DormerioPersistence.OnPreCloseSaveRequired(this);
            foreach (INemMaskeWpfControl pControlItem in m_ControlsCollection)
            {
                IDisposable pDispItem = pControlItem as IDisposable;
                if (pDispItem != null)
                {
                    pDispItem.Dispose();
                }
            }
            IDisposable pDisp = m_ControlsCollection as IDisposable;
            if (pDisp != null)
            {
                pDisp.Dispose();
            }
            LogicalTreeNodeCache pDispLogicalTreeNodeCache = m_LogicalTreeNodeCache;
            if (pDispLogicalTreeNodeCache != null)
            {
                pDispLogicalTreeNodeCache.Dispose();
            }

            this.Content = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// Escape closes the window, which runs the OnClosed cleanup.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Searches the tree directly without the node cache; SetInitialFocus uses it for the
        /// initial-focus target.
        /// </summary>
        protected DependencyObject GetNemControl(int ablaufNum, int bereichNum)
        {
            return Module1._findLogicalTreeNode(this, ablaufNum, bereichNum);
        }

        /// <summary>
        /// Only for dynamic dialogs (both identifiers -1), and only when a standard dialog bar
        /// exists together with one of three layouts: an adaptive list box; labels with an edit
        /// box; or labels with radio buttons or a check box. The first of these that matches,
        /// checked in that order, rearranges the items into a new Grid with an 8-pixel margin,
        /// which replaces the window content. The items panel must be a Canvas, because it is cast
        /// to one.
        /// </summary>
        protected void introduceDynamicLayoutForDynamicDialog(CNemMaskeWpfWindow pMaskeWpfWindow)
        {
            if (pMaskeWpfWindow.NemMaskenTb == -1 &&
                pMaskeWpfWindow.NemMaskenFolge == -1)
            {
                DormerioAdaptiveListBox pAdaptListBox = DormerioLogicalTreeHelper.FindDescendantAdaptiveListBox(pMaskeWpfWindow.MainCanvasForDialogItems);
                List<DormerioLabel> labelsList = new List<DormerioLabel>();
                Module1.CollectLabels(pMaskeWpfWindow.MainCanvasForDialogItems, labelsList);
                DormerioEditBox pEditbox = DormerioLogicalTreeHelper.FindDescendantEditBox(pMaskeWpfWindow.MainCanvasForDialogItems);
                DormerioCheckBox pCheckBox = DormerioLogicalTreeHelper.FindDescendantAllplanCheckBox(pMaskeWpfWindow.MainCanvasForDialogItems);
                List<DormerioRadioButton> pRadioButtonList = new List<DormerioRadioButton>();
                Module1.CollectRadioButtons(pMaskeWpfWindow.MainCanvasForDialogItems, pRadioButtonList);
                DormerioStandardDialogBar pAllplanSDB = DormerioLogicalTreeHelper.FindDescendantDialogBar(pMaskeWpfWindow.MainCanvasForDialogItems);
                if ((pAdaptListBox != null && pAllplanSDB != null) ||
                    (labelsList.Count > 0 && pEditbox != null && pAllplanSDB != null) ||
                    (labelsList.Count > 0 && (pRadioButtonList.Count > 0 || pCheckBox != null)
                        && pAllplanSDB != null))
                {
                    Grid grid = new Grid();
                    grid.Margin = new Thickness(8.0);
                    this.Content = grid;
                    if (pAdaptListBox != null)
                    {
                        Module1.ArrangeListBoxAndDialogBar((Canvas)pMaskeWpfWindow.MainCanvasForDialogItems, grid, pAdaptListBox, pAllplanSDB);
                    }
                    else if (labelsList.Count > 0 && pEditbox != null)
                    {
                        DormerioLabel pStaticText = labelsList[0];
                        Module1.ArrangeLabelAndEditBox((Canvas)pMaskeWpfWindow.MainCanvasForDialogItems, grid, pStaticText, pEditbox, pAllplanSDB, this);
                    }
                    else if (labelsList.Count > 0 && (pRadioButtonList.Count > 0 || pCheckBox != null))
                    {
                        Module1.ArrangeLabelsAndRadioButtons((Canvas)pMaskeWpfWindow.MainCanvasForDialogItems, grid, labelsList, pRadioButtonList, pCheckBox, pAllplanSDB);
                    }
                    // The special toggle button, when present, is moved from the old panel into
                    // the grid and pinned to the bottom left.
                    if (m_pOldDialogSonderButton != null)
                    {
                        pMaskeWpfWindow.MainCanvasForDialogItems.Children.Remove(m_pOldDialogSonderButton);
                        grid.Children.Add(m_pOldDialogSonderButton);
                        m_pOldDialogSonderButton.HorizontalAlignment = HorizontalAlignment.Left;
                        m_pOldDialogSonderButton.VerticalAlignment = VerticalAlignment.Bottom;
                    }

                    // Lets the window size itself once to the new grid, and then the items panel
                    // reference is looked up again in the rebuilt tree.
                    this.SizeToContentFirstTimeOnly = true;
                    pMaskeWpfWindow.RefreshMainCanvasForDialogItems();
                }
                GC.KeepAlive(this);
                return;
            }
            GC.KeepAlive(this);
        }

        DormerioToggleButton m_pOldDialogSonderButton = null;

        LogicalTreeNodeCache m_LogicalTreeNodeCache = null;

        /// <summary>
        /// Uses InitialFocusButtonID as the Ablauf number and GroupID as the Bereich number. When
        /// both are 0, the settings are missing, or the control is absent, disabled or not
        /// focusable, the base class chooses the initial focus.
        /// </summary>
        protected override void SetInitialFocus()
        {
            IInputElement pInputElement = null;
            DialogRuntimeSettings dialogRuntimeSettings = (DialogRuntimeSettings)GetValue(NemMaskenDialogRuntimeSettingsProperty);
            if (dialogRuntimeSettings != null)
            {
                int iAblaufNum = dialogRuntimeSettings.InitialFocusButtonID;
                int iBereichNum = dialogRuntimeSettings.GroupID;
                if (iAblaufNum != 0 || iBereichNum != 0)
                {
                    pInputElement = null;

                    DependencyObject nemControl = GetNemControl(iAblaufNum, iBereichNum);
                    if (nemControl != null)
                    {
                        pInputElement = nemControl as IInputElement;
                    }

                    if (pInputElement != null && pInputElement.IsEnabled && pInputElement.Focusable)
                    {
                        pInputElement.Focus();
                        return;
                    }
                }
            }
            base.SetInitialFocus();
        }

        /// <summary>
        /// Raised by hosted Win32 windows subscribed in SetupHostedControlInitRequests. It passes
        /// the current init object to the post-init visitor, but only for senders that are both a
        /// NEM control and a DependencyObject.
        /// </summary>
        void OnRequireCommonControlInit(object sender, EventArgs e)
        {
            INemMaskeWpfControl pHostedControl = sender as INemMaskeWpfControl;
            DependencyObject pDp = sender as DependencyObject;
            if (pHostedControl != null && pDp != null)
            {
                object[] args = { m_InitObject };
                EvleVio.ElsatraWpfPostInitHostedControlVisitor.instance().HostedControlsPostInitialize(pHostedControl, args);
            }
            GC.KeepAlive(this);
            return;
        }

        #region Class cleanup

        public void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// Each handle is disposed in its own finally block, so an exception from one still lets
        /// the later handles be disposed. Nothing is done for a false argument.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    try
                    {
                        ((IDisposable)m_pDialogIdCopyForNonGuiThreadAccess).Dispose();
                    }
                    finally
                    {
                        try
                        {
                            ((IDisposable)m_pLastActionDataQueue).Dispose();
                        }
                        finally
                        {
                            try
                            {
                                ((IDisposable)m_pItemsDataToInitialize).Dispose();
                            }
                            finally
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispose pattern entry point. DestroyNemMaske calls it after Close, and it suppresses
        /// finalization once the handles are released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion
    }
}
