/*
 * Rewrites a saved XAML file in place. It reads all lines, drops the block between the
 * DormerioButton.Style start and end tags, runs each remaining line through a fixed chain of
 * Module1 text transforms, discards lines left empty, and writes the result back. A read or write
 * error shows a message box and returns false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;

class PostProcessSavedXamlOutput
{
    public static bool ProcessFile(string xamlFileToProcess, string compiledClassWithNamespace)
    {
        string[] finalLines = null;

        try
        {
            // A read failure returns before anything is written, so the file is left as it was.
            finalLines = File.ReadAllLines(xamlFileToProcess);
        }
        catch (Exception ex)
        {
            string msg = ex.Message;
            MessageBox.Show(string.Format("postProcessSavedXamlOutput(): {0} (\"{1}\")", msg, xamlFileToProcess));
            return false;
        }

        List<string> filteredLines;
        List<string> filteredLines0
                = Module1.removeLinesRange(finalLines, "<DormerioButton\\.Style>", "</DormerioButton\\.Style>");

        filteredLines = new List<string>();
        foreach (var line in filteredLines0)
        {
            var line2 = SerializeLocalizedContentVisitor.ResolveLocalizationMarkers(line);

            line2 = Module1.InjectXamlClass(line2, compiledClassWithNamespace);
            line2 = Module1.RemoveXClassAttribute(line2);
            line2 = Module1.RemoveDataContextBinding(line2);
            line2 = Module1.RemoveResourceDictionary(line2);
            line2 = Module1.RemoveEmptyResourceDictionary(line2);
            line2 = Module1.RemoveNamespaceElement(line2);

            // Lines that the transforms leave null or empty are dropped instead of being written
            // as blank lines.
            if (!string.IsNullOrEmpty(line2))
            {
                filteredLines.Add(line2);
            }
        }
        try
        {
            File.WriteAllLines(xamlFileToProcess, filteredLines.ToArray());
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
            return false;
        }

        return true;
    }
}
