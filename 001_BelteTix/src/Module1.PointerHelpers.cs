internal unsafe partial class Module1
{
    /// <summary>
    /// Returns its argument unchanged, with no check, copy or null test. Each PassPointer method in
    /// this class does only this, each for its own pointer type, so a null pointer comes back as
    /// null.
    /// </summary>
    internal static di.__l2.cih* PassPointer01(di.__l2.cih* _Arg)
    {
        return _Arg;
    }

    internal static ec.__l2.cif* PassPointer02(ec.__l2.cif* _Val)
    {
        return _Val;
    }

    internal static ec.__l2.cif* PassPointer03(ec.__l2.cif* _Arg)
    {
        return _Arg;
    }

    internal static dv.__l2.cid* PassPointer04(dv.__l2.cid* _Val)
    {
        return _Val;
    }

    internal static dv.__l2.cid* PassPointer05(dv.__l2.cid* _Arg)
    {
        return _Arg;
    }

    internal static du.__l2.cib* PassPointer06(du.__l2.cib* _Val)
    {
        return _Val;
    }

    internal static du.__l2.cib* PassPointer07(du.__l2.cib* _Arg)
    {
        return _Arg;
    }

    internal static dr.__l2.chz* PassPointer08(dr.__l2.chz* _Val)
    {
        return _Val;
    }

    internal static dr.__l2.chz* PassPointer09(dr.__l2.chz* _Arg)
    {
        return _Arg;
    }

    internal static ds.__l2.chx* PassPointer10(ds.__l2.chx* _Val)
    {
        return _Val;
    }

    internal static ds.__l2.chx* PassPointer11(ds.__l2.chx* _Arg)
    {
        return _Arg;
    }

    internal static dq.__l2.chv* PassPointer12(dq.__l2.chv* _Val)
    {
        return _Val;
    }

    internal static dq.__l2.chv* PassPointer13(dq.__l2.chv* _Arg)
    {
        return _Arg;
    }

    internal static dn.__l2.cht* PassPointer14(dn.__l2.cht* _Val)
    {
        return _Val;
    }

    internal static dn.__l2.cht* PassPointer15(dn.__l2.cht* _Arg)
    {
        return _Arg;
    }

    internal static dm.__l2.chr* PassPointer16(dm.__l2.chr* _Val)
    {
        return _Val;
    }

    internal static dm.__l2.chr* PassPointer17(dm.__l2.chr* _Arg)
    {
        return _Arg;
    }

    internal static dt.__l2.chp* PassPointer18(dt.__l2.chp* _Val)
    {
        return _Val;
    }

    internal static dt.__l2.chp* PassPointer19(dt.__l2.chp* _Arg)
    {
        return _Arg;
    }

    internal static ed.__l2.chh* PassPointer20(ed.__l2.chh* _Val)
    {
        return _Val;
    }

    internal static ed.__l2.chh* PassPointer21(ed.__l2.chh* _Arg)
    {
        return _Arg;
    }

    internal static dh.__l2.chf* PassPointer22(dh.__l2.chf* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Passes the pointer straight to ahju and returns nothing. Nothing here tests for null or
    /// clears the caller's copy, so the caller must not use the pointer again if ahju releases it.
    /// </summary>
    internal static void ReleaseChfPointer(dh.__l2.chf* _Obj)
    {
        ahju(_Obj);
    }

    internal static dh.__l2.chf* PassPointer23(dh.__l2.chf* _Arg)
    {
        return _Arg;
    }

    internal static dj.__l2.che* PassPointer24(dj.__l2.che* _Val)
    {
        return _Val;
    }

    internal static dj.__l2.che* PassPointer25(dj.__l2.che* _Arg)
    {
        return _Arg;
    }

    internal static el.__l2.chc* PassPointer26(el.__l2.chc* _Val)
    {
        return _Val;
    }

    internal static el.__l2.chc* PassPointer27(el.__l2.chc* _Arg)
    {
        return _Arg;
    }

    internal static ek.__l2.cha* PassPointer28(ek.__l2.cha* _Val)
    {
        return _Val;
    }

    internal static ek.__l2.cha* PassPointer29(ek.__l2.cha* _Arg)
    {
        return _Arg;
    }

    internal static eg.__l2.cgy* PassPointer30(eg.__l2.cgy* _Val)
    {
        return _Val;
    }

    internal static eg.__l2.cgy* PassPointer31(eg.__l2.cgy* _Arg)
    {
        return _Arg;
    }

    internal static ej.__l2.cgw* PassPointer32(ej.__l2.cgw* _Val)
    {
        return _Val;
    }

    internal static ej.__l2.cgw* PassPointer33(ej.__l2.cgw* _Arg)
    {
        return _Arg;
    }

    internal static ei.__l2.cgu* PassPointer34(ei.__l2.cgu* _Val)
    {
        return _Val;
    }

    internal static ei.__l2.cgu* PassPointer35(ei.__l2.cgu* _Arg)
    {
        return _Arg;
    }

    internal static eh.__l2.cgs* PassPointer36(eh.__l2.cgs* _Val)
    {
        return _Val;
    }

    internal static eh.__l2.cgs* PassPointer37(eh.__l2.cgs* _Arg)
    {
        return _Arg;
    }

    internal static em.__l2.cgq* PassPointer38(em.__l2.cgq* _Val)
    {
        return _Val;
    }

    internal static em.__l2.cgq* PassPointer39(em.__l2.cgq* _Arg)
    {
        return _Arg;
    }

    internal static q.__l5.cgo* PassPointer40(q.__l5.cgo* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Forwards the pointer to ahjc with no null test, in the same way that ReleaseChfPointer
    /// forwards to ahju.
    /// </summary>
    internal static void ReleaseCgoPointer(q.__l5.cgo* _Obj)
    {
        ahjc(_Obj);
    }

    internal static q.__l5.cgo* PassPointer41(q.__l5.cgo* _Arg)
    {
        return _Arg;
    }

    internal static std2.aui* PassPointer42(std2.aui* value)
    {
        return value;
    }

    /// <summary>
    /// Reinterprets the guard as a cra pointer and passes it to aoyy together with the
    /// ReadWriteAndMenuBar unlock kind. It then returns the same guard pointer, so the caller can
    /// chain on it. The unlock kind is fixed here and is not taken from the guard's own contents.
    /// </summary>
    internal static Dormerio.DataGeneral.ArrayLocking.ArrayReadWriteAndMenuBarUnlockGuard* UnlockReadWriteAndMenuBar(Dormerio.DataGeneral.ArrayLocking.ArrayReadWriteAndMenuBarUnlockGuard* guard)
    {
        aoyy((Dormerio.DataGeneral.ArrayLocking.cra*)guard, Dormerio.DataGeneral.ArrayLocking.UnlockType.ReadWriteAndMenuBar);
        return guard;
    }

    internal static void DiscardBuffer(boost.cqq* self, void* buffer)
    {
    }

    internal static Dormerio.DataGeneral.ArrayLocking.ArrayReadWriteAndMenuBarUnlockGuard* PassPointer43(Dormerio.DataGeneral.ArrayLocking.ArrayReadWriteAndMenuBarUnlockGuard* _Val)
    {
        return _Val;
    }

    internal static uint* PassPointer44(uint* o)
    {
        return o;
    }

    internal static sbyte** PassPointer45(sbyte** o)
    {
        return o;
    }

    internal static char** PassPointer46(char** o)
    {
        return o;
    }

    /// <summary>
    /// Reads the pointer stored in the first eight bytes of the operand and adds 8 bytes to it. The
    /// addition is done in bytes because that stored pointer is first cast to byte*. For example,
    /// if the operand's first word holds 0x1000, the result is 0x1008, read as a void**. The
    /// operand must hold a valid non-null pointer in its first word, because that word is
    /// dereferenced with no check.
    /// </summary>
    internal static void** GetAnyValueAddress(boost.any* operand)
    {
        return (void**)(*(byte**)operand + 8);
    }

    internal static _GUID* PassPointer47(_GUID* o)
    {
        return o;
    }

    internal static Dormerio.DataGeneral.ArrayLocking.cdf* PassPointer48(Dormerio.DataGeneral.ArrayLocking.cdf* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns whatever aoyz gives back for the location. The pointer it returns need not be the
    /// same as the one passed in.
    /// </summary>
    internal static Dormerio.DataGeneral.ArrayLocking.cdf* ResolveLocation(Dormerio.DataGeneral.ArrayLocking.cdf* _Location)
    {
        return aoyz(_Location);
    }

    /// <summary>
    /// Writes _This_arg into the first eight bytes of self and returns self. The tag serves only to
    /// choose this overload, and its value is never read.
    /// </summary>
    internal static std2.cmi* AssignFromThis(std2.cmi* self, std2._Exact_args_t tag, uint* _This_arg)
    {
        *(uint**)self = _This_arg;
        return self;
    }

    internal static std2.cjs** PassPointer49(std2.cjs** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer value that source points to into the slot at _Location. Only the pointer
    /// is copied, not the object it refers to, and the method returns _Location. Both arguments
    /// must be valid, because both are dereferenced.
    /// </summary>
    internal static std2.cjs** CopyPointerValue(std2.cjs** _Location, std2.cjs** source)
    {
        *_Location = *source;
        return _Location;
    }

    internal static eb.__l2.cjb* PassPointer50(eb.__l2.cjb* _Arg)
    {
        return _Arg;
    }

    internal static ea.__l2.cja* PassPointer51(ea.__l2.cja* _Arg)
    {
        return _Arg;
    }

    internal static dk.__l2.ciz* PassPointer52(dk.__l2.ciz* _Arg)
    {
        return _Arg;
    }

    internal static de.__l2.cir* PassPointer53(de.__l2.cir* _Arg)
    {
        return _Arg;
    }

    internal static ee.__l2.cip* PassPointer54(ee.__l2.cip* _Arg)
    {
        return _Arg;
    }

    internal static dz.__l2.cin* PassPointer55(dz.__l2.cin* _Arg)
    {
        return _Arg;
    }

    internal static dw.__l2.cil* PassPointer56(dw.__l2.cil* _Arg)
    {
        return _Arg;
    }

    internal static dg.__l2.cik* PassPointer57(dg.__l2.cik* _Arg)
    {
        return _Arg;
    }

    internal static ef.__l2.cij* PassPointer58(ef.__l2.cij* _Arg)
    {
        return _Arg;
    }

    internal static df.__l2.cii* PassPointer59(df.__l2.cii* _Arg)
    {
        return _Arg;
    }

    internal static di.__l2.cih* PassPointer60(di.__l2.cih* _Arg)
    {
        return _Arg;
    }

    internal static ec.__l2.cif* PassPointer61(ec.__l2.cif* _Arg)
    {
        return _Arg;
    }

    internal static dv.__l2.cid* PassPointer62(dv.__l2.cid* _Arg)
    {
        return _Arg;
    }

    internal static du.__l2.cib* PassPointer63(du.__l2.cib* _Arg)
    {
        return _Arg;
    }

    internal static dr.__l2.chz* PassPointer64(dr.__l2.chz* _Arg)
    {
        return _Arg;
    }

    internal static ds.__l2.chx* PassPointer65(ds.__l2.chx* _Arg)
    {
        return _Arg;
    }

    internal static dq.__l2.chv* PassPointer66(dq.__l2.chv* _Arg)
    {
        return _Arg;
    }

    internal static dn.__l2.cht* PassPointer67(dn.__l2.cht* _Arg)
    {
        return _Arg;
    }

    internal static dm.__l2.chr* PassPointer68(dm.__l2.chr* _Arg)
    {
        return _Arg;
    }

    internal static dt.__l2.chp* PassPointer69(dt.__l2.chp* _Arg)
    {
        return _Arg;
    }

    internal static ed.__l2.chh* PassPointer70(ed.__l2.chh* _Arg)
    {
        return _Arg;
    }

    internal static dh.__l2.chf* PassPointer71(dh.__l2.chf* _Arg)
    {
        return _Arg;
    }

    internal static dj.__l2.che* PassPointer72(dj.__l2.che* _Arg)
    {
        return _Arg;
    }

    internal static el.__l2.chc* PassPointer73(el.__l2.chc* _Arg)
    {
        return _Arg;
    }

    internal static ek.__l2.cha* PassPointer74(ek.__l2.cha* _Arg)
    {
        return _Arg;
    }

    internal static eg.__l2.cgy* PassPointer75(eg.__l2.cgy* _Arg)
    {
        return _Arg;
    }

    internal static ej.__l2.cgw* PassPointer76(ej.__l2.cgw* _Arg)
    {
        return _Arg;
    }

    internal static ei.__l2.cgu* PassPointer77(ei.__l2.cgu* _Arg)
    {
        return _Arg;
    }

    internal static eh.__l2.cgs* PassPointer78(eh.__l2.cgs* _Arg)
    {
        return _Arg;
    }

    internal static em.__l2.cgq* PassPointer79(em.__l2.cgq* _Arg)
    {
        return _Arg;
    }

    internal static q.__l5.cgo* PassPointer80(q.__l5.cgo* _Arg)
    {
        return _Arg;
    }

    internal static void** PassPointer81(void** o)
    {
        return o;
    }

    /// <summary>
    /// Stores _Arg in the first pointer-sized slot of the block and returns the block. The rest of
    /// the block is not touched.
    /// </summary>
    internal static std2.SizedBlock26* AssignCqrFromPointer(std2.SizedBlock26* self, uint* _Arg)
    {
        *(uint**)self = _Arg;
        return self;
    }

    /// <summary>
    /// Reads back the pointer that AssignFromThis stored in the first word of a cmi, so the two
    /// methods are inverses over that word.
    /// </summary>
    internal static uint* DerefCmiPointer(std2.cmi* _Tuple)
    {
        return *(uint**)_Tuple;
    }

    internal static std2.cmi* PassPointer82(std2.cmi* _Arg)
    {
        return _Arg;
    }

    internal static void DiscardException(std2.exception* exception)
    {
    }

    internal static std2._Nontrivial_dummy_type* PassPointer83(std2._Nontrivial_dummy_type* value)
    {
        return value;
    }

    /// <summary>
    /// Forwards the message to the Win32 DispatchMessageW function and returns its result as a
    /// long. No message filtering or translation happens here.
    /// </summary>
    internal static long DispatchMessage(tagMSG* lpMsg)
    {
        return DispatchMessageW(lpMsg);
    }

    /// <summary>
    /// Performs no allocation: it ignores size and the tag and returns _Where. The caller must
    /// already own at least size bytes of storage at _Where.
    /// </summary>
    internal static void* PlacementNew(ulong size, void* _Where, ai.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Returns what awjz produces for the string and character. No null or terminator check is done
    /// here.
    /// </summary>
    internal static char* FindLastWideChar(char* _String, char _C)
    {
        return awjz(_String, _C);
    }

    /// <summary>
    /// Reinterprets the stream as std2.apr and hands it to ajel, so the stream's layout must begin
    /// with an apr.
    /// </summary>
    internal static void DestroyWStringStream(Dormerio.UtilityGeneral.WStringStream* stream)
    {
        ajel((std2.apr*)stream);
    }

    /// <summary>
    /// Combines two flag enums bit by bit. Like BitwiseAndMatchFlag and BitwiseOrMatchFlag, it does
    /// no range check, so any bit pattern is passed through.
    /// </summary>
    internal static std2.regex_constants.syntax_option_type BitwiseAndSyntaxOption(std2.regex_constants.syntax_option_type _Left, std2.regex_constants.syntax_option_type _Right)
    {
        return _Left & _Right;
    }

    internal static std2.regex_constants.match_flag_type BitwiseAndMatchFlag(std2.regex_constants.match_flag_type _Left, std2.regex_constants.match_flag_type _Right)
    {
        return _Left & _Right;
    }

    internal static std2.regex_constants.match_flag_type BitwiseOrMatchFlag(std2.regex_constants.match_flag_type _Left, std2.regex_constants.match_flag_type _Right)
    {
        return _Left | _Right;
    }

    /// <summary>
    /// Maps one character to its digit value in the given base, or to -1. Base 8 accepts only '0'
    /// to '7'. Any other base accepts '0' to '9', and base 16 also accepts 'a' to 'f' and 'A' to
    /// 'F' as 10 to 15. For example, 'F' in base 16 gives 15, '9' in base 8 gives -1, and 'a' in
    /// base 10 gives -1. The self pointer is never read.
    /// </summary>
    internal static int ParseDigitChar(std2.csd* self, char _Ch, int _Base)
    {
        // Base 8 is handled first because it must reject '8' and '9', which the decimal check
        // below would otherwise accept.
        if (_Base == 8)
        {
            if (_Ch >= '0' && _Ch <= '7')
            {
                return _Ch - '0';
            }
            return -1;
        }
        if (_Ch >= '0' && _Ch <= '9')
        {
            return _Ch - '0';
        }
        // Any base other than 8 or 16 stops here, so letters are never digits for bases such as
        // 10.
        if (_Base != 16)
        {
            return -1;
        }
        if (_Ch >= 'a' && _Ch <= 'f')
        {
            return _Ch - 'a' + 10;
        }
        if (_Ch >= 'A' && _Ch <= 'F')
        {
            return _Ch - 'A' + 10;
        }
        return -1;
    }

    /// <summary>
    /// Plain bitwise operations on node flags, with no validation. XorNodeFlags with the same flag
    /// on both sides yields zero.
    /// </summary>
    internal static std2._Node_flags AndNodeFlags(std2._Node_flags _Left, std2._Node_flags _Right)
    {
        return _Left & _Right;
    }

    internal static std2._Node_flags OrNodeFlags(std2._Node_flags _Left, std2._Node_flags _Right)
    {
        return _Left | _Right;
    }

    internal static std2._Node_flags XorNodeFlags(std2._Node_flags _Left, std2._Node_flags _Right)
    {
        return _Left ^ _Right;
    }

    /// <summary>
    /// Updates the flags in place through the pointer and returns that pointer, so compound updates
    /// can be chained. XorAssignNodeFlags toggles bits the same way.
    /// </summary>
    internal static std2._Node_flags* OrAssignNodeFlags(std2._Node_flags* _Left, std2._Node_flags _Right)
    {
        *_Left = *_Left | _Right;
        return _Left;
    }

    internal static std2._Node_flags* XorAssignNodeFlags(std2._Node_flags* _Left, std2._Node_flags _Right)
    {
        *_Left = *_Left ^ _Right;
        return _Left;
    }

    /// <summary>
    /// Both in-place tag initialisers ignore the tag value and write nothing. They only return
    /// self.
    /// </summary>
    internal static boost.optional_ns.in_place_init_t* InitInPlaceTag(boost.optional_ns.in_place_init_t* self, boost.optional_ns.in_place_init_t.init_tag tag)
    {
        return self;
    }

    internal static boost.optional_ns.in_place_init_if_t* InitInPlaceIfTag(boost.optional_ns.in_place_init_if_t* self, boost.optional_ns.in_place_init_if_t.init_tag tag)
    {
        return self;
    }

    internal static void DestroyBbc(std2.bbc* self)
    {
        ajet(self);
    }

    /// <summary>
    /// Writes a single zero byte at the start of self. Other bytes are not touched, so this matches
    /// IsFlagSet, which reads that same byte.
    /// </summary>
    internal static boost.cse* ResetBoolFlag(boost.cse* self)
    {
        *(sbyte*)self = 0;
        return self;
    }

    /// <summary>
    /// Only the first byte is read, so any nonzero value counts as set.
    /// </summary>
    internal static bool IsFlagSet(boost.optional_detail.csf* self)
    {
        return *(byte*)self != 0;
    }

    /// <summary>
    /// Tests the first eight bytes as one 64-bit value. HasValue and IsNullPointer are exact
    /// opposites over that same word.
    /// </summary>
    internal static bool HasValue(csg* self)
    {
        return *(long*)self != 0L;
    }

    /// <summary>
    /// Reads the same first word as HasValue. It passes that word to apai only when it is nonzero,
    /// so a zero word is a no-op. The word is not cleared afterwards, so calling this twice on the
    /// same object passes the same value to apai again.
    /// </summary>
    internal static void FreeIfAllocated(csg* self)
    {
        ulong pointer = *(ulong*)self;
        if (pointer != 0ul)
        {
            apai(pointer);
        }
    }

    /// <summary>
    /// Swaps in the new pointer before tearing down the old one, so while aozz and delete run on
    /// the old object, self already holds _Ptr. When the slot held null, nothing is destroyed.
    /// Teardown is aozz followed by delete with size 1, the same two-step pattern used by
    /// ReleaseOwnedPointer, FreeCsp and DestroyWithFlags.
    /// </summary>
    internal static void ReplaceOwnedPointer(std2.csi* self, SuppressLangDllErrorMessages* _Ptr)
    {
        SuppressLangDllErrorMessages* old = *(SuppressLangDllErrorMessages**)self;
        *(SuppressLangDllErrorMessages**)self = _Ptr;
        if (old != null)
        {
            aozz(old);
            delete((void*)old, 1ul);
        }
    }

    /// <summary>
    /// Destroys the owned object but leaves its address in self. A later ReplaceOwnedPointer or
    /// ReleaseOwnedPointer on the same slot would therefore act on that address again unless the
    /// slot is reset first, for example with ResetCsi.
    /// </summary>
    internal static void ReleaseOwnedPointer(std2.csi* self)
    {
        SuppressLangDllErrorMessages* owned = *(SuppressLangDllErrorMessages**)self;
        if (owned != null)
        {
            aozz(owned);
            delete((void*)owned, 1ul);
        }
    }

    /// <summary>
    /// Adds _Pos to the stored double pointer. Pointer arithmetic scales by eight bytes, so _Pos 2
    /// gives the stored address plus 16 bytes. No bounds check is made.
    /// </summary>
    internal static double* ElementAddress(std2.PointerValueBox* self, ulong _Pos)
    {
        return *(double**)self + _Pos;
    }

    internal static void ClearBbbStorage(std2.PointerValueBox* self)
    {
        ajfg(self);
    }

    internal static void ClearCsk(std2.csk* self)
    {
        ajfi(self);
    }

    /// <summary>
    /// Returns the raw string pointer held in the first word of the object, with no copy.
    /// </summary>
    internal static sbyte* GetBixString(ATL.bix* self)
    {
        return *(sbyte**)self;
    }

    internal static boost.optional_detail.csf* ClearOptionalFlag(boost.optional_detail.csf* self)
    {
        *(sbyte*)self = 0;
        return self;
    }

    internal static bool IsNullPointer(csg* self)
    {
        return *(long*)self == 0L;
    }

    /// <summary>
    /// This and the other Cast and As methods only reinterpret the pointer as another type. They
    /// check nothing and change no data, so the two layouts must agree.
    /// </summary>
    internal static std2.csp* CastCsoToCsp(std2.cso* self)
    {
        return (std2.csp*)self;
    }

    /// <summary>
    /// Destroys _Ptr with aozz and then a size-1 delete. A null _Ptr is skipped, and self is never
    /// read.
    /// </summary>
    internal static void FreeCsp(std2.csp* self, SuppressLangDllErrorMessages* _Ptr)
    {
        if (_Ptr != null)
        {
            aozz(_Ptr);
            delete((void*)_Ptr, 1ul);
        }
    }

    internal static std2.csr* CastCskToCsr(std2.csk* self)
    {
        return (std2.csr*)self;
    }

    internal static std2.csr* CastCskToCsrAlt(std2.csk* self)
    {
        return (std2.csr*)self;
    }

    /// <summary>
    /// Assignment between these allocator objects copies nothing; AssignCsr and AssignCsrOperator
    /// both just return self.
    /// </summary>
    internal static std2.csr* AssignCsr(std2.csr* self, std2.csr* _Al)
    {
        return self;
    }

    /// <summary>
    /// Reinterprets self as a SizeBio and releases it through ajgc.
    /// </summary>
    internal static void ReleaseBio(csl* self)
    {
        ajgc((std2.SizeBio*)self);
    }

    internal static char* PassPointer84(char* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Maps 65535 to 0 and passes every other value through unchanged. For example, 65535 gives 0
    /// and 7 gives 7.
    /// </summary>
    internal static ushort NormalizeMeta(ushort _Meta)
    {
        return _Meta == 65535 ? (ushort)0 : _Meta;
    }

    /// <summary>
    /// Compares UTF-16 code units exactly, with no case or culture folding.
    /// </summary>
    internal static bool CharEquals(char _Left, char _Right)
    {
        return _Left == _Right;
    }

    /// <summary>
    /// Always runs aozz on the object. Only when bit 0 of flags is set does it also free the
    /// memory, with a size-1 delete. For example, flags 1 or 3 free it, while 0 or 2 leave the
    /// memory allocated. The address is returned either way, even when it has just been freed.
    /// </summary>
    internal static void* DestroyWithFlags(SuppressLangDllErrorMessages* self, uint flags)
    {
        aozz(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 1ul);
        }
        return (void*)self;
    }

    internal static std2.csr* AssignCsrOperator(std2.csr* self, std2.csr* other)
    {
        return self;
    }

    internal static std2.bke* AsBke(std2.bbc* self)
    {
        return (std2.bke*)self;
    }

    internal static std2.PointerBkdBox* AsBkd(std2.PointerValueBox* self)
    {
        return (std2.PointerBkdBox*)self;
    }

    internal static std2.csr* CastCsvToCsr(std2.NativeRecord065* self)
    {
        return (std2.csr*)self;
    }

    internal static std2.csr* CastCsvToCsrAlt(std2.NativeRecord065* self)
    {
        return (std2.csr*)self;
    }

    /// <summary>
    /// Builds a result from the mode bits. Bit 1 selects a base of 0, otherwise the base is 4. Bit
    /// 2 clear adds 2, bit 8 adds 8, and bit 4 adds 16. For example, _Mode 1 gives 2, _Mode 2 gives
    /// 4, _Mode 3 gives 0, and _Mode 12 gives 4|2|8|16, which is 30. Other input bits are ignored.
    /// </summary>
    internal static int BuildOpenMode(int _Mode)
    {
        int result = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            result |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            result |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            result |= 16;
        }
        return result;
    }

    internal static std2.bke* AsBkeFromBls(std2.NativeRecord111* self)
    {
        return (std2.bke*)self;
    }

    internal static std2.PointerBkdBox* AsBkdFromBlk(std2.NativeRecord064* self)
    {
        return (std2.PointerBkdBox*)self;
    }

    internal static void ReleaseBjm(std2.bjm* self, std2.BlockBjl* _Ptr)
    {
    }

    /// <summary>
    /// Returns whatever ajhu decides for the two values. Nothing is compared here directly.
    /// </summary>
    internal static bool PfEquals(std2.DereferencedValue* _Left, std2.DereferencedValue* _Right)
    {
        return ajhu(_Left, _Right);
    }

    /// <summary>
    /// Zeroes the stored pointer without destroying what it pointed to, unlike ReleaseOwnedPointer.
    /// </summary>
    internal static std2.csi* ResetCsi(std2.csi* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// These type tests use the C# is operator, so a null argument returns false instead of
    /// throwing. Derived types also match.
    /// </summary>
    internal static bool IsEditBoxElement(System.Windows.UIElement u)
    {
        return u is BelteTix.DormerioEditBox;
    }

    internal static bool IsEditBoxDependency(System.Windows.DependencyObject u)
    {
        return u is BelteTix.DormerioEditBox;
    }

    internal static bool IsEditBoxObject(object u)
    {
        return u is BelteTix.DormerioEditBox;
    }

    internal static bool IsFrameworkElement(System.Windows.DependencyObject u)
    {
        return u is System.Windows.FrameworkElement;
    }

    internal static bool IsDialog(object u)
    {
        return u is BelteTix.DormerioDialog;
    }

    /// <summary>
    /// Returns the old value of *_Val after overwriting it with *_New_val. The source slot keeps
    /// its value, so both slots then hold the same pointer.
    /// </summary>
    internal static SuppressLangDllErrorMessages* ExchangePointer(SuppressLangDllErrorMessages** _Val, SuppressLangDllErrorMessages** _New_val)
    {
        SuppressLangDllErrorMessages* old = *_Val;
        *_Val = *_New_val;
        return old;
    }

    internal static void ReleaseFloatRange(float* _First, float* _Last, std2.csr* _Al)
    {
    }

    /// <summary>
    /// Frees pBuff only when it is not the fixed buffer, so a buffer that was never moved off the
    /// fixed storage is left alone. The length argument is not read.
    /// </summary>
    internal static void FreeIfNotFixed(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (pBuff != pszFixedBuffer)
        {
            free((void*)pBuff);
        }
    }

    /// <summary>
    /// Compares the two pointers that the arguments point to, and returns the argument, not the
    /// pointed-to pointer. A tie returns _Left.
    /// </summary>
    internal static char** MaxPointer(char** _Left, char** _Right)
    {
        return *_Left >= *_Right ? _Left : _Right;
    }

    internal static std2.ase* PassPointer85(std2.ase* _Val)
    {
        return _Val;
    }

    internal static void ReleaseDoubleRange(double* _First, double* _Last, std2.PointerBkdBox* _Al)
    {
    }

    internal static std2.st* PassPointer86(std2.st* _Val)
    {
        return _Val;
    }

    internal static std2.pl* PassPointer87(std2.pl* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the csk pointer from the first word and passes it to ajfi when it is non-null. The
    /// slot itself is not cleared.
    /// </summary>
    internal static void FreeCsz(std2.csz* self)
    {
        std2.csk* owned = *(std2.csk**)self;
        if (owned != null)
        {
            ajfi(owned);
        }
    }

    internal static std2.PointerBkdBox* PassPointer88(std2.PointerBkdBox* self)
    {
        return self;
    }

    /// <summary>
    /// Compares the requested capacity against 2^62 − 1, calling ajhw when it is larger, and then
    /// passes the request on to ajhx. ReserveAyi follows the same order with ajnk and ajnl.
    /// </summary>
    internal static void ReserveCapacity(std2.csk* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 4611686018427387903ul)
        {
            ajhw();
        }
        ajhx(self, _Newcapacity);
    }

    internal static std2.bke* PassPointer89(std2.bke* self)
    {
        return self;
    }

    /// <summary>
    /// ReleaseAyf and ReleaseAyg both reinterpret their argument as an ayi and release it through
    /// ajie, the same call ReleaseAyi makes directly.
    /// </summary>
    internal static void ReleaseAyf(std2.ayf* self)
    {
        ajie((std2.ayi*)self);
    }

    /// <summary>
    /// Returns the fixed element limit 2^62 − 1, the same bound that ReserveCapacity and
    /// AllocateFloats check. MaxSizeAyf returns 2^63 − 1 instead.
    /// </summary>
    internal static ulong MaxSizeCsk(std2.csk* self)
    {
        return 4611686018427387903ul;
    }

    internal static void ReleaseAyg(std2.SizedBlock64* self)
    {
        ajie((std2.ayi*)self);
    }

    internal static ulong MaxSizeCsr(std2.csr* allocator)
    {
        return 4611686018427387903ul;
    }

    internal static void ReleaseAyi(std2.ayi* self)
    {
        ajie(self);
    }

    internal static std2.ayj* AsAyjFromAyi(std2.ayi* self)
    {
        return (std2.ayj*)self;
    }

    internal static std2.ayj* AsAyjFromAyk(std2.NativeRecord124* self)
    {
        return (std2.ayj*)self;
    }

    /// <summary>
    /// Zeroes the first eight bytes, and the tag only selects this overload. Afterwards,
    /// CastCsoToCsp views the same storage.
    /// </summary>
    internal static std2.cso* ZeroInitialize(std2.cso* self, std2._Zero_then_variadic_args_t tag)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static bool* PassPointer90(bool* t)
    {
        return t;
    }

    internal static bool IsPage(System.Windows.DependencyObject u)
    {
        return u is System.Windows.Controls.Page;
    }

    internal static float** PassPointer91(float** _Arg)
    {
        return _Arg;
    }

    internal static std2.csr* PassPointer92(std2.csr* _Arg)
    {
        return _Arg;
    }

    internal static float** PassPointer93(float** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// These three methods each dereference a float** once and return the float pointer it holds,
    /// without checking for null.
    /// </summary>
    internal static float* FirstFloatElement(float** _It)
    {
        return *_It;
    }

    internal static float* SecondFloatElement(float** _Se)
    {
        return *_Se;
    }

    internal static float* DerefFloatPointer(float** _Val)
    {
        return *_Val;
    }

    internal static char** PassPointer94(char** _Arg)
    {
        return _Arg;
    }

    internal static std2.DereferencedValue* PassPointer95(std2.DereferencedValue* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Reads the count through the pointer and delegates to AllocateFloats, so all size rules come
    /// from there.
    /// </summary>
    internal static float* AllocateFloatsFromCount(std2.csr* _Al, ulong* _Count)
    {
        return AllocateFloats(_Al, *_Count);
    }

    internal static void ReleaseUintRange(uint* _First, uint* _Last, std2.ayj* _Al)
    {
    }

    internal static void NoOpReleaseCtf(std2.SizedBlock41* self)
    {
    }

    /// <summary>
    /// Clears the first word of the owned record after passing it to ajbs with 0. A second call
    /// then passes 0 instead of the old value. A null owner pointer skips the whole step.
    /// ReleaseCtq does the same to a record passed in directly.
    /// </summary>
    internal static void ReleaseCtg(std2.ctg* self)
    {
        std2.NativeRecord029* owned = *(std2.NativeRecord029**)self;
        if (owned != null)
        {
            ajbs(*(long*)owned, 0L);
            *(long*)owned = 0L;
        }
    }

    internal static void ReleaseCth(std2.cth* self)
    {
        ajjw(self);
    }

    /// <summary>
    /// An empty csh is one whose first word, the root node pointer that GetRootNode returns, is
    /// zero.
    /// </summary>
    internal static bool IsEmptyCsh(std2.csh* self)
    {
        return *(long*)self == 0L;
    }

    internal static std2._Root_node* GetRootNode(std2.csh* self)
    {
        return *(std2._Root_node**)self;
    }

    internal static void ReleaseCti(std2.cti* self)
    {
        ajjy(self);
    }

    /// <summary>
    /// Converts an element count into a byte count of four per float. A count above 2^62 − 1 goes
    /// to aaad first, and that limit keeps the multiply within ulong, since (2^62 − 1) × 4 is 2^64
    /// − 4. Requests of 4096 bytes or more use aaop, smaller nonzero requests use new, and zero
    /// returns null. For example, 1024 floats is 4096 bytes and goes to aaop, 1023 floats is 4092
    /// bytes and goes to new, and 0 floats returns null. The allocator pointer self is never read.
    /// </summary>
    internal static float* AllocateFloats(std2.csr* self, ulong _Count)
    {
        if (_Count > 4611686018427387903ul)
        {
            aaad();
        }
        ulong byteCount = _Count * 4ul;
        void* memory;
        if (byteCount >= 4096ul)
        {
            memory = aaop(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (float*)memory;
    }

    internal static std2.ctj* PassPointer96(std2.ctj* self)
    {
        return self;
    }

    internal static std2.ctl* CastCthToCtl(std2.cth* self)
    {
        return (std2.ctl*)self;
    }

    internal static std2.ctm* CastCtiToCtm(std2.cti* self)
    {
        return (std2.ctm*)self;
    }

    internal static ulong MaxSizeAyf(std2.ayf* self)
    {
        return 9223372036854775807ul;
    }

    /// <summary>
    /// Same as ElementAddress but scaled by four bytes per uint. For example, _Pos 3 gives the
    /// stored address plus 12 bytes.
    /// </summary>
    internal static uint* ElementAddressUint(std2.ayi* self, ulong _Pos)
    {
        return *(uint**)self + _Pos;
    }

    /// <summary>
    /// Stores the pointer in the block's first slot and ignores the container argument.
    /// InitCrsFromParg does the same for a SizedBlock74.
    /// </summary>
    internal static std2.SizedBlock80* InitFromPointer(std2.SizedBlock80* self, uint* pointer, std2._Container_base0* container)
    {
        *(uint**)self = pointer;
        return self;
    }

    /// <summary>
    /// Copies the first eight bytes of self into result as a raw word and returns result.
    /// </summary>
    internal static std2.SizedBlock80* CopyIteratorValue(std2.ayi* self, std2.SizedBlock80* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Rounds a bit count up to whole 32-bit words by adding 31 and shifting right by 5. For
    /// example, 0 gives 0, 32 gives 1, and 33 gives 64 &gt;&gt; 5, which is 2.
    /// </summary>
    internal static ulong WordCountForBits(ulong _Count)
    {
        return _Count + 31ul >> 5;
    }

    /// <summary>
    /// Moves the stored uint pointer by _Off elements, so _Off 3 advances 12 bytes and a negative
    /// offset moves it backward. No range check is made. AdvanceCrsPointer does the same for a
    /// SizedBlock74.
    /// </summary>
    internal static std2.SizedBlock80* AdvanceFloatPointer(std2.SizedBlock80* self, long _Off)
    {
        *(uint**)self += _Off;
        return self;
    }

    internal static std2.SizedBlock74* InitCrsFromParg(std2.SizedBlock74* self, uint* _Parg, std2._Container_base0* _Pvector)
    {
        *(uint**)self = _Parg;
        return self;
    }

    internal static std2.ctl* CastCtnToCtl(std2.NativeRecord093* self)
    {
        return (std2.ctl*)self;
    }

    internal static std2.ctm* CastCtoToCtm(std2.NativeRecord092* self)
    {
        return (std2.ctm*)self;
    }

    internal static void NoOpUintRange(std2.ayi* self, uint* first, uint* last)
    {
    }

    internal static ulong MaxSizeAyiAlt(std2.ayi* self)
    {
        return 4611686018427387903ul;
    }

    internal static std2.SizedBlock74* AdvanceCrsPointer(std2.SizedBlock74* self, long _Off)
    {
        *(uint**)self += _Off;
        return self;
    }

    internal static std2.ayj* CastAyiToAyj(std2.ayi* self)
    {
        return (std2.ayj*)self;
    }

    internal static ulong MaxSizeAyjAlt(std2.ayj* allocator)
    {
        return 4611686018427387903ul;
    }

    internal static void NoOpCrsOffset(std2.SizedBlock74* self, long _Off)
    {
    }

    internal static std2.ayj* CastAykToAyj(std2.NativeRecord124* self)
    {
        return (std2.ayj*)self;
    }

    /// <summary>
    /// Passes only the error code to aozx, and self is never read.
    /// </summary>
    internal static void ThrowRegexError(std2.csy* self, std2.regex_constants.error_type error)
    {
        aozx(error);
    }

    internal static void ReleaseCtq(std2.NativeRecord029* self)
    {
        ajbs(*(long*)self, 0L);
        *(long*)self = 0L;
    }

    /// <summary>
    /// Calls ajog with the end node type before reading the root pointer. Because of that order,
    /// any change the call makes to the stored pointer is what gets returned.
    /// </summary>
    internal static std2._Root_node* GetCtqRoot(std2.NativeRecord029* self)
    {
        ajog(self, std2._Node_type._N_end);
        return *(std2._Root_node**)self;
    }

    internal static std2.NativeRecord029* PassPointer97(std2.NativeRecord029* _Val)
    {
        return _Val;
    }

    internal static float* PassPointer98(float* _Ptr)
    {
        return _Ptr;
    }

    internal static float* PassPointer99(float* _Val)
    {
        return _Val;
    }

    internal static void ReleaseGroupRange(std2.ctd._Grp_t* _First, std2.ctd._Grp_t* _Last, std2.ctl* _Al)
    {
    }

    internal static void ReleaseLoopValsRange(std2._Loop_vals_t* _First, std2._Loop_vals_t* _Last, std2.ctm* _Al)
    {
    }

    internal static std2.ayj* KeepAyj(std2.ayj* self, std2.ctj* other)
    {
        return self;
    }

    internal static std2.SizedBlock116* PassPointer100(std2.SizedBlock116* _Val)
    {
        return _Val;
    }

    internal static std2.ayj* AssignAyj(std2.ayj* self, std2.ayj* other)
    {
        return self;
    }

    /// <summary>
    /// Releases the owned ayi through ajie when the pointer is non-null, but leaves the pointer in
    /// place, as FreeCsz does.
    /// </summary>
    internal static void ReleaseCtr(std2.ctr* self)
    {
        std2.ayi* owned = *(std2.ayi**)self;
        if (owned != null)
        {
            ajie(owned);
        }
    }

    /// <summary>
    /// Steps through group entries 16 bytes apart, computing in bytes from the stored base. For
    /// example, _Pos 3 gives the base plus 48.
    /// </summary>
    internal static std2.ctd._Grp_t* ElementAddressGroup(std2.cth* self, ulong _Pos)
    {
        return (std2.ctd._Grp_t*)(*(byte**)self + _Pos * 16ul);
    }

    internal static std2.ctl* PassPointer101(std2.ctl* self)
    {
        return self;
    }

    internal static void NoOpLoopValsRange(std2.cti* self, std2._Loop_vals_t* first, std2._Loop_vals_t* last)
    {
    }

    internal static std2.ctm* PassPointer102(std2.ctm* self)
    {
        return self;
    }

    /// <summary>
    /// Checks the requested capacity against 2^62 − 1, calling ajnk when it is larger, and only
    /// then forwards the request to ajnl.
    /// </summary>
    internal static void ReserveAyi(std2.ayi* self, ulong _Newcapacity)
    {
        if (_Newcapacity > 4611686018427387903ul)
        {
            ajnk();
        }
        ajnl(self, _Newcapacity);
    }
}
