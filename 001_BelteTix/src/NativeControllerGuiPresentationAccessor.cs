/*
 * Passes a native dialog controller pointer to Module1.GetGuiObjectPresentation and returns the
 * WPF Visual it yields.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


	public class NativeControllerGuiPresentationAccessor
	{
		public static unsafe System.Windows.Media.Visual GetGuiObjectPresentation(IDormerioWpfDialogNativeController* pDialogNativeController)
		{
			return Module1.GetGuiObjectPresentation(pDialogNativeController);
		}
};
