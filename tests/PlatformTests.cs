/*
 * Checks the native interop layer through Module1: error-code lookups, reflective calls to every
 * Rethrow method, HRESULT conversion, critical sections, BSTR/VARIANT/handle copies, and the
 * native string manager. Native memory comes from Module1.@new and is freed with Module1.delete or
 * the matching wrapper. The string-manager test destroys and lazily rebuilds a process-wide
 * singleton while threads race to fetch it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

public unsafe class PlatformTests
{
    [Fact]
    public void J11_ErrorCodesAndRethrows()
    {
        // Each lookup is called with null, and the expected code is pinned for that case; several
        // lookups share one code, such as InvalidOperationException.
        Assert.Equal(Err.InvalidOperationException, Module1.RevitServerNativeErrorCode(null));
        Assert.Equal(Err.RevitServerCommunicationException, Module1.RevitServerCommunicationErrorCode(null));
        Assert.Equal(Err.RevitServerLowDiskSpaceException, Module1.RevitServerLowDiskSpaceErrorCode(null));
        Assert.Equal(Err.RevitServerUnauthorizedNativeException, Module1.RevitServerUnauthorizedErrorCode(null));
        Assert.Equal(Err.RevitServerCommunicationUnauthenticatedUserException, Module1.RevitServerUnauthenticatedErrorCode(null));
        Assert.Equal(Err.RevitServerCollaborationNotAvailableException, Module1.RevitServerCollaborationErrorCode(null));
        Assert.Equal(Err.RevitServerModelAlreadyExistsException, Module1.RevitServerModelExistsErrorCode(null));
        Assert.Equal(Err.RevitServerModelNameBreaksConventionException, Module1.RevitServerModelNameErrorCode(null));
        Assert.Equal(Err.InvalidOperationException, Module1.CentralModelErrorCode(null));
        Assert.Equal(Err.InvalidOperationException, Module1.ServerModelCorruptedErrorCode(null));
        Assert.Equal(Err.RevitServerModelCommunicationException, Module1.CentralFileCommunicationErrorCode(null));
        Assert.Equal(Err.RevitServerModelAccessDeniedException, Module1.CentralModelAccessDeniedErrorCode(null));
        Assert.Equal(Err.RevitServerModelContentionException, Module1.CentralModelContentionErrorCode(null));
        Assert.Equal(Err.RevitServerCheckoutElementsRequestOversizedException, Module1.CheckoutElementsRequestTooLargeErrorCode(null));
        Assert.Equal(Err.RevitServerModelCollaborationOverwrittenException, Module1.CentralModelIncompatibleOverwrittenErrorCode(null));
        Assert.Equal(Err.RevitServerModelIsOldException, Module1.CentralModelIsOldVersionErrorCode(null));
        Assert.Equal(Err.RevitServerModelMissingException, Module1.CentralModelMissingErrorCode(null));
        Assert.Equal(Err.RevitServerModelHasNewVersionException, Module1.CentralModelHasNewVersionErrorCode(null));
        Assert.Equal(Err.RevitServerModelAlreadyExistsException, Module1.CentralModelAlreadyExistsErrorCode(null));

        // Rethrow helpers are found by name prefix among non-public statics, so renaming one or
        // adding another changes the count asserted below.
        var rethrows = typeof(Module1).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Rethrow")).ToList();
        Assert.Equal(28, rethrows.Count);
        foreach (MethodInfo rethrow in rethrows)
        {
            // The first parameter is a pointer type, so Pointer.Box needs that exact type for
            // Invoke to accept the argument.
            Type exceptionType = rethrow.GetParameters()[0].ParameterType;
            // An 8-byte native block serves as the exception object; only its address is checked
            // after it passes through the rethrow.
            void* native = Module1.@new(8);
            // Reflection wraps whatever the method throws in TargetInvocationException, so the
            // real HostNativeException is the inner exception, and its NativeObject must equal the
            // pointer passed in.
            var e = Assert.Throws<TargetInvocationException>(() => rethrow.Invoke(null, new[] { Pointer.Box(native, exceptionType) }));
            Assert.Equal((nint)native, Assert.IsType<HostNativeException>(e.InnerException).NativeObject);
            Module1.delete(native);
        }
    }

    [Fact]
    public void J12_HresultsRaiseTheOleException()
    {
        // A Win32 code of 5 gains the failure bit and facility 7, giving 0x80070005; zero stays
        // zero, and a value that is already a failure HRESULT passes through unchanged.
        Assert.Equal(unchecked((int)0x80070005), Module1.HRESULT_FROM_WIN32(5));
        Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0));
        Assert.Equal(unchecked((int)0x80004005), Module1.HRESULT_FROM_WIN32(0x80004005));
        // ThrowIfFailed raises a COMException whose ErrorCode is the original HRESULT.
        Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COMException>(() => Module1.ThrowIfFailed(unchecked((int)0x80004005))).ErrorCode);
    }

    [Fact]
    public void ThrowIfFailed_OutOfMemory_RaisesTheMemoryException()
    {
        Assert.Throws<OutOfMemoryException>(() => Module1.ThrowIfFailed(unchecked((int)0x8007000E)));
    }

    [Fact]
    public void J12_CriticalSectionHoldsOffAnotherThread()
    {
        var section = (ATL.CComCriticalSection*)Module1.@new((ulong)sizeof(ATL.CComCriticalSection));
        var block = (DiscardedObjectsHospice.CriticalBlock*)Module1.@new(8);
        // Zero means initialisation succeeded; the section lives in @new memory, so the wrapper,
        // not a destructor, must delete it.
        Assert.Equal(0, Module1.InitializeCriticalSectionChecked(section));
        Module1.EnterCriticalBlock(block, (_RTL_CRITICAL_SECTION*)section);
        var entered = new ManualResetEventSlim();
        var other = new Thread(() =>
        {
            var otherBlock = stackalloc DiscardedObjectsHospice.CriticalBlock[1];
            Module1.EnterCriticalBlock(otherBlock, (_RTL_CRITICAL_SECTION*)section);
            entered.Set();
            Module1.LeaveCriticalBlock(otherBlock);
        });
        other.Start();
        // While the main thread holds the block, the other thread must still be waiting after 200
        // ms.
        Assert.False(entered.Wait(200));
        Module1.LeaveCriticalBlock(block);
        // Once the block is left, the other thread should enter within 5 seconds; a timeout means
        // the leave did not release the section.
        Assert.True(entered.Wait(5000));
        other.Join();
        Assert.Equal(0, Module1.DeleteCriticalSectionWrapper(section));
    }

    [Fact]
    public void CriticalSection_ItsOwnThreadEntersTwice()
    {
        var section = (ATL.CComCriticalSection*)Module1.@new((ulong)sizeof(ATL.CComCriticalSection));
        // The same thread enters the section twice and leaves in reverse order; this would
        // deadlock if entry were not reentrant.
        var blocks = stackalloc DiscardedObjectsHospice.CriticalBlock[2];
        Module1.InitializeCriticalSectionChecked(section);
        Module1.EnterCriticalBlock(&blocks[0], (_RTL_CRITICAL_SECTION*)section);
        Module1.EnterCriticalBlock(&blocks[1], (_RTL_CRITICAL_SECTION*)section);
        Module1.LeaveCriticalBlock(&blocks[1]);
        Module1.LeaveCriticalBlock(&blocks[0]);
        Module1.DeleteCriticalSectionWrapper(section);
    }

    [Fact]
    public void J12_BstrVariantAndHandleCopies()
    {
        // Five bytes with zeros in the middle make the copy depend on the stored byte length, not
        // on a terminator.
        byte* data = stackalloc byte[] { 65, 0, 0, 0, 66 };
        var bstr = new ATL.CComBSTR { Bstr = Module1.SysAllocStringByteLen((long)data, 5) };
        char* copy = Module1.CopyBstr(&bstr);
        // The copy must be a new buffer holding the same five bytes.
        Assert.True(copy != bstr.Bstr);
        Assert.Equal(5u, Module1.SysStringByteLen((ulong)copy));
        Assert.Equal(new byte[] { 65, 0, 0, 0, 66 }, new Span<byte>(copy, 5).ToArray());
        Assert.False(Module1.IsBstrEmpty(&bstr));

        // A vt of 8 is copied as a string: the target gets its own buffer, so the values differ
        // but the byte length is still 5.
        var source = new tagVARIANT { vt = 8, Value = (long)bstr.Bstr };
        var target = new ATL.CComVariant();
        Assert.Equal(0, Module1.CopyVariant(&target, &source));
        Assert.Equal(8, target.Variant.vt);
        Assert.NotEqual(source.Value, target.Variant.Value);
        Assert.Equal(5u, Module1.SysStringByteLen((ulong)target.Variant.Value));
        long copied = target.Variant.Value;
        // Copying a variant onto itself must leave the same buffer in place with its content
        // intact.
        Assert.Equal(0, Module1.CopyVariant(&target, &target.Variant));
        Assert.Equal(copied, target.Variant.Value);
        Assert.Equal(new byte[] { 65, 0, 0, 0, 66 }, new Span<byte>((void*)copied, 5).ToArray());
        // For vt 14, Value and Record are copied as they are, with no buffer duplicated.
        var money = new tagVARIANT { vt = 14, Value = 12345, Record = 6 };
        Assert.Equal(0, Module1.CopyVariant(&target, &money));
        Assert.True(target.Variant.vt == 14 && target.Variant.Value == 12345 && target.Variant.Record == 6);
        var dispatch = new tagVARIANT { vt = 9 };
        // A vt of 9 makes CopyVariant return this nonzero failure code instead of copying.
        Assert.Equal(unchecked((int)0x80020008), Module1.CopyVariant(&target, &dispatch));

        ATL.CHandle a = new ATL.CHandle { Handle = (void*)0x44 }, b = default;
        // A move assignment takes the handle from a and leaves a null.
        Module1.MoveAssignHandle(&b, &a);
        Assert.True(a.Handle == null && b.Handle == (void*)0x44);
        Module1.SetHandle(&a, (void*)0x55);
        // ReleaseHandle returns the held handle and clears the field without closing it.
        Assert.Equal(0x55, (nint)Module1.ReleaseHandle(&a));
        Assert.True(a.Handle == null);
    }

    [Fact]
    public void NullBstr_CopiesAsNull()
    {
        var bstr = new ATL.CComBSTR();
        Assert.True(Module1.CopyBstr(&bstr) == null);
        Assert.True(Module1.IsBstrEmpty(&bstr));
    }

    [Fact]
    public void J13_NativeStringsAndTheStringManager()
    {
        var text = new AString();
        Module1.InitAString(&text, "Landing 3");
        string back = null, back2 = null;
        Module1.ConvertAStringToManaged(&text, ref back);
        Module1.ConvertStringFromNative(&text, ref back2);
        Assert.Equal("Landing 3", back);
        Assert.Equal("Landing 3", back2);

        // The manager is fetched before InitStaticStringManager runs, and the same pointer
        // afterwards shows that init keeps an existing manager.
        ATL.IAtlStringMgr* manager = Module1.GetStringManager();
        Module1.InitStaticStringManager();
        Assert.True(manager != null && manager == Module1.AfxGetStringManager() && manager == Module1.GetStringManager());
        Module1.RegisterExitCleanup();
        // Registration adds DestroyStaticStringManager to s_exitFunctions, but the manager stays
        // in place until that list runs.
        Assert.Contains((nint)(delegate*<void>)&Module1.DestroyStaticStringManager, Module1.s_exitFunctions);
        Assert.True(Module1.GetStringManager() == manager);

        // In each of 200 rounds the manager is destroyed and eight threads, released together by
        // the barrier, call GetStringManager; a single distinct result shows lazy creation builds
        // only one manager per round.
        for (int round = 0; round < 200; round++)
        {
            Module1.DestroyStaticStringManager();
            var managers = new nint[8];
            using var barrier = new Barrier(managers.Length);
            var threads = Enumerable.Range(0, managers.Length).Select(i => new Thread(() => { barrier.SignalAndWait(); managers[i] = (nint)Module1.GetStringManager(); })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            Assert.Single(managers.Distinct());
        }
    }
}
