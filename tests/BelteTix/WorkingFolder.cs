using System;
using System.IO;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// The settings files of 001 are found through the current folder, so the tests that write
    /// them run alone, one after another.
    /// </summary>
    [CollectionDefinition(WorkingFolder.Name, DisableParallelization = true)]
    public class WorkingFolderCollection
    {
    }

    /// <summary>
    /// A fresh temporary folder as the current folder, until disposed.
    /// </summary>
    public sealed class WorkingFolder : IDisposable
    {
        public const string Name = "Working folder";

        private readonly string _previous = Environment.CurrentDirectory;

        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BelteTixTests_" + Guid.NewGuid().ToString("N"));

        public WorkingFolder()
        {
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Path, true);
        }
    }
}
