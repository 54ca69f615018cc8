using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

using WpfGuiHelpers;

#pragma warning disable 1591 //ignore "Missing XML doc comment"

public abstract unsafe partial class Win32BasicHostedWindow : HwndHost , IKeyboardInputSink
{
	#region Event- und Interfacedeklarationen

	/// <summary>
	/// Raised through RaiseRequireCommonControlInit; it has no subscribers by default.
	/// </summary>
	public event EventHandler<EventArgs>				RequireCommonControlInit;

	protected void RaiseRequireCommonControlInit(object sender, EventArgs e)
	{
		// Copying to a local first means a subscriber removed on another thread cannot leave a
		// null delegate between the check and the call.
		EventHandler<EventArgs> handler = RequireCommonControlInit;
		if(handler != null)
			handler(sender, e);
	}

	#endregion

	/// <summary>
	/// Both native pointers start null; the derived class is expected to set the hosted window
	/// handle.
	/// </summary>
	public Win32BasicHostedWindow ()
		: base ()
	{
		//Some member variable initializations (member variable initializer list)
			m_pWndMfcHost = null;
			m_hHostedWin32 = null;
	}

	private void ReleaseUnmanagedResources ()
	{
		return;
	}

	#region Methoden

	public virtual void SetFocusToChild()
	{
		// Focus is only set when the hosted handle still names a live window.
		if(Module1.IsWindow(m_hHostedWin32) != 0)
			Module1.SetFocus(m_hHostedWin32);
		GC.KeepAlive(this);
	}
	#endregion

	#region Abstrakte Methoden
	/// <summary>
	/// Returns the native child window to host, sized to the given width and height and parented to
	/// hWndParent.
	/// </summary>
	protected abstract WindowHandle*			createHostedWindow (int width, int height, WindowHandle* hWndParent);
	protected abstract string				getDesignTimeDescription ();
	protected abstract string				getDesignTimeImageResource ();
	#endregion

	#region Verarbeitung der geerbten virtuelle Protected Methoden

	//Verarbeitung der geerbten virtuelle Protected Methoden
	protected virtual IHostedChildNotifyHandler getHostedChildNotifyHandler()
	{
		//Do our (kindly enough) default behavior: Return nullptr, ie. no such handler, and notifications received from the hosting window will not be forwarded to the hosted window.
		return null;
	}
	/// <summary>
	/// The handler is built from the hosted handle as it is at call time; a handler made before the
	/// window exists will forward to null.
	/// </summary>
	protected virtual IHostedChildForwardedMessageHandler getHostedChildForwardedMessageHandler()
	{
		//Do our (simple) default behavior: create simple handler making messages forwarded to us to be forwarded to the hosted-win32-window's hwnd
		return new SimpleHostedChildForwardMsgHandler(m_hHostedWin32);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	protected virtual bool isWpfDirectionalNavigationAllowed()
	{
		//Do our (simple) default behavior for sole Win32 controls: return false, ie. not allowed
		return false;
	}
	/// <summary>
	/// The hosting helper is only deleted here when running in design mode.
	/// </summary>
	protected override void DestroyWindowCore(HandleRef hWnd)
	{
		// In design mode the helper window is deleted here; outside design mode nothing is freed
		// in this method.
		if(DesignerProperties.GetIsInDesignMode (this))
		{
			Module1.DeleteHwndHostingHelper((CWnd*)m_pWndMfcHost);
		}
		GC.KeepAlive(this);
	}
	// Verarbeitung virtueller geerbter Methoden
	protected override void OnInitialized(EventArgs e)
	{
		base.OnInitialized(e);
		// The native windows follow the WPF IsEnabled value through this subscription.
		this.IsEnabledChanged += OnIsEnabledChanged;
		HostedControlsInitCollector.OnHostedControlInitialized(this);
		return;
	}
	protected void OnIsEnabledChanged(Object sender, DependencyPropertyChangedEventArgs e) 
	{
		updateIsEnabledState();
	}
	protected void updateIsEnabledState()
	{
		// The hosted child is skipped when not yet created or already destroyed; the host window
		// itself is always updated.
		if((m_hHostedWin32 != null) && (Module1.IsWindow(m_hHostedWin32) != 0))
			Module1.EnableWindow(m_hHostedWin32, (this.IsEnabled) ? 1 : 0);
		// Handle belongs to this HwndHost, so the host and its child end up with the same enabled
		// state.
		Module1.EnableWindow((WindowHandle*)Handle.ToPointer(), (this.IsEnabled) ? 1 : 0);
		GC.KeepAlive(this);
		return;
	}
	#endregion


	/// <summary>
	/// Lets exceptions from native code that signal corrupted process state be caught here, so the
	/// finally blocks still reach base.Dispose.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Explicit disposal releases managed resources; the finalizer path only touches unmanaged
		// ones. Both paths always reach base.Dispose.
		if (disposing)
		{
			try
			{
				this.ReleaseManagedResources();
			}
			
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			try
			{
				this.ReleaseUnmanagedResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}

	#region Protected Member-Variable
	
	protected HwndHostingHelperWnd*							m_pWndMfcHost;
	protected WindowHandle*							m_hHostedWin32;

	#endregion
}

#pragma warning restore 1591 //ignore "Missing XML doc comment"
