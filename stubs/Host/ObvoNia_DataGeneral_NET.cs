// Stand-in for the host's ObvoNia_DataGeneral_NET assembly: 003's toolbar only imports its namespace
// (a using directive) and calls nothing in it; a namespace reaches other assemblies only through a type.
namespace ObvoNia_DataGeneral_NET
{
    internal static class NamespaceMarker
    {
    }
}
