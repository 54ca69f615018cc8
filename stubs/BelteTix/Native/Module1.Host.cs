// Stand-ins for the native half of the C++/CLI module: the functions that the Module1 pieces and the pointer code
// call and that the CAD host's C++ layer, the C++ runtime, MFC/ATL or Win32 supplied. Win32 and COM functions are
// real imports; native memory goes to the shared NativeHeap; the C++ runtime helpers that can be written out are.
// The host's own functions (obfuscated names, STL/ATL node helpers, unit and dialog services) have plain bodies:
// no host is loaded, so they do nothing and report "nothing there" (null, 0, false), or hand back the object they
// were given where the C++ function returns it; a few keep what they are given so that it reads back.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Media;

internal partial class Module1
{
    // Module globals of the native module (Module1.Native.cs, Module1.ControlCollectors.cs).
    internal static unsafe WindowHandle* hwndCNemMaskeWpfWindow;
    internal static unsafe WindowHandle* DialogFramework_hDormerioMainWnd;
    internal static int DialogFramework_DormerioGUIThreadId;
    internal static bool DialogFramework_IsInitializedForApplTest;
    internal static unsafe char* uws;
    internal static uint uwq;

    private static readonly Dictionary<string, int> DebugIntValues = new Dictionary<string, int>();
    private static readonly Dictionary<(IntPtr, string), object> ControllerDataValues = new Dictionary<(IntPtr, string), object>();
    private static readonly Dictionary<(IntPtr, uint), IntPtr> ImageManagerSlots = new Dictionary<(IntPtr, uint), IntPtr>();
    private static int PreviewViewType;
    private static int PreviewProjection;

    private static unsafe bool StoreDataValue(DialogNativeController* self, char* dataId, object value)
    {
        ControllerDataValues[((IntPtr)self, new string(dataId))] = value;
        return true;
    }

    // Module exit functions registered through _atexit_m; the native statics they tore down do not exist here.
    internal static void DestroyStringManagerStatics() { }
    internal static void ReleaseCacheAtExit() { }
    internal static void aksj() { }

    // Number check of the host's sequence ("Ablauf") table: no table here, so every text is accepted.
    internal static IntPtr aksk() => IntPtr.Zero;
    internal static int aksu(IntPtr table, int ablauf, string text) => 1;

    // Host switch for extra debug output (0 = off).
    internal static int DebugOutputEnabled;

    // ---- Native heap and the C++ runtime (operator new/delete, CRT, MFC/STL error raising, container memory) ----
    internal static void aaad() => throw new OutOfMemoryException();
    internal static unsafe void* aaop(ulong size) => NativeHeap.Alloc(size);
    internal static unsafe void abgu(NodeBlock* allocator, std2.NodeArrayPtr* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void abkl(std2.NodeAllocator* allocator, NodeRecord* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void abkq(std2.ListAllocator* allocator, ListRecord* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adhi(std2.BmhHandle* allocator, std2.BorHandle* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adhj(std2.BmiHandle* allocator, std2.BosHandle* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adis(std2.IteratorAtt* allocator, std2.auo* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adix(std2.IteratorAtu* allocator, std2.auq* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adjc(std2.IteratorAtv* allocator, std2.aus* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adjj(std2.IteratorAtw* allocator, std2.auu* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adjo(std2.IteratorAtx* allocator, std2.auw* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adjt(std2.IteratorAty* allocator, std2.auy* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adjy(std2.IteratorAtz* allocator, std2.ava* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adkd(std2.IteratorAua* allocator, std2.avc* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adki(std2.IteratorAub* allocator, std2.ave* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adkn(std2.IteratorAuc* allocator, std2.NodeAvg* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adks(std2.IteratorAud* allocator, std2.NodeAvi* block, ulong count) => NativeHeap.Free(block);
    internal static unsafe void adla(std2.bkq* allocator, std2.bjr* block, ulong count) => NativeHeap.Free(block);
    /// <summary>
    /// MFC throws a CArchiveException that keeps both the cause and the archive name. Here the
    /// cause only becomes the HResult of an IOException, and fileName is dropped.
    /// </summary>
    internal static unsafe void AfxThrowArchiveException(int cause, char* fileName) => throw new System.IO.IOException(null, cause);
    /// <summary>
    /// MFC throws a CInvalidArgException here; this throws a managed ArgumentException with no
    /// message instead.
    /// </summary>
    internal static void AfxThrowInvalidArgException() => throw new ArgumentException();
    /// <summary>
    /// MFC throws a CMemoryException here; this throws OutOfMemoryException instead.
    /// </summary>
    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();
    /// <summary>
    /// MFC throws a COleException whose m_sc is sc; here sc becomes the HResult of a COMException
    /// instead.
    /// </summary>
    internal static void AfxThrowOleException(int sc) => throw new COMException(null, sc);
    internal static unsafe void aimq(std2.cka* allocator, std2.cjs* block, ulong count) => NativeHeap.Free(block);
    internal static void ajhw() => throw new ArgumentOutOfRangeException();
    internal static void ajnk() => throw new ArgumentOutOfRangeException();
    internal static unsafe int akqz(void* destination, ulong destinationSize, void* source, ulong count)
    {
        if (count > destinationSize)
        {
            return 34;
        }
        Buffer.MemoryCopy(source, destination, destinationSize, count);
        return 0;
    }
    internal static void alju() => throw new ArgumentOutOfRangeException();
    internal static unsafe int* alkp(int* first, ulong count, int* destination)
    {
        Buffer.MemoryCopy(first, destination, count * 4, count * 4);
        return destination + count;
    }
    internal static unsafe long* allj(ImageManagerSlot* map, uint key)
    {
        if (!ImageManagerSlots.TryGetValue(((IntPtr)map, key), out IntPtr slot))
        {
            slot = (IntPtr)NativeHeap.Alloc(8);
            *(long*)slot = 0;
            ImageManagerSlots[((IntPtr)map, key)] = slot;
        }
        return (long*)slot;
    }
    internal static unsafe void* AllocateLargeBlock(ulong size) => NativeHeap.Alloc(size);
    internal static unsafe std2.TreeLink** aluu(std2.TreeLink** first, std2.TreeLink** last, std2.TreeLink** destination)
    {
        ulong bytes = (ulong)((byte*)last - (byte*)first);
        Buffer.MemoryCopy(first, destination, bytes, bytes);
        return (std2.TreeLink**)((byte*)destination + bytes);
    }
    internal static void ampj() => throw new ArgumentOutOfRangeException();
    internal static unsafe void aoav(std2.dui* allocator, std2.duy* block, ulong count) => NativeHeap.Free(block);
    internal static void aoaz() => throw new ArgumentOutOfRangeException();
    internal static unsafe void* aoxi(ulong size) => NativeHeap.Alloc(size);
    /// <summary>
    /// The CRT runs functions registered with _atexit_m in reverse order of registration. Here each
    /// one is added to ProcessExit, whose handlers run in the order they were added, so the
    /// teardown functions run in registration order. Nothing is returned, where the CRT returns a
    /// status.
    /// </summary>
    internal static unsafe void _atexit_m(delegate*<void> function)
    {
        IntPtr address = (IntPtr)function;
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => ((delegate*<void>)address)();
    }
    internal static unsafe void AtomicFetchAdd(std2.NativeRecord001* target, uint value, std2.memory_order order) => Interlocked.Add(ref *(int*)target, (int)value);
    internal static unsafe char* awjz(char* text, char c)
    {
        char* found = null;
        for (char* current = text; ; current++)
        {
            if (*current == c)
            {
                found = current;
            }
            if (*current == 0)
            {
                return found;
            }
        }
    }
    internal static unsafe void ClearAndFreeBbm(std2.BbmHandle* self) => DeallocateBorArray((std2.BmhHandle*)self, (std2.BorHandle*)(*(long*)self));
    /// <summary>
    /// _com_issue_error from the COM support library throws a _com_error holding hr; here the same
    /// hr becomes the HResult of a COMException instead.
    /// </summary>
    internal static void _com_issue_error(int hr) => throw new COMException(null, hr);
    internal static unsafe void DeallocateNodes(std2.xa* allocator, std2.wv* nodes, ulong count) => NativeHeap.Free(nodes);
    internal static unsafe void DeleteCharPointer(void* text) => NativeHeap.Free(text);
    /// <summary>
    /// The CRT's fgetwc reads the next wide character from the stream. This ignores the stream and
    /// always returns 0xFFFF (WEOF), so a read loop sees end of file at once.
    /// </summary>
    internal static unsafe ushort fgetwc(_iobuf* stream) => 0xFFFF;
    /// <summary>
    /// The CRT's fputwc writes c and returns it. This writes nothing and always returns 0xFFFF
    /// (WEOF), which a caller reads as a failed write.
    /// </summary>
    internal static unsafe int fputwc(char c, _iobuf* stream) => 0xFFFF;
    internal static unsafe void free(void* block) => NativeHeap.Free(block);
    internal static unsafe int IsEqualGUID(_GUID* left, _GUID* right) => ((long*)left)[0] == ((long*)right)[0] && ((long*)left)[1] == ((long*)right)[1] ? 1 : 0;
    /// <summary>
    /// Buffer.MemoryCopy copies overlapping ranges correctly, as memmove does. Nothing is returned,
    /// though, where memmove returns the destination.
    /// </summary>
    internal static unsafe void memmove(void* destination, void* source, ulong count) => Buffer.MemoryCopy(source, destination, count, count);
    internal static unsafe void* @new(ulong size) => NativeHeap.Alloc(size);
    internal static unsafe void* __std_find_trivial_4(void* first, void* last, uint value)
    {
        uint* current = (uint*)first;
        while (current != (uint*)last && *current != value)
        {
            current++;
        }
        return current;
    }
    internal static void ThrowBadArrayLength() => throw new OutOfMemoryException();
    internal static void ThrowBadArrayNewLength() => throw new OutOfMemoryException();
    /// <summary>
    /// The CRT's _time64 takes a pointer and also stores the time through it when that pointer is
    /// not null. Here the argument is a plain value and is ignored, so only the return value
    /// carries the seconds since 1970 UTC.
    /// </summary>
    internal static long _time64(long timer) => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    /// <summary>
    /// The CRT's ungetwc pushes c back onto the stream and returns it. This pushes nothing and
    /// always returns 0xFFFF (WEOF), which reads as failure.
    /// </summary>
    internal static unsafe int ungetwc(ushort c, _iobuf* stream) => 0xFFFF;

    // ---- Win32 and COM ----
    [DllImport("kernel32.dll")]
    internal static extern unsafe int CloseHandle(void* handle);
    [DllImport("user32.dll")]
    internal static extern unsafe int CopyRect(tagRECT* destination, tagRECT* source);
    [DllImport("gdi32.dll")]
    internal static extern unsafe void* CreateBitmap(int width, int height, uint planes, uint bitCount, void* bits);
    [DllImport("kernel32.dll")]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section);
    [DllImport("kernel32.dll")]
    internal static extern unsafe int DeleteFileW(char* fileName);
    [DllImport("user32.dll")]
    internal static extern unsafe long DispatchMessageW(tagMSG* msg);
    [DllImport("user32.dll")]
    internal static extern unsafe int EnableWindow(WindowHandle* hWnd, int enable);
    [DllImport("user32.dll")]
    internal static extern unsafe int EqualRect(tagRECT* rect1, tagRECT* rect2);
    [DllImport("kernel32.dll")]
    internal static extern unsafe uint GetLastError();
    [DllImport("user32.dll")]
    internal static extern unsafe int GetMessageW(tagMSG* msg, WindowHandle* hWnd, uint msgFilterMin, uint msgFilterMax);
    [DllImport("gdi32.dll")]
    internal static extern unsafe int GetObjectW(void* gdiObject, int size, void* buffer);
    [DllImport("user32.dll")]
    internal static extern unsafe HMENU__* GetSystemMenu(WindowHandle* hWnd, int revert);
    [DllImport("user32.dll")]
    internal static extern unsafe int GetWindowLongW(WindowHandle* hWnd, int index);
    [DllImport("kernel32.dll")]
    internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* section, uint spinCount, uint flags);
    [DllImport("user32.dll")]
    internal static extern unsafe int InvalidateRect(WindowHandle* hWnd, tagRECT* rect, int erase);
    [DllImport("user32.dll")]
    internal static extern unsafe int IsWindowEnabled(WindowHandle* hWnd);
    [DllImport("user32.dll")]
    internal static extern unsafe int IsWindowVisible(WindowHandle* hWnd);
    [DllImport("user32.dll")]
    internal static extern unsafe int PostMessageW(WindowHandle* hWnd, uint msg, ulong wParam, long lParam);
    [DllImport("user32.dll")]
    internal static extern unsafe uint RegisterWindowMessageW(char* name);
    [DllImport("kernel32.dll")]
    internal static extern unsafe int ReleaseMutex(void* mutex);
    [DllImport("user32.dll")]
    internal static extern unsafe int RemoveMenu(HMENU__* menu, uint position, uint flags);
    [DllImport("user32.dll")]
    internal static extern unsafe long SendMessageW(WindowHandle* hWnd, uint msg, ulong wParam, long lParam);
    [DllImport("kernel32.dll")]
    internal static extern unsafe int SetEvent(void* handle);
    [DllImport("user32.dll")]
    internal static extern unsafe int SetWindowLongW(WindowHandle* hWnd, int index, int newLong);
    [DllImport("user32.dll")]
    internal static extern unsafe int ShowWindow(WindowHandle* hWnd, int cmdShow);
    [DllImport("oleaut32.dll")]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* source, uint length);
    [DllImport("oleaut32.dll")]
    internal static extern unsafe void SysFreeString(char* bstr);
    [DllImport("oleaut32.dll", EntryPoint = "SysFreeString")]
    internal static extern unsafe void SysFreeString(long bstr);
    [DllImport("oleaut32.dll")]
    internal static extern unsafe uint SysStringByteLen(char* bstr);
    [DllImport("user32.dll")]
    internal static extern unsafe int UnionRect(tagRECT* destination, tagRECT* source1, tagRECT* source2);
    [DllImport("oleaut32.dll")]
    internal static extern unsafe int VariantCopy(tagVARIANT* destination, tagVARIANT* source);
    [DllImport("oleaut32.dll")]
    internal static extern unsafe void VariantInit(tagVARIANT* variant);
    [DllImport("kernel32.dll")]
    internal static extern unsafe uint WaitForSingleObject(void* handle, uint milliseconds);

    // ---- Framework start-up and host services (no host loaded: defaults, or kept values that read back) ----
    internal static unsafe void* abty() => null;
    internal static IntPtr abwi(Visual visual) => IntPtr.Zero;
    internal static unsafe void abyx(void* window) { }
    internal static unsafe bool abzx(WpfDialogID* left, WpfDialogID right) => *(long*)left == *(long*)&right && ((int*)left)[2] == ((int*)&right)[2];
    internal static unsafe DialogNativeController* ahiy(DialogNativeController* self, IDormerioWpfDialog dialog, Visual visual, IntPtr hwnd, bool weakOnly)
    {
        *(IntPtr*)((byte*)self + 8) = GCHandle.ToIntPtr(GCHandle.Alloc((object)visual ?? dialog, weakOnly ? GCHandleType.Weak : GCHandleType.Normal));
        return self;
    }
    internal static unsafe bool ahjo(DialogNativeController* self, char* dataId, bool value) => StoreDataValue(self, dataId, value);
    internal static unsafe bool ahjo(DialogNativeController* self, char* dataId, int value) => StoreDataValue(self, dataId, value);
    internal static unsafe bool ahjo(DialogNativeController* self, char* dataId, float value) => StoreDataValue(self, dataId, value);
    internal static unsafe bool ahjo(DialogNativeController* self, char* dataId, double value) => StoreDataValue(self, dataId, value);
    internal static unsafe object ahkv(DialogNativeController* self, char* dataId, bool p2, object fallback) => ControllerDataValues.TryGetValue(((IntPtr)self, new string(dataId)), out object value) ? value : fallback;
    internal static unsafe void aoxb(Dormerio.Formatter.DimensionSettings* settings, Dormerio.Formatter.ResultType resultType, Dormerio.Formatter.LengthUnits lengthUnits, Dormerio.Formatter.AngleUnits angleUnits, Dormerio.Formatter.InclinationUnits inclinationUnits, Dormerio.Formatter.FractionPrecision fractionPrecision, Dormerio.Formatter.DecimalPrecision decimalPrecision, int digits, Dormerio.Formatter.DecimalSeparator decimalSeparator, Dormerio.Formatter.ImperialSeparator imperialSeparator, Dormerio.Formatter.UnitSuffix unitSuffix, int flags) { }
    internal static bool apaq(int unitSystem) => unitSystem == 0;
    internal static int apar() => 0;
    internal static unsafe void apkk(Dormerio.Formatter.DimensionSettings* settings, Dormerio.Formatter.DensityUnits units) { }
    internal static unsafe void apkn(Dormerio.Formatter.DimensionSettings* settings, Dormerio.Formatter.LengthAreatUnits units) { }
    internal static unsafe void apkp(Dormerio.Formatter.DimensionSettings* settings, Dormerio.Formatter.WeightUnits units) { }
    internal static unsafe void apkr(Dormerio.Formatter.DimensionSettings* settings, Dormerio.Formatter.LoadUnits units) { }
    internal static unsafe void apkt(Dormerio.Formatter.DimensionSettings* settings, Dormerio.Formatter.CountPerLengthUnits units) { }
    internal static unsafe void aple(Dormerio.Formatter.DimensionSettings* p0) { }
    internal static unsafe void aplh(Dormerio.Formatter.DimensionSettings* p0) { }
    internal static unsafe void apli(Dormerio.Formatter.DimensionSettings* p0) { }
    internal static unsafe void aplj(Dormerio.Formatter.DimensionSettings* p0) { }
    internal static unsafe void aplk(Dormerio.Formatter.DimensionSettings* p0) { }
    // The host's clamp of a value to [min, max] (each bound checked or not, included or not): a value beyond an
    // included bound becomes the bound; beyond an open bound it stays, as the step inside it is the host's.
    internal static unsafe double apln(double value, bool checkMin, bool minIncluded, double min, bool checkMax, bool maxIncluded, double max, Dormerio.Formatter.DimensionSettings* settings)
    {
        if (checkMin && minIncluded && value < min)
            return min;
        if (checkMax && maxIncluded && value > max)
            return max;
        return value;
    }
    internal static bool CheckRoundingSettings(IntPtr settings) => settings != IntPtr.Zero;
    internal static void DeInitFrameworkProviders() { }
    internal static unsafe void DestroyCadData(CadData* p0) { }
    internal static bool DestroyProgressBar(int id) => false;
    internal static void DummyMethodToInitProviderCLR() { }
    internal static unsafe char* EvleVio_GetPrivateFolderPath_P(int folderId) => null;
    internal static unsafe int getDialogFrameworkDebugIntValue(char* name) => DebugIntValues.TryGetValue(new string(name), out int value) ? value : 0;
    internal static unsafe void* GetDispatcherBridge() => null;
    internal static double GetDpiScale(bool horizontal) => 1.0;
    internal static unsafe Visual GetGuiObjectPresentation(IDormerioWpfDialogNativeController* controller) => controller == null ? null : GCHandle.FromIntPtr(*(IntPtr*)((byte*)controller + 8)).Target as Visual;
    internal static iProjType GetPreviewProjection() => (iProjType)PreviewProjection;
    internal static BelteTix.UniDataViewControl.ViewTypeEnum GetPreviewViewType() => (BelteTix.UniDataViewControl.ViewTypeEnum)PreviewViewType;
    internal static unsafe void* GetProgressbarHwnd() => null;
    internal static IntPtr GetRoundingSettings() => IntPtr.Zero;
    internal static int GetWinIDFromEventID(int eventId) => 0;
    internal static int HoursMinutesSecondsToSeconds(int hours, int minutes, int seconds) => hours * 3600 + minutes * 60 + seconds;
    internal static double HoursMinutesToDoubleTime(int hours, int minutes) => hours + minutes / 60.0;
    internal static void InitFrameworkProviders() { }
    internal static void InitNativeModule() { }
    internal static unsafe int isDialogFrameworkDebugIntValueCreated(char* name) => DebugIntValues.ContainsKey(new string(name)) ? 1 : 0;
    internal static bool IsWeltatorVersion() => false;
    internal static unsafe void ResetActiveWpfDialog(void* bridge) { }
    internal static unsafe void SetActiveWpfDialog(void* bridge, BelteTix.DormerioDialog dialog) { }
    internal static unsafe void setDialogFrameworkDebugIntValue(char* name, int value) => DebugIntValues[new string(name)] = value;
    internal static void SetPreviewProjection(int projection) => PreviewProjection = projection;
    internal static void SetPreviewViewType(int viewType) => PreviewViewType = viewType;

    // ---- Host C++ functions and STL/ATL/MFC helpers of the native side: plain bodies ----
    internal static unsafe void aaew(std2.DereferencedValue* p0) { }
    internal static unsafe std2.DereferencedValue* aasl(std2.DereferencedValue* p0, std2.DereferencedValue* p1) => p0;
    internal static unsafe void aauj(ALLWIN_DlgItemTemplate* p0) { }
    internal static unsafe ALLWIN_DlgItemTemplate* aauk(ALLWIN_DlgItemTemplate* p0, ALLWIN_DlgItemTemplate* p1) { *p0 = *p1; return p0; }
    internal static unsafe void abcg(std2.TreeNodeBase* p0) { }
    internal static unsafe void abch(std2.TreeNodeHead* p0) { }
    internal static unsafe void abci(std2.NativeBase* p0) { }
    internal static unsafe long abfn(std2.NodeAllocator* p0) => 0;
    internal static unsafe long abfo(std2.ListAllocator* p0) => 0;
    internal static unsafe void abhd(StdLayout67* p0) { }
    internal static unsafe void abhe(StdLayout61* p0) { }
    internal static unsafe void abms(std2.ValueHolder* p0, std2.piecewise_construct_t* p1, TupleFirst* p2, std2.ConstructTag* p3) { }
    internal static unsafe void abmv(std2.ValueRef* p0, std2.piecewise_construct_t* p1, TupleSecond* p2, std2.ConstructTag* p3) { }
    internal static unsafe void abmy(std2.DlgItemRef* p0, std2.DlgItemRef* p1) { }
    internal static unsafe void abop(std2.DereferencedValue* p0, ulong p1) { }
    internal static unsafe void ackp(boost.bfx* p0) { }
    internal static unsafe void acnc(std2.IteratorArj* p0) { }
    internal static unsafe void acne(std2.IteratorArk* p0) { }
    internal static unsafe void acng(std2.IteratorArl* p0) { }
    internal static unsafe void acni(std2.IteratorArm* p0) { }
    internal static unsafe void acnk(std2.IteratorArn* p0) { }
    internal static unsafe void acnm(std2.IteratorAro* p0) { }
    internal static unsafe void acno(std2.IteratorArp* p0) { }
    internal static unsafe void acnq(std2.IteratorArq* p0) { }
    internal static unsafe void acns(std2.IteratorArr* p0) { }
    internal static unsafe void acnu(std2.IteratorArs* p0) { }
    internal static unsafe void acnw(std2.IteratorArt* p0) { }
    internal static unsafe void adct(std2.SizeBis* p0, WpfDialogID* p1) { }
    internal static unsafe void adee(std2.bkq* p0, std2.bjr* p1) { }
    internal static unsafe void adei(std2.BmiHandle* p0, std2.BosHandle* p1) { }
    internal static unsafe long adek(std2.AllocatorBki* p0) => 0;
    internal static unsafe long adel(std2.AllocatorBkj* p0) => 0;
    internal static unsafe long adem(std2.AllocatorBkl* p0) => 0;
    internal static unsafe long adey(std2.AllocatorBko* p0) => 0;
    internal static unsafe void adku(NativeBlock24A* p0, boost.tuples.TupleLayout30* p1) { }
    internal static unsafe void AdoptErrorInfo(boost.exception_detail.ErrorInfoContainerPtr* p0, boost.exception_detail.error_info_container* p1) { }
    internal static unsafe int aecb(ulong p0, sbyte* p1, int p2) => 0;
    internal static unsafe void aemd(std2.ProxyBok* p0, std2._Container_proxy* p1, ulong p2) { }
    /// <summary>
    /// MFC returns the address of its global string manager, which is never null; this returns
    /// null, so any string built through it has no manager.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* AfxGetStringManager() => null;
    internal static unsafe void ahgo(DialogFrameworkFunctionArgs* p0) { }
    internal static unsafe void ahgq(boost.any* p0, uint p1) { }
    internal static unsafe void ahiq(FPUControlScopedBypass* p0) { }
    internal static unsafe void ahjc(q.__l5.cgo* p0) { }
    internal static unsafe void ahju(dh.__l2.chf* p0) { }
    internal static unsafe void ahrg(std2.ary* p0) { }
    internal static unsafe long ahxi(cjn* p0, uint* p1) => 0;
    internal static unsafe void ahxj(std2.cjt* p0, std2.cka* p1) { }
    internal static unsafe long ahxp(std2.cka* p0) => 0;
    internal static unsafe void ahyf(StdLayout68* p0) { }
    internal static unsafe long* aidr(boost.any* p0) => null;
    internal static void ajbs(long p0, long p1) { }
    internal static unsafe void ajel(std2.apr* p0) { }
    internal static unsafe void ajet(std2.bbc* p0) { }
    internal static void ajfg(ulong p0) { }
    internal static unsafe void ajfg(std2.PointerValueBox* p0) { }
    internal static unsafe void ajfi(std2.csk* p0) { }
    internal static unsafe void ajgc(std2.SizeBio* p0) { }
    internal static unsafe bool ajhu(std2.DereferencedValue* p0, std2.DereferencedValue* p1) => false;
    internal static unsafe bool ajhu(std2.DereferencedValue* p0, char* p1) => false;
    internal static unsafe void ajhx(std2.csk* p0, ulong p1) { }
    internal static unsafe void ajie(std2.ayi* p0) { }
    internal static unsafe void ajjw(std2.cth* p0) { }
    internal static unsafe void ajjy(std2.cti* p0) { }
    internal static unsafe void ajnl(std2.ayi* p0, ulong p1) { }
    internal static unsafe void ajog(std2.NativeRecord029* p0, std2._Node_type p1) { }
    internal static unsafe void akqe(std2.BaiBuffer* p0) { }
    internal static void akqe(ulong p0) { }
    internal static unsafe sbyte akqs(int p0, sbyte* p1, int p2) => 0;
    internal static unsafe void aktd(CDialogFrameworkBinder* p0, uint p1) { }
    internal static unsafe ALLWIN_TransferActionData* akvy(ALLWIN_TransferActionData* p0, ALLWIN_TransferActionData* p1) { *p0 = *p1; return p0; }
    internal static unsafe void alck(std2.BbmHandle* p0, void* p1, ALLWIN_DlgItemTemplate* p2) { }
    internal static unsafe void alic(std2.NativeRecord025* p0) { }
    internal static unsafe void aljv(std2.BaiBuffer* p0, ulong p1) { }
    internal static unsafe std2.TreeLink* alse(std2.dik* p0) => null;
    internal static unsafe void alsf(std2.dic* p0) { }
    internal static unsafe void alti(std2.die* p0, std2.TreeLink* p1) { }
    internal static unsafe void amcy(std2.BaiBuffer* p0, int* p1) { }
    internal static unsafe void amgj(std2.PointerVector* p0) { }
    internal static unsafe MessageMap* amiw() => null;
    internal static unsafe void amot(std2.ShortBuffer* p0) { }
    internal static void amot(ulong p0) { }
    internal static unsafe void ampa(std2.ShortBuffer* p0, ushort* p1) { }
    internal static unsafe void amvm(boost.detail.function.function_buffer* p0, boost.detail.function.function_buffer* p1, boost.detail.function.functor_manager_operation_type p2) { }
    internal static unsafe void amvy(Functors.FunctorHandle* p0, StOldDialogCallbackHelper** p1, std2.DereferencedValue* p2) { }
    internal static unsafe void anav(SELECTBITMAP_t* p0) { }
    internal static unsafe void anax(SELECTSURFACE_t* p0) { }
    internal static unsafe void anhe(std2.ActionHandleSource* p0) { }
    internal static unsafe void anyz(std2.dtt* p0) { }
    internal static unsafe void anzb(std2.dtu* p0) { }
    internal static unsafe void aoba(std2.PointerValueBox* p0, ulong p1) { }
    internal static unsafe void aobe(std2.ShortBuffer* p0, ulong p1) { }
    internal static unsafe void aods(StdLayout47* p0) { }
    internal static void aoej(ulong p0) { }
    internal static unsafe void aowx(void* p0) { }
    internal static unsafe void aoyy(Dormerio.DataGeneral.ArrayLocking.cra* p0, Dormerio.DataGeneral.ArrayLocking.UnlockType p1) { }
    internal static unsafe Dormerio.DataGeneral.ArrayLocking.cdf* aoyz(Dormerio.DataGeneral.ArrayLocking.cdf* p0) => p0;
    // The host's array lock guards, MFC's CSingleLock::Unlock and the host's dump stream (native functions of the
    // C++/CLI module, declared extern there): nothing is locked or written here.
    internal static unsafe void DestroyUnlockGuardCore(Dormerio.DataGeneral.ArrayLocking.cra* p0) { }
    internal static unsafe void DestroyArrayLock(Dormerio.DataGeneral.ArrayLocking.cdf* p0) { }
    /// <summary>
    /// MFC's CSingleLock::Unlock returns nonzero when the lock is released or was not held. This
    /// always returns 0, which reads as a failed unlock.
    /// </summary>
    internal static unsafe int NativeUnlockSingleLock(CSingleLock* singleLock) => 0;
    internal static unsafe void NativeFlushDumpStream(Dormerio.Diagnostic.DumpStream* stream) { }
    internal static void aozx(std2.regex_constants.error_type p0) { }
    internal static unsafe void aozz(SuppressLangDllErrorMessages* p0) { }
    internal static void apai(ulong p0) { }
    internal static unsafe int apbf(CGdiObject* p0, void* p1) => 0;
    internal static unsafe long apgg(std2.StreamBase* p0, char* p1, long p2) => 0;
    internal static unsafe long apgh(std2.StreamBase* p0, char* p1, long p2) => 0;
    internal static unsafe uint apgl(CArchive* p0, void* p1, uint p2) => 0;
    internal static unsafe void aphd(CNOI_BaseRefCount* p0) { }
    internal static unsafe void apir(CWnd* p0) { }
    internal static unsafe void apjd(AKENNER* p0, AKENNER* p1) { }
    internal static unsafe CBitmap* apjr(void* p0) => null;
    internal static unsafe void AssignDialogControllerData(DialogControllerDataWrapper* p0, DialogControllerDataWrapper* p1) { }
    // The native data's own marshaller location ("module!class"); no host data names one here.
    internal static unsafe char* GetMarshallerClassLocation(IDialogControllerData* p0) => null;
    internal static unsafe void AssignDlgItemTemplate(ALLWIN_DlgItemTemplate* p0, ALLWIN_DlgItemTemplate* p1) { *p0 = *p1; }
    internal static unsafe void AssignPathValue(std2.DereferencedValue* p0, std2.DereferencedValue* p1) { }
    internal static unsafe bool* awjp(boost.any* p0) => null;
    internal static unsafe int* awjq(boost.any* p0) => null;
    internal static unsafe float* awjr(boost.any* p0) => null;
    internal static unsafe double* awjs(boost.any* p0) => null;
    internal static unsafe NativeValue* awjt(boost.any* p0) => null;
    internal static unsafe DialogControllerDataWrapper* awju(boost.any* p0) => null;
    internal static unsafe uint* awjv(boost.any* p0) => null;
    internal static unsafe sbyte** awjw(boost.any* p0) => null;
    internal static unsafe char** awjx(boost.any* p0) => null;
    internal static unsafe _GUID* awjy(boost.any* p0) => null;
    internal static unsafe void BaseExitInstance(CWinApp* p0) { }
    internal static unsafe std2.wv* BuyHeadNode(std2.xa* p0) => null;
    internal static unsafe void ClearDialogCacheItems(CDormerioWinDialogs.SetItemStateCallsCache.DialogCacheItems* p0) { }
    internal static unsafe bool CompareTypeInfo(boost.exception_detail.type_info_* p0, boost.exception_detail.type_info_* p1) => false;
    internal static unsafe ALLWIN_DlgItemTemplate* ConstructDlgItemTemplate(ALLWIN_DlgItemTemplate* p0) { *p0 = default; return p0; }
    internal static unsafe void ConstructNodeValue(std2.se* p0, std2.piecewise_construct_t* p1, std2.ack* p2, std2.ConstructTag* p3) { }
    internal static unsafe std2.kt* CopyAssignKt(std2.kt* p0, std2.kt* p1) => p0;
    internal static unsafe void CopyDereferencedValue(std2.DereferencedValue* p0, std2.DereferencedValue* p1) { }
    internal static unsafe void CopyKt(std2.kt* p0, std2.kt* p1) { }
    internal static unsafe void DestroyListNodes(std2.ListLink* p0, std2.ListAllocator* p1) { }
    internal static unsafe void DestroyNodeValue(std2.se* p0) { }
    internal static unsafe void DestroyTreeNodes(std2.NodeLink* p0, std2.NodeAllocator* p1) { }
    internal static unsafe void DestructDlgItemTemplate(ALLWIN_DlgItemTemplate* p0) { }
    internal static unsafe void EmplaceDialogId(std2.TreeBase* p0, WpfDialogID* p1) { }
    internal static void EnsureStringManagers() { }
    internal static unsafe void __ExceptionPtrDestroy(std2.exception_ptr* p0) { }
    internal static unsafe void* FindNodeByDialogId(std2.SequenceBase* p0, WpfDialogID* p1) => null;
    internal static unsafe std2.wv* FindNodeByKey(std2.sf* p0, boost.exception_detail.type_info_* p1) => null;
    internal static unsafe CDormerioWinDialogs.SetItemStateCallsCache.DialogCacheItems* GetDialogCacheItems() => null;
    internal static unsafe void InsertAtPosition(std2.IteratorSource* p0, void* p1, std2.DlgItemRef* p2) { }
    internal static unsafe void ReleaseCountedBase(boost.detail.sp_counted_base* p0) { }
    internal static unsafe void ReleaseNativeLock(ATL.NativeLock* p0) { }
    internal static unsafe void ResetWzIterator(std2.wz* p0) { }
    internal static unsafe void SetIosFlags(std2.ios_base* p0, int p1, int p2) { }
    internal static unsafe void TidyCgnNode(std2.cjt* p0, std2.cka* p1) { }
    internal static unsafe void TidyDereferencedValue(std2.DereferencedValue* p0) { }
    internal static unsafe void TidyIteratorSource(std2.IteratorSource* p0) { }
    internal static unsafe void TidyKt(std2.kt* p0, ulong p1) { }
    internal static unsafe void TidyPairBase(std2.PairBase* p0) { }
    internal static unsafe void TidySf(std2.sf* p0) { }
    internal static unsafe void TidyStdLayout64(std2.StdLayout64* p0) { }
    internal static unsafe void TidyTreeBase(std2.TreeBase* p0) { }
}
