// Stand-ins for the native half of the C++/CLI module (the CAD host's C++ layer and the C++ std, boost, ATL,
// MFC and Win32 types it is built on). The managed code only moves pointers to these types around, reads raw
// byte offsets through them or passes them by value as tags, so each is an empty struct in the namespace the
// code names; every decompiler name stays a type of its own (overloads differ only by tag type).
// CWPFDialogsManager, BUTTONTEXT and ArrayData carry the few members the managed code touches; WpfDialogID keeps
// its 12 bytes because it is also passed by value. The std/boost enums carry the member names the code uses.

public struct AKENNER { }
public struct ALC_BitmapValues_t { }
public struct ALC_SurfaceValues_t { }
public partial struct ALLWIN_DlgItemTemplate { }
public struct ALLWIN_RawData { }
public partial struct ALLWIN_TransferActionData { }
public enum ATTR_INIT_TYPE_t { ATTRINIT_DOUBLE }
public struct AdvancedHelpId { }
public struct AllWinHostedControlInitData { }
public struct ArrayData
{
    public static ArrayData getArrayDataPointer() => default(ArrayData);
}
public struct AtbHolder { }
public struct AtdBase { }
public struct AtdHolder { }
public struct BUTTONTEXT
{
    public void initButtonText() { }
}
public struct CArchive { }
public struct CAssoc { }
public struct CAttribInfo_Single { }
public struct CBitmap { }
public struct CCamera { }
public struct CDC { }
public struct CDataExchange { }
public struct CDialogFrameworkBinder { }
public struct CDormerioWinDialogs
{
    public struct SetItemStateCallsCache
    {
        public struct DialogCacheItems { }
    }
}
public struct CDumpContext { }
public struct CEvleVioApp { }
public struct CGdiObject { }
public struct CGridControlColumnFlags { }
public struct CNOI_BaseRefCount { }
public struct CNOI_BasisPointSymbol2D { }
public struct CN_AttribSet { }
public struct CObject { }
public struct CPair { }
/// <summary>
/// MFC's CRect derives from the Win32 RECT and holds its four 32-bit coordinates in 16 bytes. This
/// stub has no fields, so a size or field offset taken from it differs from the real class.
/// </summary>
public struct CRect { }
public struct CSingleLock { }
/// <summary>
/// MFC's CSize derives from the Win32 SIZE and holds two 32-bit values, cx and cy. This stub is
/// empty and has neither.
/// </summary>
public struct CSize { }
public struct CSyncObject { }
public struct CUniDataViewControl { }
public unsafe struct CWPFDialogsManager
{
    public bool hqw;
    public WindowHandle* hqx;
    public int hqy;
    public struct CWPFDialogsManagerCallbacking { }
}
public struct CWPFToolbarManager { }
public struct CWinApp { }
public struct CWnd { }
public struct CXTPImageManagerIcon { }
public struct CXTPTypeId { }
public struct CadData { }
public struct ContextMenu_t { }
public struct DialogControllerDataWrapper { }
public struct DialogFrameworkFunctionArgs { }
public struct DialogGcHandle { }
public struct DialogNativeController { }
public struct DialogStrategyForNativeController { }
public struct DlgBlockBase { }
public struct DlgItemBlockHolder { }
public struct DlgItemHolder { }
public struct FPUControlScopedBypass { }
public struct FlagRecord { }
public struct FocusDistributorAccessor { }
public struct FontComboLogic { }
public struct FontSelectorHandle { }
public struct ForwardedMessageHandle { }
public struct HBITMAP__ { }
public struct HICON__ { }
public struct HKEY__ { }
public struct HMENU__ { }
public struct HwndHostingHelperWnd { }
public struct IDialogControllerData { }
public struct IDialogDraw { }
public struct IDialogFrameworkReturnValue { }
public struct IDialogNativeControllerStrategy { }
public struct IDormerioWpfDialogNativeController
{
    public enum ShowModalResult_t { }
}
public struct IElsatraMaskeWpfWindowFactory { }
public struct ILayerFunc { }
public struct IMenuAction { }
public struct INativeHandlerForWpfICommand { }
public struct INemPalette { }
public struct INemPaletteConfiguration { }
public struct IScopedDisableWindowImpl { }
public struct IStwExport { }
public struct IUniDataViewControlListener { }
public struct ImageManagerSlot { }
public struct InputEventDataVec { }
public struct KeyRef { }
public struct KeyboardSiteHandle { }
public struct ListRecord { }
public struct Mask_Button_Text_t { }
public struct MessageMap { }
public struct ModelElementID { }
public struct N_HashValue { }
public struct NativeBlock24A { }
public struct NativeBlock24B { }
public struct NativeBlock24C { }
public struct NativeBlock24D { }
public struct NativeBlock24E { }
public struct NativeBlock24F { }
public struct NativeBlock24G { }
public struct NativeBlock24H { }
public struct NativeBlock24I { }
public struct NativeBlock24J { }
public struct NativeBlock24K { }
public struct NativeBlock24L { }
public struct NativeBlock24M { }
public struct NativeHandle8C { }
public struct NativeRecord056 { }
public struct NativeRecord059 { }
public struct NativeRecord070 { }
public struct NativeRecord090 { }
public struct NativeRecord091 { }
public struct NativeRecord096 { }
public struct NativeRecord106 { }
public struct NativeRecord107 { }
public struct NativeRecord118 { }
public struct NativeValue { }
public struct NodeBaseC { }
public struct NodeBlock { }
public struct NodeCursor { }
public struct NodeHeadA { }
public struct NodeHeadB { }
public struct NodeHeadC { }
public struct NodeListPair { }
public struct NodeRecord { }
public struct NodeSlot { }
public struct NodeWrapper { }
public struct NotifyHandle { }
public struct PaletteForWPFContent { }
public struct PaletteGcHandle { }
public struct PaletteKeyRegistrationAccessor { }
public struct PaletteStrategyForNativeController { }
public struct REDRAWFUNCTION { }
public struct RefCountedArray { }
public struct RefCountedBuffer { }
public struct RefCountedPointer { }
public struct RefCountedStorage { }
public struct ResourceBuffer { }
public struct SELECTBITMAP_t { }
public struct SELECTSURFACE_t { }
public struct ScopedDisableWindowImpl { }
public struct SelectorHandle { }
public struct SizedBlock04 { }
public struct SizedBlock22 { }
public struct SizedBlock32 { }
public struct SizedBlock37 { }
public struct SizedBlock40 { }
public struct SizedBlock66 { }
public struct SizedBlock92 { }
public struct SizedBlock95 { }
public struct StOldDialogCallbackHelper { }
public struct StdLayout08 { }
public struct StdLayout19 { }
public struct StdLayout20 { }
public struct StdLayout47 { }
public struct StdLayout61 { }
public struct StdLayout67 { }
public struct StdLayout68 { }
public struct SuppressLangDllErrorMessages { }
public struct TupleFirst { }
public struct TupleSecond { }
public struct UniDataViewControlAccessor { }
public struct UniDataViewControlHelper { }
public struct ValueBase { }
public struct WindowGcHandle { }
public struct WindowHandle { }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)] public struct WpfDialogID { }
public struct WpfDialogNativeControllerOptions
{
    public enum ShowOptions_t { }
}
/// <summary>
/// The Windows GUID is 16 bytes: a 32-bit Data1, two 16-bit fields and an 8-byte array. This stub
/// has no fields, so it carries no identifier and its size is not 16 bytes.
/// </summary>
public struct _GUID { }
public struct _Iterator_base0 { }
/// <summary>
/// The Windows critical section structure holds a debug-info pointer, a lock count, a recursion
/// count, the owning thread, a semaphore handle and a spin count. This stub holds none of them.
/// </summary>
public struct _RTL_CRITICAL_SECTION { }
public struct _Ref_count_base { }
public struct _iobuf { }
public struct _variant_t { }
public struct adb { }
public struct ari { }
public struct auf { }
public struct bim { }
public struct cjg { }
public struct cjh { }
public struct cjk { }
public struct cjl { }
public struct cjm { }
public struct cjn { }
public struct cjp { }
public struct cjq { }
public struct cjr { }
public struct cjv { }
public struct cjw { }
public struct cjx { }
public struct cjy { }
public struct cjz { }
public struct ckb { }
public struct cke { }
public struct ckf { }
public struct clf { }
public struct clg { }
public struct clj { }
public struct csg { }
public struct csl { }
public struct did { }
public struct dif { }
public struct dig { }
public struct dih { }
public struct dii { }
public struct dij { }
public struct path { }
public struct rh { }
public struct stl_type_index { }
/// <summary>
/// The Win32 MSG holds a window handle, a message number, wParam, lParam, a time and a cursor
/// point. This empty stub carries none of them.
/// </summary>
public struct tagMSG { }
/// <summary>
/// The Win32 RECT holds left, top, right and bottom as 32-bit integers, 16 bytes in all. This stub
/// has no fields and takes 1 byte.
/// </summary>
public struct tagRECT { }
/// <summary>
/// The COM VARIANT holds a type tag and a value union. This stub has neither, so no value type or
/// payload can be read from it.
/// </summary>
public struct tagVARIANT { }
public struct type_info { }

namespace ATL
{
    public struct CAtlReleaseManagedClassFactories { }
    public struct CAtlStringMgr { }
    /// <summary>
    /// ATL's CComBSTR holds a BSTR pointer and frees that string when destroyed. This stub holds no
    /// pointer and frees nothing.
    /// </summary>
    public struct CComBSTR { }
    public struct CComCriticalSection { }
    public struct CComVariant { }
    public struct CFileTimeSpan { }
    public struct CHandle { }
    public struct CNilStringData { }
    /// <summary>
    /// ATL's CTime wraps a 64-bit time value. This stub holds no time at all.
    /// </summary>
    public struct CTime { }
    public struct HandleSlot { }
    public struct IAtlStringMgr { }
    public struct NativeLock { }
    public struct TraceCategory01 { }
    public struct TraceCategory02 { }
    public struct TraceCategory03 { }
    public struct TraceCategory04 { }
    public struct TraceCategory05 { }
    public struct TraceCategory06 { }
    public struct TraceCategory07 { }
    public struct TraceCategory08 { }
    public struct TraceCategory09 { }
    public struct TraceCategory10 { }
    public struct TraceCategory11 { }
    public struct TraceCategory12 { }
    public struct TraceCategory13 { }
    public struct TraceCategory14 { }
    public struct TraceCategory15 { }
    public struct TraceCategory16 { }
    public struct TraceCategory17 { }
    public struct TraceCategory18 { }
    public struct TraceCategory19 { }
    public struct TraceCategory20 { }
    public struct TraceCategory21 { }
    public struct TraceCategory22 { }
    public struct TraceCategory23 { }
    public struct bix { }
}

namespace ATL.ATLImplementationDetails
{
    public struct CAtlStringMgrStaticInitializer { }
}

namespace ATL.CComTypeInfoHolder
{
    public struct stringdispid { }
}

namespace CrtImplementationDetails
{
    public struct __clr_placement_new_t { }
}

namespace Dormerio.DataGeneral.ArrayLocking
{
    public struct ArrayReadWriteAndMenuBarUnlockGuard { }
    public struct cdf { }
    public struct cra { }
}

namespace Dormerio.Diagnostic
{
    public struct DumpStream { }
    public struct ExceptionContext { }
}

namespace Dormerio.Formatter
{
    public struct DimensionSettings { }
}

namespace Dormerio.Geometry
{
    public struct Angle { }
    public struct Line3D { }
    public struct Point2D { }
    public struct Point3D { }
    public struct Vector3D { }
}

namespace Dormerio.UtilityGeneral
{
    public struct WStringStream { }
}

namespace Functors
{
    public struct FunctorHandle { }
    public struct GuiNativeHandle { }
}

namespace Gdiplus
{
    public struct GpPath { }
    public struct GraphicsPath { }
}

namespace NativeCallForwarders
{
    public struct FontComboGUIAdapter { }
}

namespace Palettes
{
    public struct BasePaletteCallback { }
    public struct CamerasPaletteCallback { }
    public struct ClippingPathPaletteCallback { }
    public struct FormatVSPalette_Base_Callback { }
    public struct GenerateVSPalette_Base_Callback { }
    public struct GridPropertiesPaletteCallback { }
    public struct LabelingPalette_Callback { }
    public struct MarkNumberingPaletteCallback { }
    public struct PaletteCallback { }
    public struct SkeletonColumnPaletteCallback { }
    public struct SkeletonGridPaletteCallback { }
    public struct SkeletonPortalFramePaletteCallback { }
    public struct SkeletonTwoEndPointElementPaletteCallback { }
    public struct TextParametersPalette_Base_Callback { }
}

namespace PlacementTraitsAn
{
    public struct __clr_placement_new_t { }
}

namespace PlacementTraitsBi
{
    public struct __clr_placement_new_t { }
}

namespace PlacementTraitsBm
{
    public struct __clr_placement_new_t { }
}

namespace PlacementTraitsBn
{
    public struct __clr_placement_new_t { }
}

namespace PlacementTraitsBs
{
    public struct __clr_placement_new_t { }
}

namespace PlacementTraitsCq
{
    public struct __clr_placement_new_t { }
}

namespace PlacementTraitsW
{
    public struct __clr_placement_new_t { }
}

namespace SectionSelection
{
    public struct ISectionSelection { }
}

namespace ViewFrames
{
    public struct IVFrame { }
    public struct IVFrameZoomStackWrapper { }
}

namespace ae
{
    public struct __clr_placement_new_t { }
}

namespace ai
{
    public struct __clr_placement_new_t { }
}

namespace al
{
    public struct __clr_placement_new_t { }
}

namespace bc
{
    public struct __clr_placement_new_t { }
}

namespace bh
{
    public struct __clr_placement_new_t { }
}

namespace bl
{
    public struct __clr_placement_new_t { }
}

namespace boost
{
    public struct AnyPointerSource { }
    public struct CharHolder { }
    public struct ConstCharHolder { }
    public struct IntHolder { }
    public struct any { }
    public struct bfh
    {
        public struct clear_type { }
    }
    public struct bfx { }
    public struct cqq { }
    public struct cse { }
    public struct dnt { }
    public struct function_base { }
}

namespace boost.detail
{
    public struct CountedImpl1 { }
    public struct CountedImpl2 { }
    public struct shared_count { }
    public struct sp_any_pointer { }
    public struct sp_counted_base { }
}

namespace boost.detail.function
{
    public struct bky { }
    public struct function_buffer { }
    public struct function_obj_tag { }
    public enum functor_manager_operation_type { }
}

namespace boost.exception_detail
{
    public struct CloneBaseHolder { }
    public struct ErrorInfoContainerPtr { }
    public struct ExceptionBaseHolder { }
    public struct error_info_base { }
    public struct error_info_container { }
    public struct type_info_ { }
}

namespace boost.multi_index.detail
{
    public struct scope_guard_impl_base { }
    public struct unbounded_helper { }
}

namespace boost.optional_detail
{
    public struct csf { }
}

namespace boost.optional_ns
{
    public struct in_place_init_if_t
    {
        public struct init_tag { }
    }
    public struct in_place_init_t
    {
        public struct init_tag { }
    }
}

namespace boost.tuples
{
    public struct ControllerHolderBnx { }
    public struct GuidHolderBnu { }
    public struct IntHolderBnz { }
    public struct IntHolderBoa { }
    public struct IntHolderBob { }
    public struct IntHolderBoc { }
    public struct TupleLayout05 { }
    public struct TupleLayout25 { }
    public struct TupleLayout28 { }
    public struct TupleLayout29 { }
    public struct TupleLayout30 { }
    public struct TupleLayout32 { }
    public struct TupleLayout51 { }
    public struct TupleLayout54 { }
    public struct TupleLayout55 { }
    public struct TupleLayout56 { }
    public struct TupleLayout57 { }
    public struct TupleLayout58 { }
    public struct TupleLayout59 { }
    public struct TupleLayout60 { }
    public struct TupleLayout61 { }
    public struct bod { }
    public struct boe { }
    public struct bve { }
    public struct ckh { }
    public struct cki { }
    public struct ckj { }
    public struct ckk { }
    public struct ckl { }
    public struct ckm { }
    public struct ckn { }
    public struct cko { }
    public struct ckp { }
    public struct ckq { }
    public struct ckr { }
    public struct cks { }
    public struct ckt { }
    public struct cku { }
    public struct ckv { }
    public struct ckw { }
    public struct ckx { }
    public struct cky { }
    public struct ckz { }
    public struct cla { }
    public struct clb { }
    public struct clc { }
    public struct cln { }
    public struct clz { }
    public struct null_type { }
}

namespace bq
{
    public struct __clr_placement_new_t { }
}

namespace bt
{
    public struct __clr_placement_new_t { }
}

namespace ce
{
    public struct __clr_placement_new_t { }
}

namespace cj
{
    public struct __clr_placement_new_t { }
}

namespace db
{
    public struct __clr_placement_new_t { }
}

namespace de.__l2
{
    public struct cir { }
}

namespace df.__l2
{
    public struct cii { }
}

namespace dg.__l2
{
    public struct cik { }
}

namespace dh.__l2
{
    public struct chf { }
}

namespace di.__l2
{
    public struct cih { }
}

namespace dj.__l2
{
    public struct che { }
}

namespace dk.__l2
{
    public struct ciz { }
}

namespace dl.__l2
{
    public struct djj { }
}

namespace dm.__l2
{
    public struct chr { }
}

namespace dn.__l2
{
    public struct cht { }
}

namespace dq.__l2
{
    public struct chv { }
}

namespace dr.__l2
{
    public struct chz { }
}

namespace ds.__l2
{
    public struct chx { }
}

namespace dt.__l2
{
    public struct chp { }
}

namespace du.__l2
{
    public struct cib { }
}

namespace dv.__l2
{
    public struct cid { }
}

namespace dw.__l2
{
    public struct cil { }
}

namespace dz.__l2
{
    public struct cin { }
}

namespace ea.__l2
{
    public struct cja { }
}

namespace eb.__l2
{
    public struct cjb { }
}

namespace ec.__l2
{
    public struct cif { }
}

namespace ed.__l2
{
    public struct chh { }
}

namespace ee.__l2
{
    public struct cip { }
}

namespace ef.__l2
{
    public struct cij { }
}

namespace eg.__l2
{
    public struct cgy { }
}

namespace eh.__l2
{
    public struct cgs { }
}

namespace ei.__l2
{
    public struct cgu { }
}

namespace ej.__l2
{
    public struct cgw { }
}

namespace ek.__l2
{
    public struct cha { }
}

namespace el.__l2
{
    public struct chc { }
}

namespace em.__l2
{
    public struct cgq { }
}

namespace q.__l5
{
    public struct cgo { }
}

namespace std2
{
    public struct ActionHandle { }
    public struct ActionHandleSource { }
    public struct ActionHandleTarget { }
    public struct ActionSourceA { }
    public struct ActionSourceC { }
    public struct AllocatorBki { }
    public struct AllocatorBkj { }
    public struct AllocatorBkl { }
    public struct AllocatorBko { }
    public struct AssignOperand { }
    public struct BaiBuffer { }
    public struct BbmHandle { }
    public struct BbnHandle { }
    public struct BinderHolder { }
    public struct BinderPointerHolder { }
    public struct BinderSlot { }
    public struct BksAllocator { }
    public struct BlockBjj { }
    public struct BlockBjl { }
    public struct BlockBjn { }
    public struct BlockBjq { }
    public struct BmhHandle { }
    public struct BmiHandle { }
    public struct BorHandle { }
    public struct BosHandle { }
    public struct CczHandle { }
    public struct CharAllocator { }
    public struct CharStream { }
    public struct ConstructTag { }
    public struct CzqHandle { }
    public struct DereferencedValue { }
    public struct DfbTuple { }
    public struct DfcBuffer { }
    public struct DfjBlock { }
    public struct DisposableBase { }
    public struct DlgItemRef { }
    public struct DlgTemplateIterator { }
    public struct DlgTemplateSlot { }
    public struct ForwardedRecord { }
    public struct FunctorCastSource { }
    public struct InitDataSlot { }
    public struct InitDataSlotAlt { }
    public struct ItemRef { }
    public struct IteratorApx { }
    public struct IteratorArj { }
    public struct IteratorArk { }
    public struct IteratorArl { }
    public struct IteratorArm { }
    public struct IteratorArn { }
    public struct IteratorAro { }
    public struct IteratorArp { }
    public struct IteratorArq { }
    public struct IteratorArr { }
    public struct IteratorArs { }
    public struct IteratorArt { }
    public struct IteratorAtn { }
    public struct IteratorAtt { }
    public struct IteratorAtu { }
    public struct IteratorAtv { }
    public struct IteratorAtw { }
    public struct IteratorAtx { }
    public struct IteratorAty { }
    public struct IteratorAtz { }
    public struct IteratorAua { }
    public struct IteratorAub { }
    public struct IteratorAuc { }
    public struct IteratorAud { }
    public struct IteratorSource { }
    public struct KeyShortcutCallback { }
    public struct ListAllocator { }
    public struct ListBase { }
    public struct ListContainer { }
    public struct ListIterator { }
    public struct ListIteratorRef { }
    public struct ListLink { }
    public struct ListNodeHandle { }
    public struct NarrowStringPair { }
    public struct NarrowStringValue
    {
        public struct _Bxty { }
    }
    public struct NativeBase { }
    public struct NativeBuffer { }
    public struct NativeRecord001 { }
    public struct NativeRecord007 { }
    public struct NativeRecord025 { }
    public struct NativeRecord026 { }
    public struct NativeRecord029 { }
    public struct NativeRecord048 { }
    public struct NativeRecord055 { }
    public struct NativeRecord060 { }
    public struct NativeRecord063 { }
    public struct NativeRecord064 { }
    public struct NativeRecord065 { }
    public struct NativeRecord066 { }
    public struct NativeRecord067 { }
    public struct NativeRecord068 { }
    public struct NativeRecord069 { }
    public struct NativeRecord071 { }
    public struct NativeRecord072 { }
    public struct NativeRecord073 { }
    public struct NativeRecord074 { }
    public struct NativeRecord075 { }
    public struct NativeRecord076 { }
    public struct NativeRecord077 { }
    public struct NativeRecord078 { }
    public struct NativeRecord079 { }
    public struct NativeRecord080 { }
    public struct NativeRecord088 { }
    public struct NativeRecord092 { }
    public struct NativeRecord093 { }
    public struct NativeRecord097 { }
    public struct NativeRecord099 { }
    public struct NativeRecord101 { }
    public struct NativeRecord104 { }
    public struct NativeRecord105 { }
    public struct NativeRecord111 { }
    public struct NativeRecord117 { }
    public struct NativeRecord120 { }
    public struct NativeRecord121 { }
    public struct NativeRecord124 { }
    public struct NativeRecord125 { }
    public struct NativeRecord126 { }
    public struct NativeRecord128 { }
    public struct NodeAllocator { }
    public struct NodeArrayPtr { }
    public struct NodeAvg { }
    public struct NodeAvi { }
    public struct NodeBkm { }
    public struct NodeHandle { }
    public struct NodeIterator { }
    public struct NodeIterator2 { }
    public struct NodeLink { }
    public struct NodeRef { }
    public struct PairBase { }
    public struct PiHandle { }
    public struct PointerBkdBox { }
    public struct PointerValueBox { }
    public struct PointerVector { }
    public struct PointerVectorBase { }
    public struct ProxyBok { }
    public struct SequenceBase { }
    public struct ShortAllocator { }
    public struct ShortBuffer { }
    public struct SizeBin { }
    public struct SizeBio { }
    public struct SizeBip { }
    public struct SizeBis { }
    public struct SizeBiu { }
    public struct SizedBlock01 { }
    public struct SizedBlock02 { }
    public struct SizedBlock06 { }
    public struct SizedBlock103 { }
    public struct SizedBlock116 { }
    public struct SizedBlock17 { }
    public struct SizedBlock26 { }
    public struct SizedBlock33 { }
    public struct SizedBlock41 { }
    public struct SizedBlock42 { }
    public struct SizedBlock57 { }
    public struct SizedBlock64 { }
    public struct SizedBlock65 { }
    public struct SizedBlock67 { }
    public struct SizedBlock74 { }
    public struct SizedBlock75 { }
    public struct SizedBlock76 { }
    public struct SizedBlock80 { }
    public struct SizedBlock99 { }
    public struct StdLayout64 { }
    public struct StreamBase { }
    public struct StwExportSourceA { }
    public struct StwExportSourceB { }
    public struct TagPointerBox { }
    public struct TagTypeOne { }
    public struct TagTypeThree { }
    public struct TagTypeTwo { }
    public struct TemplateIterator { }
    public struct TemplateNodeIterator { }
    public struct TransferAllocator { }
    public struct TransferIterator { }
    public struct TransferNodeIterator { }
    public struct TreeBase { }
    public struct TreeContainer { }
    public struct TreeLink { }
    public struct TreeNodeBase { }
    public struct TreeNodeHead { }
    public struct TreeRoot { }
    public struct TupleBeh { }
    public struct TupleBnh { }
    public struct TupleBnj { }
    public struct TupleBnk { }
    public struct TupleBnl { }
    public struct TupleBnm { }
    public struct TupleBnn { }
    public struct TupleBno { }
    public struct TupleBnp { }
    public struct TupleBnq { }
    public struct TupleBnr { }
    public struct TupleBns { }
    public struct TupleBnt { }
    public struct TupleSource { }
    public struct ValueAsz { }
    public struct ValueHolder { }
    public struct ValueRef { }
    public struct WideCharAllocator { }
    public struct WideStringValue
    {
        public struct _Bxty { }
    }
    public struct ZeroTagBka { }
    public struct _Container_base0 { }
    public struct _Container_base12 { }
    public struct _Container_proxy { }
    public struct _Exact_args_t { }
    public struct _Fake_allocator { }
    public struct _Fake_proxy_ptr_impl { }
    public struct _Iterator_base12 { }
    public struct _Loop_vals_t { }
    [System.Flags] public enum _Node_flags { }
    /// <summary>
    /// In the MSVC regex library, _N_end is the last of many node kinds and not zero. Here it is
    /// the only member and equals 0, so any numeric comparison with it gives other results than the
    /// real enum would.
    /// </summary>
    public enum _Node_type { _N_end }
    public struct _Nontrivial_dummy_type { }
    public struct _Root_node { }
    public struct _Stop_state { }
    public struct _Zero_then_variadic_args_t { }
    public struct abj { }
    public struct abv { }
    public struct ack { }
    public struct acn { }
    public struct apr { }
    public struct ary { }
    public struct ase { }
    public struct aui { }
    public struct auo { }
    public struct auq { }
    public struct aus { }
    public struct auu { }
    public struct auw { }
    public struct auy { }
    public struct ava { }
    public struct avc { }
    public struct ave { }
    public struct ayf { }
    public struct ayi { }
    public struct ayj { }
    public struct azk { }
    public struct azl { }
    public struct azm { }
    public struct azn { }
    public struct azo { }
    public struct azp { }
    public struct azq { }
    public struct azr { }
    public struct azs { }
    public struct azt { }
    public struct azu { }
    public struct bbc { }
    public struct bcc { }
    public struct bdk { }
    public struct bel { }
    public struct ben { }
    public struct bep { }
    public struct ber { }
    public struct bet { }
    public struct bev { }
    public struct bex { }
    public struct bez { }
    public struct bfb { }
    public struct bfd { }
    public struct bff { }
    public struct bfj { }
    public struct bfr { }
    public struct bft { }
    public struct bfv { }
    public struct bfz { }
    public struct bga { }
    public struct bhi { }
    public struct bir { }
    public struct bjb { }
    public struct bjk { }
    public struct bjm { }
    public struct bjo { }
    public struct bjr { }
    public struct bjs { }
    public struct bkb { }
    public struct bke { }
    public struct bkn { }
    public struct bkq { }
    public struct bmb { }
    public struct bsf { }
    public struct bsj { }
    public struct bsm { }
    public struct bub { }
    public struct caf { }
    public struct cgn { }
    public struct cjs { }
    public struct cjt { }
    public struct cka { }
    public struct cmi { }
    public struct csd { }
    public struct csh { }
    public struct csi { }
    public struct csk { }
    public struct cso { }
    public struct csp { }
    public struct csr { }
    public struct csy { }
    public struct csz { }
    public struct ctg { }
    public struct cth { }
    public struct cti { }
    public struct ctj { }
    public struct ctl { }
    public struct ctm { }
    public struct ctr { }
    public struct dia { }
    public struct dib { }
    public struct dic { }
    public struct die { }
    public struct dik { }
    public struct dil { }
    public struct dim { }
    public struct dio { }
    public struct diq { }
    public struct djc { }
    public struct djd { }
    public struct dje { }
    public struct djk { }
    public struct djl { }
    public struct dkq { }
    public struct dtl { }
    public struct dtp
    {
        public struct _Clear_guard { }
    }
    public struct dtt { }
    public struct dtu { }
    public struct dui { }
    public struct duk { }
    public struct dut { }
    public struct duu { }
    public struct duy { }
    public struct duz { }
    public struct dvi { }
    public struct dvj { }
    public struct dvp { }
    public struct dvs { }
    public struct dvt { }
    public struct dwa { }
    public struct dwb { }
    public struct dwc { }
    public struct exception { }
    public struct exception_ptr { }
    public struct ios_base { }
    public struct kt { }
    public struct lk { }
    public enum memory_order { relaxed }
    public struct piecewise_construct_t { }
    public struct pl { }
    public struct rj { }
    public struct rl { }
    public struct sd { }
    public struct se { }
    public struct sf { }
    public struct st { }
    public struct stop_token { }
    public struct vd { }
    public struct wv { }
    public struct ww { }
    public struct wz { }
    public struct xa { }
    public struct xb { }
    public struct xp { }
    public struct xy { }
    public struct yh { }
    public struct yi { }
}

namespace std2.ctd
{
    public struct _Grp_t { }
}

namespace std2.regex_constants
{
    /// <summary>
    /// The standard regex_constants enums define named error codes and flags, such as error_paren
    /// and icase. These three stubs define none, so only zero or a cast number can stand for a
    /// value of them.
    /// </summary>
    public enum error_type { }
    [System.Flags] public enum match_flag_type { }
    [System.Flags] public enum syntax_option_type { }
}

// Namespaces named only by using directives.
namespace boost.typeindex { }
namespace std2.filesystem { }
namespace EvleVio.WPFDialogFramework { }
