/// <summary>
/// interface that wants to handle WM_COMMAND messages from child-windows WPF content
/// </summary>
public interface IHostedChildNotifyHandler
{
	/// <summary>
	/// The ref flag lets the handler report that the child control needs redrawing.
	/// </summary>
	void OnCommand(ulong wParam, long lParam, ref bool isChildControlRedrawNeeded);
}
