// Stand-in for FileOpenSaveDialog of the host's dialog assemblies: the host's file open and save
// dialogs with their filter, start folder, file name and extra places on the left. Here they are the
// common file dialogs of WPF; the host's own default places are not known, so the default list is
// empty and only the places a caller passes are added.
using System.Collections.Generic;
using Microsoft.Win32;

public class FileOpenSaveDialog
{
    /// <summary>
    /// Returns the chosen path, or null when the user cancels. filterIndex is 1-based and comes back
    /// as the filter the user picked.
    /// </summary>
    public static string GetFileOpenDialog(string filter, string initialDirectory, string initialFileName, List<string> customPlaces,
                                           ref int filterIndex, string title, string defaultExtension)
    {
        return showDialog(new OpenFileDialog(), filter, initialDirectory, initialFileName, customPlaces, ref filterIndex, title, defaultExtension);
    }

    public static string GetFileSaveDialog(string filter, string initialDirectory, string initialFileName, List<string> customPlaces,
                                           ref int filterIndex, string title, string defaultExtension)
    {
        return showDialog(new SaveFileDialog(), filter, initialDirectory, initialFileName, customPlaces, ref filterIndex, title, defaultExtension);
    }

    public static List<string> GetDefaultCustomPlacesList(bool forOpening)
    {
        return new List<string>();
    }

    private static string showDialog(FileDialog dialog, string filter, string initialDirectory, string initialFileName, List<string> customPlaces,
                                     ref int filterIndex, string title, string defaultExtension)
    {
        dialog.Filter = filter;
        dialog.FilterIndex = filterIndex;
        dialog.InitialDirectory = initialDirectory;
        dialog.FileName = initialFileName;
        dialog.DefaultExt = defaultExtension;
        if (title != null)
            dialog.Title = title;
        if (customPlaces != null)
        {
            foreach (string place in customPlaces)
                dialog.CustomPlaces.Add(new FileDialogCustomPlace(place));
        }
        if (dialog.ShowDialog() != true)
            return null;
        filterIndex = dialog.FilterIndex;
        return dialog.FileName;
    }
}
