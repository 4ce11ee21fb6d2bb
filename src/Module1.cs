/*
 * Low-level helpers for the unmanaged side of an interop layer, working on raw pointers. They
 * cover string-manager setup, critical sections, OLE strings and variants, moves of handles and
 * owning pointers, char and sbyte string buffers, error codes for native exceptions, and wrapping
 * native objects in managed proxies. Many methods treat h as a raw object whose first 4 or 8 bytes
 * hold the one field they read or write. The string allocators all go through AllocateBuffer,
 * which chooses @new or AllocateBigBlock by byte size, and each deallocator must repeat the
 * terminator slot its allocator added. Ownership moves by copying a pointer out and then zeroing
 * the source, and the Delete methods run a destructor first and free memory only when flag value 1
 * is set.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The first 8 bytes are zeroed before AssignCString runs, so AssignCString never reads
    /// uninitialized memory in that field.
    /// </summary>
    internal static unsafe AString* InitAString(AString* h, string pString)
    {
        *(long*)h = 0L;
        // The same h is returned, so a caller can build the string and use it in one expression.
        Module1.AssignCString((ATL.CStringT*)h, pString);
        return h;
    }

    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        // The manager comes straight from AfxGetStringManager and nothing is cached here, so every
        // call asks again.
        return AfxGetStringManager();
    }

    internal static unsafe void DeleteMemory(void* p)
    {
        delete(p);
    }

    internal static unsafe void* AllocateMemory(ulong nSize)
    {
        return @new(nSize);
    }

    internal static unsafe void* AllocatePlacement(ulong _Size, void* _Where)
    {
        // Placement form: no memory is obtained and _Size is not read, so the object is built in
        // the caller's storage at _Where.
        return _Where;
    }

    internal static unsafe void* AllocatePlacementTagged(ulong __unnamed000, void* _Where, j.__clr_placement_new_t __unnamed002)
    {
        // Same as AllocatePlacement: the size and the tag argument are ignored and _Where comes
        // back unchanged.
        return _Where;
    }

    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint h;
        // A value that is 0, or that has its top bit set, is taken as already in result-code form
        // and passes through unchanged. For example, 0 stays 0.
        if ((int)x <= 0)
        {
            h = x;
        }
        else
        {
            // Otherwise only the low 16 bits are kept and OR-ed with 2147942400. Example: x = 5
            // gives 2147942405, which is -2147024891 as an int, and x = 14 gives -2147024882, the
            // value ThrowIfFailed tests for.
            h = (x & (uint)ushort.MaxValue) | 2147942400U;
        }
        return (int)h;
    }

    internal static void ThrowIfFailed(int hr)
    {
        // This is the value HRESULT_FROM_WIN32 yields for 14, and it is routed to the memory
        // exception. hr is not tested for success here, so callers decide when to call this
        // method.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        // Reached when hr is not the value above, since AfxThrowMemoryException throws and does
        // not return.
        AfxThrowOleException(hr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLocked()
    {
        // Constant false, whatever state any critical section is in.
        return false;
    }

    internal static unsafe void ReleaseCriticalSectionNoOp(ATL.CComCriticalSection* h)
    {
    }

    /// <summary>
    /// Returns 0 on success. When InitializeCriticalSectionEx returns 0, the last error is read
    /// before any other call can overwrite it. It is then mapped with the same rule as
    /// HRESULT_FROM_WIN32.
    /// </summary>
    internal static unsafe int InitializeCriticalSectionChecked(ATL.CComCriticalSection* h)
    {
        uint n;
        int o = 0;
        // Flags and spin count are both 0. A nonzero return means success and leaves o at 0.
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)h, 0U, 0U) == 0)
        {
            // The last error is mapped right away. Example: an error of 8 becomes 8 | 2147942400 =
            // 2147942408, which is returned as -2147024888.
            n = GetLastError();
            uint p;
            if ((int)n <= 0)
            {
                p = n;
            }
            else
            {
                p = (n & (uint)ushort.MaxValue) | 2147942400U;
            }
            o = (int)p;
        }
        return o;
    }

    internal static unsafe int DeleteCriticalSectionWrapper(ATL.CComCriticalSection* h)
    {
        // DeleteCriticalSection reports nothing, so 0 is returned every time. Call it only on a
        // section that InitializeCriticalSectionChecked set up with result 0.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    internal static unsafe char* CopyBstr(ATL.CComBSTR* h)
    {
        // The first 8 bytes of the wrapper hold the BSTR pointer. A null BSTR copies as null and
        // no OLE allocator is called.
        ulong n = *(ulong*)h;
        if (n == 0UL)
        {
            return null;
        }
        // The copy is sized by byte length rather than by character count, so it keeps the exact
        // bytes, embedded nulls included. The caller owns the new BSTR.
        uint num = SysStringByteLen(n);
        return SysAllocStringByteLen(*(long*)h, num);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBstrEmpty(ATL.CComBSTR* h)
    {
        // Tests the same pointer slot that CopyBstr reads. Only a null pointer counts as empty; a
        // non-null BSTR of length 0 reports false.
        return *(long*)h == 0L;
    }

    internal static unsafe int CopyVariant(ATL.CComVariant* h, tagVARIANT* pSrc)
    {
        // The wrapper is read as a raw VARIANT and VariantCopy's result code is returned
        // unchanged. VariantCopy clears the target before it copies.
        return VariantCopy((tagVARIANT*)h, pSrc);
    }

    /// <summary>
    /// Overwrites the first pointer slot of the nil-string data with pMgr. The previous pointer is
    /// dropped and no call is made on it.
    /// </summary>
    internal static unsafe void SetNilStringManager(ATL.CNilStringData* h, ATL.IAtlStringMgr* pMgr)
    {
        *(ATL.IAtlStringMgr**)h = pMgr;
    }

    [SpecialName]
    internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* h, ATL.CFileTimeSpan* span)
    {
        *(long*)h = *(long*)span;
        // Copies the single 8-byte span value and returns the target, so assignments can be
        // chained.
        return h;
    }

    internal static int _AfxInitManaged()
    {
        // Constant 0; no managed state is set up here.
        return 0;
    }

    [SpecialName]
    internal static unsafe CDumpContext* AssignDumpContext(CDumpContext* h, CDumpContext* dcSrc)
    {
        // *h is left as it was and dcSrc is not read.
        return h;
    }

    [SpecialName]
    internal static unsafe ATL.CHandle* MoveAssignHandle(ATL.CHandle* n, ATL.CHandle* h)
    {
        // The source is read before it is zeroed, so a self-move (n == h) still ends with the
        // original handle: the slot is zeroed and then written back. After a move to a different
        // target, h holds 0 and only n owns the handle.
        void* ptr = *(void**)h;
        *(long*)h = 0L;
        *(void**)n = ptr;
        return n;
    }

    /// <summary>
    /// Stores h without looking at what n held before, so an earlier handle in n is not closed
    /// here.
    /// </summary>
    internal static unsafe void SetHandle(ATL.CHandle* n, void* h)
    {
        *(void**)n = h;
    }

    internal static unsafe void* ReleaseHandle(ATL.CHandle* h)
    {
        // Ownership passes to the caller: the slot is zeroed, so the wrapper no longer holds the
        // handle.
        void* result = *(void**)h;
        *(long*)h = 0L;
        return result;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* GetReleaseFactories(ATL.CAtlReleaseManagedClassFactories* h)
    {
        return h;
    }

    /// <summary>
    /// DestroyStaticStringManager is registered through _atexit_m, so it runs during exit
    /// processing rather than at this call.
    /// </summary>
    internal static unsafe void RegisterExitCleanup()
    {
        Module1._atexit_m(&DestroyStaticStringManager);
    }

    internal static unsafe ATL.IAtlStringMgr* AsStringManager(ATL.CAtlStringMgr* h)
    {
        // The object address is used as the interface pointer with no offset added, so the
        // interface must sit at offset 0 of the manager object.
        return (ATL.IAtlStringMgr*)h;
    }

    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitStringManagerInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* h)
    {
        // Building the static initializer is what runs CreateStaticStringManager.
        // InitStaticStringManager makes the same call without needing an object.
        Module1.CreateStaticStringManager();
        return h;
    }

    internal static unsafe void* GetStringManagerInitializerPtr(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* h)
    {
        // Returns the initializer's own address as an untyped pointer.
        return h;
    }

    internal static unsafe void InitStaticStringManager()
    {
        Module1.CreateStaticStringManager();
    }

    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* h)
    {
        // Hands the same address to __ExceptionPtrDestroy, which does the work.
        Module1.__ExceptionPtrDestroy(h);
    }

    [SpecialName]
    internal static unsafe std.ForwardedValue* AssignForwardedValue(std.ForwardedValue* h, std.ForwardedValue* _0)
    {
        return h;
    }

    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        // Like AllocateMemory, this is a direct @new with no size threshold, unlike
        // AllocateBuffer.
        return @new(_Bytes);
    }

    internal static unsafe void ResetContainerBase(std._Container_base0* h)
    {
    }

    /// <summary>
    /// Empty body: nothing in *h changes and _0 is not read.
    /// </summary>
    internal static unsafe void AssignContainerBase(std._Container_base0* h, std._Container_base0* _0)
    {
    }

    internal static unsafe void ResetContainerBaseAlloc(std._Container_base0* h, std._Fake_allocator* _0)
    {
    }

    internal static unsafe std._Iterator_base12* AssignIteratorBase(std._Iterator_base12* h, std._Iterator_base12* _Right)
    {
        *(long*)h = *(long*)_Right;
        // Only the first 8 bytes of _Right have been copied into h at this point.
        return h;
    }

    internal static unsafe std._Fake_proxy_ptr_impl* InitFakeProxyPtr(std._Fake_proxy_ptr_impl* h, std._Fake_allocator* _0, std._Container_base0* _1)
    {
        // Returns h untouched; neither the allocator nor the container is read.
        return h;
    }

    internal static unsafe void ResetFakeProxyPtr(std._Fake_proxy_ptr_impl* h)
    {
    }

    /// <summary>
    /// _Order is not checked, so any value is accepted.
    /// </summary>
    internal static void _Check_memory_order(uint _Order)
    {
    }

    /// <summary>
    /// The copy shares the source's stop state. An empty token with a null state copies as empty.
    /// Only a non-null state is passed to FetchAdd with 1 and relaxed ordering.
    /// </summary>
    [SpecialName]
    internal static unsafe std.stop_token* CopyStopToken(std.stop_token* h, std.stop_token* _Other)
    {
        // The state pointer is shared, not duplicated: after this line the copy and the source
        // refer to the same _Stop_state.
        std._Stop_state* ptr = *(std._Stop_state**)_Other;
        *(std._Stop_state**)h = ptr;
        if (ptr != null)
        {
            // The first word of the state is read as an atomic_uint and FetchAdd adds 1 to it.
            Module1.FetchAdd((std.atomic_uint*)ptr, 1U, std.memory_order.relaxed);
        }
        return h;
    }

    internal static unsafe ulong* MaxPointer(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        // Ties return _Left. Example: 5 and 5 yield _Left, while 3 and 9 yield _Right.
        if (*_Left >= *_Right)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    /// <summary>
    /// The source count is not copied: the target's first 4 bytes are set to 0, so an assigned
    /// object starts at 0 whatever _0 holds.
    /// </summary>
    [SpecialName]
    internal static unsafe ReferenceCount* AssignReferenceCount(ReferenceCount* h, ReferenceCount* _0)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Same rule as AssignReferenceCount: _0 is ignored and the target's count is set to 0.
    /// </summary>
    [SpecialName]
    internal static unsafe PrivateReferenceCount* AssignPrivateReferenceCount(PrivateReferenceCount* h, PrivateReferenceCount* _0)
    {
        *(int*)h = 0;
        return h;
    }

    internal static unsafe ReferenceCount* ResetReferenceCount(ReferenceCount* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// The count is zeroed with a plain store rather than an atomic one, like the two assignments
    /// above.
    /// </summary>
    [SpecialName]
    internal static unsafe ThreadSafeReferenceCount* AssignThreadSafeReferenceCount(ThreadSafeReferenceCount* h, ThreadSafeReferenceCount* _0)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Clears the held pointer slot. Whatever the slot held before is not released here.
    /// </summary>
    internal static unsafe ReferenceableClass.ProxyHolder* ResetProxyHolder(ReferenceableClass.ProxyHolder* h)
    {
        *(long*)h = 0L;
        return h;
    }

    /// <summary>
    /// The ca argument only acts as a tag; ptr is written into the first pointer slot of the proxy
    /// object.
    /// </summary>
    internal static unsafe void SetProxyObject(ProxyObject* h, ca __unnamed000, ReferenceableClass* ptr)
    {
        *(ReferenceableClass**)h = ptr;
    }

    internal static unsafe void ResetFieldLocation(FieldLocation* h)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFieldLocationValid(FieldLocation* h)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsFieldLocationEmpty(FieldLocation* h)
    {
        // Constant false regardless of h. Together with IsFieldLocationValid, every location reads
        // as valid and non-empty.
        return false;
    }

    /// <summary>
    /// ErrorCode and Rethrow methods come in pairs for each native exception type. The code method
    /// returns a fixed Err value without reading h, and the Rethrow method forwards h to
    /// ThrowNativeException.
    /// </summary>
    internal static unsafe Err RevitServerNativeErrorCode(RevitServerNativeException* h)
    {
        return Err.InvalidOperationException;
    }

    /// <summary>
    /// Every Rethrow method hands the object to ThrowNativeException typed as
    /// ApplicationException*, whatever its own type.
    /// </summary>
    internal static unsafe void RethrowRevitServerNative(RevitServerNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerCommunicationErrorCode(RevitServerCommunicationNativeException* h)
    {
        return Err.RevitServerCommunicationException;
    }

    internal static unsafe void RethrowRevitServerCommunication(RevitServerCommunicationNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowRevitServerInternal(RevitServerInternalNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerLowDiskSpaceErrorCode(RevitServerLowDiskSpaceNativeException* h)
    {
        return Err.RevitServerLowDiskSpaceException;
    }

    internal static unsafe void RethrowRevitServerLowDiskSpace(RevitServerLowDiskSpaceNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerUnauthorizedErrorCode(RevitServerUnauthorizedNativeException* h)
    {
        return Err.RevitServerUnauthorizedNativeException;
    }

    internal static unsafe void RethrowRevitServerUnauthorized(RevitServerUnauthorizedNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerUnauthenticatedErrorCode(RevitServerUnauthenticatedUserNativeException* h)
    {
        return Err.RevitServerCommunicationUnauthenticatedUserException;
    }

    internal static unsafe void RethrowRevitServerUnauthenticated(RevitServerUnauthenticatedUserNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerCollaborationErrorCode(RevitServerCollaborationNotAvailableNativeException* h)
    {
        return Err.RevitServerCollaborationNotAvailableException;
    }

    internal static unsafe void RethrowRevitServerCollaboration(RevitServerCollaborationNotAvailableNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerModelExistsErrorCode(RevitServerModelAlreadyExistsNativeException* h)
    {
        return Err.RevitServerModelAlreadyExistsException;
    }

    internal static unsafe void RethrowRevitServerModelExists(RevitServerModelAlreadyExistsNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err RevitServerModelNameErrorCode(RevitServerModelNameBreaksConventionNativeException* h)
    {
        return Err.RevitServerModelNameBreaksConventionException;
    }

    internal static unsafe void RethrowRevitServerModelName(RevitServerModelNameBreaksConventionNativeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    /// <summary>
    /// Gives the same Err value as ServerModelCorruptedErrorCode and as the first mapper above, so
    /// Err alone cannot tell these three apart.
    /// </summary>
    internal static unsafe Err CentralModelErrorCode(CentralModelException* h)
    {
        return Err.InvalidOperationException;
    }

    internal static unsafe void RethrowCentralModel(CentralModelException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err ServerModelCorruptedErrorCode(ServerModelCorruptedException* h)
    {
        return Err.InvalidOperationException;
    }

    internal static unsafe void RethrowServerModelCorrupted(ServerModelCorruptedException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralFileCommunicationErrorCode(CentralFileCommunicationException* h)
    {
        return Err.RevitServerModelCommunicationException;
    }

    internal static unsafe void RethrowCentralFileCommunication(CentralFileCommunicationException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralModelAccessDeniedErrorCode(CentralModelAccessDeniedException* h)
    {
        return Err.RevitServerModelAccessDeniedException;
    }

    internal static unsafe void RethrowCentralModelAccessDenied(CentralModelAccessDeniedException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralModelContentionErrorCode(CentralModelContentionException* h)
    {
        return Err.RevitServerModelContentionException;
    }

    internal static unsafe void RethrowCentralModelIncompatibleRollback(CentralModelIncompatibleRollbackException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelIncompatible(CentralModelIncompatibleException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelIncompatibleRelinquish(CentralModelIncompatibleRelinquishException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelVersionArchived(CentralModelVersionArchivedException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelVersionArchivedOnCheckoutElements(CentralModelVersionArchivedOnCheckoutElementsException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelVersionArchivedOnCheckoutWorksets(CentralModelVersionArchivedOnCheckoutWorksetsException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CheckoutElementsRequestTooLargeErrorCode(CheckoutElementsRequestTooLargeException* h)
    {
        return Err.RevitServerCheckoutElementsRequestOversizedException;
    }

    internal static unsafe void RethrowCheckoutElementsRequestTooLarge(CheckoutElementsRequestTooLargeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelIncompatibleStcWithoutSave(CentralModelIncompatibleSTCWithoutSaveException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralModelIncompatibleOverwrittenErrorCode(CentralModelIncompatibleOverwrittenException* h)
    {
        return Err.RevitServerModelCollaborationOverwrittenException;
    }

    internal static unsafe void RethrowCentralModelIncompatibleOverwritten(CentralModelIncompatibleOverwrittenException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowCentralModelIncompatibleMerge(CentralModelIncompatibleMergeException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralModelIsOldVersionErrorCode(CentralModelIsOldVersionException* h)
    {
        return Err.RevitServerModelIsOldException;
    }

    internal static unsafe void RethrowCentralModelIsOldVersion(CentralModelIsOldVersionException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralModelMissingErrorCode(CentralModelMissingException* h)
    {
        return Err.RevitServerModelMissingException;
    }

    internal static unsafe void RethrowCentralModelMissing(CentralModelMissingException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe void RethrowOutdatedDirectlyOpenedCentral(OutdatedDirectlyOpenedCentralException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    internal static unsafe Err CentralModelHasNewVersionErrorCode(CentralModelHasNewVersionException* h)
    {
        return Err.RevitServerModelHasNewVersionException;
    }

    internal static unsafe void RethrowCentralModelHasNewVersion(CentralModelHasNewVersionException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    /// <summary>
    /// Gives the same Err value as the server model-already-exists mapper above, so Err alone does
    /// not tell the two apart.
    /// </summary>
    internal static unsafe Err CentralModelAlreadyExistsErrorCode(CentralModelAlreadyExistsException* h)
    {
        return Err.RevitServerModelAlreadyExistsException;
    }

    internal static unsafe void RethrowCentralModelAlreadyExists(CentralModelAlreadyExistsException* h)
    {
        Module1.ThrowNativeException((ApplicationException*)h);
    }

    [SpecialName]
    internal static unsafe nw* AssignNw(nw* h, nw* _0)
    {
        return h;
    }

    /// <summary>
    /// Rounds n up to the next multiple of nAlign, and the mask only works if nAlign is a power of
    /// two. In C#, + and - bind tighter than &amp;, so this reads as (n + nAlign - 1) &amp;
    /// ~(nAlign - 1). Example: n = 13 with nAlign = 8 gives 20 &amp; ~7 = 16, and n = 16 stays 16.
    /// nAlign = 0 gives a mask of 0 and a result of 0.
    /// </summary>
    internal static int AlignSize(int n, uint nAlign)
    {
        return n + (int)nAlign - 1 & ~((int)nAlign - 1);
    }

    internal static unsafe std.OnDetachedFieldPtr* MoveAssignOnDetachedField(std.OnDetachedFieldPtr* h, std.SourceOnDetachedFieldPtr* _Right)
    {
        // Read, zero, then store, as in MoveAssignHandle: _Right gives up the pointer and h takes
        // it. The old value in h is overwritten without being released.
        OnDetachedField.OnDetachedFieldConcept* ptr = *(OnDetachedField.OnDetachedFieldConcept**)_Right;
        *(long*)_Right = 0L;
        *(OnDetachedField.OnDetachedFieldConcept**)h = ptr;
        return h;
    }

    /// <summary>
    /// Writes a null pointer into h; the void* argument is not read.
    /// </summary>
    internal static unsafe std.SourceOnDetachedFieldPtr* ResetSourceOnDetachedFieldPtr(std.SourceOnDetachedFieldPtr* h, void* _0)
    {
        *(long*)h = 0L;
        return h;
    }

    internal static unsafe void ReleasePi(ATL.PiHolder* h)
    {
        // Hands the holder itself to ReleaseHeldInterface, which does the release.
        Module1.ReleaseHeldInterface(h);
    }

    internal static unsafe ulong GetAlignmentSixteen(nv* h)
    {
        // Constant 16 whatever h points to; GetAlignmentEight likewise always gives 8.
        return 16UL;
    }

    internal static unsafe ulong GetAlignmentEight(nv* h)
    {
        return 8UL;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(std.OnDetachedFieldPtr* h)
    {
        // A non-null pointer in the first slot means a value is held.
        return *(long*)h != 0L;
    }

    internal static unsafe OnDetachedField.OnDetachedFieldConcept* GetPointer(std.OnDetachedFieldPtr* h)
    {
        // Returns the held pointer but leaves it in place, so ownership stays with h, unlike
        // ExtractOnDetachedField.
        return *(OnDetachedField.OnDetachedFieldConcept**)h;
    }

    internal static unsafe void ResetCharStringPair(std.CharStringPair* h)
    {
    }

    internal static unsafe void ResetCharStringValue(std.CharStringValue* h)
    {
    }

    internal static unsafe void ResetSbyteStringPair(std.SbyteStringPair* h)
    {
    }

    internal static unsafe void ResetSbyteStringValue(std.SbyteStringValue* h)
    {
    }

    internal static unsafe ulong* MinPointer(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        // Ties return _Left, as in MaxPointer. Example: 4 and 4 yield _Left, while 9 and 3 yield
        // _Right.
        if (*_Right >= *_Left)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    internal static unsafe std.SourceOnDetachedFieldDeleter* IdentitySourceOnDetachedFieldDeleter(std.SourceOnDetachedFieldDeleter* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Only the pointer read from _ is stored, in h's first 8 bytes. _Val1 is not read, so the pair
    /// keeps no deleter state.
    /// </summary>
    internal static unsafe std.OnDetachedFieldPtrPair* ConstructPairOneThen(std.OnDetachedFieldPtrPair* h, std._One_then_variadic_args_t __unnamed000, std.SourceOnDetachedFieldDeleter* _Val1, OnDetachedField.OnDetachedFieldConcept** _)
    {
        *(long*)h = *(long*)_;
        return h;
    }

    /// <summary>
    /// The pair starts with a null pointer in its first 8 bytes.
    /// </summary>
    internal static unsafe std.SourceOnDetachedFieldPtrPair* ConstructZeroThen(std.SourceOnDetachedFieldPtrPair* h, std._Zero_then_variadic_args_t _0)
    {
        *(long*)h = 0L;
        return h;
    }

    internal static unsafe sbyte* IdentitySbytePtr(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Reinterprets the address only; no data is converted.
    /// </summary>
    internal static unsafe int* ToIntPtr(std.vj* _Source)
    {
        return (int*)_Source;
    }

    internal static unsafe std.CharAllocator* IdentityCharAllocator(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SbyteAllocator* IdentitySbyteAllocator(std.SbyteAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.OnDetachedFieldDeleter* CastOnDetachedFieldPtrPairToDeleter(std.OnDetachedFieldPtrPair* h)
    {
        // The pair's own address is returned as the deleter, so the deleter shares storage with
        // the start of the pair.
        return (std.OnDetachedFieldDeleter*)h;
    }

    internal static unsafe std.SourceOnDetachedFieldDeleter* CastSourceOnDetachedFieldPtrPairToDeleter(std.SourceOnDetachedFieldPtrPair* h)
    {
        return (std.SourceOnDetachedFieldDeleter*)h;
    }

    internal static unsafe OnDetachedField.OnDetachedFieldConcept* ExtractOnDetachedField(std.SourceOnDetachedFieldPtr* h)
    {
        // The pointer is returned and the slot cleared, so the caller now owns it and h is empty.
        OnDetachedField.OnDetachedFieldConcept* result = *(OnDetachedField.OnDetachedFieldConcept**)h;
        *(long*)h = 0L;
        return result;
    }

    internal static unsafe std.SourceOnDetachedFieldDeleter* CastSourceOnDetachedFieldPtrToDeleter(std.SourceOnDetachedFieldPtr* h)
    {
        return (std.SourceOnDetachedFieldDeleter*)h;
    }

    internal static unsafe void ResetCharStringValueBxty(std.CharStringValue._Bxty* h)
    {
    }

    internal static unsafe void ResetSbyteStringValueBxty(std.SbyteStringValue._Bxty* h)
    {
    }

    internal static unsafe std.SbyteAllocator* AssignSbyteAllocator(std.SbyteAllocator* h, std.SbyteAllocator* _Al)
    {
        return h;
    }

    internal static unsafe std.CharAllocator* CastCharStringToCharAllocator(std.CharString* h)
    {
        return (std.CharAllocator*)h;
    }

    internal static unsafe std.SbyteAllocator* CastSbyteStringToSbyteAllocator(std.SbyteString* h)
    {
        return (std.SbyteAllocator*)h;
    }

    internal static unsafe std.SbyteAllocator* CastSbyteStringToSbyteAllocatorAlt(std.SbyteString* h)
    {
        return (std.SbyteAllocator*)h;
    }

    internal static unsafe ulong GetMaxSbyteString(std.SbyteString* h)
    {
        // The limit here is long.MaxValue, not ulong.MaxValue as in GetMaxSbyteAllocator, and it
        // is one more than GetMaxCharString.
        return long.MaxValue;
    }

    [SpecialName]
    internal static unsafe std.SbyteAllocator* AssignSbyteAllocatorCopy(std.SbyteAllocator* h, std.SbyteAllocator* _0)
    {
        return h;
    }

    [SpecialName]
    internal static unsafe std.va* AssignVa(std.va* h, std.va* _0)
    {
        return h;
    }

    [SpecialName]
    internal static unsafe std.vd* AssignVd(std.vd* h, std.vd* _0)
    {
        return h;
    }

    [SpecialName]
    internal static unsafe std.vf* AssignVf(std.vf* h, std.vf* _0)
    {
        return h;
    }

    [SpecialName]
    internal static unsafe std.CharAllocator* AssignCharAllocator(std.CharAllocator* h, std.CharAllocator* _0)
    {
        return h;
    }

    internal static unsafe std.OnDetachedFieldDeleter* AssignOnDetachedFieldDeleterFromSource(std.OnDetachedFieldDeleter* h, std.SourceOnDetachedFieldDeleter* _0)
    {
        return h;
    }

    internal static unsafe sbyte* AllocateSbyteBuffer(std.SbyteAllocator* _Al, ulong* _Capacity)
    {
        *_Capacity += 1;
        // Asks for capacity + 1 bytes, because *_Capacity was raised just above; the decrement
        // that follows restores the caller's value. Example: capacity 15 requests 16 bytes, and
        // DeallocateSbyteBuffer later frees 15 + 1.
        void* ptr = Module1.AllocateBuffer(*_Capacity);
        *_Capacity -= 1;
        return (sbyte*)ptr;
    }

    internal static unsafe void AssignSbytePtr(sbyte** _Obj, sbyte** h)
    {
        *_Obj = *h;
    }

    internal static unsafe OnDetachedField.OnDetachedFieldConcept** IdentityOnDetachedPtr(OnDetachedField.OnDetachedFieldConcept** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.CharAllocator* IdentityCharAllocatorArg(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The capacity is raised by one for the terminator only while the size is worked out, then
    /// restored, so the caller's capacity still excludes it. A count above long.MaxValue is handed
    /// to ThrowBadArrayNewLength before the doubling, so the byte count cannot wrap. Example:
    /// capacity 7 becomes 8 chars, which is 16 bytes.
    /// </summary>
    internal static unsafe char* AllocateCharBuffer(std.CharAllocator* _Al, ulong* _Capacity)
    {
        *_Capacity += 1;
        ulong count = *_Capacity;
        if (count > long.MaxValue)
        {
            Module1.ThrowBadArrayNewLength();
        }
        // The doubling cannot wrap, since count was checked above. count already includes the
        // terminator, so a capacity of 2047 or more (2048 chars, 4096 bytes) takes the big-block
        // path in AllocateBuffer.
        void* ptr = Module1.AllocateBuffer(count * 2UL);
        *_Capacity -= 1;
        return (char*)ptr;
    }

    internal static unsafe void AssignCharPtr(char** _Obj, char** h)
    {
        *_Obj = *h;
    }

    internal static unsafe char* IdentityCharPtr(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.SbyteAllocator* IdentitySbyteAllocatorArg(std.SbyteAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe OnDetachedField.OnDetachedFieldConcept* ExchangeOnDetached(OnDetachedField.OnDetachedFieldConcept** _Val, void** newVal)
    {
        // A plain read and a plain write, not an interlocked exchange. The old pointer is returned
        // and the 8 bytes from newVal take its place, so the caller takes over the old pointer.
        OnDetachedField.OnDetachedFieldConcept* ptr = *_Val;
        *(long*)_Val = *(long*)newVal;
        return ptr;
    }

    internal static long GetLongMax()
    {
        return long.MaxValue;
    }

    internal static unsafe std.CharStringValue* IdentityCharStringValue(std.CharStringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe void AssignCharPointer(char** _Obj, char** h)
    {
        *_Obj = *h;
    }

    internal static unsafe std.SbyteStringValue* IdentitySbyteStringValue(std.SbyteStringValue* _Val)
    {
        return _Val;
    }

    internal static unsafe void AssignSbytePointer(sbyte** _Obj, sbyte** h)
    {
        *_Obj = *h;
    }

    internal static unsafe std.CharAllocator* CastCharStringPairToCharAllocator(std.CharStringPair* h)
    {
        return (std.CharAllocator*)h;
    }

    internal static unsafe void ResetCharStringValueBxtyPtr(std.CharStringValue._Bxty* h)
    {
    }

    internal static unsafe void ResetCharStringValuePtr(std.CharStringValue* h)
    {
    }

    internal static unsafe std.CharAllocator* AssignCharAllocatorAlloc(std.CharAllocator* h, std.CharAllocator* _0)
    {
        return h;
    }

    internal static unsafe std.SbyteAllocator* CastSbyteStringPairToSbyteAllocator(std.SbyteStringPair* h)
    {
        return (std.SbyteAllocator*)h;
    }

    internal static unsafe std.SbyteAllocator* CastSbyteStringPairToSbyteAllocatorAlt(std.SbyteStringPair* h)
    {
        return (std.SbyteAllocator*)h;
    }

    internal static unsafe void ResetSbyteStringValueBxtyPtr(std.SbyteStringValue._Bxty* h)
    {
    }

    internal static unsafe void ResetSbyteStringValuePtr(std.SbyteStringValue* h)
    {
    }

    internal static unsafe ulong GetMaxSbyteAllocator(std.SbyteAllocator* _0)
    {
        // An unsigned maximum, unlike the long-based limits of the string and char-allocator
        // methods.
        return ulong.MaxValue;
    }

    internal static unsafe std.CharAllocator* CastCharStringToCharAllocatorAlt(std.CharString* h)
    {
        return (std.CharAllocator*)h;
    }

    internal static unsafe void AssignCharString(std.CharString* h, std.CharString* _Right)
    {
    }

    internal static unsafe ulong GetMaxCharString(std.CharString* h)
    {
        // One below long.MaxValue, so the char string limit sits just under the char allocator
        // limit from GetMaxCharAllocator.
        return long.MaxValue - 1;
    }

    internal static unsafe void DeallocateCharBuffer(std.CharAllocator* _Al, char* _Old_ptr, ulong _Capacity)
    {
        // Frees (capacity + 1) * 2 bytes, the size AllocateCharBuffer asked for; for example,
        // capacity 7 frees 16 bytes. The pointer and the capacity must come from the same
        // AllocateCharBuffer call.
        Module1.DeallocateBuffer(_Old_ptr, (_Capacity + 1) * 2UL);
    }

    internal static unsafe void AssignSbyteString(std.SbyteString* h, std.SbyteString* _Right)
    {
    }

    internal static unsafe void DeallocateSbyteBuffer(std.SbyteAllocator* _Al, sbyte* _Old_ptr, ulong _Capacity)
    {
        // Adds back the terminator byte, matching AllocateSbyteBuffer: capacity 15 frees 16 bytes.
        Module1.DeallocateBuffer(_Old_ptr, _Capacity + 1);
    }

    internal static unsafe void CopySbyte(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe void CopyChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe sbyte** IdentitySbytePtrPtr(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte* AllocateSbyteCount(std.SbyteAllocator* _Al, ulong* _Count)
    {
        // Exactly *_Count bytes with no terminator slot. A count of 0 gives null from
        // AllocateBuffer.
        return (sbyte*)Module1.AllocateBuffer(*_Count);
    }

    internal static unsafe sbyte** IdentitySbytePtrPtrVal(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte** IdentitySbytePtrPtrArg(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe sbyte** AssignSbytePtrPtr(sbyte** _Location, sbyte** h)
    {
        *_Location = *h;
        return _Location;
    }

    internal static unsafe char* AllocateCharCount(std.CharAllocator* _Al, ulong* _Count)
    {
        ulong count = *_Count;
        // Same guard as AllocateChars. The count is read through the pointer and left as it is,
        // unlike in AllocateCharBuffer.
        if (count > long.MaxValue)
        {
            Module1.ThrowBadArrayNewLength();
        }
        return (char*)Module1.AllocateBuffer(count * 2UL);
    }

    internal static unsafe char** IdentityCharPtrPtr(char** _Val)
    {
        return _Val;
    }

    internal static unsafe char** IdentityCharPtrPtrArg(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** AssignCharPtrPtr(char** _Location, char** h)
    {
        *_Location = *h;
        return _Location;
    }

    internal static unsafe char** IdentityCharPtrPtrArg2(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe char** AssignCharPtrPtr2(char** _Location, char** h)
    {
        *_Location = *h;
        return _Location;
    }

    internal static unsafe sbyte** AssignSbytePtrPtr2(sbyte** _Location, sbyte** h)
    {
        *_Location = *h;
        return _Location;
    }

    internal static unsafe void ResetCharPtrPtr(char** _Obj)
    {
    }

    internal static unsafe void ResetSbytePtrPtr(sbyte** _Obj)
    {
    }

    internal static unsafe std.CharAllocator* CastCharStringPairToCharAllocatorAlt(std.CharStringPair* h)
    {
        return (std.CharAllocator*)h;
    }

    internal static unsafe ulong GetMaxCharAllocator(std.CharAllocator* _0)
    {
        // Allows long.MaxValue chars, one more than GetMaxCharString. AllocateChars and
        // AllocateCharCount reject only counts above this value.
        return long.MaxValue;
    }

    internal static unsafe void CopySbyte2(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static unsafe void CopyChar2(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Unlike DeallocateCharBuffer, no terminator is added here. _Count is the exact number of
    /// chars, freed as _Count * 2 bytes, matching AllocateChars or AllocateCharCount.
    /// </summary>
    internal static unsafe void DeallocateChars(std.CharAllocator* h, char* _Ptr, ulong _Count)
    {
        Module1.DeallocateBuffer(_Ptr, _Count * 2UL);
    }

    internal static unsafe void DeallocateSbytes(std.SbyteAllocator* h, sbyte* _Ptr, ulong _Count)
    {
        // The byte count equals _Count, matching AllocateSbytes and AllocateSbyteCount.
        Module1.DeallocateBuffer(_Ptr, _Count);
    }

    internal static unsafe void* AllocateBuffer(ulong _Bytes)
    {
        // A request for 0 bytes returns null without calling any allocator, so every allocator
        // built on this one can return null for a count of 0.
        if (_Bytes == 0UL)
        {
            return null;
        }
        // Requests of 4096 bytes or more go to AllocateBigBlock and smaller ones to @new. Example:
        // 4095 bytes uses @new and 4096 uses AllocateBigBlock. The deallocate methods pass the
        // same byte count back to DeallocateBuffer.
        if (_Bytes >= 4096UL)
        {
            return Module1.AllocateBigBlock(_Bytes);
        }
        return Module1.@new(_Bytes);
    }

    internal static unsafe char* AllocateChars(std.CharAllocator* h, ulong _Count)
    {
        // Example: 3 chars request 6 bytes. Counts above long.MaxValue are rejected before the
        // doubling.
        if (_Count > long.MaxValue)
        {
            Module1.ThrowBadArrayNewLength();
        }
        return (char*)Module1.AllocateBuffer(_Count * 2UL);
    }

    internal static unsafe sbyte* AllocateSbytes(std.SbyteAllocator* h, ulong _Count)
    {
        // No limit check: the byte count equals the element count.
        return (sbyte*)Module1.AllocateBuffer(_Count);
    }

    /// <summary>
    /// Counts above long.MaxValue are handed to ThrowBadArrayNewLength before the doubling, the
    /// same guard as AllocateChars and AllocateCharCount.
    /// </summary>
    internal static ulong GetMaxCharBytes(ulong _Count)
    {
        if (_Count > long.MaxValue)
        {
            Module1.ThrowBadArrayNewLength();
        }
        return _Count * 2UL;
    }

    internal static ulong IdentityUlong(ulong _Count)
    {
        return _Count;
    }

    internal unsafe static void ConvertAStringToManaged(AString* nativeObj, ref string managedObj)
    {
        // new string(char*) copies characters up to the first null, so afterwards the managed
        // string does not refer to the native buffer.
        managedObj = new string(Module1.GetAStringChars(nativeObj));
    }

    internal unsafe static void ConvertElementIdToManaged(ElementId* nativeObj, ref Autodesk.Revit.Proxy.DB.ElementIdProxy managedObj)
    {
        // The native ElementId is dereferenced and passed by value to the proxy constructor.
        managedObj = new Autodesk.Revit.Proxy.DB.ElementIdProxy(*nativeObj);
    }

    internal unsafe static DiscardedObjectsHospice.CriticalBlock* EnterCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h, _RTL_CRITICAL_SECTION* cs)
    {
        *(_RTL_CRITICAL_SECTION**)h = cs;
        // cs is saved in the block before the section is entered, so LeaveCriticalBlock leaves the
        // same section. Each EnterCriticalBlock needs one LeaveCriticalBlock on the same block, or
        // the section stays held by this thread.
        EnterCriticalSection(cs);
        return h;
    }

    internal unsafe static void LeaveCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h)
    {
        // Uses the section pointer that EnterCriticalBlock saved; on a block that was never
        // entered, this slot holds whatever was there before.
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)h);
    }

    internal unsafe static void ResetVoid(void* _0)
    {
    }

    internal unsafe static long GetInt64Value(Int64Wrapper* h)
    {
        // The value is the first 8 bytes of the wrapper.
        return *(long*)h;
    }

    /// <summary>
    /// DestroyBalusterInfo runs first in every case. Bit 1 of flags then frees the memory too:
    /// through a sized delete of 120 bytes when bit 4 is set, otherwise through FreeBalusterInfo.
    /// With bit 1 clear only DestroyBalusterInfo runs and the memory stays with the caller. Once
    /// freed, the returned pointer must not be dereferenced.
    /// </summary>
    internal unsafe static void* DeleteBalusterInfo(BalusterInfo* h, uint flags)
    {
        DestroyBalusterInfo(h);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeBalusterInfo(h);
            }
            else
            {
                // Example: flags 5 (values 1 and 4 set) ends here, flags 1 goes to
                // FreeBalusterInfo, and flags 4 alone frees nothing.
                delete(h, 120UL);
            }
        }
        return h;
    }

    internal unsafe static void ConvertBalusterInfoToManaged(BalusterInfo* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BalusterInfoProxy managedObj)
    {
        // A null native pointer gives a null proxy instead of a wrapper around null. A non-null
        // one is wrapped, with false as the second constructor argument.
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.BalusterInfoProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// Same destroy-then-optional-free rule as DeleteBalusterInfo, with a sized delete of 72 bytes
    /// when flag value 4 is set.
    /// </summary>
    internal unsafe static void* DeleteBalusterPattern(BalusterPattern* h, uint flags)
    {
        DestroyBalusterPattern(h);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeBalusterPattern(h);
            }
            else
            {
                delete(h, 72UL);
            }
        }
        return h;
    }

    internal unsafe static void ConvertBalusterPatternToManaged(BalusterPattern* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BalusterPatternProxy managedObj)
    {
        // Null maps to null, as in ConvertBalusterInfoToManaged.
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.BalusterPatternProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// Same flag rule as DeleteBalusterInfo, with 64 bytes for the sized delete.
    /// </summary>
    internal unsafe static void* DeletePostPattern(PostPattern* h, uint flags)
    {
        DestroyPostPattern(h);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreePostPattern(h);
            }
            else
            {
                delete(h, 64UL);
            }
        }
        return h;
    }

    internal unsafe static void ConvertPostPatternToManaged(PostPattern* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.PostPatternProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.PostPatternProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// Same flag rule, with 40 bytes for the sized delete. Example: flags 0 runs only
    /// DestroyBalusterPlacement.
    /// </summary>
    internal unsafe static void* DeleteBalusterPlacement(BalusterPlacement* h, uint flags)
    {
        DestroyBalusterPlacement(h);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeBalusterPlacement(h);
            }
            else
            {
                delete(h, 40UL);
            }
        }
        return h;
    }

    internal unsafe static void ConvertBalusterPlacementToManaged(BalusterPlacement* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BalusterPlacementProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.BalusterPlacementProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// type goes into the first 4 bytes with no range check.
    /// </summary>
    internal unsafe static EoaType* SetEoaType(EoaType* h, int type)
    {
        *(int*)h = type;
        return h;
    }

    internal unsafe static alt* ResetAlt(alt* h)
    {
        *(long*)h = 0L;
        return h;
    }

    /// <summary>
    /// Same flag rule as the Delete methods above, with a sized delete of 72 bytes.
    /// </summary>
    internal unsafe static void* DeleteNonContinuousRailInfo(NonContinuousRailInfo* h, uint flags)
    {
        DestroyNonContinuousRailInfo(h);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeNonContinuousRailInfo(h);
            }
            else
            {
                delete(h, 72UL);
            }
        }
        return h;
    }

    /// <summary>
    /// Same flag rule, with a sized delete of 40 bytes.
    /// </summary>
    internal unsafe static void* DeleteNonContinuousRailStructure(NonContinuousRailStructure* h, uint flags)
    {
        DestroyNonContinuousRailStructure(h);
        if ((flags & 1) != 0)
        {
            if ((flags & 4) == 0)
            {
                FreeNonContinuousRailStructure(h);
            }
            else
            {
                delete(h, 40UL);
            }
        }
        return h;
    }

    /// <summary>
    /// owned is passed through unchanged, unlike the Convert methods, which always pass false.
    /// </summary>
    internal unsafe static object RailingTypeProxy_BaseRailingAttr_Creator(BaseRailingAttr* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.RailingTypeProxy(pNativeObj, owned);
    }

    internal unsafe static void ReleaseTypeBoxHandle(APIUnmanagedBoxes.NativeTypeBoxHandle* h)
    {
        // The box handle is reinterpreted as a GC handle slot, and FreeGCHandle does the release.
        FreeGCHandle((NativeGCHandleSlot*)h);
    }

    internal unsafe static APIUnmanagedBoxes.NativeTypeBoxHandle* AssignTypeBoxHandle(APIUnmanagedBoxes.NativeTypeBoxHandle* h, APIUnmanagedBoxes.NativeTypeBoxHandle* _0)
    {
        // Both sides go through AssignGCHandle as slots rather than as a raw byte copy, and the
        // target is returned for chaining.
        AssignGCHandle((NativeGCHandleSlot*)h, (NativeGCHandleSlot*)_0);
        return h;
    }

    internal unsafe static object RailingProxy_BaseRailing_Creator(BaseRailing* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        // Same as the railing-type creator but for the railing proxy; owned is passed through
        // unchanged.
        return new Autodesk.Revit.Proxy.DB.Architecture.RailingProxy(pNativeObj, owned);
    }
}
