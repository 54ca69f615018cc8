// Stand-in for the CAD host's WPF application object (its managed application assembly): the
// services the dialog framework asks of it. Only the current project folder is asked for, as the
// root of the dialogs' settings files; without a host the process's current folder stands in for it.
using System;
using System.IO;

public sealed class CElsatraWpfApp
{
    static readonly CElsatraWpfApp m_TheOnlyInstance = new CElsatraWpfApp();

    public static CElsatraWpfApp instance()
    {
        return m_TheOnlyInstance;
    }

    /// <summary>
    /// The folder ends with a separator, as the callers append file names directly.
    /// </summary>
    public string GetCurrentProjectDir()
    {
        string dir = Environment.CurrentDirectory;
        return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
    }
}
