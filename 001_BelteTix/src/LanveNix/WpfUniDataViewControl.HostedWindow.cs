using System;

using DoubleType = System.Double;
using IntType = System.Int32;

namespace LanveNix
{
        public sealed unsafe partial class WpfUniDataViewControl
        {
                /// <summary>
                /// Leaves the arguments unchanged when no native control exists.
                /// </summary>
                public void GetEyePointViewPoint(ref DoubleType eye_X, ref DoubleType eye_Y, ref DoubleType eye_Z, ref DoubleType view_X, ref DoubleType view_Y, ref DoubleType view_Z)
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                Module1.GetEyePointViewPoint(control, ref eye_X, ref eye_Y, ref eye_Z, ref view_X, ref view_Y, ref view_Z);
                                GC.KeepAlive(this);
                        }
                }

                /// <summary>
                /// Creates the native 3-D view inside the hosting helper and tells it the listener given
                /// at construction; its window is the hosted child.
                /// </summary>
                protected override sealed WindowHandle* createHostedWindow(IntType width, IntType height, WindowHandle* hWndParent)
                {
                        m_UniDataViewControl = Module1.CreateUniDataViewControl(hWndParent, width, height, m_Listener);
                        WindowHandle* hWnd = (m_UniDataViewControl != null) ? Module1.GetUniDataViewControlHwnd(m_UniDataViewControl) : null;
                        GC.KeepAlive(this);
                        return hWnd;
                }

                /// <summary>
                /// Destroys the native 3-D view; a second call finds no control and does nothing.
                /// </summary>
                private void ReleaseNativeControl()
                {
                        CUniDataViewControl* control = m_UniDataViewControl;
                        if(control != null)
                        {
                                m_UniDataViewControl = null;
                                Module1.DeleteUniDataViewControl(control);
                        }
                        GC.KeepAlive(this);
                }
        }
}
