using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

#pragma warning disable 1591 //ignore "Missing XML doc comment"

public abstract unsafe partial class Win32BasicHostedWindow
{
	/// <summary>
	/// The hosting helper window is this HwndHost's own window: the hosted Win32 child is created
	/// inside it, then the helper gets the handlers for the messages it forwards (the forward handler
	/// is made only now, so it targets the created child). The finished window asks for its common
	/// control init through RequireCommonControlInit.
	/// </summary>
	protected override HandleRef BuildWindowCore(HandleRef hwndParent)
	{
		m_pWndMfcHost = Module1.CreateHwndHostingHelper((WindowHandle*)hwndParent.Handle.ToPointer(), (int)ActualWidth, (int)ActualHeight);
		WindowHandle* hHelper = Module1.GetHostingHelperHwnd(m_pWndMfcHost);
		if (hHelper != null)
		{
			m_hHostedWin32 = createHostedWindow((int)ActualWidth, (int)ActualHeight, hHelper);
			Module1.SetHostingHelperHandlers(m_pWndMfcHost, getHostedChildForwardedMessageHandler(), getHostedChildNotifyHandler());
			RaiseRequireCommonControlInit(this, EventArgs.Empty);
		}
		GC.KeepAlive(this);
		return new HandleRef(this, new IntPtr(hHelper));
	}

	/// <summary>
	/// Outside design mode the hosting helper lives until the control is disposed (DestroyWindowCore
	/// frees it only in design mode); a subclass releases its native control before this runs.
	/// </summary>
	private void ReleaseManagedResources()
	{
		this.IsEnabledChanged -= OnIsEnabledChanged;
		if ((m_pWndMfcHost != null) && !DesignerProperties.GetIsInDesignMode(this))
			Module1.DeleteHwndHostingHelper((CWnd*)m_pWndMfcHost);
		m_pWndMfcHost = null;
		m_hHostedWin32 = null;
		GC.KeepAlive(this);
	}
}

#pragma warning restore 1591 //ignore "Missing XML doc comment"
