// Stand-in for the host's ObvoNia.WPF.Essentials assembly: the place of an item in a row of grouped
// buttons, read by 003's BorderThicknessConverter and CornerRadiusConverter.
namespace ObvoNia.WPF.Essentials.Extensions
{
    public enum ItemPosition
    {
        First,
        Middle,
        Last
    }
}
