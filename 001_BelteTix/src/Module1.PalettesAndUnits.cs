/*
 * Gathers static helpers for Module1. GCHandle slots link a native HandleSlot to a managed
 * UniDataViewControl in a fixed lifecycle: AllocateHandle fills a slot, SetHandleTarget and
 * GetHandleTarget use it, and FreeHandle releases and zeroes it. Projection and unit enums are
 * mapped to resource IDs and precision settings; every unit query goes through
 * ToMeasurementUnitType before reaching the PrecisionCollectionManager singleton.
 * PruneEmptyControlSettings trims persisted WPF window settings, and the hash helpers fold bytes
 * or values into a running seed. The allocation helpers share one pattern: reject counts whose
 * byte size would overflow, send large blocks to aaop and small ones to @new, and return null for
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using std2;
using ATL;

internal partial class Module1
{
	/// <summary>
	/// Binds the Win32 MessageBoxW entry point. Because SetLastError is set,
	/// Marshal.GetLastWin32Error reports the error code after a call. MessageBox below forwards its
	/// arguments here unchanged.
	/// </summary>
	[DllImport("user32.dll", EntryPoint = "MessageBoxW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MessageBoxW(WindowHandle* hWnd, char* text, char* caption, uint type);

	/// <summary>
	/// Maps a projection type to a string resource ID by adding 3, so the lowest handled value, -3,
	/// lands on case 0. For example, -3 gives 18035, 1 goes to case 4 and gives 18021, and 8 goes
	/// to case 11 and gives 18033. The values -1, 0 and 4 (cases 2, 3 and 7) and anything outside
	/// -3..8 fall to the default 17759.
	/// </summary>
	internal static uint GetProjectionResourceId(iProjType projectionType)
	{
		uint result;
		switch ((int)projectionType + 3)
		{
		case 0:
			result = 18035u;
			break;
		case 1:
			result = 18029u;
			break;
		case 4:
			result = 18021u;
			break;
		case 5:
			result = 18023u;
			break;
		case 6:
			result = 18037u;
			break;
		case 8:
			result = 18027u;
			break;
		case 9:
			result = 18025u;
			break;
		case 10:
			result = 18031u;
			break;
		case 11:
			result = 18033u;
			break;
		default:
			result = 17759u;
			break;
		}
		return result;
	}

	[SecuritySafeCritical]
	internal static unsafe BelteTix.UniDataViewControl GetHandleTarget(HandleSlot* handle)
	{
		// The slot's first 8 bytes hold the GCHandle as an integer, written there by
		// AllocateHandle. A slot zeroed by FreeHandle cannot be turned back into a GCHandle; the
		// conversion throws. The cast below throws InvalidCastException for a target of another
		// type, while a null target returns null.
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)handle);
		return (BelteTix.UniDataViewControl)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe HandleSlot* SetHandleTarget(HandleSlot* handle, BelteTix.UniDataViewControl t)
	{
		// GCHandle is a struct, so setting Target on this copy updates the handle's table entry
		// and leaves the slot value unchanged. The same slot pointer is returned so calls can be
		// chained.
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)handle);
		gCHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeHandle(HandleSlot* handle)
	{
		// Frees the handle and then zeroes the slot so it no longer holds a freed handle. A second
		// FreeHandle on the same slot reads zero and fails in the conversion.
		GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)handle);
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe HandleSlot* AllocateHandle(HandleSlot* handle)
	{
		// Allocates a Normal (strong) handle with no target yet; SetHandleTarget fills it in
		// later. Any earlier slot value is overwritten without being freed, so a slot must be
		// freed before it is allocated again.
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = pointer.ToInt64();
		return handle;
	}

	/// <summary>
	/// Returns the caller-supplied address unchanged and constructs nothing. The size is ignored,
	/// and the tag only selects this overload.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong objectSize, void* pWhere, bc.__clr_placement_new_t tag)
	{
		return pWhere;
	}

	/// <summary>
	/// Passes all four arguments straight to the imported MessageBoxW and returns its result as
	/// given.
	/// </summary>
	internal static unsafe int MessageBox(WindowHandle* hWnd, char* lpText, char* lpCaption, uint uType)
	{
		return (int)Module1.MessageBoxW(hWnd, lpText, lpCaption, uType);
	}

	/// <summary>
	/// Behaves like the overload above; only the tag type differs.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong objectSize, void* pWhere, cj.__clr_placement_new_t tag)
	{
		return pWhere;
	}

	/// <summary>
	/// Scans winSetting.ControlSettings repeatedly, making at most one removal per pass, and stops
	/// after a pass that removes nothing. A control setting is dropped when it is null or has a
	/// null PropertySettings list or controlInstance. Otherwise its first property setting with a
	/// null PropertyDataTypeInControlClass is dropped. For example, one control with two such
	/// property settings takes three passes: remove, remove, then a clean pass that exits.
	/// </summary>
	internal static void PruneEmptyControlSettings(WpfGuiPersistence.WindowSetting winSetting)
	{
		while (true)
		{
			// nothingRemoved stays true only if this pass removed no property setting.
			// removeControlSetting marks the control setting for removal once the enumerator has
			// been left.
			bool nothingRemoved = true;
			bool removeControlSetting = false;
			WpfGuiPersistence.ControlSetting current = null;
			List<WpfGuiPersistence.ControlSetting>.Enumerator enumerator = winSetting.ControlSettings.GetEnumerator();
			while (enumerator.MoveNext())
			{
				current = enumerator.Current;
				List<WpfGuiPersistence.PropertySetting> propertySettings = current != null ? current.PropertySettings : null;
				// A null current already makes propertySettings null, so the controlInstance
				// access never runs on null. A setting whose list is empty but not null is kept.
				if (propertySettings == null || (object)current.controlInstance == null)
				{
					removeControlSetting = true;
					break;
				}
				// The count taken before the scan shows afterwards whether a property setting was
				// removed.
				int count = propertySettings.Count;
				// The break right after Remove is needed, because continuing this foreach over the
				// changed list makes its enumerator throw InvalidOperationException.
				foreach (WpfGuiPersistence.PropertySetting propertySetting in current.PropertySettings)
				{
					if ((object)propertySetting.PropertyDataTypeInControlClass == null)
					{
						current.PropertySettings.Remove(propertySetting);
						nothingRemoved = false;
						break;
					}
				}
				// Leaves the outer enumeration after a removal so the next pass starts again from
				// the first control setting.
				if (count != current.PropertySettings.Count)
				{
					break;
				}
			}
			if (removeControlSetting)
			{
				// Removal happens outside the enumeration, and then the scan restarts. List.Remove
				// drops the first matching entry, which for a null current is the first null
				// entry, the one just found.
				winSetting.ControlSettings.Remove(current);
				continue;
			}
			// This is the only exit: a pass with no removal of either kind ends the loop.
			if (nothingRemoved)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns true when the element implements IDormerioPersistentControl and false for a null
	/// element. The U1 marshalling hands the bool to native callers as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDormerioPersistentControl(UIElement element)
	{
		return element as WpfGuiPersistence.IDormerioPersistentControl != null;
	}

	/// <summary>
	/// This is a third overload of the same pass-through; only the tag type differs.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong objectSize, void* pWhere, bh.__clr_placement_new_t tag)
	{
		return pWhere;
	}

	/// <summary>
	/// Maps each named native unit constant to the member for the same dimension and unit. For
	/// example, iUnitTypeAreaCM becomes area_cm and iUnitTypeGradientPromille becomes
	/// gradient_promile. Any unlisted value maps to UndefinedUnitType instead of throwing.
	/// </summary>
	internal static PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum ToMeasurementUnitType(_MeasurementUnitTypeEnum _eUnitId)
	{
		switch (_eUnitId)
		{
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalMM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_mm;
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalCM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_cm;
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalDM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_dm;
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_m;
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalKM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_km;
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalINCH:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_inch;
		case _MeasurementUnitTypeEnum.iUnitTypeLongitudinalFEET:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.longitudinal_feet;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaMM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_mm;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaCM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_cm;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaDM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_dm;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_m;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaKM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_km;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaINCH:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_inch;
		case _MeasurementUnitTypeEnum.iUnitTypeAreaFEET:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.area_feet;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeMM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_mm;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeCM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_cm;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeDM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_dm;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_m;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeKM:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_km;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeINCH:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_inch;
		case _MeasurementUnitTypeEnum.iUnitTypeVolumeFEET:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.volume_feet;
		case _MeasurementUnitTypeEnum.iUnitTypeAngleDEG:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.angle_deg;
		case _MeasurementUnitTypeEnum.iUnitTypeAngleRAD:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.angle_rad;
		case _MeasurementUnitTypeEnum.iUnitTypeAngleGON:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.angle_gon;
		case _MeasurementUnitTypeEnum.iUnitTypeGradientAngle:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.gradient_angle;
		case _MeasurementUnitTypeEnum.iUnitTypeGradientRatio:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.gradient_ratio;
		case _MeasurementUnitTypeEnum.iUnitTypeGradientPercent:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.gradient_percent;
		case _MeasurementUnitTypeEnum.iUnitTypeGradientPromille:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.gradient_promile;
		default:
			return PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum.UndefinedUnitType;
		}
	}

	/// <summary>
	/// Converts the unit with ToMeasurementUnitType and asks the singleton for its precision; an
	/// unknown unit arrives there as UndefinedUnitType.
	/// </summary>
	internal static int GetPrecisionPrescription(_MeasurementUnitTypeEnum _eUnitId)
	{
		PrecisionCollectionHandler.PrecisionCollectionManager instance = PrecisionCollectionHandler.PrecisionCollectionManager.GetInstance();
		return instance.getPrecisionPrescription(Module1.ToMeasurementUnitType(_eUnitId));
	}

	/// <summary>
	/// Takes the same path as GetPrecisionPrescription but returns the text ID that describes the
	/// unit type.
	/// </summary>
	internal static int GetUnitTypeDescrTextID(_MeasurementUnitTypeEnum _eUnitId)
	{
		PrecisionCollectionHandler.PrecisionCollectionManager instance = PrecisionCollectionHandler.PrecisionCollectionManager.GetInstance();
		return instance.getUnitTypeDescrTextID(Module1.ToMeasurementUnitType(_eUnitId));
	}

	/// <summary>
	/// Calls ClearPrecisionCollection and then LoadPrecisionCollection, in that order. When
	/// GetInstance returns null, nothing happens.
	/// </summary>
	internal static void PopulatePrecisionCollection()
	{
		PrecisionCollectionHandler.PrecisionCollectionManager instance = PrecisionCollectionHandler.PrecisionCollectionManager.GetInstance();
		if (instance != null)
		{
			instance.ClearPrecisionCollection();
			instance.LoadPrecisionCollection();
		}
	}

	/// <summary>
	/// Saves the singleton's collection; a null instance is skipped.
	/// </summary>
	internal static void StorePrecisionCollection()
	{
		PrecisionCollectionHandler.PrecisionCollectionManager instance = PrecisionCollectionHandler.PrecisionCollectionManager.GetInstance();
		if (instance != null)
		{
			instance.SavePrecisionCollection();
		}
	}

	/// <summary>
	/// Folds value into *seed in these steps: multiply value by the constant, xor in its own bits
	/// shifted down 47, multiply again, xor into the seed, then multiply the seed and add the
	/// second constant. The seed is multiplied after each fold, so mixing a then b gives a
	/// different seed than b then a.
	/// </summary>
	internal static unsafe void MixHashValue(ulong* seed, ulong value)
	{
		value = value * 14313749767032793493uL;
		*seed = ((value >> 47) ^ value) * 14313749767032793493uL ^ *seed;
		*seed = *seed * 14313749767032793493uL + 3864292196uL;
	}

	/// <summary>
	/// Reads both IDs as GUIDs and compares them with IsEqualGUID, so a ModelElementID must begin
	/// with a GUID-sized value. A nonzero result becomes true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSameModelElementId(ModelElementID* lhs, ModelElementID* rhs)
	{
		return IsEqualGUID((_GUID*)lhs, (_GUID*)rhs) != 0;
	}

	/// <summary>
	/// Each Assign and Move helper for a palette callback type returns its first pointer and never
	/// reads the second, so no state passes between the two objects. Every pair down to the
	/// text-parameters pair follows this pattern.
	/// </summary>
	internal static unsafe Palettes.BasePaletteCallback* AssignBasePaletteCallback(Palettes.BasePaletteCallback* _Al, Palettes.BasePaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.BasePaletteCallback* MoveBasePaletteCallback(Palettes.BasePaletteCallback* target, Palettes.BasePaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.PaletteCallback* AssignPaletteCallback(Palettes.PaletteCallback* _Al, Palettes.PaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.PaletteCallback* MovePaletteCallback(Palettes.PaletteCallback* target, Palettes.PaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.CamerasPaletteCallback* AssignCamerasPaletteCallback(Palettes.CamerasPaletteCallback* _Al, Palettes.CamerasPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.CamerasPaletteCallback* MoveCamerasPaletteCallback(Palettes.CamerasPaletteCallback* target, Palettes.CamerasPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.ClippingPathPaletteCallback* AssignClippingPathPaletteCallback(Palettes.ClippingPathPaletteCallback* _Al, Palettes.ClippingPathPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.ClippingPathPaletteCallback* MoveClippingPathPaletteCallback(Palettes.ClippingPathPaletteCallback* target, Palettes.ClippingPathPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.GenerateVSPalette_Base_Callback* AssignGenerateVSPaletteCallback(Palettes.GenerateVSPalette_Base_Callback* _Al, Palettes.GenerateVSPalette_Base_Callback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.GenerateVSPalette_Base_Callback* MoveGenerateVSPaletteCallback(Palettes.GenerateVSPalette_Base_Callback* target, Palettes.GenerateVSPalette_Base_Callback* other)
	{
		return target;
	}

	internal static unsafe Palettes.LabelingPalette_Callback* AssignLabelingPaletteCallback(Palettes.LabelingPalette_Callback* _Al, Palettes.LabelingPalette_Callback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.LabelingPalette_Callback* MoveLabelingPaletteCallback(Palettes.LabelingPalette_Callback* target, Palettes.LabelingPalette_Callback* other)
	{
		return target;
	}

	internal static unsafe Palettes.FormatVSPalette_Base_Callback* AssignFormatVSPaletteCallback(Palettes.FormatVSPalette_Base_Callback* _Al, Palettes.FormatVSPalette_Base_Callback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.FormatVSPalette_Base_Callback* MoveFormatVSPaletteCallback(Palettes.FormatVSPalette_Base_Callback* target, Palettes.FormatVSPalette_Base_Callback* other)
	{
		return target;
	}

	internal static unsafe Palettes.SkeletonColumnPaletteCallback* AssignSkeletonColumnPaletteCallback(Palettes.SkeletonColumnPaletteCallback* _Al, Palettes.SkeletonColumnPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.SkeletonColumnPaletteCallback* MoveSkeletonColumnPaletteCallback(Palettes.SkeletonColumnPaletteCallback* target, Palettes.SkeletonColumnPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.SkeletonGridPaletteCallback* AssignSkeletonGridPaletteCallback(Palettes.SkeletonGridPaletteCallback* _Al, Palettes.SkeletonGridPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.SkeletonGridPaletteCallback* MoveSkeletonGridPaletteCallback(Palettes.SkeletonGridPaletteCallback* target, Palettes.SkeletonGridPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.SkeletonPortalFramePaletteCallback* AssignSkeletonPortalFramePaletteCallback(Palettes.SkeletonPortalFramePaletteCallback* _Al, Palettes.SkeletonPortalFramePaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.SkeletonPortalFramePaletteCallback* MoveSkeletonPortalFramePaletteCallback(Palettes.SkeletonPortalFramePaletteCallback* target, Palettes.SkeletonPortalFramePaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.GridPropertiesPaletteCallback* AssignGridPropertiesPaletteCallback(Palettes.GridPropertiesPaletteCallback* _Al, Palettes.GridPropertiesPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.GridPropertiesPaletteCallback* MoveGridPropertiesPaletteCallback(Palettes.GridPropertiesPaletteCallback* target, Palettes.GridPropertiesPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.SkeletonTwoEndPointElementPaletteCallback* AssignTwoEndPointPaletteCallback(Palettes.SkeletonTwoEndPointElementPaletteCallback* _Al, Palettes.SkeletonTwoEndPointElementPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.SkeletonTwoEndPointElementPaletteCallback* MoveTwoEndPointPaletteCallback(Palettes.SkeletonTwoEndPointElementPaletteCallback* target, Palettes.SkeletonTwoEndPointElementPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.MarkNumberingPaletteCallback* AssignMarkNumberingPaletteCallback(Palettes.MarkNumberingPaletteCallback* _Al, Palettes.MarkNumberingPaletteCallback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.MarkNumberingPaletteCallback* MoveMarkNumberingPaletteCallback(Palettes.MarkNumberingPaletteCallback* target, Palettes.MarkNumberingPaletteCallback* other)
	{
		return target;
	}

	internal static unsafe Palettes.TextParametersPalette_Base_Callback* AssignTextParametersPaletteCallback(Palettes.TextParametersPalette_Base_Callback* _Al, Palettes.TextParametersPalette_Base_Callback* other)
	{
		return _Al;
	}

	internal static unsafe Palettes.TextParametersPalette_Base_Callback* MoveTextParametersPaletteCallback(Palettes.TextParametersPalette_Base_Callback* target, Palettes.TextParametersPalette_Base_Callback* other)
	{
		return target;
	}

	/// <summary>
	/// Returns false regardless of bDone.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FinishBasePaletteCallback(Palettes.BasePaletteCallback* _this, [MarshalAs(UnmanagedType.U1)] bool bDone)
	{
		return false;
	}

	/// <summary>
	/// The PaletteCallback operations from here to SetTextBlockNumbers never read their arguments
	/// and change no state. CanCancel and IsReadOnly each return false, and the rest have empty
	/// bodies.
	/// </summary>
	internal static unsafe void DeleteElements(Palettes.PaletteCallback* _this, std2.dwa* vecIDs)
	{
	}

	internal static unsafe void MoveElements(Palettes.PaletteCallback* _this, std2.dwa* vecIDs, Dormerio.Geometry.Vector3D* moveVector)
	{
	}

	internal static unsafe void CopyElements(Palettes.PaletteCallback* _this, Dormerio.Geometry.Vector3D* moveVector, ulong numCopies)
	{
	}

	internal static unsafe void SetReferencePoint(Palettes.PaletteCallback* _this, Dormerio.Geometry.Point3D* point)
	{
	}

	internal static unsafe void SetLightData(Palettes.PaletteCallback* _this, BaiBuffer** vecLightType, std2.dwb** vecLightGeometry, std2.dwc** vecLightProperties)
	{
	}

	internal static unsafe void RotateElements(Palettes.PaletteCallback* _this, std2.dwa* vecIDs, Dormerio.Geometry.Point2D* zeroPoint, Dormerio.Geometry.Angle* angle)
	{
	}

	internal static unsafe void SetCamera(Palettes.PaletteCallback* _this, CCamera* camera)
	{
	}

	internal static unsafe void OnPaletteOpened(Palettes.PaletteCallback* _this)
	{
	}

	internal static unsafe void OnPaletteClosed(Palettes.PaletteCallback* _this)
	{
	}

	internal static unsafe void RotateAlongLine(Palettes.PaletteCallback* _this, Dormerio.Geometry.Line3D* line, Dormerio.Geometry.Angle* angle)
	{
	}

	internal static unsafe void SelectDocumentElement(Palettes.PaletteCallback* _this, int docID, ulong elemID)
	{
	}

	internal static unsafe void SetColorIndex(Palettes.PaletteCallback* _this, int colorIndex)
	{
	}

	internal static unsafe void SetAngle(Palettes.PaletteCallback* _this, Dormerio.Geometry.Angle* angle)
	{
	}

	internal static unsafe void ConfirmInput(Palettes.PaletteCallback* _this)
	{
	}

	internal static unsafe void SetStationingRange(Palettes.PaletteCallback* _this, double stationingStart, double stationingEnd)
	{
	}

	internal static unsafe void SetPathStart(Palettes.PaletteCallback* _this, double pathStart)
	{
	}

	internal static unsafe void HandlePaletteEvent(Palettes.PaletteCallback* _this, int @event, void* pData)
	{
	}

	internal static unsafe void SetPathEnd(Palettes.PaletteCallback* _this, double pathEnd)
	{
	}

	internal static unsafe void SetReversed(Palettes.PaletteCallback* _this, [MarshalAs(UnmanagedType.U1)] bool isReversed)
	{
	}

	internal static unsafe void ReversePath(Palettes.PaletteCallback* _this)
	{
	}

	internal static unsafe void RefreshPalette(Palettes.PaletteCallback* _this)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CanCancel(Palettes.PaletteCallback* _this)
	{
		return false;
	}

	internal static unsafe void UpdatePalette(Palettes.PaletteCallback* _this)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsReadOnly(Palettes.PaletteCallback* _this)
	{
		return false;
	}

	internal static unsafe void SetTextBlockNumbers(Palettes.PaletteCallback* _this, BaiBuffer* iListOfTbNumbers)
	{
	}

	internal static unsafe void ClearBuffer(std2.dtt* buffer)
	{
		Module1.anyz(buffer);
	}

	internal static unsafe void ReleaseBuffer(std2.dtu* _This)
	{
		Module1.anzb(_This);
	}

	/// <summary>
	/// Reinterprets the pointer without reading or converting data, so both types must share a
	/// layout at that address. The Cast helpers further down work the same way.
	/// </summary>
	internal static unsafe PointerBkdBox* CastBufferToNode(PointerValueBox* _Keyval)
	{
		return (PointerBkdBox*)_Keyval;
	}

	/// <summary>
	/// These assignment helpers for allocator types, like the OpAssign ones below, return the
	/// target unchanged and copy nothing from the second argument.
	/// </summary>
	internal static unsafe PointerBkdBox* AssignAllocatorBkd(PointerBkdBox* _This, PointerBkdBox* _Al)
	{
		return _This;
	}

	internal static unsafe std2.dui* AssignAllocatorDui(std2.dui* _This, std2.dui* _Al)
	{
		return _This;
	}

	internal static unsafe ShortAllocator* AssignAllocatorDmj(ShortAllocator* _This, ShortAllocator* _Al)
	{
		return _This;
	}

	[SpecialName]
	internal static unsafe PointerBkdBox* OpAssignBkd(PointerBkdBox* _Keyval, PointerBkdBox* _Right)
	{
		return _Keyval;
	}

	[SpecialName]
	internal static unsafe std2.dui* OpAssignDui(std2.dui* _Keyval, std2.dui* _Right)
	{
		return _Keyval;
	}

	[SpecialName]
	internal static unsafe ShortAllocator* OpAssignDmj(ShortAllocator* _Keyval, ShortAllocator* _Right)
	{
		return _Keyval;
	}

	internal static unsafe PointerBkdBox* CastBlkToBkd(NativeRecord064* _Keyval)
	{
		return (PointerBkdBox*)_Keyval;
	}

	internal static unsafe std2.dut* CastDusToDut(NativeRecord091* _This)
	{
		return (std2.dut*)_This;
	}

	internal static unsafe std2.dui* CastDtuToDui(std2.dtu* _This)
	{
		return (std2.dui*)_This;
	}

	internal static unsafe std2.dui* CastDtuToDuiAlt(std2.dtu* _This)
	{
		return (std2.dui*)_This;
	}

	/// <summary>
	/// Copies only the first 8 bytes of _This, one pointer-sized field, into _Result; any later
	/// bytes of _Result keep their values.
	/// </summary>
	internal static unsafe std2.duu* CopyDtuToDuu(std2.dtu* _This, std2.duu* _Result)
	{
		*(long*)_Result = *(long*)_This;
		return _Result;
	}

	/// <summary>
	/// Stores _Val in the first field and ignores _Ptr. InitDtlFromNode, InitDvsFromNode,
	/// InitDvsRange and InitDvtRange use the same one-field pattern.
	/// </summary>
	internal static unsafe std2.duu* InitDuuFromNode(std2.duu* _Arg, std2.duy* _Val, std2.duz* _Ptr)
	{
		*(std2.duy**)_Arg = _Val;
		return _Arg;
	}

	internal static unsafe std2.dtl* InitDtlFromNode(std2.dtl* _This, std2.duy* _Pnode, std2.duz* _Plist)
	{
		*(std2.duy**)_This = _Pnode;
		return _This;
	}

	internal static unsafe std2.dtl* AllocateDutNodes(std2.dut* _This, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			Module1.aaad();
		}
		ulong num = _Count * 8uL;
		if (num >= 4096uL)
		{
			return (std2.dtl*)Module1.aaop(num);
		}
		if (num != 0uL)
		{
			return (std2.dtl*)Module1.@new(num);
		}
		return null;
	}

	internal static unsafe std2.dui* CastDvaToDui(NativeRecord070* _This)
	{
		return (std2.dui*)_This;
	}

	internal static unsafe std2.dui* CastDvaToDuiAlt(NativeRecord070* _This)
	{
		return (std2.dui*)_This;
	}

	internal static unsafe std2.duy* AllocateDuiNodes(std2.dui* _This, ulong _Count)
	{
		if (_Count > 461168601842738790uL)
		{
			Module1.aaad();
		}
		ulong num = _Count * 40uL;
		if (num >= 4096uL)
		{
			return (std2.duy*)Module1.aaop(num);
		}
		if (num != 0uL)
		{
			return (std2.duy*)Module1.@new(num);
		}
		return null;
	}

	/// <summary>
	/// The body is empty, so neither iterator is read.
	/// </summary>
	internal static unsafe void EraseRange(std2.dtl* _First, std2.dtl* _Last)
	{
	}

	/// <summary>
	/// Passes the node to Module1.aoav with a count of 1. DestroyNodeAlt makes the same call.
	/// </summary>
	internal static unsafe void DestroyNode(std2.dui* _Al, std2.duy* _Ptr)
	{
		Module1.aoav(_Al, _Ptr, 1uL);
	}

	internal static unsafe std2.dtl* GetIteratorNode(std2.dtl** _It)
	{
		return *_It;
	}

	/// <summary>
	/// Copies the pointer value, not the node, so both locations then refer to the same node.
	/// </summary>
	internal static unsafe void AssignNodePointer(std2.duy** _Obj, std2.duy** _Src)
	{
		*_Obj = *_Src;
	}

	internal static unsafe void ReleaseDvh(SizedBlock32* _This)
	{
	}

	/// <summary>
	/// Reads the first 8 bytes as an address and calls amot only when it is nonzero. The field is
	/// not cleared and still holds the address afterwards.
	/// </summary>
	internal static unsafe void FreeDviStorage(std2.dvi* _This)
	{
		ulong num = (ulong)(*(long*)_This);
		if (num != 0uL)
		{
			Module1.amot(num);
		}
	}

	/// <summary>
	/// Follows the same pattern as FreeDviStorage but passes a nonzero address to ajfg.
	/// </summary>
	internal static unsafe void FreeDvjStorage(std2.dvj* _This)
	{
		ulong num = (ulong)(*(long*)_This);
		if (num != 0uL)
		{
			Module1.ajfg(num);
		}
	}

	/// <summary>
	/// Checks the capacity against the same 8-byte limit that GetBufferMaxSize reports, then calls
	/// aoba. A larger capacity reaches aoaz first.
	/// </summary>
	internal static unsafe void ReserveBuffer(PointerValueBox* _This, ulong _Newcapacity)
	{
		if (_Newcapacity > 2305843009213693951uL)
		{
			Module1.aoaz();
		}
		Module1.aoba(_This, _Newcapacity);
	}

	/// <summary>
	/// Here the limit is long.MaxValue, 9223372036854775807; a larger capacity reaches ampj before
	/// aobe is called.
	/// </summary>
	internal static unsafe void ReserveDlu(ShortBuffer* _This, ulong _Newcapacity)
	{
		if (_Newcapacity > 9223372036854775807uL)
		{
			Module1.ampj();
		}
		Module1.aobe(_This, _Newcapacity);
	}

	/// <summary>
	/// Returns the limit checked in ReserveBuffer, so a size reported here always passes that
	/// check.
	/// </summary>
	internal static unsafe ulong GetBufferMaxSize(PointerValueBox* _This)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Copies the first 8 bytes, as CopyDtuToDuu does, but into a dtl result.
	/// </summary>
	internal static unsafe std2.dtl* CopyDtuToDtl(std2.dtu* _This, std2.dtl* _Result)
	{
		*(long*)_Result = *(long*)_This;
		return _Result;
	}

	/// <summary>
	/// Returns the same fixed figure as GetBufferMaxSize, the 8-byte overflow limit.
	/// </summary>
	internal static unsafe ulong GetBkdMaxSize(PointerBkdBox* _This)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe std2.dui* AssignDuiFromDuk(std2.dui* _This, std2.duk* _Al)
	{
		return _This;
	}

	/// <summary>
	/// The Return helpers give back their argument unchanged. The Deref helpers read one pointer
	/// from the given location.
	/// </summary>
	internal static unsafe double** ReturnDoublePointer(double** _Arg)
	{
		return _Arg;
	}

	internal static unsafe PointerBkdBox* ReturnBkdPointer(PointerBkdBox* _Arg)
	{
		return _Arg;
	}

	internal static unsafe double** ReturnDoublePointerAlt(double** _Arg)
	{
		return _Arg;
	}

	internal static unsafe double* DerefDoubleIterator(double** _It)
	{
		return *_It;
	}

	internal static unsafe double* DerefDoubleSentinel(double** _Se)
	{
		return *_Se;
	}

	internal static unsafe double* DerefDoubleValue(double** _Val)
	{
		return *_Val;
	}

	internal static unsafe std2.duk* AssignDukFromDui(std2.duk* _This, std2.dui* _Other)
	{
		return _This;
	}

	internal static unsafe ShortAllocator* ReturnDmjPointer(ShortAllocator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ushort** ReturnUshortPointer(ushort** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ushort* DerefUshortIterator(ushort** _It)
	{
		return *_It;
	}

	internal static unsafe ushort* DerefUshortSentinel(ushort** _Se)
	{
		return *_Se;
	}

	internal static unsafe std2.duk* ReturnDukPointer(std2.duk* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void DestroyNodeAlt(std2.dui* _Al, std2.duy* _Ptr)
	{
		Module1.aoav(_Al, _Ptr, 1uL);
	}

	internal static unsafe void DestroyNodePointer(std2.duy** _Obj)
	{
	}

	internal static unsafe void EraseRangePointers(std2.dtl** _First, std2.dtl** _Last)
	{
	}

	internal static unsafe std2.duy** ReturnNodePointer(std2.duy** _Val)
	{
		return _Val;
	}

	internal static unsafe std2.duy** ReturnNodePointerAlt(std2.duy** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer held at _New_val into _Location and returns _Location itself, so the
	/// result refers to the assigned location.
	/// </summary>
	internal static unsafe std2.duy** AssignNodeLocation(std2.duy** _Location, std2.duy** _New_val)
	{
		*_Location = *_New_val;
		return _Location;
	}

	/// <summary>
	/// Reads the count through the pointer and defers to AllocateDoubles, so the same limit, size
	/// split and null for zero apply.
	/// </summary>
	internal static unsafe double* AllocateDoubleArray(PointerBkdBox* _Al, ulong* _Count)
	{
		return Module1.AllocateDoubles(_Al, *_Count);
	}

	internal static unsafe void ReleaseBte(SizedBlock40* _This)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualNode(std2.dtl* _This, std2.dtl* _Right)
	{
		// Two iterators are equal when their first 8 bytes, the node pointer, match; the node
		// contents are not compared.
		return *(long*)_This == *(long*)_Right;
	}

	internal static unsafe ModelElementID* GetNodeValuePointer(std2.dtl* _This)
	{
		// The ModelElementID sits 16 bytes into the node that the iterator points at, so the
		// result is the node address plus 16.
		return (ModelElementID*)(*(long*)_This + 16L);
	}

	internal static unsafe double* AllocateDoubles(PointerBkdBox* _This, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			Module1.aaad();
		}
		ulong num = _Count * 8uL;
		if (num >= 4096uL)
		{
			return (double*)Module1.aaop(num);
		}
		if (num != 0uL)
		{
			return (double*)Module1.@new(num);
		}
		return null;
	}

	/// <summary>
	/// Hashes one byte with the steps of HashByteKey, then folds the result into *seed exactly as
	/// MixHashValue does, giving the same seed as MixHashValue(seed, HashByteKey(v)). The byte is
	/// widened to uint before the xor, so only the low 8 bits of the starting constant change.
	/// </summary>
	internal static unsafe void MixHashByte(ulong* seed, byte* v)
	{
		ulong num = ((uint)(*v) ^ 14695981039346656037uL) * 1099511628211uL * 14313749767032793493uL;
		*seed = (((num >> 47) ^ num) * 14313749767032793493uL ^ *seed) * 14313749767032793493uL + 3864292196uL;
	}

	internal static unsafe double* ReturnDoubleRef(double* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe double* ReturnDoubleValuePointer(double* _Val)
	{
		return _Val;
	}

	internal static unsafe std2.dui* ReturnDuiRef(std2.dui* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ushort** ReturnUshortRef(ushort** _Arg)
	{
		return _Arg;
	}

	internal static unsafe ModelElementID* ReturnModelElementIdRef(ModelElementID* _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyModelElementId(std2.dui* _This, ModelElementID* _Ptr)
	{
	}

	internal static unsafe std2.dtl* ReturnDtlRef(std2.dtl* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reinterprets the pointer as StdLayout47 and forwards it to aods.
	/// </summary>
	internal static unsafe void ReleaseDvp(std2.dvp* _This)
	{
		Module1.aods((StdLayout47*)_This);
	}

	internal static unsafe ModelElementID* ReturnModelElementIdPointer(ModelElementID* _Val)
	{
		return _Val;
	}

	internal static unsafe ulong HashKeyByte(std2.dkq* _This, byte* _Keyval)
	{
		// Xors the byte into the starting constant, then multiplies by the second constant with
		// ulong wraparound. _This is never read, and HashByteKey returns the same value.
		return ((uint)(*_Keyval) ^ 14695981039346656037uL) * 1099511628211uL;
	}

	internal static unsafe std2.dvs* InitDvsFromNode(std2.dtu* _This, std2.dvs* _Result, std2.duy* _Where)
	{
		*(std2.duy**)_Result = _Where;
		return _Result;
	}

	internal static unsafe ModelElementID* ReturnModelElementIdValue(ModelElementID* _Val)
	{
		return _Val;
	}

	internal static unsafe std2.dvs* InitDvsRange(std2.dvs* _Arg, std2.duy* _Val, std2.duz* _Ptr)
	{
		*(std2.duy**)_Arg = _Val;
		return _Arg;
	}

	internal static unsafe std2.dvt* InitDvtRange(std2.dvt* _Arg, std2.duy* _Val, std2.duz* _Ptr)
	{
		*(std2.duy**)_Arg = _Val;
		return _Arg;
	}

	internal static unsafe ulong HashByteKey(byte* _Keyval)
	{
		return ((uint)(*_Keyval) ^ 14695981039346656037uL) * 1099511628211uL;
	}

	internal static unsafe float ReadFloatValue(std2.dtp* _This)
	{
		// Reads the object's first 4 bytes as a float.
		return *(float*)_This;
	}

	internal static unsafe ulong GetMaxElementCount(std2.dtu* _This)
	{
		// Returns the same figure as the count limit in AllocateDuiNodes.
		return 461168601842738790uL;
	}

	internal static unsafe void ReleaseClearGuard(std2.dtp._Clear_guard* _This)
	{
		// Passes a nonzero first field to aoej; a zero field skips the call, and the field is not
		// cleared.
		ulong num = (ulong)(*(long*)_This);
		if (num != 0uL)
		{
			Module1.aoej(num);
		}
	}
}
