/*
 * Lists the files or subdirectories of a folder. A missing folder, or an access, not-found or
 * path-length error, comes back as null instead of an exception. The file searches take several
 * wildcard patterns separated by semicolons and concatenate their matches.
 */
using System;
using System.IO;
using System.Linq;

namespace WpfGuiHelpers {
  public class DirectoryHelpers {
    /// <summary>
    /// A null folder path or filters string still throws, since only the three listed exceptions
    /// are caught.
    /// </summary>
    public static string[] GetFiles(string sourceFolder, string filters, SearchOption searchOption) {
      try {
        var folder = new DirectoryInfo(sourceFolder);
        if (!folder.Exists)
          return null;

        // Each pattern is searched separately, so "*.txt;*.log" runs two searches, and a file
        // matching both patterns appears twice. ToArray runs the lazy query inside the try, so its
        // exceptions are caught.
        return filters.Split(';').SelectMany(filter => Directory.GetFiles(sourceFolder, filter, searchOption)).ToArray();
      }
      catch (UnauthorizedAccessException) {
        return null;
      }
      catch (DirectoryNotFoundException) {
        return null;
      }
      catch (PathTooLongException) {
        return null;
      }
    }

    public static FileInfo[] GetFiles(DirectoryInfo sourceFolder, string filters, SearchOption searchOption) {
      try {
        if (!sourceFolder.Exists)
          return null;

        return filters.Split(';').SelectMany(filter => sourceFolder.GetFiles(filter, searchOption)).ToArray();
      }
      catch (UnauthorizedAccessException) {
        return null;
      }
      catch (DirectoryNotFoundException) {
        return null;
      }
      catch (PathTooLongException) {
        return null;
      }
    }

    public static string[] GetDirectories(string sourceFolder) {
      try {
        var folder = new DirectoryInfo(sourceFolder);
        if (!folder.Exists)
          return null;

        return Directory.GetDirectories(sourceFolder);
      }
      catch (UnauthorizedAccessException) {
        return null;
      }
      catch (DirectoryNotFoundException) {
        return null;
      }
      catch (PathTooLongException) {
        return null;
      }
    }

    public static DirectoryInfo[] GetDirectories(DirectoryInfo sourceFolder) {
      try {
        if (!sourceFolder.Exists)
          return null;

        return sourceFolder.GetDirectories();
      }
      catch (UnauthorizedAccessException) {
        return null;
      }
      catch (DirectoryNotFoundException) {
        return null;
      }
      catch (PathTooLongException) {
        return null;
      }
    }
  }
}
