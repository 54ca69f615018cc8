using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// The line passes that PostProcessSavedXamlOutput.ProcessFile runs over a saved dialog, in its
    /// order. ProcessFile itself does not load under Mono (it reports through a WPF message box and
    /// calls the WPF-typed localization visitor); Module1 is internal, so its passes are reached by
    /// name.
    /// </summary>
    public class SavedXamlPostProcessingTests
    {
        private static string Pass(string name, params object[] args)
        {
            Type module1 = typeof(IEditBoxValidator).Assembly.GetType("Module1", true);
            return (string)module1.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        private static string[] Process(params string[] savedLines)
        {
            return savedLines
                .Select(line => Pass("InjectXamlClass", line, "Dialogs.Demo.MyDialog"))
                .Select(line => Pass("RemoveXClassAttribute", line))
                .Select(line => Pass("RemoveDataContextBinding", line))
                .Select(line => Pass("RemoveResourceDictionary", line))
                .Select(line => Pass("RemoveEmptyResourceDictionary", line))
                .Select(line => Pass("RemoveNamespaceElement", line))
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
