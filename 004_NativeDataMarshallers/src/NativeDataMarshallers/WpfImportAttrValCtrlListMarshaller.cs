namespace NativeDataMarshallers
{
	/// <summary>
	/// Marshaller for WpfImportAttrValCtrlListDataNativeManaged
	/// </summary>
	public class WpfImportAttrValCtrlListMarshaller : IElsatraNativeDataMarshaller
	{
	}
}
