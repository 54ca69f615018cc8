// Stand-in for the CAD host's basic I/O assembly (namespace Dormerio.BasicIO): its check for values
// that must be present, which reports a missing one as a failed assertion.
using System.Diagnostics;

namespace Dormerio.BasicIO
{
    public static class NotReachedCode
    {
        public static unsafe void Assert(void* pointer)
        {
            Debug.Assert(pointer != null, "NotReachedCode: null pointer");
        }
    }
}
