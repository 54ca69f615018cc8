using System.Windows.Automation.Peers;

namespace WpfCustomControls.UIAutomation
{
    /// <summary>
    /// The control's peer for UI Automation clients; the class name is the control's type name.
    /// </summary>
    public class SectionPreviewControlAutomationPeer : UserControlAutomationPeer
    {
        public SectionPreviewControlAutomationPeer(SectionPreviewControl owner)
            : base(owner)
        {
        }
    }
}
