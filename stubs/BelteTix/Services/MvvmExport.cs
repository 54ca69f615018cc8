// Stand-in for the CAD host's MVVM export helper (DormerioMVVM.DormerioExport.CommandsManagedHelper, part
// of its C++/CLI layer), which calls the native std::function objects that native dialogs hand to
// managed commands and property forwarders. Those objects exist only inside the host's native layer, so
// without it there is nothing to call: nothing is run, and a command with a native can-execute callback
// counts as not executable.
namespace DormerioMVVM.DormerioExport
{
    internal static unsafe class CommandsManagedHelper
    {
        public static bool InvokeNonVoidDelegate(std2.TreeRoot* nativeFunction) => false;

        public static void InvokeVoidDelegate(std2.TreeLink* nativeFunction)
        {
        }

        public static void InvokePropertyChangedDelegate(std2.NativeBuffer* nativeFunction, string propertyName)
        {
        }
    }
}
