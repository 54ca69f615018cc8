/// <summary>
/// interface for handling forwarded messages (from ForwardMessage) in child controls to the dialog, 
/// see ObvoNia_UtilityCSharpWrapper.HwndSourceExtension.
/// </summary>
public interface IHostedChildForwardedMessageHandler
{
	/// <summary>
	/// Fixed 64-bit parameters hold the native WPARAM and LPARAM in any process bitness.
	/// </summary>
	void OnForwardedMessage(uint wmMessage, ulong wParam, long lParam);
}
