using System;

using LanveNix;
using WpfCustomControls;

namespace BelteTix
{
    public partial class UniDataViewControl
    {
        /// <summary>
        /// Creates the 3-D view in the template's border the first time a 3-D mode needs it while
        /// the control is visible. Returns true only when this call created it; its projection,
        /// render type and data are then set once its native window has been built.
        /// </summary>
        private bool CreateAnimControl()
        {
            if (m_AnimControl != null || !m_IsAnimationTemplated || m_AnimBorder == null || !m_IsVisible)
            {
                return false;
            }
            m_AnimControl = new WpfUniDataViewControl();
            m_AnimControl.RequireCommonControlInit += new EventHandler<EventArgs>(OnAnimControlInit);
            m_AnimBorder.Child = m_AnimControl;
            GC.KeepAlive(this);
            return true;
        }

        private void OnAnimControlInit(object sender, EventArgs e)
        {
            WpfUniDataViewControl animControl = m_AnimControl;
            if (animControl != null && sender == animControl)
            {
                animControl.InitializeControl();
                m_AnimControlInitialized = true;
                animControl.SetProjection((int)ViewDirection);
                animControl.SetRenderType((ulong)(int)ViewType);
                animControl.SetData(m_ArrayData);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Removes and disposes the 3-D view; the next 3-D mode creates a new one.
        /// </summary>
        private void DisposeAnimControl()
        {
            WpfUniDataViewControl animControl = m_AnimControl;
            if (animControl != null)
            {
                m_AnimControl = null;
                animControl.RequireCommonControlInit -= new EventHandler<EventArgs>(OnAnimControlInit);
                if (m_AnimBorder != null && m_AnimBorder.Child == animControl)
                {
                    m_AnimBorder.Child = null;
                }
                animControl.Dispose();
            }
            m_AnimControlInitialized = false;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// A projection chosen in the direction popup becomes the view direction (the toolbar carries
        /// projections as the ints it is given by SetProjection), a view type chosen in the combo
        /// becomes the view type. Open popups keep the toolbar shown.
        /// </summary>
        private void OnToolbarStatusChanged(object sender, StatusEventArgs e)
        {
            if (e.Type == WpfCustomControls.ToggleButton.Popup)
            {
                ViewDirection = (iProjType)(int)e.Status;
            }
            else if (e.Type == WpfCustomControls.ToggleButton.ViewType && e.Status == ButtonStatus.SELECTION)
            {
                ViewType = (ViewTypeEnum)(int)e.Value;
            }
            else if (e.Status == ButtonStatus.POPUP_ON)
            {
                m_AnyToolbarPopupOpen = true;
            }
            else if (e.Status == ButtonStatus.POPUP_OFF)
            {
                m_AnyToolbarPopupOpen = false;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// One combo entry per view type in enum order, so the entry's ordinal is the ViewTypeEnum
        /// value that SetRenderType selects and the SELECTION status carries.
        /// </summary>
        private void initViewTypeComboTexts(WpfPopupWnd toolbar)
        {
            toolbar.RemoveComboBoxItems(WpfCustomControls.ToggleButton.ViewType);
            foreach (string viewTypeName in Enum.GetNames(typeof(ViewTypeEnum)))
            {
                toolbar.AddComboBoxItem(WpfCustomControls.ToggleButton.ViewType, viewTypeName);
            }
            toolbar.SetRenderType((int)ViewType);
        }
    }
}
