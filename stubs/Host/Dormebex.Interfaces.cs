// Stand-in for the host's Dormebex.Interfaces assembly: its file access service, of which 003's
// toolbar asks only for the standard data folder (with a trailing separator). Here that is the
// folder the program runs from.
using System;

namespace Dormebex.Interfaces
{
    public static class ObvoNia_FileAccess
    {
        public static string GetSTDPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
