// Stand-in for the host's debug-menu dialog (ObvoNia_WPFDialogs assembly) that 001's WindowDebugMenuAdorner opens
// by name: it lists the logical tree of the window it is given.
using System.Windows;
using System.Windows.Controls;
using BelteTix;

namespace DormerioWpfDialogs
{
    public class WpfDebugMenuDialog : DormerioDialog
    {
        public Window WindowToDebug
        {
            set
            {
                var list = new ListBox();
                AddTree(list, value, 0);
                Content = list;
                Title = value?.Title;
            }
        }

        private static void AddTree(ListBox list, object node, int depth)
        {
            if (node is DependencyObject d)
            {
                list.Items.Add(new string(' ', depth * 2) + d.GetType().Name);
                foreach (object child in LogicalTreeHelper.GetChildren(d))
                {
                    AddTree(list, child, depth + 1);
                }
            }
        }
    }
}
