/*
 * Wraps a native uni data view in a hosted Win32 window and keeps its camera state (eye point,
 * view point, render type, projection) cached in fields. Each public method forwards to Module1
 * only when the native pointer is set; otherwise it does nothing or returns a fixed default. The
 * cache is filled from persistent storage as one '|'-separated string. It is pushed into the
 * native view at once if that view is already initialized, and otherwise later by
 * InitializeControl, so storage can be loaded before or after the view is ready. OnSaveToStorage
 * first reads the live values back, so the saved string matches the current view.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using WpfCustomControls;
using WpfGuiHelpers;
using WpfGuiPersistence;

using DoubleType = System.Double;
using IntType = System.Int32;

namespace LanveNix
{
        [DormerioPersistenceAttribute("PersistenceSettings", typeof(String))]
        public sealed unsafe partial class WpfUniDataViewControl : Win32HostedWindow, IHostedUniDataViewControl, IDormerioPersistentControl
        {
                
                /// <summary>
                /// If Init throws, base.Dispose(true) tears down the partly built host before the
                /// exception leaves the constructor.
                /// </summary>
                public WpfUniDataViewControl()
                {
                        Boolean constructed = false;
                        try
                        {
                                this.Init();
                                constructed = true;
                        }
                        finally
                        {
                                if(!constructed)
                                {
                                        base.Dispose(true);
                                }
                        }
                }
                /// <summary>
                /// Init runs before the listener is stored because Init resets m_Listener to null;
                /// swapping the two lines would lose the listener.
                /// </summary>
                public WpfUniDataViewControl(IUniDataViewControlListener* listener)
                {
                        Boolean constructed = false;
                        try
                        {
                                this.Init();
                                m_Listener = listener;
                                constructed = true;
                        }
                        finally
                        {
                                if(!constructed)
                                {
                                        base.Dispose(true);
                                }
                        }
                }
                /// <summary>
                /// Resizes the native view and then restores the cached camera state. A single
                /// nonzero value is enough to apply all three setters; for example, a projection of
                /// 1 with every coordinate 0 also applies the zero eye and view points. Without a
                /// native view nothing happens.
                /// </summary>
                public void InitializeControl()
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.Resize(m_UniDataViewControl);
						        if(m_eye_X != 0.0 || m_eye_Y != 0.0 || m_eye_Z != 0.0 || m_view_X != 0.0 || m_view_Y != 0.0 || m_view_Z != 0.0 || m_renderType != 0 || m_projection != 0)	// 0 is the default value (means: not initialized)
						        {
							        Module1.SetEyePointViewPoint(m_UniDataViewControl, m_eye_X, m_eye_Y, m_eye_Z, m_view_X, m_view_Y, m_view_Z);
							        Module1.SetRenderType(m_UniDataViewControl, m_renderType);
							        Module1.SetProjection(m_UniDataViewControl, m_projection);
						        }
                                GC.KeepAlive(this);
                        }
                }
                [return: MarshalAs(UnmanagedType.U1)]
                public Boolean IsInitialized()
                {
                        // Without a native view this reports false; otherwise the native view
                        // decides.
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control == null)
                        {
                                return false;
                        }
                        else
                        {
                                Boolean initialized = Module1.IsInitialized(control);
                                GC.KeepAlive(this);
                                return initialized;                                                        
                        }
                }
                /// <summary>
                /// The IntPtr is reinterpreted as an ArrayData pointer and passed on unchanged;
                /// with no native view the call is ignored.
                /// </summary>
                public void SetData(IntPtr ptrArrayData)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.SetData(control, (ArrayData*)ptrArrayData.ToPointer());
                                GC.KeepAlive(this);
                        }
                }
                /// <summary>
                /// Coordinates and the repaint flag go to the native view unchanged; with no native
                /// view nothing moves.
                /// </summary>
                public void MoveWindow(IntType left, IntType top, IntType width, IntType height, [MarshalAs(UnmanagedType.U1)] Boolean bRepaint)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.MoveWindow(control, left, top, width, height, bRepaint);
                                GC.KeepAlive(this);
                        }
                }
                /// <summary>
                /// Changes only the native view, not m_projection; the cached field is refreshed
                /// from the view in OnSaveToStorage.
                /// </summary>
                public void SetProjection(IntType projection)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.SetProjection(m_UniDataViewControl, projection);
                                GC.KeepAlive(this);
                        }
                }
                /// <summary>
                /// Returns 1 when no native view exists; OnSaveToStorage calls this only when the
                /// view exists, so stored values come from the view itself.
                /// </summary>
                public IntType GetProjection()
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control == null)
                        {
                                return 1;
                        }
                        else
                        {
                                Int32 projection = Module1.GetProjection(control);
                                GC.KeepAlive(this);
                                return projection;
                        }
                }
                /// <summary>
                /// Changes only the native view; m_renderType is refreshed from the view when
                /// saving.
                /// </summary>
                public void SetRenderType(UInt64 renderType)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.SetRenderType(m_UniDataViewControl, renderType);
                                GC.KeepAlive(this);
                        }
                }
                public UInt64 GetRenderType()
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control == null)
                        {
                                return 0; //=default
                        }
                        else
                        {
                                UInt64 renderType = Module1.GetRenderType(control);
                                GC.KeepAlive(this);
                                return renderType;
                        }
                }
                /// <summary>
                /// Updates only the native view; the cached eye and view fields keep their old
                /// values until OnSaveToStorage reads them back.
                /// </summary>
                public void SetEyePointViewPoint(DoubleType eye_X, DoubleType eye_Y, DoubleType eye_Z, DoubleType view_X, DoubleType view_Y, DoubleType view_Z)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.SetEyePointViewPoint(m_UniDataViewControl, eye_X, eye_Y, eye_Z, view_X, view_Y, view_Z);
                                GC.KeepAlive(this);
                        }
                }

                public void SetToolbarControlVisible(ToggleButton controlType, [MarshalAs(UnmanagedType.U1)] Boolean visibility)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.SetToolbarControlVisible(control, controlType, visibility);
                        }
                        GC.KeepAlive(this);
                }

                /// <summary>
                /// Double dispatch: calling visit on this selects the visitor's
                /// WpfUniDataViewControl overload.
                /// </summary>
                public override sealed void accept(INemMaskeWpfVisitor pVisitor)
                {
                        pVisitor.visit(this);
                }
                public override sealed String GetText()
                {
                        return "WpfUniDataViewControl";
                }
                /// <summary>
                /// Reports this control to the dialog type system as the animation item type.
                /// </summary>
                public override sealed AllWIN_TypeItem GetDormerioType()
                {
                        return AllWIN_TypeItem.AllWIN_DORMERIOANIMATION;
                }

                /// <summary>
                /// Accepts only the "PersistenceSettings" key with a non-empty string of exactly
                /// eight '|'-separated fields: eye X, Y, Z, view X, Y, Z, render type and
                /// projection, each parsed with the invariant culture. Any eight-field string
                /// returns true, including all zeros, but only a record with some nonzero value
                /// sets the loaded flag and is applied at once when the view is initialized. For
                /// example, "1.5|0|2|0|0|0|3|1" gives eye (1.5, 0, 2), view (0, 0, 0), render type
                /// 3 and projection 1. A non-numeric field makes Convert throw, and the fields
                /// parsed before it keep their new values.
                /// </summary>
                [return: MarshalAs(UnmanagedType.U1)]
                public Boolean OnLoadFromStorage(String propertyUid, Object value)
                {
                        if (propertyUid != "PersistenceSettings")
                                return false;

						String settings = value as String;
						if ((settings != null) && (settings != String.Empty))
						{
							String[] stringSplitSettings = settings.Split('|');
							if(stringSplitSettings != null && stringSplitSettings.Length == 8)
							{
								m_eye_X = Convert.ToDouble(stringSplitSettings[0], System.Globalization.CultureInfo.InvariantCulture);
								m_eye_Y = Convert.ToDouble(stringSplitSettings[1], System.Globalization.CultureInfo.InvariantCulture);
								m_eye_Z = Convert.ToDouble(stringSplitSettings[2], System.Globalization.CultureInfo.InvariantCulture);
								m_view_X = Convert.ToDouble(stringSplitSettings[3], System.Globalization.CultureInfo.InvariantCulture);
								m_view_Y = Convert.ToDouble(stringSplitSettings[4], System.Globalization.CultureInfo.InvariantCulture);
								m_view_Z = Convert.ToDouble(stringSplitSettings[5], System.Globalization.CultureInfo.InvariantCulture);
								m_renderType = Convert.ToUInt64(stringSplitSettings[6], System.Globalization.CultureInfo.InvariantCulture);
								Int32 m_projection_temp = Convert.ToInt32(stringSplitSettings[7], System.Globalization.CultureInfo.InvariantCulture);
								m_projection  = m_projection_temp;
								
								if(! (m_eye_X == 0.0 && m_eye_Y == 0.0 && m_eye_Z == 0.0 && m_view_X == 0.0 && m_view_Y == 0.0 && m_view_Z == 0.0 && m_renderType == 0 && m_projection_temp == 0) )	// 0 is the default value (means: not initialized)
								{
									m_SettingsLoadedFromStorage = true;
									// If the view is not ready yet, the cached fields wait for
									// InitializeControl to apply them.
									if(m_UniDataViewControl != null && IsInitialized() == true )
									{
										Module1.SetEyePointViewPoint(m_UniDataViewControl, m_eye_X, m_eye_Y, m_eye_Z, m_view_X, m_view_Y, m_view_Z);
										Module1.SetRenderType(m_UniDataViewControl, m_renderType);
										Module1.SetProjection(m_UniDataViewControl, m_projection);
									}
								}
								return true;
							}
							return false;
						}
						return false;
                }
                /// <summary>
                /// Returns null for any other key. When the native view is initialized, the cached
                /// fields are first overwritten with the live camera state through the ref
                /// arguments; otherwise the last loaded or default values are written. The result
                /// uses the eight-field layout that OnLoadFromStorage reads back: eye (1.5, 0, 2),
                /// view (0, 0, 0), render type 3 and projection 1 produce "1.5|0|2|0|0|0|3|1".
                /// </summary>
                public Object OnSaveToStorage(String propertyUid)
                {
                        if (propertyUid != "PersistenceSettings")
                                return null; 

						String settings = String.Empty;
						if(m_UniDataViewControl != null && IsInitialized() == true )
						{
							GetEyePointViewPoint(ref m_eye_X, ref m_eye_Y, ref m_eye_Z, ref m_view_X, ref m_view_Y, ref m_view_Z);
							m_renderType = GetRenderType();
							m_projection = GetProjection();
						}
						
                                                // The invariant culture keeps '.' as the decimal
                                                // point whatever the user's locale is, so the text
                                                // parses back identically in OnLoadFromStorage.
                                                settings += System.Convert.ToString(m_eye_X, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_eye_Y, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_eye_Z, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_view_X, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_view_Y, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_view_Z, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_renderType, System.Globalization.CultureInfo.InvariantCulture) + "|";
                                                settings += System.Convert.ToString(m_projection, System.Globalization.CultureInfo.InvariantCulture);
                        return settings;
                }

                /// <summary>
                /// True only after OnLoadFromStorage has accepted a record with at least one
                /// nonzero value; only Init sets it back to false.
                /// </summary>
                [return: MarshalAs(UnmanagedType.U1)]
	public Boolean IsSettingsLoadedFromStorage()
	{
		return m_SettingsLoadedFromStorage;
	}

                protected override sealed String getDesignTimeDescription()
                {
                        return "WpfUniDataViewControl";
                }
                protected override sealed String getDesignTimeImageResource()
                {
                        return "res.HostedAnimControl.png";
                }

        /// <summary>
        /// Resets the native pointer, camera cache, loaded flag and listener; camera values that
        /// are all zero count as unset for InitializeControl and OnLoadFromStorage.
        /// </summary>
        private void Init()
        {
                m_UniDataViewControl = null;
                m_eye_X = 0.0;
                m_eye_Y = 0.0;
                m_eye_Z = 0.0;

                // view point, there is to look at
                m_view_X= 0.0;
                m_view_Y = 0.0;
                m_view_Z= 0.0;

                m_renderType = 0;
                m_projection = 0;

                m_SettingsLoadedFromStorage = false;

                m_Listener = null;
        }
        #region Private Member-Variable
		
			/// <summary>
			/// Native view; while it is null, each forwarding method is a no-op or returns its
			/// fixed default.
			/// </summary>
			private CUniDataViewControl*							m_UniDataViewControl;
			/// <summary>
			/// Set only by the listener constructor; otherwise null.
			/// </summary>
			private IUniDataViewControlListener*					m_Listener;
			
			private DoubleType										m_eye_X;
			private DoubleType										m_eye_Y;
			private DoubleType										m_eye_Z;
			
			// view point, there is to look at
			private DoubleType										m_view_X;
			private DoubleType										m_view_Y;
			private DoubleType										m_view_Z;
			
			/// <summary>
			/// Render type and projection are also cached; together with the coordinates, all
			/// values at 0 mean no camera state is stored.
			/// </summary>
			private UInt64 											m_renderType;
			private Int32											m_projection;
			
			private Boolean											m_SettingsLoadedFromStorage;
		

                /// <summary>
                /// When disposing, ReleaseNativeControl runs first, and base.Dispose(true) runs in
                /// the finally block even if the release throws. The false path only forwards to
                /// the base.
                /// </summary>
                [HandleProcessCorruptedStateExceptions]
		protected override sealed void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseNativeControl();
				}
				
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				      base.Dispose(false);
			}
		}

                #endregion
}

}
