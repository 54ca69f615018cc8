/*
 * Forwards window messages to one native window that is fixed at construction. Messages are passed
 * on with SendMessageW only while IsWindow still reports the handle as a live window; messages for
 * a destroyed target are dropped.
 */
using System;
using System.Windows.Interop;
using WParamType = System.UInt64;
using WmMessageType = System.UInt32;
using LongPtrType = System.Int64;

internal sealed unsafe class SimpleHostedChildForwardMsgHandler : IHostedChildForwardedMessageHandler
{
    public SimpleHostedChildForwardMsgHandler(WindowHandle* hMessageForwardTarget)
    {
        m_hMessageForwardTarget = hMessageForwardTarget;
    }
    public void OnForwardedMessage (WmMessageType wmMessage, WParamType wParam, LongPtrType lParam)
    {
        if(Module1.IsWindow(m_hMessageForwardTarget) != 0)
            Module1.SendMessageW(m_hMessageForwardTarget, wmMessage, wParam, lParam);
        GC.KeepAlive(this);
    }

    private WindowHandle* m_hMessageForwardTarget;
}
