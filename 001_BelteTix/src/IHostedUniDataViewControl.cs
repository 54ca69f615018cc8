/// <summary>
/// Contract for a hosted view control: an initialization step with a check, native data passed as a
/// raw pointer, and paired setters and getters for projection, render type and camera points.
/// </summary>
public interface IHostedUniDataViewControl
{
	void InitializeControl();
	bool IsInitialized();

	void SetData(System.IntPtr ptrArrayData);

	void SetProjection(int projection);
	int GetProjection();

	void SetRenderType(ulong renderType);
	ulong GetRenderType();

	void SetEyePointViewPoint(double eye_X, double eye_Y, double eye_Z, double view_X, double view_Y, double view_Z);
	void GetEyePointViewPoint(ref double eye_X, ref double eye_Y, ref double eye_Z, ref double view_X, ref double view_Y, ref double view_Z);

	void SetToolbarControlVisible(WpfCustomControls.ToggleButton controlType, bool visibility);
}
