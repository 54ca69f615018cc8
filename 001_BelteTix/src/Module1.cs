internal partial class Module1
{
    /// <summary>
    /// Every Checked arithmetic helper in this class returns this code when the true result does
    /// not fit the target type. They return 0 on success and leave the output untouched on failure.
    /// </summary>
    private const int ArithmeticOverflowResult = unchecked((int)0x80070216);

    /// <summary>
    /// The one code that ThrowIfFailed sends to AfxThrowMemoryException before
    /// AfxThrowOleException.
    /// </summary>
    private const int OutOfMemoryResult = unchecked((int)0x8007000E);

    /// <summary>
    /// No memory is allocated here. The caller's buffer comes back as is, and size and tag are
    /// ignored, so the caller owns _Where and must make sure it is large enough.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, CrtImplementationDetails.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void* AllocateAtPlacementSized(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Maps a Win32 error number onto an HRESULT. The low 16 bits are kept and the top bits are set
    /// to 0x8007, so 5 becomes 0x80070005 and 0x12345 becomes 0x80072345.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        // Read as a signed int, 0 and any value with the top bit already set pass through
        // unchanged, so success and existing failure codes are not rewrapped.
        if ((int)x <= 0)
        {
            return (int)x;
        }
        return (int)((x & 0xFFFFu) | 0x80070000u);
    }

    /// <summary>
    /// The product is computed in 64 bits, where no uint pair can overflow. So 65536 × 65536 =
    /// 4294967296 is detected as too large instead of wrapping to 0.
    /// </summary>
    internal static unsafe int MultiplyUInt32Checked(uint* piResult, uint iLeft, uint iRight)
    {
        ulong product = (ulong)iLeft * iRight;
        if (product > uint.MaxValue)
        {
            return ArithmeticOverflowResult;
        }
        *piResult = (uint)product;
        return 0;
    }

    /// <summary>
    /// Used once hr is known to be a failure. The out-of-memory code goes first to
    /// AfxThrowMemoryException; every other value, and the out-of-memory code too if that call
    /// returns, reaches AfxThrowOleException with hr.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr == OutOfMemoryResult)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static bool AlwaysFalse()
    {
        return false;
    }

    internal static unsafe void NoOpCriticalSectionLock(ATL.CComCriticalSection* self)
    {
    }

    /// <summary>
    /// InitializeCriticalSectionEx reports failure by returning zero. The thread's last Win32 error
    /// is then converted through HRESULT_FROM_WIN32. A successful initialisation returns 0.
    /// </summary>
    internal static unsafe int InitCriticalSectionOrGetError(ATL.CComCriticalSection* self)
    {
        int result = 0;
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)self, 0u, 0u) == 0)
        {
            result = HRESULT_FROM_WIN32(GetLastError());
        }
        return result;
    }

    /// <summary>
    /// Pairs with InitCriticalSectionOrGetError. The deletion itself reports nothing, so 0 is
    /// returned unconditionally.
    /// </summary>
    internal static unsafe int DeleteCriticalSectionAndReturnZero(ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }

    /// <summary>
    /// Reads the string pointer held in the first field of the CComBSTR. SysAllocStringByteLen is
    /// given the byte length instead of scanning for a terminator, so embedded nulls and odd byte
    /// counts survive the copy. The returned BSTR is a new allocation owned by the caller.
    /// </summary>
    internal static unsafe char* CopyBstr(ATL.CComBSTR* self)
    {
        char* source = *(char**)self;
        if (source == null)
        {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    /// <summary>
    /// Only a null pointer counts as empty here; a non-null string of length zero returns false.
    /// </summary>
    internal static unsafe bool IsBstrEmpty(ATL.CComBSTR* self)
    {
        return *(char**)self == null;
    }

    /// <summary>
    /// VariantCopy frees whatever self held before copying pSrc into it. Its HRESULT is passed
    /// straight back.
    /// </summary>
    internal static unsafe int CopyVariant(ATL.CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }

    internal static unsafe void SetNilStringDataManager(ATL.CNilStringData* self, ATL.IAtlStringMgr* pMgr)
    {
        *(ATL.IAtlStringMgr**)self = pMgr;
    }

    /// <summary>
    /// The span is one 64-bit value, so assignment is a single copy of those 8 bytes.
    /// </summary>
    internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span)
    {
        *(long*)self = *(long*)span;
        return self;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Returns self without copying anything from dcSrc.
    /// </summary>
    internal static unsafe CDumpContext* AssignDumpContext(CDumpContext* self, CDumpContext* dcSrc)
    {
        return self;
    }

    /// <summary>
    /// Ownership moves from h to self. The source is cleared before the old value is stored in
    /// self, so only self holds the handle afterwards. Whatever self held before is overwritten and
    /// not passed to any close call here.
    /// </summary>
    internal static unsafe ATL.CHandle* MoveHandleFrom(ATL.CHandle* self, ATL.CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        *(void**)self = handle;
        return self;
    }

    internal static unsafe void AttachHandle(ATL.CHandle* self, void* h)
    {
        *(void**)self = h;
    }

    /// <summary>
    /// Clears self and hands the handle back, so the caller becomes responsible for it and self no
    /// longer refers to it.
    /// </summary>
    internal static unsafe void* DetachHandle(ATL.CHandle* self)
    {
        void* handle = *(void**)self;
        *(void**)self = null;
        return handle;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ToReleaseFactoriesPtr(ATL.CAtlReleaseManagedClassFactories* self)
    {
        return self;
    }

    /// <summary>
    /// Arranges for DestroyStringManagerStatics to run through _atexit_m at shutdown. This pairs
    /// the teardown with the setup done by EnsureStringManagers.
    /// </summary>
    internal static unsafe void RegisterStaticInitializerAtExit()
    {
        _atexit_m(&DestroyStringManagerStatics);
    }

    internal static unsafe ATL.IAtlStringMgr* ToStringManagerInterface(ATL.CAtlStringMgr* self)
    {
        return (ATL.IAtlStringMgr*)self;
    }

    /// <summary>
    /// Both this and InitializeStringManagers route through EnsureStringManagers, so the string
    /// manager setup has a single entry point.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitializeStringManagerStatics(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        EnsureStringManagers();
        return self;
    }

    internal static unsafe void* ToVoidPointer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        return self;
    }

    internal static void InitializeStringManagers()
    {
        EnsureStringManagers();
    }

    internal static unsafe void DestroyExceptionPtr(std2.exception_ptr* self)
    {
        __ExceptionPtrDestroy(self);
    }

    /// <summary>
    /// Returns self unchanged and copies nothing from other.
    /// </summary>
    internal static unsafe std2.ConstructTag* AssignExceptionHolder(std2.ConstructTag* self, std2.ConstructTag* other)
    {
        return self;
    }

    internal static long GetMaxInt64()
    {
        return long.MaxValue;
    }

    /// <summary>
    /// Plain new with no size threshold; compare AllocateBytesOrNull, which sends large and zero
    /// sizes elsewhere.
    /// </summary>
    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        return @new(_Bytes);
    }

    internal static unsafe void ResetContainerBase(std2._Container_base0* self)
    {
    }

    internal static unsafe void SwapContainerBase(std2._Container_base0* self, std2._Container_base0* other)
    {
    }

    internal static unsafe void ResetContainerAllocator(std2._Container_base0* self, std2._Fake_allocator* allocator)
    {
    }

    /// <summary>
    /// Copies the first 8 bytes of _Right into self.
    /// </summary>
    internal static unsafe std2._Iterator_base12* AssignIteratorBase(std2._Iterator_base12* self, std2._Iterator_base12* _Right)
    {
        *(long*)self = *(long*)_Right;
        return self;
    }

    internal static unsafe std2._Fake_proxy_ptr_impl* InitFakeProxyPtr(std2._Fake_proxy_ptr_impl* self, std2._Fake_allocator* allocator, std2._Container_base0* container)
    {
        return self;
    }

    internal static unsafe void ResetFakeProxyPtr(std2._Fake_proxy_ptr_impl* self)
    {
    }

    internal static void _Check_memory_order(uint _Order)
    {
    }

    internal static unsafe std2.ios_base* SetIosBaseFlags(std2.ios_base* _Iosbase)
    {
        SetIosFlags(_Iosbase, 2048, 3584);
        return _Iosbase;
    }

    /// <summary>
    /// Both tokens end up pointing at the same shared state. A null state is copied without
    /// touching any count.
    /// </summary>
    internal static unsafe std2.stop_token* CopyStopToken(std2.stop_token* self, std2.stop_token* _Other)
    {
        std2._Stop_state* state = *(std2._Stop_state**)_Other;
        *(std2._Stop_state**)self = state;
        if (state != null)
        {
            // Relaxed ordering is enough for this increment because _Other already keeps the state
            // alive while the copy is made.
            AtomicFetchAdd((std2.NativeRecord001*)state, 1u, std2.memory_order.relaxed);
        }
        return self;
    }

    /// <summary>
    /// Compares the pointed-to values and returns one of the two pointers. On a tie _Left wins, so
    /// 7 and 7 yield _Left.
    /// </summary>
    internal static unsafe ulong* MaxPointerByValue(ulong* _Left, ulong* _Right)
    {
        return *_Left >= *_Right ? _Left : _Right;
    }

    internal static unsafe boost.ConstCharHolder* AssignRaFromPointer(boost.ConstCharHolder* self, sbyte* v)
    {
        *(sbyte**)self = v;
        return self;
    }

    internal static unsafe boost.CharHolder* AssignRbFromPointer(boost.CharHolder* self, sbyte* v)
    {
        *(sbyte**)self = v;
        return self;
    }

    internal static unsafe boost.IntHolder* AssignRcFromInt(boost.IntHolder* self, int v)
    {
        *(int*)self = v;
        return self;
    }

    internal static unsafe void NoOpPointerPair(void* first, void* second)
    {
    }

    /// <summary>
    /// Sets the stored counter pointer to null without releasing it; ReleaseSharedCount is the path
    /// that drops a reference.
    /// </summary>
    internal static unsafe boost.detail.shared_count* ResetSharedCount(boost.detail.shared_count* self)
    {
        *(void**)self = null;
        return self;
    }

    /// <summary>
    /// An empty count holds no counter, so nothing is released.
    /// </summary>
    internal static unsafe void ReleaseSharedCount(boost.detail.shared_count* self)
    {
        boost.detail.sp_counted_base* counted = *(boost.detail.sp_counted_base**)self;
        if (counted != null)
        {
            ReleaseCountedBase(counted);
        }
    }

    /// <summary>
    /// Swaps only the counter pointers; no reference count changes because each counter still has
    /// the same number of owners.
    /// </summary>
    internal static unsafe void SwapSharedCount(boost.detail.shared_count* self, boost.detail.shared_count* r)
    {
        boost.detail.sp_counted_base* other = *(boost.detail.sp_counted_base**)r;
        *(boost.detail.sp_counted_base**)r = *(boost.detail.sp_counted_base**)self;
        *(boost.detail.sp_counted_base**)self = other;
    }

    internal static void NoOpAnyPointers(boost.detail.sp_any_pointer first, boost.detail.sp_any_pointer second, boost.detail.sp_any_pointer third)
    {
    }

    /// <summary>
    /// Writes 1 into the guard's first byte. MoveScopeGuard writes the same value into the source
    /// it empties.
    /// </summary>
    internal static unsafe void DismissScopeGuard(boost.multi_index.detail.scope_guard_impl_base* self)
    {
        *(sbyte*)self = 1;
    }

    /// <summary>
    /// The flag moves to self and other is left in the state DismissScopeGuard sets. After a move,
    /// the one state that was in other now lives only in self.
    /// </summary>
    internal static unsafe boost.multi_index.detail.scope_guard_impl_base* MoveScopeGuard(boost.multi_index.detail.scope_guard_impl_base* self, boost.multi_index.detail.scope_guard_impl_base* other)
    {
        *(byte*)self = *(byte*)other;
        *(sbyte*)other = 1;
        return self;
    }

    internal static unsafe boost.multi_index.detail.unbounded_helper* AssignUnboundedHelper(boost.multi_index.detail.unbounded_helper* self, boost.multi_index.detail.unbounded_helper* other)
    {
        return self;
    }

    internal static unsafe boost.exception_detail.error_info_container* GetErrorInfoContainer(boost.exception_detail.ErrorInfoContainerPtr* self)
    {
        return *(boost.exception_detail.error_info_container**)self;
    }

    /// <summary>
    /// Hands the container pointer held in x to AdoptErrorInfo, so any count handling on the shared
    /// container happens there.
    /// </summary>
    internal static unsafe boost.exception_detail.ErrorInfoContainerPtr* AssignErrorInfo(boost.exception_detail.ErrorInfoContainerPtr* self, boost.exception_detail.ErrorInfoContainerPtr* x)
    {
        AdoptErrorInfo(self, *(boost.exception_detail.error_info_container**)x);
        return self;
    }

    /// <summary>
    /// Only the pointer is cleared here; the container it referred to is not released in this
    /// method.
    /// </summary>
    internal static unsafe boost.exception_detail.ErrorInfoContainerPtr* ResetErrorInfo(boost.exception_detail.ErrorInfoContainerPtr* self)
    {
        *(void**)self = null;
        return self;
    }

    internal static unsafe void DestroyWideRecord(std2.NativeRecord126* self)
    {
    }

    internal static unsafe void DestroyWideStringValue(std2.WideStringValue* self)
    {
    }

    internal static unsafe void DestroyNarrowRecord(std2.NativeRecord063* self)
    {
    }

    internal static unsafe void DestroyNarrowStringValue(std2.NarrowStringValue* self)
    {
    }

    internal static unsafe std2.CharAllocator* ConstructCharAllocator(std2.CharAllocator* self)
    {
        return self;
    }

    internal static unsafe sbyte* ReturnSameSbytePointer(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.WideCharAllocator* GetWideAllocator(std2.DereferencedValue* self)
    {
        return (std2.WideCharAllocator*)self;
    }

    internal static unsafe void DestroyWideBuffer(std2.WideStringValue._Bxty* self)
    {
    }

    internal static unsafe std2.CharAllocator* GetCharAllocator(std2.NarrowStringPair* self)
    {
        return (std2.CharAllocator*)self;
    }

    internal static unsafe std2.CharAllocator* GetCharAllocatorConst(std2.NarrowStringPair* self)
    {
        return (std2.CharAllocator*)self;
    }

    internal static unsafe void DestroyNarrowBuffer(std2.NarrowStringValue._Bxty* self)
    {
    }

    internal static unsafe std2.CharAllocator* CopyCharAllocator(std2.CharAllocator* self, std2.CharAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Returns -1, the value MetaOrZero maps to 0 and ToSignedChar would truncate to -1.
    /// </summary>
    internal static int GetNoPosition()
    {
        return -1;
    }

    /// <summary>
    /// Maps -1 to 0 and passes every other value through, so 65 stays 65.
    /// </summary>
    internal static int MetaOrZero(int _Meta)
    {
        return _Meta == -1 ? 0 : _Meta;
    }

    internal static bool AreMetaEqual(int _Left, int _Right)
    {
        return _Left == _Right;
    }

    /// <summary>
    /// Goes through byte so negative chars become 128..255 instead of negative ints; (sbyte)-1
    /// yields 255.
    /// </summary>
    internal static int ToUnsignedByte(sbyte _Ch)
    {
        return (byte)_Ch;
    }

    /// <summary>
    /// Keeps only the low 8 bits: 255 gives -1 and 256 gives 0.
    /// </summary>
    internal static sbyte ToSignedChar(int _Meta)
    {
        return (sbyte)_Meta;
    }

    internal static bool AreCharsEqual(sbyte _Left, sbyte _Right)
    {
        return _Left == _Right;
    }

    internal static unsafe std2.CharAllocator* AssignCharAllocator(std2.CharAllocator* self, std2.CharAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Each input bit is tested on its own. Worked values: _Mode 0 gives 4|2 = 6, _Mode 1 gives 2,
    /// _Mode 3 gives 0, and _Mode 12 gives 4|2|8|16 = 30.
    /// </summary>
    internal static int BuildOpenModeFlags(int _Mode)
    {
        // Bit 1 clear starts the result at 4, and bit 1 set starts it at 0; the later tests only
        // OR bits in.
        int flags = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            flags |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            flags |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            flags |= 16;
        }
        return flags;
    }

    internal static unsafe std2.WideCharAllocator* GetWideAllocatorFromRecord(std2.NativeRecord126* self)
    {
        return (std2.WideCharAllocator*)self;
    }

    internal static unsafe std2.WideCharAllocator* GetWideAllocatorConst(std2.DereferencedValue* self)
    {
        return (std2.WideCharAllocator*)self;
    }

    internal static unsafe void NoOpWidePairAssign(std2.DereferencedValue* self, std2.DereferencedValue* _Right)
    {
    }

    internal static unsafe void ConstructWideBuffer(std2.WideStringValue._Bxty* self)
    {
    }

    internal static unsafe void ConstructWideStringValue(std2.WideStringValue* self)
    {
    }

    internal static unsafe std2.WideCharAllocator* CopyWideAllocator(std2.WideCharAllocator* self, std2.WideCharAllocator* _Al)
    {
        return self;
    }

    internal static unsafe std2.CharAllocator* GetCharAllocatorFromRecord(std2.NativeRecord063* self)
    {
        return (std2.CharAllocator*)self;
    }

    internal static unsafe std2.CharAllocator* GetCharAllocatorFromRecordConst(std2.NativeRecord063* self)
    {
        return (std2.CharAllocator*)self;
    }

    internal static unsafe void NoOpNarrowPairAssign(std2.NarrowStringPair* self, std2.NarrowStringPair* _Right)
    {
    }

    internal static unsafe void ConstructNarrowBuffer(std2.NarrowStringValue._Bxty* self)
    {
    }

    internal static unsafe void ConstructNarrowStringValue(std2.NarrowStringValue* self)
    {
    }

    internal static unsafe void AssignCharAt(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// memmove copes with overlapping ranges, so this is correct when source and destination share
    /// a buffer. _Count is bytes here, one per sbyte.
    /// </summary>
    internal static unsafe sbyte* MoveCharRange(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count);
        return _First1;
    }

    internal static unsafe void AssignWideCharAt(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe std2.WideCharAllocator* AssignWideAllocator(std2.WideCharAllocator* self, std2.WideCharAllocator* other)
    {
        return self;
    }

    internal static unsafe std2.WideCharAllocator* GetWideAllocatorFromRecordConst(std2.NativeRecord126* self)
    {
        return (std2.WideCharAllocator*)self;
    }

    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe void AssignWideChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// The test is arranged so the wrapping sum is never computed. With tLeft equal to
    /// ulong.MaxValue - 1, tRight 2 gives 1 &lt; 2 and reports overflow, while tRight 1 stores
    /// ulong.MaxValue.
    /// </summary>
    internal static unsafe int AddUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (ulong.MaxValue - tLeft < tRight)
        {
            return ArithmeticOverflowResult;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// This method and each of the RegisterCategory methods through RegisterCategory23 ignore
    /// pszCategoryName and return self unchanged.
    /// </summary>
    internal static unsafe ATL.TraceCategory01* RegisterCategoryYo(ATL.TraceCategory01* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory02* RegisterCategory02(ATL.TraceCategory02* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory03* RegisterCategory03(ATL.TraceCategory03* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory04* RegisterCategory04(ATL.TraceCategory04* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory05* RegisterCategory05(ATL.TraceCategory05* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory06* RegisterCategory06(ATL.TraceCategory06* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory07* RegisterCategory07(ATL.TraceCategory07* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory08* RegisterCategory08(ATL.TraceCategory08* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory09* RegisterCategory09(ATL.TraceCategory09* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory10* RegisterCategory10(ATL.TraceCategory10* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory11* RegisterCategory11(ATL.TraceCategory11* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory12* RegisterCategory12(ATL.TraceCategory12* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory13* RegisterCategory13(ATL.TraceCategory13* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory14* RegisterCategory14(ATL.TraceCategory14* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory15* RegisterCategory15(ATL.TraceCategory15* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory16* RegisterCategory16(ATL.TraceCategory16* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory17* RegisterCategory17(ATL.TraceCategory17* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory18* RegisterCategory18(ATL.TraceCategory18* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory19* RegisterCategory19(ATL.TraceCategory19* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory20* RegisterCategory20(ATL.TraceCategory20* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory21* RegisterCategory21(ATL.TraceCategory21* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory22* RegisterCategory22(ATL.TraceCategory22* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.TraceCategory23* RegisterCategory23(ATL.TraceCategory23* self, char* pszCategoryName)
    {
        return self;
    }

    /// <summary>
    /// A zero left operand is settled first, both because the product is 0 and because the division
    /// test below would divide by zero.
    /// </summary>
    internal static unsafe int MultiplyUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (tLeft == 0ul)
        {
            *ptResult = 0ul;
            return 0;
        }
        // Dividing instead of multiplying avoids wraparound. With tLeft 3 the bound is
        // 6148914691236517205, so that tRight succeeds with exactly ulong.MaxValue and one more
        // fails.
        if (ulong.MaxValue / tLeft < tRight)
        {
            return ArithmeticOverflowResult;
        }
        *ptResult = tLeft * tRight;
        return 0;
    }

    internal static unsafe int AddInt32Checked(int* ptResult, int tLeft, int tRight)
    {
        // Widening to 64 bits makes the sum exact before the range test. With tLeft int.MaxValue - 1,
        // tRight 2 reports overflow and tRight 1 stores int.MaxValue.
        long sum = (long)tLeft + tRight;
        if (sum > int.MaxValue || sum < int.MinValue)
        {
            return ArithmeticOverflowResult;
        }
        *ptResult = (int)sum;
        return 0;
    }

    internal static unsafe void ReleaseWl(ATL.NativeLock* self)
    {
        ReleaseNativeLock(self);
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign using a bit mask, which works only when nAlign is a
    /// power of two. Worked values: n 13 and nAlign 8 give 20 &amp; ~7 = 16, and n 16 stays 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        return (n + (int)nAlign - 1) & ~((int)nAlign - 1);
    }

    /// <summary>
    /// Same overflow test as AddUInt64Checked, applied to 32-bit values.
    /// </summary>
    internal static unsafe int AddUInt32Checked(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return ArithmeticOverflowResult;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe std2.NarrowStringPair* ForwardNarrowPair(std2.NarrowStringPair* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Compares the stored addresses as unsigned numbers and returns the reference holding the
    /// higher one; equal addresses return _Left.
    /// </summary>
    internal static unsafe sbyte** MaxSbytePointerRef(sbyte** _Left, sbyte** _Right)
    {
        return (ulong)*_Left >= (ulong)*_Right ? _Left : _Right;
    }

    /// <summary>
    /// Allocates *_Count bytes, one per sbyte, through AllocateBytesOrNull, so a count of 0 yields
    /// null.
    /// </summary>
    internal static unsafe sbyte* AllocateForCount(std2.CharAllocator* _Al, ulong* _Count)
    {
        return (sbyte*)AllocateBytesOrNull(*_Count);
    }

    internal static unsafe sbyte* PassCharPointer(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std2.ForwardedRecord* ForwardRecord(std2.ForwardedRecord* _Val)
    {
        return _Val;
    }

    internal static unsafe int* ToIntPointer(std2.NativeRecord007* _Source)
    {
        return (int*)_Source;
    }

    /// <summary>
    /// Returns the pointer to the smaller value, with ties going to _Left, the same tie rule as
    /// MaxPointerByValue.
    /// </summary>
    internal static unsafe ulong* MinPointerByValue(ulong* _Left, ulong* _Right)
    {
        return *_Right >= *_Left ? _Left : _Right;
    }

    internal static unsafe std2.WideCharAllocator* ForwardWideAllocator(std2.WideCharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.NarrowStringValue* ForwardNarrowStringValue(std2.NarrowStringValue* _Val)
    {
        return _Val;
    }

    internal static ulong ConvertLength(ulong _Len)
    {
        return _Len;
    }

    internal static unsafe std2.CharAllocator* ForwardCharAllocator(std2.CharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* ForwardCharPointer(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.WideStringValue* ForwardWideStringValue(std2.WideStringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe void AssignWidePointer(char** _Obj, char** value)
    {
        *_Obj = *value;
    }

    internal static unsafe char* ForwardWideCharPointer(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ConstructBytePointer(sbyte** _Obj, sbyte** value)
    {
        *_Obj = *value;
    }

    internal static unsafe void DestroyWidePointer(char** _Obj)
    {
    }

    internal static unsafe void AssignBytePointer(sbyte** _Obj, sbyte** value)
    {
        *_Obj = *value;
    }

    internal static unsafe void DestroyBytePointer(sbyte** _Obj)
    {
    }

    internal static unsafe sbyte* AssignCharValue(sbyte* _Location, sbyte* value)
    {
        *_Location = *value;
        return _Location;
    }

    internal static unsafe char* PassWideCharPointer(char* _Val)
    {
        return _Val;
    }

    internal static unsafe char* AssignWideCharValue(char* _Location, char* value)
    {
        *_Location = *value;
        return _Location;
    }

    internal static unsafe std2.TagTypeOne* AssignTagTypeOne(std2.TagTypeOne* self, std2.TagTypeOne* other)
    {
        return self;
    }

    internal static unsafe std2.TagTypeTwo* AssignTagTypeTwo(std2.TagTypeTwo* self, std2.TagTypeTwo* other)
    {
        return self;
    }

    internal static unsafe std2.TagTypeThree* AssignTagTypeThree(std2.TagTypeThree* self, std2.TagTypeThree* other)
    {
        return self;
    }

    /// <summary>
    /// One less than long.MaxValue; GetMaxSizeLarge and GetMaxSizeWide return long.MaxValue itself.
    /// </summary>
    internal static unsafe ulong GetMaxSizeSmall(std2.DereferencedValue* self)
    {
        return 9223372036854775806ul;
    }

    internal static unsafe ulong GetMaxSizeLarge(std2.NarrowStringPair* self)
    {
        return 9223372036854775807ul;
    }

    internal static unsafe sbyte* AllocateCharsForCount(std2.CharAllocator* self, ulong _Count)
    {
        return (sbyte*)AllocateBytesOrNull(_Count);
    }

    /// <summary>
    /// Matches the count limit that AllocateWideForCount and DoubleCountChecked enforce before
    /// doubling to a byte size.
    /// </summary>
    internal static unsafe ulong GetMaxSizeWide(std2.WideCharAllocator* allocator)
    {
        return 9223372036854775807ul;
    }

    internal static unsafe ulong GetMaxSizeBytes(std2.CharAllocator* allocator)
    {
        return ulong.MaxValue;
    }

    internal static unsafe sbyte* MoveCharPointer(sbyte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe char* MoveWideCharPointer(char* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.WideCharAllocator* MoveWideAllocator(std2.WideCharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The allocation is made for one more element than the caller's capacity, and the count is
    /// restored afterwards so the caller sees its value unchanged. A capacity of 15 requests 16
    /// wide chars (32 bytes) and leaves *_Capacity at 15.
    /// </summary>
    internal static unsafe char* AllocateWideWithIncrement(std2.WideCharAllocator* _Al, ulong* _Capacity)
    {
        *_Capacity += 1ul;
        char* block = AllocateWideForCount(_Al, *_Capacity);
        *_Capacity -= 1ul;
        return block;
    }

    internal static unsafe void ConstructWidePointer(char** _Obj, char** value)
    {
        *_Obj = *value;
    }

    internal static unsafe std2.CharAllocator* MoveCharAllocator(std2.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same one-extra pattern in bytes: a capacity of 15 requests 16 bytes and *_Capacity reads 15
    /// again on return.
    /// </summary>
    internal static unsafe sbyte* AllocateBytesWithIncrement(std2.CharAllocator* _Al, ulong* _Capacity)
    {
        *_Capacity += 1ul;
        void* block = AllocateBytesOrNull(*_Capacity);
        *_Capacity -= 1ul;
        return (sbyte*)block;
    }

    internal static unsafe char** ForwardWidePointer(char** _Val)
    {
        return _Val;
    }

    internal static unsafe char** PassWidePointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** AssignWidePointerAndReturn(char** _Location, char** value)
    {
        *_Location = *value;
        return _Location;
    }

    internal static unsafe sbyte** ForwardBytePointer(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte** PassBytePointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte** AssignBytePointerAndReturn(sbyte** _Location, sbyte** value)
    {
        *_Location = *value;
        return _Location;
    }

    internal static unsafe sbyte** MoveBytePointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte** ConstructBytePointerAt(sbyte** _Location, sbyte** value)
    {
        *_Location = *value;
        return _Location;
    }

    internal static unsafe std2.CharAllocator* PassCharAllocator(std2.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Central byte allocator for the char helpers here. Requests of 4096 bytes or more go to
    /// AllocateLargeBlock, smaller non-zero ones to new, and 0 returns null without allocating.
    /// </summary>
    internal static unsafe void* AllocateBytesOrNull(ulong _Bytes)
    {
        if (_Bytes >= 4096ul)
        {
            return AllocateLargeBlock(_Bytes);
        }
        if (_Bytes != 0ul)
        {
            return @new(_Bytes);
        }
        return null;
    }

    internal static ulong ConvertCount(ulong _Count)
    {
        return _Count;
    }

    internal static unsafe boost.detail.sp_any_pointer* InitAnyPointerFromSource(boost.detail.sp_any_pointer* self, boost.AnyPointerSource* source)
    {
        return self;
    }

    internal static unsafe char* AllocateWideFromCount(std2.WideCharAllocator* _Al, ulong* _Count)
    {
        return AllocateWideForCount(_Al, *_Count);
    }

    internal static unsafe char** MoveWidePointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** ConstructWidePointerAt(char** _Location, char** value)
    {
        *_Location = *value;
        return _Location;
    }

    /// <summary>
    /// Counts above long.MaxValue go to ThrowBadArrayLength. Any count up to that limit doubles to
    /// a byte size that still fits in ulong: long.MaxValue × 2 = ulong.MaxValue - 1. A count of 10
    /// asks for 20 bytes.
    /// </summary>
    internal static unsafe char* AllocateWideForCount(std2.WideCharAllocator* self, ulong _Count)
    {
        if (_Count > 9223372036854775807ul)
        {
            ThrowBadArrayLength();
        }
        return (char*)AllocateBytesOrNull(_Count * 2ul);
    }

    internal static unsafe boost.ConstCharHolder* ForwardConstCharHolder(boost.ConstCharHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe boost.CharHolder* ForwardCharHolder(boost.CharHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe boost.IntHolder* ForwardIntHolder(boost.IntHolder* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same limit and doubling as AllocateWideForCount, but only the byte size is returned; 7
    /// becomes 14.
    /// </summary>
    internal static ulong DoubleCountChecked(ulong _Count)
    {
        if (_Count > 9223372036854775807ul)
        {
            ThrowBadArrayLength();
        }
        return _Count * 2ul;
    }

    internal static unsafe boost.detail.sp_any_pointer* InitAnyPointerFromClone(boost.detail.sp_any_pointer* self, boost.exception_detail.CloneBaseHolder* source)
    {
        return self;
    }

    internal static unsafe boost.detail.sp_any_pointer* InitAnyPointerFromException(boost.detail.sp_any_pointer* self, boost.exception_detail.ExceptionBaseHolder* source)
    {
        return self;
    }

    internal static unsafe void* GetNullTypedPointer(boost.detail.CountedImpl1* self)
    {
        return null;
    }

    internal static unsafe void* GetNullDeleter(boost.detail.CountedImpl1* self, type_info* type)
    {
        return null;
    }

    internal static unsafe void* GetNullLocalDeleter(boost.detail.CountedImpl1* self, type_info* type)
    {
        return null;
    }

    internal static unsafe void* GetNullUntypedDeleter(boost.detail.CountedImpl2* self)
    {
        return null;
    }

    internal static unsafe void* GetNullDeleterOfSecond(boost.detail.CountedImpl2* self, type_info* type)
    {
        return null;
    }

    internal static unsafe void* GetNullLocalDeleterOfSecond(boost.detail.CountedImpl2* self, type_info* type)
    {
        return null;
    }

    /// <summary>
    /// The base class result is discarded, and 1 is returned whatever BaseExitInstance reports.
    /// </summary>
    internal static unsafe int ExitInstanceReturnOne(CEvleVioApp* self)
    {
        BaseExitInstance((CWinApp*)self);
        return 1;
    }

    internal static unsafe uint GetDefaultTimeoutMs(CWinApp* self)
    {
        return 5000u;
    }

    internal static unsafe void* GetNullWinAppPointer(CWinApp* self)
    {
        return null;
    }

    internal static unsafe uint GetZeroWinAppValue(CWinApp* self)
    {
        return 0u;
    }

    internal static unsafe void DumpObject(CObject* self, CDumpContext* dc)
    {
    }

    internal static unsafe void AssertObjectValid(CObject* self)
    {
    }

    internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
    {
    }

    /// <summary>
    /// Unsized delete. The dialog cache paths below use the sized form with 48 bytes instead.
    /// </summary>
    internal static unsafe void DeletePointer(void* p)
    {
        delete(p);
    }

    internal static unsafe std2.DereferencedValue* ForwardWidePair(std2.DereferencedValue* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpWideAllocatorPair(std2.WideCharAllocator* _Left, std2.WideCharAllocator* _Right)
    {
    }

    /// <summary>
    /// Converts the wide-char count to bytes before memmove, so 5 chars move 10 bytes; overlap is
    /// handled as in MoveCharRange.
    /// </summary>
    internal static unsafe char* MoveWideCharRange(char* _First1, char* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count * 2ul);
        return _First1;
    }

    internal static unsafe std2.WideCharAllocator* ConstructWideAllocator(std2.WideCharAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// The size is the first 64-bit field of the raw data record.
    /// </summary>
    internal static unsafe ulong GetRawDataSize(ALLWIN_RawData* self)
    {
        return *(ulong*)self;
    }

    /// <summary>
    /// Self's pointer is set to null first, so that field is null, not left over from earlier
    /// memory, when AssignDialogControllerData runs.
    /// </summary>
    internal static unsafe DialogControllerDataWrapper* CopyDialogControllerDataWrapper(DialogControllerDataWrapper* self, DialogControllerDataWrapper* other)
    {
        *(void**)self = null;
        AssignDialogControllerData(self, other);
        return self;
    }

    internal static unsafe bool IsAlwaysTrue(IDialogNativeControllerStrategy* self)
    {
        return true;
    }

    /// <summary>
    /// The argument is ignored; the result is 2 for both true and false.
    /// </summary>
    internal static int GetRefreshResultTwo(bool refreshValueNow)
    {
        return 2;
    }

    /// <summary>
    /// Clears the contents before freeing the 48-byte block, so the items release what they hold
    /// before their memory goes. A missing cache is skipped.
    /// </summary>
    internal static unsafe void ReleaseDialogCacheItems()
    {
        CDormerioWinDialogs.SetItemStateCallsCache.DialogCacheItems* items = GetDialogCacheItems();
        if (items != null)
        {
            ClearDialogCacheItems(items);
            delete(items, 48ul);
        }
    }

    internal static unsafe CDormerioWinDialogs.SetItemStateCallsCache* ToSetItemStateCache(CDormerioWinDialogs.SetItemStateCallsCache* self)
    {
        return self;
    }

    internal static unsafe void ReleaseSetItemStateCache(CDormerioWinDialogs.SetItemStateCallsCache* self)
    {
        ReleaseDialogCacheItems();
    }

    internal static unsafe int GetDialogFrameworkDebugValue(CDormerioWinDialogs* self, char* pStrRegValue)
    {
        return getDialogFrameworkDebugIntValue(pStrRegValue);
    }

    internal static unsafe void ResetAqrMap(std2.ListContainer* self)
    {
        DestroyListNodes((std2.ListLink*)self, (std2.ListAllocator*)self);
    }

    /// <summary>
    /// Contents are always cleared. The memory itself is freed only when bit 1 of flags is set, so
    /// flags 0 clears in place and flags 1 also deletes. Self is returned in both cases.
    /// </summary>
    internal static unsafe void* DestroyDialogCacheItems(CDormerioWinDialogs.SetItemStateCallsCache.DialogCacheItems* self, uint flags)
    {
        ClearDialogCacheItems(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 48ul);
        }
        return self;
    }

    internal static unsafe void ResetAqtMap(std2.TreeContainer* self)
    {
        DestroyTreeNodes((std2.NodeLink*)self, (std2.NodeAllocator*)self);
    }

    /// <summary>
    /// Registers ReleaseCacheAtExit with _atexit_m so the dialog cache is handled at shutdown.
    /// </summary>
    internal static unsafe void RegisterCacheExitHandler()
    {
        _atexit_m(&ReleaseCacheAtExit);
    }

    /// <summary>
    /// Entries are 8 bytes apart starting at the base pointer held in self, so _Pos 3 lands 24
    /// bytes in. No bounds check is made, so _Pos must index an existing entry.
    /// </summary>
    internal static unsafe std2.ItemRef* GetEntryAtPosition(std2.PairBase* self, ulong _Pos)
    {
        return (std2.ItemRef*)(*(byte**)self + _Pos * 8ul);
    }

    internal static unsafe void ClearAqoContainer(std2.PairBase* self)
    {
        TidyPairBase(self);
    }

    /// <summary>
    /// The value sits 28 bytes into the node this iterator points at. GetListValueRef uses the same
    /// offset, and the two must stay in step.
    /// </summary>
    internal static unsafe std2.ValueRef* GetListValue(std2.ListIterator* self)
    {
        return (std2.ValueRef*)(*(byte**)self + 28);
    }

    /// <summary>
    /// Equality compares only the node pointers held by each iterator, not the values stored in the
    /// nodes.
    /// </summary>
    internal static unsafe bool AreAqxEqual(std2.ListIteratorRef* self, std2.ListIteratorRef* _Right)
    {
        return *(void**)self == *(void**)_Right;
    }

    internal static unsafe std2.ValueRef* GetListValueRef(std2.ListIteratorRef* self)
    {
        return (std2.ValueRef*)(*(byte**)self + 28);
    }

    internal static unsafe WpfDialogID* GetWpfDialogIdFromApk(std2.SizedBlock65* self)
    {
        return *(WpfDialogID**)self;
    }

    /// <summary>
    /// Tree nodes keep their value 32 bytes in, unlike list nodes, which use 28.
    /// </summary>
    internal static unsafe std2.ValueHolder* GetNodeValue(std2.NodeIterator* self)
    {
        return (std2.ValueHolder*)(*(byte**)self + 32);
    }

    internal static unsafe bool AreArbEqual(std2.NodeRef* self, std2.NodeRef* _Right)
    {
        return *(void**)self == *(void**)_Right;
    }

    /// <summary>
    /// Only the dialog id pointer is stored; container is ignored.
    /// </summary>
    internal static unsafe std2.SizedBlock75* InitAplWithDialogId(std2.SizedBlock75* self, WpfDialogID* dialogId, std2._Container_base0* container)
    {
        *(WpfDialogID**)self = dialogId;
        return self;
    }

    internal static unsafe void InsertWpfDialogId(std2.TreeBase* self, WpfDialogID* _Val)
    {
        EmplaceDialogId(self, _Val);
    }

    internal static unsafe void ClearArcContainer(std2.TreeBase* self)
    {
        TidyTreeBase(self);
    }

    /// <summary>
    /// The node pointer found for _Keyval is written into the caller-supplied result, which is also
    /// returned so calls can be chained.
    /// </summary>
    internal static unsafe std2.NodeIterator* FindAqzByDialogId(std2.SequenceBase* self, std2.NodeIterator* result, WpfDialogID* _Keyval)
    {
        *(void**)result = FindNodeByDialogId(self, _Keyval);
        return result;
    }

    /// <summary>
    /// Copies the first pointer stored in self into result.
    /// </summary>
    internal static unsafe std2.NodeIterator* CopyAqzFromAre(std2.SequenceBase* self, std2.NodeIterator* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }

    internal static unsafe void ResetAreMap(std2.SequenceBase* self)
    {
        DestroyTreeNodes((std2.NodeLink*)self, (std2.NodeAllocator*)self);
    }

    internal static unsafe std2.ListIterator* GetListBegin(std2.ListBase* self, std2.ListIterator* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }

    internal static unsafe void ResetArfMap(std2.ListBase* self)
    {
        DestroyListNodes((std2.ListLink*)self, (std2.ListAllocator*)self);
    }

    /// <summary>
    /// The insertion position is the pointer stored in self's first field, read at the moment of
    /// the call.
    /// </summary>
    internal static unsafe void InsertAqpValue(std2.IteratorSource* self, std2.DlgItemRef* _Val)
    {
        InsertAtPosition(self, *(void**)self, _Val);
    }

    internal static unsafe void ClearAqpContainer(std2.IteratorSource* self)
    {
        TidyIteratorSource(self);
    }

    /// <summary>
    /// Any non-zero byte counts as set, not only 1.
    /// </summary>
    internal static unsafe bool IsAriFlagSet(FlagRecord* self)
    {
        return *(byte*)self != 0;
    }
}
