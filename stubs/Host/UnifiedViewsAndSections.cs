// Stand-in for the host's UnifiedViewsAndSections assembly: the kind of architectural section that
// 003's SectionPreviewControl shows and lets the user pick.
namespace UnifiedViewsAndSections
{
    public enum ArchSectionType
    {
        VerticalSection,
        HorizontalTopSection,
        HorizontalBottomSection
    }
}
