using System;
using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for list of Double (std::vector<double>)
	/// </summary>
	public class DoubleListMarshaller : IElsatraNativeDataMarshaller
	{
	}
}
