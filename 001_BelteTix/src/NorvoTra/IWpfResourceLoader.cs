using System.Windows;

namespace NorvoTra
{
    /// <summary>
    /// Loads the window of a WPF dialog from wherever its XAML is kept.
    /// </summary>
    public interface IWpfResourceLoader
    {
        Window Load();
    }
}
