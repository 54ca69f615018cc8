/// <summary>
/// The native half of the wrapper: the progress notifier and the dialog progress indicator it owns.
/// </summary>
public partial class ProgressNotifierWrapper
{
	/// <summary>
	/// Deletes both native objects and clears the pointers, so a second call deletes nothing.
	/// </summary>
	private unsafe void ReleaseNativeResources()
	{
		if (m_ProgressNotifier != null)
		{
			ObvoNia_WPFDialogs.@delete((void*)m_ProgressNotifier);
			m_ProgressNotifier = null;
		}
		if (m_pDialogProgressIndicator != null)
		{
			ObvoNia_WPFDialogs.@delete((void*)m_pDialogProgressIndicator);
			m_pDialogProgressIndicator = null;
		}
	}
}
