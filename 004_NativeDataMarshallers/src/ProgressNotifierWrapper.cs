/*
 * Wraps native progress indicator and notifier pointers; Dispose(true) releases them and
 * suppresses finalization.
 */
using System;

/// <summary>
/// Wrapper around the native progress notifier
/// </summary>
public partial class ProgressNotifierWrapper : IProgressNotifierWrapper
{
	private unsafe DormerioUtil.DialogProgressIndicator* m_pDialogProgressIndicator;
	private unsafe DormerioUtil.ProgressNotifier* m_ProgressNotifier;
	private string m_progressTitle;
	private int m_progressBarID;
	private bool m_isCanceled;

	/// <summary>
	/// Native resources are released only on the disposing path; false does nothing.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseNativeResources();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
