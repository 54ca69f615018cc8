// Stand-in for the host's native C++ interface IEventHandlerHelper (the native side a DialogCallbackHelper
// reports its event to); held only as a pointer, so an opaque struct.
public struct IEventHandlerHelper
{
}
