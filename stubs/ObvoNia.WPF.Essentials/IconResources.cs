// Stand-in for IconResources of the host's ObvoNia.WPF.Essentials assembly: the vector icons by
// their id. The host assembly ships the icon brushes in its resource dictionaries; this stand-in
// looks the id up in the application's resources, so an icon shows when such a dictionary is
// merged there, and null (no icon) otherwise.
using System.Windows;
using System.Windows.Media;

namespace ObvoNia.WPF.Essentials
{
    public static class IconResources
    {
        public static Brush GetIconBrush(string vectorImageId)
        {
            if (string.IsNullOrWhiteSpace(vectorImageId) || Application.Current == null)
                return null;
            return Application.Current.TryFindResource(vectorImageId) as Brush;
        }
    }
}
