/*
 * Helper routines let native-layout structures and WPF controls be handled from one static class.
 * Most methods reinterpret an address as another structure type, or read or write the 8-byte
 * pointer held in a structure's first slot, without touching any other bytes. The Allocate*Array
 * methods share one sizing scheme: they check the element count, multiply it by 88 and choose
 * between aaop and @new by byte size. Each Deallocate* method passes its pointer on with a count
 * of 1. The GCHandle pair stores a handle in a caller-owned slot and must be called in order Alloc
 * then Free. The type tests and the two logical-tree walks inspect WPF objects.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Gives back the same address typed as std2.bkb*; nothing is read or written, so the result is
    /// only as valid as self.
    /// </summary>
    internal static unsafe std2.bkb* CastToBkb(std2.ZeroTagBka* self)
    {
        return (std2.bkb*)self;
    }

    /// <summary>
    /// Frees the handle in the 8-byte slot at self and then zeroes the slot, so it expects a slot
    /// filled by AllocGCHandle and not yet freed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeGCHandle(bim* self)
    {
        // The slot is read as a 64-bit value, matching the long that AllocGCHandle writes.
        System.IntPtr handlePointer = new System.IntPtr(*(long*)self);
        // The explicit IntPtr-to-GCHandle conversion throws on a zero pointer, so calling this
        // again on a slot already cleared by an earlier call fails here rather than freeing
        // anything.
        System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        // Free runs before the slot is zeroed, so if it throws, the slot still holds the old
        // handle value.
        gCHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a GCHandle and writes its pointer value into the first 8 bytes of self,
    /// overwriting whatever was there; pair each call with one FreeGCHandle on the same slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe bim* AllocGCHandle(bim* self)
    {
        // Alloc(null) gives a normal handle whose Target is null until something assigns it.
        System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)self = (long)intPtr.ToPointer();
        // Returning self lets a caller allocate and use the slot in a single expression.
        return self;
    }

    /// <summary>
    /// Both arguments are ignored; calling this releases nothing.
    /// </summary>
    internal static unsafe void NoOpDeallocateSlot(std2.bjk* self, std2.BlockBjj* _Ptr)
    {
    }

    /// <summary>
    /// Same address typed as std2.bjk*; CastToBjkAlt below does exactly the same.
    /// </summary>
    internal static unsafe std2.bjk* CastToBjk(std2.SizeBin* self)
    {
        return (std2.bjk*)self;
    }

    /// <summary>
    /// Identical to CastToBjk: the SizeBin address is returned as std2.bjk* with no memory access.
    /// </summary>
    internal static unsafe std2.bjk* CastToBjkAlt(std2.SizeBin* self)
    {
        return (std2.bjk*)self;
    }

    /// <summary>
    /// The SizeBin address reinterpreted as an AllocatorBki; AssignBinFromBki relies on the same
    /// overlap when it writes back into the slot.
    /// </summary>
    internal static unsafe std2.AllocatorBki* CastToBki(std2.SizeBin* self)
    {
        return (std2.AllocatorBki*)self;
    }

    /// <summary>
    /// Same address typed as std2.bjm*; CastToBjmAlt is identical.
    /// </summary>
    internal static unsafe std2.bjm* CastToBjm(std2.SizeBio* self)
    {
        return (std2.bjm*)self;
    }

    /// <summary>
    /// Identical to CastToBjm.
    /// </summary>
    internal static unsafe std2.bjm* CastToBjmAlt(std2.SizeBio* self)
    {
        return (std2.bjm*)self;
    }

    /// <summary>
    /// SizeBio viewed as AllocatorBkj at the same address, as AssignBioFromBkj also does.
    /// </summary>
    internal static unsafe std2.AllocatorBkj* CastToBkj(std2.SizeBio* self)
    {
        return (std2.AllocatorBkj*)self;
    }

    /// <summary>
    /// Does nothing with either pointer.
    /// </summary>
    internal static unsafe void NoOpDeallocateBjo(std2.bjo* self, std2.BlockBjn* _Ptr)
    {
    }

    /// <summary>
    /// Same address typed as std2.bjo*; CastToBjoAlt is identical.
    /// </summary>
    internal static unsafe std2.bjo* CastToBjo(std2.SizeBip* self)
    {
        return (std2.bjo*)self;
    }

    /// <summary>
    /// Identical to CastToBjo.
    /// </summary>
    internal static unsafe std2.bjo* CastToBjoAlt(std2.SizeBip* self)
    {
        return (std2.bjo*)self;
    }

    /// <summary>
    /// SizeBip viewed as AllocatorBkl at the same address, the view AssignBipFromBkl passes to
    /// adem.
    /// </summary>
    internal static unsafe std2.AllocatorBkl* CastToBkl(std2.SizeBip* self)
    {
        return (std2.AllocatorBkl*)self;
    }

    /// <summary>
    /// Reinterprets the bir address as NodeBkm with no copy.
    /// </summary>
    internal static unsafe std2.NodeBkm* CastToBkm(std2.bir* self)
    {
        return (std2.NodeBkm*)self;
    }

    /// <summary>
    /// Same address typed as std2.bkn*; CastToBknAlt further down does the same.
    /// </summary>
    internal static unsafe std2.bkn* CastToBkn(std2.SizeBis* self)
    {
        return (std2.bkn*)self;
    }

    /// <summary>
    /// The SizeBis address reinterpreted as ValueAsz.
    /// </summary>
    internal static unsafe std2.ValueAsz* CastToAsz(std2.SizeBis* self)
    {
        return (std2.ValueAsz*)self;
    }

    /// <summary>
    /// Forwards both pointers unchanged to adct; any ownership of _Val is decided there.
    /// </summary>
    internal static unsafe void AssignDialogId(std2.SizeBis* self, WpfDialogID* _Val)
    {
        adct(self, _Val);
    }

    /// <summary>
    /// SizeBiu viewed as BlockBjq at the same address.
    /// </summary>
    internal static unsafe std2.BlockBjq* CastToBjq(std2.SizeBiu* self)
    {
        return (std2.BlockBjq*)self;
    }

    /// <summary>
    /// SizeBiu viewed as AllocatorBko, the view AssignBiuFromBko uses.
    /// </summary>
    internal static unsafe std2.AllocatorBko* CastToBko(std2.SizeBiu* self)
    {
        return (std2.AllocatorBko*)self;
    }

    /// <summary>
    /// Reads the address stored in self's first 8 bytes and adds 16 bytes to it; if the slot holds
    /// 0x2000 the result is 0x2010. A zero slot yields address 16, so the slot must be filled
    /// first.
    /// </summary>
    internal static unsafe Dormerio.Diagnostic.ExceptionContext* GetExceptionContextAddress(std2.bcc* self)
    {
        return (Dormerio.Diagnostic.ExceptionContext*)(*(long*)self + 16L);
    }

    /// <summary>
    /// Only _Pnode is stored in self's first slot; _Plist is accepted but not used.
    /// </summary>
    internal static unsafe std2.bcc* SetNodePointer(std2.bcc* self, std2.bjr* _Pnode, std2.bjs* _Plist)
    {
        *(long*)self = (long)_Pnode;
        // Returns self so the call can be chained.
        return self;
    }

    /// <summary>
    /// Same address typed as std2.bkq*; CastToBkqAlt is identical.
    /// </summary>
    internal static unsafe std2.bkq* CastToBkq(std2.bjb* self)
    {
        return (std2.bkq*)self;
    }

    /// <summary>
    /// Passes the pointer stored in self to two routines in a fixed order and leaves the slot
    /// itself unchanged, so afterwards self still holds the old address.
    /// </summary>
    internal static unsafe void ClearAndFreeBjb(std2.bjb* self)
    {
        // adee gets the stored pointer before adla does; both calls re-read the same slot, which
        // nothing between them changes.
        adee((std2.bkq*)self, (std2.bjr*)(*(long*)self));
        // The count passed is 1, the same count DeallocateBjrArray uses for adla.
        adla((std2.bkq*)self, (std2.bjr*)(*(long*)self), 1uL);
    }

    /// <summary>
    /// Copies the 8-byte pointer from self into result and returns result; self is left as it was.
    /// </summary>
    internal static unsafe std2.bcc* CopyBjbPointer(std2.bjb* self, std2.bcc* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Returns self; _Al is ignored.
    /// </summary>
    internal static unsafe std2.bkq* ReturnSelfBkq(std2.bkq* self, std2.bkq* _Al)
    {
        return self;
    }

    /// <summary>
    /// Same behavior as ReturnSelfBkq, but marked with SpecialName so tools treat the method name
    /// as special.
    /// </summary>
    [SpecialName]
    internal static unsafe std2.bkq* ReturnSelfBkqSpecial(std2.bkq* self, std2.bkq* _Al)
    {
        return self;
    }

    /// <summary>
    /// Same pattern as ClearAndFreeBjb: the pointer in self's first slot goes to adei and then to
    /// adhj with count 1, and the slot is not cleared.
    /// </summary>
    internal static unsafe void ClearAndFreeBbn(std2.BbnHandle* self)
    {
        adei((std2.BmiHandle*)self, (std2.BosHandle*)(*(long*)self));
        adhj((std2.BmiHandle*)self, (std2.BosHandle*)(*(long*)self), 1uL);
    }

    /// <summary>
    /// The stored value with its lowest bit cleared by the mask -2; a stored 0x1003 gives 0x1002,
    /// while an even value such as 0x1000 is returned as is.
    /// </summary>
    internal static unsafe boost.detail.function.bky* GetFunctionPointerMasked(boost.bfx* self)
    {
        return (boost.detail.function.bky*)(*(long*)self & -2L);
    }

    /// <summary>
    /// NativeRecord104 viewed as AllocatorBki at the same address.
    /// </summary>
    internal static unsafe std2.AllocatorBki* CastToBkiFromBlw(std2.NativeRecord104* self)
    {
        return (std2.AllocatorBki*)self;
    }

    /// <summary>
    /// Calls adek on self viewed as AllocatorBki and stores the returned pointer over self's first
    /// 8 bytes, the same bytes adek was handed.
    /// </summary>
    internal static unsafe void AssignBinFromBki(std2.SizeBin* self)
    {
        *(long*)self = (long)adek((std2.AllocatorBki*)self);
    }

    /// <summary>
    /// NativeRecord105 viewed as AllocatorBkj.
    /// </summary>
    internal static unsafe std2.AllocatorBkj* CastToBkjFromBlx(std2.NativeRecord105* self)
    {
        return (std2.AllocatorBkj*)self;
    }

    /// <summary>
    /// Stores the result of adel over self's first slot, using the same overlap as
    /// AssignBinFromBki.
    /// </summary>
    internal static unsafe void AssignBioFromBkj(std2.SizeBio* self)
    {
        *(long*)self = (long)adel((std2.AllocatorBkj*)self);
    }

    /// <summary>
    /// NativeRecord097 viewed as AllocatorBkl.
    /// </summary>
    internal static unsafe std2.AllocatorBkl* CastToBklFromBly(std2.NativeRecord097* self)
    {
        return (std2.AllocatorBkl*)self;
    }

    /// <summary>
    /// Stores the result of adem over self's first slot.
    /// </summary>
    internal static unsafe void AssignBipFromBkl(std2.SizeBip* self)
    {
        *(long*)self = (long)adem((std2.AllocatorBkl*)self);
    }

    /// <summary>
    /// NativeRecord121 viewed as NodeBkm.
    /// </summary>
    internal static unsafe std2.NodeBkm* CastToBkmFromBlz(std2.NativeRecord121* self)
    {
        return (std2.NodeBkm*)self;
    }

    /// <summary>
    /// NativeRecord055 viewed as ValueAsz.
    /// </summary>
    internal static unsafe std2.ValueAsz* CastToAszFromBma(std2.NativeRecord055* self)
    {
        return (std2.ValueAsz*)self;
    }

    /// <summary>
    /// Leaves the SizeBis untouched.
    /// </summary>
    internal static unsafe void NoOpBisReset(std2.SizeBis* self)
    {
    }

    /// <summary>
    /// Each of the following Cast methods retypes one iterator structure as its paired type at the
    /// same address; nothing is read.
    /// </summary>
    internal static unsafe std2.IteratorAtt* CastToAtt(std2.IteratorArj* self)
    {
        return (std2.IteratorAtt*)self;
    }

    /// <summary>
    /// IteratorArk to IteratorAtu, same address.
    /// </summary>
    internal static unsafe std2.IteratorAtu* CastToAtu(std2.IteratorArk* self)
    {
        return (std2.IteratorAtu*)self;
    }

    /// <summary>
    /// IteratorArl to IteratorAtv.
    /// </summary>
    internal static unsafe std2.IteratorAtv* CastToAtv(std2.IteratorArl* self)
    {
        return (std2.IteratorAtv*)self;
    }

    /// <summary>
    /// IteratorArm to IteratorAtw.
    /// </summary>
    internal static unsafe std2.IteratorAtw* CastToAtw(std2.IteratorArm* self)
    {
        return (std2.IteratorAtw*)self;
    }

    /// <summary>
    /// IteratorArn to IteratorAtx.
    /// </summary>
    internal static unsafe std2.IteratorAtx* CastToAtx(std2.IteratorArn* self)
    {
        return (std2.IteratorAtx*)self;
    }

    /// <summary>
    /// IteratorAro to IteratorAty.
    /// </summary>
    internal static unsafe std2.IteratorAty* CastToAty(std2.IteratorAro* self)
    {
        return (std2.IteratorAty*)self;
    }

    /// <summary>
    /// IteratorArp to IteratorAtz.
    /// </summary>
    internal static unsafe std2.IteratorAtz* CastToAtz(std2.IteratorArp* self)
    {
        return (std2.IteratorAtz*)self;
    }

    /// <summary>
    /// IteratorArq to IteratorAua.
    /// </summary>
    internal static unsafe std2.IteratorAua* CastToAua(std2.IteratorArq* self)
    {
        return (std2.IteratorAua*)self;
    }

    /// <summary>
    /// IteratorArr to IteratorAub.
    /// </summary>
    internal static unsafe std2.IteratorAub* CastToAub(std2.IteratorArr* self)
    {
        return (std2.IteratorAub*)self;
    }

    /// <summary>
    /// IteratorArs to IteratorAuc.
    /// </summary>
    internal static unsafe std2.IteratorAuc* CastToAuc(std2.IteratorArs* self)
    {
        return (std2.IteratorAuc*)self;
    }

    /// <summary>
    /// IteratorArt to IteratorAud.
    /// </summary>
    internal static unsafe std2.IteratorAud* CastToAud(std2.IteratorArt* self)
    {
        return (std2.IteratorAud*)self;
    }

    /// <summary>
    /// NativeRecord099 viewed as AllocatorBko.
    /// </summary>
    internal static unsafe std2.AllocatorBko* CastToBkoFromBmc(std2.NativeRecord099* self)
    {
        return (std2.AllocatorBko*)self;
    }

    /// <summary>
    /// Stores the result of adey, called on self viewed as AllocatorBko, over self's first slot.
    /// </summary>
    internal static unsafe void AssignBiuFromBko(std2.SizeBiu* self)
    {
        *(long*)self = (long)adey((std2.AllocatorBko*)self);
    }

    /// <summary>
    /// NativeRecord069 viewed as bkq; CastToBkqFromBmdAlt is identical.
    /// </summary>
    internal static unsafe std2.bkq* CastToBkqFromBmd(std2.NativeRecord069* self)
    {
        return (std2.bkq*)self;
    }

    /// <summary>
    /// Identical to CastToBkq.
    /// </summary>
    internal static unsafe std2.bkq* CastToBkqAlt(std2.bjb* self)
    {
        return (std2.bkq*)self;
    }

    /// <summary>
    /// Returns storage for _Count elements of 88 bytes each, or null for a count of zero; self is
    /// not used. The memory is handed back through DeallocateBjrArray.
    /// </summary>
    internal static unsafe std2.bjr* AllocateBjrArray(std2.bkq* self, ulong _Count)
    {
        // Counts above this limit go to aaad before any size is computed. The largest accepted
        // count times 88 is 18446744073709551600, which still fits in a ulong.
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        // Byte size of the request: 10 elements give 880 bytes, 47 elements give 4136 bytes.
        ulong num = _Count * 88;
        void* result;
        // Requests of 4096 bytes or more go to aaop, so 47 elements (4136 bytes) take this branch,
        // while 46 elements (4048 bytes) take the @new branch.
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            // Only a zero count reaches here, and no allocator is called for it.
            result = null;
        }
        return (std2.bjr*)result;
    }

    internal static unsafe std2.BmhHandle* CastToBmh(std2.BbmHandle* self)
    {
        return (std2.BmhHandle*)self;
    }

    internal static unsafe std2.BmiHandle* CastToBmi(std2.BbnHandle* self)
    {
        return (std2.BmiHandle*)self;
    }

    internal static unsafe std2.bkn* CastToBknAlt(std2.SizeBis* self)
    {
        return (std2.bkn*)self;
    }

    /// <summary>
    /// NativeRecord088 viewed as IteratorAtt.
    /// </summary>
    internal static unsafe std2.IteratorAtt* CastToAttFromAun(std2.NativeRecord088* self)
    {
        return (std2.IteratorAtt*)self;
    }

    /// <summary>
    /// Same limit, 88-byte element size and 4096-byte split as AllocateBjrArray; the result is
    /// released through DeallocateAuoArray.
    /// </summary>
    internal static unsafe std2.auo* AllocateAuoArray(std2.IteratorAtt* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.auo*)result;
    }

    /// <summary>
    /// NativeRecord073 viewed as IteratorAtu.
    /// </summary>
    internal static unsafe std2.IteratorAtu* CastToAtuFromAup(std2.NativeRecord073* self)
    {
        return (std2.IteratorAtu*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as auq; freed through DeallocateAuqArray.
    /// </summary>
    internal static unsafe std2.auq* AllocateAuqArray(std2.IteratorAtu* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.auq*)result;
    }

    /// <summary>
    /// NativeRecord075 viewed as IteratorAtv.
    /// </summary>
    internal static unsafe std2.IteratorAtv* CastToAtvFromAur(std2.NativeRecord075* self)
    {
        return (std2.IteratorAtv*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as aus; freed through DeallocateAusArray.
    /// </summary>
    internal static unsafe std2.aus* AllocateAusArray(std2.IteratorAtv* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.aus*)result;
    }

    /// <summary>
    /// NativeRecord077 viewed as IteratorAtw.
    /// </summary>
    internal static unsafe std2.IteratorAtw* CastToAtwFromAut(std2.NativeRecord077* self)
    {
        return (std2.IteratorAtw*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as auu; freed through DeallocateAuuArray.
    /// </summary>
    internal static unsafe std2.auu* AllocateAuuArray(std2.IteratorAtw* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.auu*)result;
    }

    /// <summary>
    /// NativeRecord078 viewed as IteratorAtx.
    /// </summary>
    internal static unsafe std2.IteratorAtx* CastToAtxFromAuv(std2.NativeRecord078* self)
    {
        return (std2.IteratorAtx*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as auw; freed through DeallocateAuwArray.
    /// </summary>
    internal static unsafe std2.auw* AllocateAuwArray(std2.IteratorAtx* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.auw*)result;
    }

    /// <summary>
    /// NativeRecord076 viewed as IteratorAty.
    /// </summary>
    internal static unsafe std2.IteratorAty* CastToAtyFromAux(std2.NativeRecord076* self)
    {
        return (std2.IteratorAty*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as auy; freed through DeallocateAuyArray.
    /// </summary>
    internal static unsafe std2.auy* AllocateAuyArray(std2.IteratorAty* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.auy*)result;
    }

    /// <summary>
    /// NativeRecord074 viewed as IteratorAtz.
    /// </summary>
    internal static unsafe std2.IteratorAtz* CastToAtzFromAuz(std2.NativeRecord074* self)
    {
        return (std2.IteratorAtz*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as ava; freed through DeallocateAvaArray.
    /// </summary>
    internal static unsafe std2.ava* AllocateAvaArray(std2.IteratorAtz* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.ava*)result;
    }

    /// <summary>
    /// NativeRecord079 viewed as IteratorAua.
    /// </summary>
    internal static unsafe std2.IteratorAua* CastToAuaFromAvb(std2.NativeRecord079* self)
    {
        return (std2.IteratorAua*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as avc; freed through DeallocateAvcArray.
    /// </summary>
    internal static unsafe std2.avc* AllocateAvcArray(std2.IteratorAua* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.avc*)result;
    }

    /// <summary>
    /// NativeRecord071 viewed as IteratorAub.
    /// </summary>
    internal static unsafe std2.IteratorAub* CastToAubFromAvd(std2.NativeRecord071* self)
    {
        return (std2.IteratorAub*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as ave; freed through DeallocateAveArray.
    /// </summary>
    internal static unsafe std2.ave* AllocateAveArray(std2.IteratorAub* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.ave*)result;
    }

    /// <summary>
    /// NativeRecord080 viewed as IteratorAuc.
    /// </summary>
    internal static unsafe std2.IteratorAuc* CastToAucFromAvf(std2.NativeRecord080* self)
    {
        return (std2.IteratorAuc*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as NodeAvg; freed through DeallocateAvgArray.
    /// </summary>
    internal static unsafe std2.NodeAvg* AllocateAvgArray(std2.IteratorAuc* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.NodeAvg*)result;
    }

    /// <summary>
    /// NativeRecord072 viewed as IteratorAud.
    /// </summary>
    internal static unsafe std2.IteratorAud* CastToAudFromAvh(std2.NativeRecord072* self)
    {
        return (std2.IteratorAud*)self;
    }

    /// <summary>
    /// Same sizing as AllocateBjrArray, typed as NodeAvi; freed through DeallocateAviArray.
    /// </summary>
    internal static unsafe std2.NodeAvi* AllocateAviArray(std2.IteratorAud* self, ulong _Count)
    {
        if (_Count > 209622091746699450L)
        {
            aaad();
        }
        ulong num = _Count * 88;
        void* result;
        if (num >= 4096)
        {
            result = aaop(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (std2.NodeAvi*)result;
    }

    /// <summary>
    /// Identical to CastToBkqFromBmd.
    /// </summary>
    internal static unsafe std2.bkq* CastToBkqFromBmdAlt(std2.NativeRecord069* self)
    {
        return (std2.bkq*)self;
    }

    /// <summary>
    /// NativeRecord067 viewed as BmhHandle.
    /// </summary>
    internal static unsafe std2.BmhHandle* CastToBmhFromBnb(std2.NativeRecord067* self)
    {
        return (std2.BmhHandle*)self;
    }

    /// <summary>
    /// NativeRecord068 viewed as BmiHandle.
    /// </summary>
    internal static unsafe std2.BmiHandle* CastToBmiFromBnc(std2.NativeRecord068* self)
    {
        return (std2.BmiHandle*)self;
    }

    /// <summary>
    /// True only when candidate is a DormerioItemsControlItemBase or derives from it; null gives
    /// false. The return value is marshaled as a single byte for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioItemsControlItem(object candidate)
    {
        return (candidate as BelteTix.DormerioItemsControlItemBase) != null;
    }

    /// <summary>
    /// True when the menu item is a NumberedContextMenuItem; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNumberedContextMenuItem(System.Windows.Controls.MenuItem candidate)
    {
        return (candidate as BelteTix.NumberedContextMenuItem) != null;
    }

    /// <summary>
    /// Zeroes self's first 8 bytes and returns self; whatever the old pointer addressed is left
    /// alone.
    /// </summary>
    internal static unsafe std2.bhi* ResetBhiPointer(std2.bhi* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout30* PassThroughBdn(boost.tuples.TupleLayout30* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the address of tuple, not a copy of its contents, in self's first slot, so the tuple
    /// must outlive self's use of it. The Assign methods below follow the same pattern.
    /// </summary>
    internal static unsafe std2.TupleBnj* AssignBnjFromBdn(std2.TupleBnj* self, boost.tuples.TupleLayout30* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout61* PassThroughBdp(boost.tuples.TupleLayout61* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout61 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnk* AssignBnkFromBdp(std2.TupleBnk* self, boost.tuples.TupleLayout61* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout29* PassThroughBdr(boost.tuples.TupleLayout29* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout29 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnl* AssignBnlFromBdr(std2.TupleBnl* self, boost.tuples.TupleLayout29* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout59* PassThroughBdt(boost.tuples.TupleLayout59* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout59 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnm* AssignBnmFromBdt(std2.TupleBnm* self, boost.tuples.TupleLayout59* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout54* PassThroughBdv(boost.tuples.TupleLayout54* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout54 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnn* AssignBnnFromBdv(std2.TupleBnn* self, boost.tuples.TupleLayout54* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout56* PassThroughBdx(boost.tuples.TupleLayout56* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout56 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBno* AssignBnoFromBdx(std2.TupleBno* self, boost.tuples.TupleLayout56* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout58* PassThroughBdz(boost.tuples.TupleLayout58* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout58 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnp* AssignBnpFromBdz(std2.TupleBnp* self, boost.tuples.TupleLayout58* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout57* PassThroughBeb(boost.tuples.TupleLayout57* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout57 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnq* AssignBnqFromBeb(std2.TupleBnq* self, boost.tuples.TupleLayout57* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout55* PassThroughBed(boost.tuples.TupleLayout55* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout55 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnr* AssignBnrFromBed(std2.TupleBnr* self, boost.tuples.TupleLayout55* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe boost.tuples.TupleLayout51* PassThroughBef(boost.tuples.TupleLayout51* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleLayout51 address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBns* AssignBnsFromBef(std2.TupleBns* self, boost.tuples.TupleLayout51* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.TupleBeh* PassThroughBeh(std2.TupleBeh* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the TupleBeh address in self's first slot.
    /// </summary>
    internal static unsafe std2.TupleBnt* AssignBntFromBeh(std2.TupleBnt* self, std2.TupleBeh* tuple)
    {
        *(long*)self = (long)tuple;
        return self;
    }

    /// <summary>
    /// Hands the callback object, retyped as NativeBlock24A, and arg to adku; nothing else is done
    /// here.
    /// </summary>
    internal static unsafe void DeallocateCallbackArgs(CWPFDialogsManager.CWPFDialogsManagerCallbacking* self, boost.tuples.TupleLayout30* arg)
    {
        adku((NativeBlock24A*)self, arg);
    }

    /// <summary>
    /// Dereferences self's first slot as a GUID address; unlike a cast, this returns the stored
    /// pointer, not self.
    /// </summary>
    internal static unsafe _GUID* GetGuidPointer(boost.tuples.GuidHolderBnu* self)
    {
        return (_GUID*)(*(long*)self);
    }

    /// <summary>
    /// The tuple's own address retyped as a pointer to char pointers.
    /// </summary>
    internal static unsafe char** CastToCharPointerArray(boost.tuples.TupleLayout25* self)
    {
        return (char**)self;
    }

    /// <summary>
    /// Returns the controller array pointer stored in self's first slot, the value
    /// AssignDialogControllerArray writes.
    /// </summary>
    internal static unsafe IDormerioWpfDialogNativeController** GetDialogControllerArray(boost.tuples.ControllerHolderBnx* self)
    {
        return (IDormerioWpfDialogNativeController**)(*(long*)self);
    }

    /// <summary>
    /// Returns the factory pointer stored in self's first slot; a zero slot gives null.
    /// </summary>
    internal static unsafe IElsatraMaskeWpfWindowFactory* GetWindowFactoryPointer(std2.bga* self)
    {
        return (IElsatraMaskeWpfWindowFactory*)(*(long*)self);
    }

    /// <summary>
    /// The holder's own address as int*, so the int sits at offset 0.
    /// </summary>
    internal static unsafe int* CastToIntPointer(boost.tuples.IntHolderBnz* self)
    {
        return (int*)self;
    }

    /// <summary>
    /// True for a DormerioLabel or subclass; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioLabel(System.Windows.DependencyObject candidate)
    {
        return (candidate as BelteTix.DormerioLabel) != null;
    }

    /// <summary>
    /// True for a DormerioButton or subclass.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioButton(System.Windows.DependencyObject candidate)
    {
        return (candidate as BelteTix.DormerioButton) != null;
    }

    /// <summary>
    /// True for any ContentControl, which also covers derived WPF controls.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsContentControl(System.Windows.DependencyObject candidate)
    {
        return (candidate as System.Windows.Controls.ContentControl) != null;
    }

    /// <summary>
    /// Takes any object; true for a DormerioImage or subclass.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioImage(object candidate)
    {
        return (candidate as BelteTix.DormerioImage) != null;
    }

    /// <summary>
    /// The holder's own address as int*.
    /// </summary>
    internal static unsafe int* CastToIntPointerBoa(boost.tuples.IntHolderBoa* self)
    {
        return (int*)self;
    }

    /// <summary>
    /// True for a DormerioColorComboBox or subclass.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioColorComboBox(System.Windows.DependencyObject candidate)
    {
        return (candidate as BelteTix.DormerioColorComboBox) != null;
    }

    /// <summary>
    /// True when the ComboBox is a DormerioLineTypeComboBox.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioLineTypeComboBox(System.Windows.Controls.ComboBox candidate)
    {
        return (candidate as BelteTix.DormerioLineTypeComboBox) != null;
    }

    /// <summary>
    /// True when the ComboBox is a DormerioPatternComboBox.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioPatternComboBox(System.Windows.Controls.ComboBox candidate)
    {
        return (candidate as BelteTix.DormerioPatternComboBox) != null;
    }

    /// <summary>
    /// True when the ComboBox is a DormerioHatchingComboBox.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioHatchingComboBox(System.Windows.Controls.ComboBox candidate)
    {
        return (candidate as BelteTix.DormerioHatchingComboBox) != null;
    }

    /// <summary>
    /// True when the ComboBox is a DormerioSymbolComboBox.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioSymbolComboBox(System.Windows.Controls.ComboBox candidate)
    {
        return (candidate as BelteTix.DormerioSymbolComboBox) != null;
    }

    /// <summary>
    /// The holder's own address as int*.
    /// </summary>
    internal static unsafe int* CastToIntPointerBob(boost.tuples.IntHolderBob* self)
    {
        return (int*)self;
    }

    /// <summary>
    /// True for a DormerioAdaptiveListBox or subclass.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioAdaptiveListBox(System.Windows.DependencyObject candidate)
    {
        return (candidate as BelteTix.DormerioAdaptiveListBox) != null;
    }

    /// <summary>
    /// True for a DormerioComboBox or subclass.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDormerioComboBox(System.Windows.DependencyObject candidate)
    {
        return (candidate as BelteTix.DormerioComboBox) != null;
    }

    /// <summary>
    /// The holder's own address as int*.
    /// </summary>
    internal static unsafe int* CastToIntPointerBoc(boost.tuples.IntHolderBoc* self)
    {
        return (int*)self;
    }

    /// <summary>
    /// The holder's own address as int*.
    /// </summary>
    internal static unsafe int* CastToIntPointerBod(boost.tuples.bod* self)
    {
        return (int*)self;
    }

    /// <summary>
    /// Unlike the casts above, this reads the 8-byte pointer stored in self and returns that as
    /// int*.
    /// </summary>
    internal static unsafe int* GetIntPointerBoe(boost.tuples.boe* self)
    {
        return (int*)(*(long*)self);
    }

    /// <summary>
    /// The tuple's address retyped as void**, so its first slot is read as a pointer.
    /// </summary>
    internal static unsafe void** CastToVoidPointerPointer(std2.TupleBeh* _Tuple)
    {
        return (void**)_Tuple;
    }

    /// <summary>
    /// Depth-first walk of the logical tree. Every DormerioGridControl found below elemToStartFrom
    /// is appended in tree order, with a parent before its descendants. elemToStartFrom itself is
    /// never added. Results are appended to extractedElements and the list is never cleared, so
    /// repeated calls add duplicates. Recursion depth equals the tree depth.
    /// </summary>
    internal static void CollectGridControlsRecursive(System.Windows.DependencyObject elemToStartFrom, System.Collections.Generic.List<BelteTix.DormerioGridControl> extractedElements)
    {
        // The enumerator is driven by hand so the finally block can dispose it if a recursive call
        // throws.
        System.Collections.IEnumerator enumerator = System.Windows.LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object current = enumerator.Current;
                BelteTix.DormerioGridControl dormerioGridControl = current as BelteTix.DormerioGridControl;
                if (dormerioGridControl != null)
                {
                    extractedElements.Add(dormerioGridControl);
                }
                // Logical children may be plain objects such as strings; only DependencyObjects
                // are descended into, and a grid control is itself searched for nested grids.
                if (current != null && (current as System.Windows.DependencyObject) != null)
                {
                    CollectGridControlsRecursive((System.Windows.DependencyObject)current, extractedElements);
                }
            }
        }
        finally
        {
            // The non-generic IEnumerator need not be disposable, so Dispose is called only when
            // the cast succeeds.
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Depth-first, pre-order collection of every DependencyObject in the logical tree below
    /// elemToStartFrom, excluding elemToStartFrom itself. Results are appended to
    /// extractedElements, which is never cleared, so repeated calls add duplicates. Recursion depth
    /// equals the tree depth.
    /// </summary>
    internal static void CollectDependencyObjectsRecursive(System.Windows.DependencyObject elemToStartFrom, System.Collections.Generic.List<System.Windows.DependencyObject> extractedElements)
    {
        System.Collections.IEnumerator enumerator = System.Windows.LogicalTreeHelper.GetChildren(elemToStartFrom).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object current = enumerator.Current;
                System.Windows.DependencyObject dependencyObject = current as System.Windows.DependencyObject;
                if (dependencyObject != null)
                {
                    extractedElements.Add(dependencyObject);
                }
                // This repeats the test from the line above, so every object that was added is
                // also descended into, and non-DependencyObject children are neither added nor
                // walked.
                if (current != null && (current as System.Windows.DependencyObject) != null)
                {
                    CollectDependencyObjectsRecursive((System.Windows.DependencyObject)current, extractedElements);
                }
            }
        }
        finally
        {
            // Disposes the enumerator on both normal exit and exceptions.
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Returns the char pointer stored in the iterator's first slot.
    /// </summary>
    internal static unsafe char* GetCharIteratorPointer(std2.xy* _It)
    {
        return (char*)(*(long*)_It);
    }

    /// <summary>
    /// Same read as GetCharIteratorPointer, taking the structure as self.
    /// </summary>
    internal static unsafe char* GetCharPointer(std2.xy* self)
    {
        return (char*)(*(long*)self);
    }

    /// <summary>
    /// Passes value, file and line straight to aecb and returns its result.
    /// </summary>
    internal static unsafe int ReportAssertion(ulong value, sbyte* file, int line)
    {
        return aecb(value, file, line);
    }

    /// <summary>
    /// True for any DependencyObject; null gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDependencyObject(object candidate)
    {
        return (candidate as System.Windows.DependencyObject) != null;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std2.bfj* PassThroughBfj(std2.bfj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.ItemRef* PassThroughQy(std2.ItemRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.IteratorAtn* PassThroughAtn(std2.IteratorAtn* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the old pointer in *_Val after replacing it with the one in *_New_val; *_New_val is
    /// left as it was. The read and the write are separate, not an interlocked operation. Example:
    /// A and B in, A returned, *_Val now B.
    /// </summary>
    internal static unsafe std2.ItemRef* ExchangeQyPointer(std2.ItemRef** _Val, void** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (std2.ItemRef*)result;
    }

    /// <summary>
    /// Only t1 is stored, in self's first slot; the nine null_type arguments are ignored.
    /// </summary>
    internal static unsafe boost.tuples.ControllerHolderBnx* AssignDialogControllerArray(boost.tuples.ControllerHolderBnx* self, IDormerioWpfDialogNativeController** t1, boost.tuples.null_type* __unnamed001, boost.tuples.null_type* __unnamed002, boost.tuples.null_type* __unnamed003, boost.tuples.null_type* __unnamed004, boost.tuples.null_type* __unnamed005, boost.tuples.null_type* __unnamed006, boost.tuples.null_type* __unnamed007, boost.tuples.null_type* __unnamed008, boost.tuples.null_type* __unnamed009)
    {
        *(long*)self = (long)t1;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged; the PassThrough methods that follow do the same for their
    /// types.
    /// </summary>
    internal static unsafe std2.bff* PassThroughBff(std2.bff* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bfd* PassThroughBfd(std2.bfd* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bfb* PassThroughBfb(std2.bfb* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bez* PassThroughBez(std2.bez* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bex* PassThroughBex(std2.bex* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bev* PassThroughBev(std2.bev* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bet* PassThroughBet(std2.bet* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.ber* PassThroughBer(std2.ber* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bep* PassThroughBep(std2.bep* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.ben* PassThroughBen(std2.ben* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.bel* PassThroughBel(std2.bel* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as ExchangeQyPointer, for dialogs-manager pointers.
    /// </summary>
    internal static unsafe CWPFDialogsManager* ExchangeDialogsManagerPointer(CWPFDialogsManager** _Val, CWPFDialogsManager** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (CWPFDialogsManager*)result;
    }

    /// <summary>
    /// Same exchange, taking the new value through an untyped pointer.
    /// </summary>
    internal static unsafe CWPFDialogsManager* ExchangeDialogsManagerPointerAlt(CWPFDialogsManager** _Val, void** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (CWPFDialogsManager*)result;
    }

    internal static unsafe std2.bdk* PassThroughBdk(std2.bdk* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std2.SizedBlock103* PassThroughBog(std2.SizedBlock103* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns self; value is ignored.
    /// </summary>
    internal static unsafe std2.ProxyBok* ReturnSelfBok(std2.ProxyBok* self, std2.ValueAsz* value)
    {
        return self;
    }

    /// <summary>
    /// Same exchange as ExchangeQyPointer, for container-proxy pointers.
    /// </summary>
    internal static unsafe std2._Container_proxy* ExchangeContainerProxy(std2._Container_proxy** _Val, void** _New_val)
    {
        long result = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (std2._Container_proxy*)result;
    }

    /// <summary>
    /// Hands one container proxy to aemd with a count of 1.
    /// </summary>
    internal static unsafe void DeallocateContainerProxy(std2.ProxyBok* _Al, std2._Container_proxy* _Ptr)
    {
        aemd(_Al, _Ptr, 1uL);
    }

    internal static unsafe std2.bfz* PassThroughBfz(std2.bfz* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.bfv* PassThroughBfv(std2.bfv* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.bft* PassThroughBft(std2.bft* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.bfr* PassThroughBfr(std2.bfr* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns its argument unchanged; PassThroughBjkSecond is identical.
    /// </summary>
    internal static unsafe std2.bjk* PassThroughBjkFirst(std2.bjk* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.bjk* PassThroughBjkSecond(std2.bjk* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns its argument unchanged; PassThroughBjmSecond is identical.
    /// </summary>
    internal static unsafe std2.bjm* PassThroughBjmFirst(std2.bjm* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.bjm* PassThroughBjmSecond(std2.bjm* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns its argument unchanged; PassThroughBjoSecond is identical.
    /// </summary>
    internal static unsafe std2.bjo* PassThroughBjoFirst(std2.bjo* _Val)
    {
        return _Val;
    }

    internal static unsafe std2.bjo* PassThroughBjoSecond(std2.bjo* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns self; value is ignored.
    /// </summary>
    internal static unsafe std2.bmb* ReturnSelfBmb(std2.bmb* self, std2.ValueAsz* value)
    {
        return self;
    }

    /// <summary>
    /// The pointer and what it refers to are left untouched.
    /// </summary>
    internal static unsafe void NoOpDialogIdRelease(WpfDialogID** _Obj)
    {
    }

    /// <summary>
    /// Passes the AllocateAuoArray result to adis with a count of 1; the Deallocate methods below
    /// follow the same pattern with their own routine.
    /// </summary>
    internal static unsafe void DeallocateAuoArray(std2.IteratorAtt* _Al, std2.auo* _Ptr)
    {
        adis(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAuqArray(std2.IteratorAtu* _Al, std2.auq* _Ptr)
    {
        adix(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAusArray(std2.IteratorAtv* _Al, std2.aus* _Ptr)
    {
        adjc(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAuuArray(std2.IteratorAtw* _Al, std2.auu* _Ptr)
    {
        adjj(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAuwArray(std2.IteratorAtx* _Al, std2.auw* _Ptr)
    {
        adjo(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAuyArray(std2.IteratorAty* _Al, std2.auy* _Ptr)
    {
        adjt(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAvaArray(std2.IteratorAtz* _Al, std2.ava* _Ptr)
    {
        adjy(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAvcArray(std2.IteratorAua* _Al, std2.avc* _Ptr)
    {
        adkd(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAveArray(std2.IteratorAub* _Al, std2.ave* _Ptr)
    {
        adki(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAvgArray(std2.IteratorAuc* _Al, std2.NodeAvg* _Ptr)
    {
        adkn(_Al, _Ptr, 1uL);
    }

    internal static unsafe void DeallocateAviArray(std2.IteratorAud* _Al, std2.NodeAvi* _Ptr)
    {
        adks(_Al, _Ptr, 1uL);
    }

    internal static unsafe std2.BlockBjq* PassThroughBjq(std2.BlockBjq* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the 8-byte pointer from source into _Obj; source keeps its value, so both now refer
    /// to the same node.
    /// </summary>
    internal static unsafe void CopyBjrPointer(std2.bjr** _Obj, std2.bjr** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    /// <summary>
    /// Passes the pointer to adla with a count of 1, the same call ClearAndFreeBjb makes.
    /// </summary>
    internal static unsafe void DeallocateBjrArray(std2.bkq* _Al, std2.bjr* _Ptr)
    {
        adla(_Al, _Ptr, 1uL);
    }

    /// <summary>
    /// Passes the pointer to adhi with a count of 1.
    /// </summary>
    internal static unsafe void DeallocateBorArray(std2.BmhHandle* _Al, std2.BorHandle* _Ptr)
    {
        adhi(_Al, _Ptr, 1uL);
    }

    /// <summary>
    /// Passes the pointer to adhj with a count of 1, as ClearAndFreeBbn does.
    /// </summary>
    internal static unsafe void DeallocateBosArray(std2.BmiHandle* _Al, std2.BosHandle* _Ptr)
    {
        adhj(_Al, _Ptr, 1uL);
    }

    /// <summary>
    /// Copies one 8-byte pointer from source into _Obj; the Copy methods below do the same for
    /// their element types.
    /// </summary>
    internal static unsafe void CopyAuoPointer(std2.auo** _Obj, std2.auo** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAuqPointer(std2.auq** _Obj, std2.auq** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAusPointer(std2.aus** _Obj, std2.aus** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAuuPointer(std2.auu** _Obj, std2.auu** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAuwPointer(std2.auw** _Obj, std2.auw** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAuyPointer(std2.auy** _Obj, std2.auy** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAvaPointer(std2.ava** _Obj, std2.ava** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAvcPointer(std2.avc** _Obj, std2.avc** source)
    {
        *(long*)_Obj = *(long*)source;
    }

    internal static unsafe void CopyAvePointer(std2.ave** _Obj, std2.ave** source)
    {
        *(long*)_Obj = *(long*)source;
    }
}
