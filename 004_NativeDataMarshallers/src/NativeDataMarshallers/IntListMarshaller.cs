using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for list of integers (std::vector<int>)
	/// </summary>
	public class IntListMarshaller : IElsatraNativeDataMarshaller
	{	
	}
}
