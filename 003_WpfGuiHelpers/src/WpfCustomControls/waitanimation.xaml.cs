/*
 * Code-behind for a WPF user control whose content comes from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControls
{
    public partial class WaitAnimation : UserControl
    {
        public WaitAnimation()
        {
            // Loads the XAML markup; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
