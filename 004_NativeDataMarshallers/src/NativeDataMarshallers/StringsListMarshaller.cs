using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for list of strings
	/// </summary>
	public class StringsListMarshaller : IElsatraNativeDataMarshaller
	{
	}
}
