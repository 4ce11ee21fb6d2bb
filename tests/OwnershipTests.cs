/*
 * Checks the ownership rules of Module1's native helpers against a heap whose blocks can be asked,
 * through Module1.IsLiveBlock, whether they are live, how large they are and whether they are
 * aligned. Every disposer in the Disposers table is called with flag values 0, 1 and 5 to see when
 * the destructor runs and which release path frees the block. Owning slots and reference-counted
 * links are checked for peek, take, move, release and last-reference frees. The remaining tests
 * cover managed GCHandles kept in native slots, allocation sizes, overflow checks, iterator steps
 * and overlapping block copies. The tests share only the static Disposers and Links tables.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class OwnershipTests
{
    /// <summary>
    /// Every Delete/Destroy/Dispose method of Module1.cs, Module1.Converters.cs and
    /// Module1.Marshallers.cs with the size it states and whether it has a bit-4 branch.
    /// </summary>
    private static readonly (string Name, int Size, bool Bit4, Func<nint, uint, nint> Dispose)[] Disposers =
    {
        ("DeleteBalusterInfo", 120, true, (p, f) => (nint)Module1.DeleteBalusterInfo((BalusterInfo*)p, f)),
        ("DeleteBalusterPattern", 72, true, (p, f) => (nint)Module1.DeleteBalusterPattern((BalusterPattern*)p, f)),
        ("DeletePostPattern", 64, true, (p, f) => (nint)Module1.DeletePostPattern((PostPattern*)p, f)),
        ("DeleteBalusterPlacement", 40, true, (p, f) => (nint)Module1.DeleteBalusterPlacement((BalusterPlacement*)p, f)),
        ("DeleteNonContinuousRailInfo", 72, true, (p, f) => (nint)Module1.DeleteNonContinuousRailInfo((NonContinuousRailInfo*)p, f)),
        ("DeleteNonContinuousRailStructure", 40, true, (p, f) => (nint)Module1.DeleteNonContinuousRailStructure((NonContinuousRailStructure*)p, f)),
        ("DestroyStairsLogicJoin", 128, true, (p, f) => (nint)Module1.DestroyStairsLogicJoin((StairsLogicJoin*)p, f)),
        ("DestroySketchedStairsCurveData", 40, false, (p, f) => (nint)Module1.DestroySketchedStairsCurveData((SketchedStairsCurveData*)p, f)),
        ("DisposeDoubleParameterValue", 32, true, (p, f) => (nint)Module1.DisposeDoubleParameterValue((DoubleParameterValue*)p, f)),
        ("DisposeSpecialParameterValue", 32, true, (p, f) => (nint)Module1.DisposeSpecialParameterValue((SpecialParameterValue*)p, f)),
        ("DisposeCurveLoop", 40, true, (p, f) => (nint)Module1.DisposeCurveLoop((CurveLoop*)p, f)),
        ("DisposeFailureMessage", 184, false, (p, f) => (nint)Module1.DisposeFailureMessage((FailureMessage*)p, f)),
        ("DisposePick", 48, true, (p, f) => (nint)Module1.DisposePick((Pick*)p, f)),
        ("DisposeSubelement", 32, false, (p, f) => (nint)Module1.DisposeSubelement((Subelement*)p, f)),
    };

    /// <summary>
    /// Allocates exactly size bytes from Module1.@new, so a later IsLiveBlock or sized delete sees
    /// that size. The caller owns the block.
    /// </summary>
    private static byte* Filled(int size)
    {
        byte* p = (byte*)Module1.@new((ulong)size);
        // The nonzero fill makes a destructor's zeroing visible: any byte still 0xAB afterwards
        // was not cleared.
        new Span<byte>(p, size).Fill(0xAB);
        return p;
    }

    [Fact]
    public void J7_FlagsZero_RunsTheDestructorAndFreesNothing()
    {
        foreach (var d in Disposers)
        {
            byte* p = Filled(d.Size);
            // With flags 0 each disposer returns the pointer it was given unchanged.
            Assert.Equal((nint)p, d.Dispose((nint)p, 0));
            // IndexOfAnyExcept(0) returns -1 only when all Size bytes are zero, which shows the
            // destructor ran over the whole stated size.
            Assert.True(new Span<byte>(p, d.Size).IndexOfAnyExcept((byte)0) < 0, d.Name);
            // Flags 0 must not free the block, so it is still live here and the test deletes it
            // itself.
            Assert.True(Native.IsLive(p), d.Name);
            Module1.delete(p);
        }
    }

    [Fact]
    public void Bit1WithoutBit4_FreesThroughTheFreeRoutineOrTheStatedSize()
    {
        foreach (var d in Disposers)
        {
            byte* p = Filled(d.Size);
            // Flag 1 alone frees a block of exactly the stated size for every entry.
            d.Dispose((nint)p, 1);
            Assert.False(Native.IsLive(p), d.Name);
            byte* larger = Filled(d.Size + 8);
            // A block 8 bytes larger than stated separates the two release paths. Entries with a
            // bit-4 branch still free it, while the others pass the stated size to a sized delete,
            // which rejects the mismatch.
            if (d.Bit4)
            {
                d.Dispose((nint)larger, 1);
                Assert.False(Native.IsLive(larger), d.Name);
            }
            else
            {
                // The disposer throws and leaves the block live, so the test frees it to avoid a
                // leak.
                Assert.Throws<InvalidOperationException>(() => d.Dispose((nint)larger, 1));
                Module1.delete(larger);
            }
        }
    }

    [Fact]
    public void Bit1AndBit4_FreeThroughTheSizedDeleteOfTheStatedSize()
    {
        foreach (var d in Disposers)
        {
            byte* p = Filled(d.Size);
            // 5 is bit 1 plus bit 4, which selects the sized delete of the stated size for every
            // entry, including those marked Bit4 false.
            d.Dispose((nint)p, 5);
            Assert.False(Native.IsLive(p), d.Name);
            byte* larger = Filled(d.Size + 8);
            // For a block of Size + 8 bytes, the sized delete throws because the block is larger
            // than the stated size.
            Assert.Throws<InvalidOperationException>(() => d.Dispose((nint)larger, 5));
            // The first Size bytes are already zero even though the delete threw, so the
            // destructor runs before the size is checked.
            Assert.True(new Span<byte>(larger, d.Size).IndexOfAnyExcept((byte)0) < 0, d.Name);
            Module1.delete(larger);
        }
    }

    [Fact]
    public void J8_OwningSlotsTakePeekMoveAndRelease()
    {
        CurveLoop* loop = Native.New<CurveLoop>();
        var handle = new CurveLoopHandle { Pointer = loop };
        // Peek returns the owned pointer without giving up ownership. Take returns the same
        // pointer and nulls the handle, as the next line checks.
        Assert.Equal((nint)loop, (nint)Module1.PeekCurveLoop(&handle));
        Assert.Equal((nint)loop, (nint)Module1.TakeCurveLoop(&handle));
        Assert.True(handle.Pointer == null);

        var holder = new CurveLoopPointerHolder { Pointer = loop };
        // Detaching from a holder behaves like Take: the holder's pointer is null afterwards.
        Assert.Equal((nint)loop, (nint)Module1.DetachCurveLoopPointer(&holder));
        Assert.True(holder.Pointer == null);

        GCurve* curve = Native.New<GCurve>();
        CurveHandle source = new CurveHandle { Pointer = curve }, target = default;
        // A move nulls the source and gives its pointer to the target.
        Module1.MoveGCurveHandle(&target, &source);
        Assert.True(source.Pointer == null && target.Pointer == curve);
        // Moving a handle onto itself keeps the pointer instead of clearing it.
        Module1.MoveGCurveHandle(&target, &target);
        Assert.True(target.Pointer == curve);
        Assert.Equal((nint)curve, (nint)Module1.PeekGCurve(&target));

        var joinSlot = default(NativeStairsLogicJoinHandle);
        StairsLogicJoin* join = Native.New<StairsLogicJoin>();
        // Set followed by Take hands the same object back and leaves the slot empty, so Set can
        // store it again.
        Module1.SetStairsLogicJoin(&joinSlot, join);
        Assert.Equal((nint)join, (nint)Module1.TakeStairsLogicJoin(&joinSlot));
        Module1.SetStairsLogicJoin(&joinSlot, join);
        *(long*)join = 42;
        // Release frees the owned object and nulls the slot, so a later release finds nothing to
        // free.
        Module1.ReleaseStairsLogicJoin(&joinSlot);
        Assert.False(Native.IsLive(join));
        Assert.True(joinSlot.Pointer == null);
    }

    [Fact]
    public void SecondRelease_DoesNothing()
    {
        CurveLoopPointerHolder loopSlot = new CurveLoopPointerHolder { Pointer = Native.New<CurveLoop>() };
        CurveLoopHandle loopHandle = new CurveLoopHandle { Pointer = Native.New<CurveLoop>() };
        NativeSpecialParameterValueSlot special = new NativeSpecialParameterValueSlot { Pointer = Native.New<SpecialParameterValue>() };
        DoubleParameterValueHolder dbl = new DoubleParameterValueHolder { Pointer = Native.New<DoubleParameterValue>() };
        FailureMessageHolder failure = new FailureMessageHolder { Pointer = Native.New<FailureMessage>() };
        NativePickHandle pick = new NativePickHandle { Pointer = Native.New<Pick>() };
        NativeSubelementHandle subelement = new NativeSubelementHandle { Pointer = Native.New<Subelement>() };
        // The addresses are copied out before release because each release nulls its slot.
        nint[] objects = { (nint)loopSlot.Pointer, (nint)loopHandle.Pointer, (nint)special.Pointer, (nint)dbl.Pointer, (nint)failure.Pointer, (nint)pick.Pointer, (nint)subelement.Pointer };

        // The second round runs on slots that are already null, so it must neither free again nor
        // throw.
        for (int round = 0; round < 2; round++)
        {
            Module1.ReleaseCurveLoopSlot(&loopSlot);
            Module1.ReleaseCurveLoop(&loopHandle);
            Module1.ReleaseSpecialParameterValue(&special);
            Module1.ReleaseDoubleParameterValue(&dbl);
            Module1.ReleaseFailureMessage(&failure);
            Module1.ReleasePick(&pick);
            Module1.ReleaseSubelement(&subelement);
        }

        // Every object was freed exactly once, and all seven slots are null afterwards.
        Assert.All(objects, p => Assert.False(Native.IsLive((void*)p)));
        Assert.True(loopSlot.Pointer == null && loopHandle.Pointer == null && special.Pointer == null && dbl.Pointer == null);
        Assert.True(failure.Pointer == null && pick.Pointer == null && subelement.Pointer == null);
    }

    /// <summary>
    /// The seven link kinds: set, get, release and destroy over one 8-byte handle.
    /// </summary>
    private static readonly (int Size, Action<nint, nint> Set, Func<nint, nint> Get, Action<nint> Release, Action<nint, uint> Destroy)[] Links =
    {
        (40, (h, p) => Module1.SetSketchedStairsCurveData((SketchedStairsCurveDataHandle*)h, (SketchedStairsCurveData*)p), h => (nint)Module1.GetSketchedStairsCurveData((SketchedStairsCurveDataHandle*)h), h => Module1.ReleaseSketchedStairsCurveLink((SketchedStairsCurveDataHandle*)h), (h, f) => Module1.DestroySketchedStairsCurveLink((SketchedStairsCurveDataHandle*)h, f)),
        (40, (h, p) => Module1.SetNonContinuousRailStructure((NonContinuousRailStructureHandle*)h, (NonContinuousRailStructure*)p), h => (nint)Module1.GetNonContinuousRailStructure((NonContinuousRailStructureHandle*)h), h => Module1.ReleaseNonContinuousRailStructureLink((NonContinuousRailStructureHandle*)h), (h, f) => Module1.DestroyNonContinuousRailStructureLink((NonContinuousRailStructureHandle*)h, f)),
        (72, (h, p) => Module1.SetNonContinuousRailInfo((NonContinuousRailInfoHandle*)h, (NonContinuousRailInfo*)p), h => (nint)Module1.GetNonContinuousRailInfo((NonContinuousRailInfoHandle*)h), h => Module1.ReleaseNonContinuousRailInfoLink((NonContinuousRailInfoHandle*)h), (h, f) => Module1.DestroyNonContinuousRailInfoLink((NonContinuousRailInfoHandle*)h, f)),
        (64, (h, p) => Module1.SetPostPattern((PostPatternHandle*)h, (PostPattern*)p), h => (nint)Module1.GetPostPattern((PostPatternHandle*)h), h => Module1.ReleasePostPatternLink((PostPatternHandle*)h), (h, f) => Module1.DestroyPostPatternLink((PostPatternHandle*)h, f)),
        (40, (h, p) => Module1.SetBalusterPlacement((BalusterPlacementHandle*)h, (BalusterPlacement*)p), h => (nint)Module1.GetBalusterPlacement((BalusterPlacementHandle*)h), h => Module1.ReleaseBalusterPlacementLink((BalusterPlacementHandle*)h), (h, f) => Module1.DestroyBalusterPlacementLink((BalusterPlacementHandle*)h, f)),
        (72, (h, p) => Module1.SetBalusterPattern((BalusterPatternHandle*)h, (BalusterPattern*)p), h => (nint)Module1.GetBalusterPattern((BalusterPatternHandle*)h), h => Module1.ReleaseBalusterPatternLink((BalusterPatternHandle*)h), (h, f) => Module1.DestroyBalusterPatternLink((BalusterPatternHandle*)h, f)),
        (120, (h, p) => Module1.SetBalusterInfo((BalusterInfoHandle*)h, (BalusterInfo*)p), h => (nint)Module1.GetBalusterInfo((BalusterInfoHandle*)h), h => Module1.ReleaseBalusterInfoLink((BalusterInfoHandle*)h), (h, f) => Module1.DestroyBalusterInfoLink((BalusterInfoHandle*)h, f)),
    };

    [Fact]
    public void J9_LinksCountReferences()
    {
        foreach (var link in Links)
        {
            // Each link kind keeps its pointer in one 8-byte handle block, allocated here like any
            // other native block.
            nint handle = (nint)Module1.@new(8);
            nint first = (nint)Module1.@new((ulong)link.Size), second = (nint)Module1.@new((ulong)link.Size);
            link.Set(handle, first);
            Assert.Equal(first, link.Get(handle));
            // A single link holds one reference.
            Assert.Equal(1, Module1.ReferenceCountOf((void*)first));
            // Storing a second object in the handle drops the only reference to the first, which
            // frees it.
            link.Set(handle, second);
            Assert.False(Native.IsLive((void*)first));
            // Storing null frees the object it replaces and leaves Get returning 0.
            link.Set(handle, 0);
            Assert.Equal(0, link.Get(handle));
            Assert.False(Native.IsLive((void*)second));

            nint third = (nint)Module1.@new((ulong)link.Size);
            link.Set(handle, third);
            // With flags 0, Destroy releases the linked object but keeps the handle block live.
            link.Destroy(handle, 0);
            Assert.False(Native.IsLive((void*)third));
            Assert.True(Native.IsLive((void*)handle));
            // Flag 1 also frees the handle block itself.
            link.Destroy(handle, 1);
            Assert.False(Native.IsLive((void*)handle));
        }
    }

    [Fact]
    public void LastLinkReference_FreesTheObject()
    {
        foreach (var link in Links)
        {
            // Two handles link the same target, so its count reaches 2.
            nint a = (nint)Module1.@new(8), b = (nint)Module1.@new(8);
            nint target = (nint)Module1.@new((ulong)link.Size);
            link.Set(a, target);
            link.Set(b, target);
            // Releasing handle a clears it and lowers the count to 1, so the target stays live
            // until b lets go too.
            link.Release(a);
            Assert.Equal(0, link.Get(a));
            Assert.True(Native.IsLive((void*)target));
            link.Release(b);
            Assert.False(Native.IsLive((void*)target));
            // Release leaves the handle blocks live, so each is freed with its 8-byte size.
            Module1.delete((void*)a, 8);
            Module1.delete((void*)b, 8);
        }
    }

    [Fact]
    public void J10_ManagedHandlesInNativeSlots()
    {
        NativeGCHandleSlot* slots = stackalloc NativeGCHandleSlot[2];
        // Slot 0 gets a GCHandle to typeof(string). Assigning it to slot 1 allocates a second,
        // distinct handle to the same target, so freeing slot 0 does not invalidate slot 1.
        Module1.AllocTypeHandle(&slots[0], typeof(string));
        Module1.AssignGCHandle(&slots[1], &slots[0]);
        Assert.NotEqual(slots[0].Handle, slots[1].Handle);
        Module1.FreeGCHandle(&slots[0]);
        Assert.Same(typeof(string), GCHandle.FromIntPtr(slots[1].Handle).Target);
        Module1.FreeGCHandle(&slots[1]);
        // Freeing the same slot a second time throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => Module1.FreeGCHandle(slots + 1));

        APIUnmanagedBoxes.NativeTypeBoxHandle box = default, boxCopy = default;
        // The box copy also gets its own handle: it still resolves to typeof(int) after the
        // original is released.
        Module1.CreateTypeHandle(&box, typeof(int));
        Module1.AssignTypeBoxHandle(&boxCopy, &box);
        Module1.ReleaseTypeBoxHandle(&box);
        Assert.Same(typeof(int), GCHandle.FromIntPtr(boxCopy.Handle).Target);
        Module1.ReleaseTypeBoxHandle(&boxCopy);
        // Unlike FreeGCHandle, ReleaseTypeBoxHandle zeroes the handle it frees.
        Assert.Equal(0, boxCopy.Handle);
    }

    [Fact]
    public void J14_AllocationHelpersUseTheSizesTheyState()
    {
        // A zero-byte request returns null rather than a block.
        Assert.True(Module1.AllocateBuffer(0) == null);
        void* small = Module1.AllocateBuffer(4095), big = Module1.AllocateBuffer(4096);
        // 4096 bytes is the point where allocation switches to the aligned path: 4095 bytes comes
        // back unaligned and 4096 bytes aligned.
        Assert.True(Module1.IsLiveBlock(small, out ulong smallSize, out bool smallAligned) && smallSize == 4095 && !smallAligned);
        Assert.True(Module1.IsLiveBlock(big, out ulong bigSize, out bool bigAligned) && bigSize == 4096 && bigAligned);
        Module1.DeallocateSbytes(null, (sbyte*)small, 4095);
        // The count is in chars, so 2048 chars is the 4096-byte block allocated above.
        Module1.DeallocateChars(null, (char*)big, 2048);
        Assert.False(Native.IsLive(small) || Native.IsLive(big));

        ulong capacity = 7, byteCapacity = 15;
        char* chars = Module1.AllocateCharBuffer(null, &capacity);
        sbyte* bytes = Module1.AllocateSbyteBuffer(null, &byteCapacity);
        // Capacity 7 gets 16 bytes, that is 8 two-byte chars. Capacity 15 gets 16 single-byte
        // sbytes. In both cases capacity is left unchanged.
        Assert.True(Module1.IsLiveBlock(chars, out ulong charBytes, out _) && charBytes == 16 && capacity == 7);
        Assert.True(Module1.IsLiveBlock(bytes, out ulong sbyteBytes, out _) && sbyteBytes == 16 && byteCapacity == 15);
        Module1.DeallocateCharBuffer(null, chars, capacity);
        Module1.DeallocateSbyteBuffer(null, bytes, byteCapacity);

        // AlignSize rounds up to the next multiple: 13 becomes 16, and 16 stays 16.
        Assert.Equal(16, Module1.AlignSize(13, 8));
        Assert.Equal(16, Module1.AlignSize(16, 8));
        ulong one = 1, two = 2;
        // Given pointers to the values 1 and 2, MaxPointer returns the pointer to 2 and MinPointer
        // the pointer to 1.
        Assert.True(Module1.MaxPointer(&one, &two) == &two);
        Assert.True(Module1.MinPointer(&one, &two) == &one);

        var state = new std._Stop_state { Count = 1 };
        std.stop_token shared = new std.stop_token { State = &state }, empty = default, copy = default, emptyCopy = new std.stop_token { State = &state };
        // Copying a token that has a state shares that state and raises its Count from 1 to 2.
        Module1.CopyStopToken(&copy, &shared);
        // Copying an empty token stores a null state, even over a token that held one.
        Module1.CopyStopToken(&emptyCopy, &empty);
        Assert.True(copy.State == &state && state.Count == 2 && emptyCopy.State == null);

        var count = new ReferenceCount { Count = 5 };
        var other = new ReferenceCount { Count = 9 };
        // Assignment does not copy the other count of 9. It leaves the target's Count at 0.
        Module1.AssignReferenceCount(&count, &other);
        Assert.Equal(0, count.Count);
    }

    [Fact]
    public void CountPastLongMaxValue_ThrowsBeforeAllocating()
    {
        // The first entry is long.MaxValue and the second is one above it.
        ulong* counts = stackalloc ulong[] { long.MaxValue, (ulong)long.MaxValue + 1 };
        // Even long.MaxValue chars overflows, because the request grows before it is converted to
        // bytes. Each call here throws before any block is allocated.
        Assert.Throws<OverflowException>(() => Module1.AllocateCharBuffer(null, counts));
        Assert.Throws<OverflowException>(() => Module1.AllocateChars(null, (ulong)long.MaxValue + 1));
        Assert.Throws<OverflowException>(() => Module1.AllocateCharCount(null, counts + 1));
        Assert.Throws<OverflowException>(() => Module1.GetMaxCharBytes((ulong)long.MaxValue + 1));
    }

    [Fact]
    public void J15_IteratorsBuffersAndBlockCopies()
    {
        var path = new PathIterator { Slot = (StairsPathElement**)0x1000 };
        var join = new LogicJoinIterator { Slot = (StairsLogicJoin*)0x1000 };
        // Two increments move the slot from 0x1000 to 0x1010, 8 bytes per step, one pointer each.
        Module1.PathIteratorIncrement(Module1.PathIteratorIncrement(&path));
        // One advance moves 0x80 bytes, the 128-byte join size that DestroyStairsLogicJoin states
        // above.
        Module1.AdvanceLogicJoinIterator(&join);
        Assert.Equal(0x1010, (nint)path.Slot);
        Assert.Equal(0x1080, (nint)join.Slot);

        FirstBufferSlot* slots = Module1.AllocateFirstBufferSlots(null, 3);
        var owner = new FirstBufferOwner { Buffer = slots };
        // Three slots take 48 bytes, so each slot is 16 bytes.
        Assert.True(Module1.IsLiveBlock(slots, out ulong slotBytes, out _) && slotBytes == 48);
        Assert.True(Module1.IsBufferNonNull(&owner) && Module1.GetBufferPointer(&owner) == slots);
        // Clearing only nulls the owner's pointer. The block stays live until
        // DeallocateFirstBufferSlots frees it.
        Module1.ClearBufferPointer(&owner);
        Assert.False(Module1.IsBufferNonNull(&owner));
        Module1.DeallocateFirstBufferSlots(null, slots, 3);
        Assert.False(Native.IsLive(slots));

        int* ints = stackalloc int[] { 1, 2, 3, 4, 5 };
        long* longs = stackalloc long[] { 1, 2, 3, 4, 5 };
        // The source and destination overlap. Copying ints 0..2 onto 1..3 gives {1, 1, 2, 3, 5},
        // as an overlap-aware copy would.
        Module1.CopyInt32Block(ints + 1, ints, 3, false);
        // Copying longs 1..3 onto 0..2 shifts them down, giving {2, 3, 4, 4, 5}.
        Module1.CopyInt64Block(longs, longs + 1, 3, false);
        Assert.Equal(new[] { 1, 1, 2, 3, 5 }, new Span<int>(ints, 5).ToArray());
        Assert.Equal(new long[] { 2, 3, 4, 4, 5 }, new Span<long>(longs, 5).ToArray());

        double x = 1, y = 2;
        double* px = &x, py = &y;
        // The swap exchanges the two pointers, not the doubles they point to: x stays 1 and y
        // stays 2.
        Module1.SwapDoublePointers(&px, &py);
        Assert.True(px == &y && py == &x);
    }
}
