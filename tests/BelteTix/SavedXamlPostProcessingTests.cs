/*
 * Runs a saved dialog's lines through the Module1 line passes in the same order as ProcessFile,
 * then drops each line that a pass left null or empty. The expected output shows the root gaining
 * the given class and the DataContext bindings and the Canvas's old x:Class being dropped. Both
 * ResourceDictionary lines and the XML declaration are removed, and the rest is kept as written.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// The line passes that PostProcessSavedXamlOutput.ProcessFile runs over a saved dialog, in its
    /// order. ProcessFile itself does not load under Mono (it reports through a WPF message box and
    /// calls the WPF-typed localization visitor).
    /// </summary>
    public class SavedXamlPostProcessingTests
    {
        private static string[] Process(params string[] savedLines)
        {
            // The class is injected before RemoveXClassAttribute runs. The expected root line
            // shows that the injected x:Class survives that pass, while the one on the Canvas is
            // removed.
            return savedLines
                .Select(line => Module1.InjectXamlClass(line, "Dialogs.Demo.MyDialog"))
                .Select(line => Module1.RemoveXClassAttribute(line))
                .Select(line => Module1.RemoveDataContextBinding(line))
                .Select(line => Module1.RemoveResourceDictionary(line))
                .Select(line => Module1.RemoveEmptyResourceDictionary(line))
                .Select(line => Module1.RemoveNamespaceElement(line))
                .Where(line => !string.IsNullOrEmpty(line))
                .ToArray();
        }

        [Fact]
        public void ASavedDialogGetsItsClassAndLosesWhatTheCompiledDialogGetsElsewhere()
        {
            string[] result = Process(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<CNemMaskeWpfWindow Title=\"T\" DataContext=\"{Binding Model}\" xmlns=\"clr-namespace:BelteTix;assembly=BelteTix\">",
                "  <CNemMaskeWpfWindow.Resources>",
                "    <ResourceDictionary Source=\"/Styles;component/Dialog.xaml\" />",
                "    <ResourceDictionary />",
                "  </CNemMaskeWpfWindow.Resources>",
                "  <Canvas x:Class=\"Old.Name\" DataContext=\"{Binding Path=Inner}\">",
                "  </Canvas>",
                "</CNemMaskeWpfWindow>");

            // The emptied Resources element keeps its opening and closing lines.
            Assert.Equal(new[]
            {
                "<CNemMaskeWpfWindow x:Class=\"Dialogs.Demo.MyDialog\" Title=\"T\" xmlns=\"clr-namespace:BelteTix;assembly=BelteTix\">",
                "  <CNemMaskeWpfWindow.Resources>",
                "  </CNemMaskeWpfWindow.Resources>",
                "  <Canvas>",
                "  </Canvas>",
                "</CNemMaskeWpfWindow>",
            }, result);
        }
    }
}
