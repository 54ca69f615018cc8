/*
 * Holds the data for one breadcrumb entry: a title, which ToString returns for display, and a
 * position that also builds a per-item automation id.
 */
namespace WpfCustomControls
{
    public class BreadcrumbItem
    {
        public int ItemIndex;
        public string Title;
        /// <summary>
        /// For example, index 3 gives "BreadcrumbItem3", and the default constructor gives
        /// "BreadcrumbItem-1".
        /// </summary>
        public string AutomationIdString => "BreadcrumbItem" + ItemIndex.ToString();

        public BreadcrumbItem()
        {
            Title = string.Empty;
            ItemIndex = -1;
        }

        public BreadcrumbItem(string title, int index)
        {
            Title = title;
            ItemIndex = index;
        }

        public override string ToString() => Title;
    }
}
