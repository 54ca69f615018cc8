using System.Windows.Automation.Peers;

namespace WpfCustomControls.UIAutomation
{
    /// <summary>
    /// Tells UI Automation clients the section type shown and whether the section body is on, as
    /// the control's item status.
    /// </summary>
    public class SectionPreviewControlAutomationPeer : UserControlAutomationPeer
    {
        public SectionPreviewControlAutomationPeer(SectionPreviewControl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return nameof(SectionPreviewControl);
        }

        protected override string GetItemStatusCore()
        {
            var owner = (SectionPreviewControl)Owner;
            return owner.ArchSectionType + (owner.IsSectionBodyOn ? ", body on" : ", body off");
        }
    }
}
