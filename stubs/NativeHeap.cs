// Plain stand-in for the native heap of the host CAD program: operator new and delete, the free
// routines of the host's objects, the standard library's big-block path and memmove. Blocks come
// from the process heap, zeroed. The heap keeps the size of each live block and refuses a sized
// delete of another size, a free of a block it did not hand out and a second free.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
    private static readonly Dictionary<nint, (ulong Size, bool Aligned)> s_liveBlocks = new Dictionary<nint, (ulong, bool)>();

    /// <summary>
    /// Blocks of 4096 bytes and more that the standard library allocates on its own path are
    /// aligned to 32 bytes.
    /// </summary>
    private const ulong BigBlockAlignment = 32;

    internal static unsafe bool IsLiveBlock(void* p, out ulong size, out bool aligned)
    {
        lock (s_liveBlocks)
        {
            bool live = s_liveBlocks.TryGetValue((nint)p, out var block);
            size = block.Size;
            aligned = block.Aligned;
            return live;
        }
    }

    private static unsafe void* AllocateNative(ulong size, bool aligned)
    {
        void* p = aligned ? NativeMemory.AlignedAlloc((nuint)size, (nuint)BigBlockAlignment) : NativeMemory.Alloc((nuint)Math.Max(size, 1UL));
        NativeMemory.Clear(p, (nuint)size);
        lock (s_liveBlocks)
        {
            s_liveBlocks.Add((nint)p, (size, aligned));
        }
        return p;
    }

    /// <summary>
    /// A null pointer is ignored, as delete does. A size of null means an unsized free.
    /// </summary>
    private static unsafe void FreeNative(void* p, ulong? size, bool aligned)
    {
        if (p == null)
        {
            return;
        }
        lock (s_liveBlocks)
        {
            if (!s_liveBlocks.TryGetValue((nint)p, out var block))
            {
                throw new InvalidOperationException($"Native heap: 0x{(nint)p:X} is not a live block (freed twice or never allocated).");
            }
            if (size.HasValue && size.Value != block.Size)
            {
                throw new InvalidOperationException($"Native heap: sized delete of {size.Value} bytes on a block of {block.Size} bytes.");
            }
            if (aligned != block.Aligned)
            {
                throw new InvalidOperationException($"Native heap: block of {block.Size} bytes freed on the wrong path.");
            }
            s_liveBlocks.Remove((nint)p);
        }
        if (aligned)
        {
            NativeMemory.AlignedFree(p);
        }
        else
        {
            NativeMemory.Free(p);
        }
    }

    internal static unsafe void* @new(ulong size)
    {
        return AllocateNative(size, false);
    }

    internal static unsafe void delete(void* p)
    {
        FreeNative(p, null, false);
    }

    internal static unsafe void delete(void* p, ulong size)
    {
        FreeNative(p, size, false);
    }

    /// <summary>
    /// The standard library's allocation of 4096 bytes and more.
    /// </summary>
    internal static unsafe void* AllocateBigBlock(ulong bytes)
    {
        return AllocateNative(bytes, true);
    }

    /// <summary>
    /// The standard library's sized deallocation: 4096 bytes and more go back on the big-block
    /// path.
    /// </summary>
    internal static unsafe void DeallocateBuffer(void* p, ulong bytes)
    {
        FreeNative(p, bytes, bytes >= 4096UL);
    }

    /// <summary>
    /// The standard library's answer to an element count whose byte size does not fit.
    /// </summary>
    internal static void ThrowBadArrayNewLength()
    {
        throw new OverflowException("Native heap: the requested array length is too large.");
    }

    internal static unsafe void* AllocateBlock(ulong count, uint elementSize)
    {
        return @new(checked(count * elementSize));
    }

    internal static unsafe void FreeBlock(void* p)
    {
        delete(p);
    }

    internal static unsafe void FreeBalusterInfo(void* p) { delete(p); }

    internal static unsafe void FreeBalusterPattern(void* p) { delete(p); }

    internal static unsafe void FreePostPattern(void* p) { delete(p); }

    internal static unsafe void FreeBalusterPlacement(void* p) { delete(p); }

    internal static unsafe void FreeNonContinuousRailInfo(void* p) { delete(p); }

    internal static unsafe void FreeNonContinuousRailStructure(void* p) { delete(p); }

    internal static unsafe void FreeNativeMemory(void* p) { delete(p); }

    internal static unsafe void FreeStairsLogicJoin(StairsLogicJoin* p) { delete(p); }

    internal static unsafe void FreeCurveLoop(CurveLoop* p) { delete(p); }

    internal static unsafe void FreePick(Pick* p) { delete(p); }

    internal static unsafe void FreeDoubleParameterValue(DoubleParameterValue* p) { delete(p); }

    internal static unsafe void FreeSpecialParameterValue(SpecialParameterValue* p) { delete(p); }

    internal static unsafe void memmove(void* destination, void* source, ulong count)
    {
        Buffer.MemoryCopy(source, destination, count, count);
    }
}
