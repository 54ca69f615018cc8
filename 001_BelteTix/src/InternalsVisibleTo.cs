using System.Runtime.CompilerServices;

// The module functions are the host's entry points; the example does the host's part and the tests call them.
[assembly: InternalsVisibleTo("HostExample")]
[assembly: InternalsVisibleTo("Tests")]
