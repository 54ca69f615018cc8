using System.Collections.Generic;

/// <summary>
/// Managed list of strings
/// </summary>
[MarshallerClassLocation("AldaRa!NativeDataMarshallers.StringsListMarshaller")]
public class StringsListManaged
{
	public List<string> StringsList;

	public StringsListManaged()
	{
		// Created empty so a new instance holds a list, not null.
		StringsList = new List<string>();
	}
}
