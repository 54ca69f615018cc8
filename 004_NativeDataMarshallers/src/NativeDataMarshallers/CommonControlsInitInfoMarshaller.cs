using System.Runtime.ConstrainedExecution;

namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for CommonControlsInitInfo
	/// </summary>
	public class CommonControlsInitInfoMarshaller : IElsatraNativeDataMarshaller
	{
	}
}
