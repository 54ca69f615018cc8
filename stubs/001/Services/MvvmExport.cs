// Stand-in for the CAD host's MVVM export helper (DormerioMVVM.DormerioExport.CommandsManagedHelper, part
// of its C++/CLI layer), which calls the native std::function objects that native dialogs hand to
// managed commands and property forwarders. Those objects exist only inside the host's native layer, so
// without it there is nothing to call: a native callback given here is refused.
using System;

namespace DormerioMVVM.DormerioExport
{
    internal static unsafe class CommandsManagedHelper
    {
        public static bool InvokeNonVoidDelegate(std2.TreeRoot* nativeFunction)
        {
            throw new NotSupportedException("Native command callbacks need the host's native layer.");
        }

        public static void InvokeVoidDelegate(std2.TreeLink* nativeFunction)
        {
            throw new NotSupportedException("Native command callbacks need the host's native layer.");
        }

        public static void InvokePropertyChangedDelegate(std2.NativeBuffer* nativeFunction, string propertyName)
        {
            throw new NotSupportedException("Native property change callbacks need the host's native layer.");
        }
    }
}
