using System;
using System.Collections.Generic;

/// <summary>
/// Managed list of Double
/// </summary>
[MarshallerClassLocation("AldaRa!NativeDataMarshallers.DoubleListMarshaller")]
public class DoubleListManaged
{
	public List<double> DoubleList;

	public DoubleListManaged()
	{
		// Created empty so a new instance holds a list, not null.
		DoubleList = new List<double>();
	}
}
