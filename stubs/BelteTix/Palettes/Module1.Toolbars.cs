// Stand-ins for the CAD host's key-shortcut lookup behind the view toolbars' tooltips: the host
// function a view frame hands to its toolbar (std2.KeyShortcutCallback) answers the shortcut text
// of a command (window id) or of a projection. Without a host no callback is handed over and no
// key assignments exist, so no text is found (null) and the tooltips show no shortcut.
internal partial class Module1
{
    internal static unsafe string GetKeyShortcutText(std2.KeyShortcutCallback* callback, int winId) => null;
    internal static unsafe string GetKeyShortcutTextForStatus(std2.KeyShortcutCallback* callback, int buttonStatus) => null;
}
