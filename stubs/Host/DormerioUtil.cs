// Stand-ins for the host utility module's native C++ classes DormerioUtil::DialogProgressIndicator and
// DormerioUtil::ProgressNotifier; held only as pointers, so opaque structs.
namespace DormerioUtil
{
    public struct DialogProgressIndicator
    {
    }

    public struct ProgressNotifier
    {
    }
}
