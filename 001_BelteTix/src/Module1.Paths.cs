using System;
using System.IO;

internal partial class Module1
{
	/// <summary>
	/// The full path of a DLL beside this assembly's file (where it was loaded from, also when
	/// it runs from a shadow copy), e.g. "AldaRa" gives "&lt;folder&gt;\AldaRa.dll"; a name that
	/// already ends with ".dll" keeps it. The file need not exist.
	/// </summary>
	internal static string getFullPathForDll(string dllFileBaseName)
	{
		string fileName = dllFileBaseName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? dllFileBaseName : dllFileBaseName + ".dll";
		return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Module1).Assembly.CodeBase).LocalPath), fileName);
	}
}
