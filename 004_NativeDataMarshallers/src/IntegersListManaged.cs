using System.Collections.Generic;

/// <summary>
/// Managed list of integers
/// </summary>
[MarshallerClassLocation("AldaRa!NativeDataMarshallers.IntListMarshaller")]
public class IntegersListManaged
{
	public List<int> IntsList;

	public IntegersListManaged()
	{
		// Created empty so a new instance holds a list, not null.
		IntsList = new List<int>();
	}
}
