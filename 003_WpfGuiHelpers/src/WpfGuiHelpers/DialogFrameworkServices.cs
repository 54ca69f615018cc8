/*
 * Static slot for the shared dialog services object, assigned and read by callers.
 */
using System.Windows.Controls;

namespace WpfGuiHelpers {
  public static class DialogFrameworkServices {

    public static IDialogFrameworkServices Instance { get; set; }
  }
}
