/// <summary>
/// converts data between its native and its managed representation
/// </summary>
public unsafe interface IElsatraNativeDataMarshaller
{
	object ConvertFromNative(void* pNativeData);
	void* ConvertToNative(object pManagedData);
	/// <summary>
	/// Unlike ConvertToNative, the caller supplies the native target here.
	/// </summary>
	void ConvertToNativeWithUpdate(object pManagedData, void* pNativeData);
}
