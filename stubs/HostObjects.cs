// Plain stand-in for the object layer of the host CAD program: the destructors of its objects,
// which end an object by clearing its bytes and never free it, the reference-counted links
// between proxies and objects, and the handle and iterator helpers. The reference counts are kept
// beside the heap; the last reference to go destroys the object and frees its block.
using System;
using System.Collections.Generic;

internal partial class Module1
{
    private static readonly Dictionary<nint, int> s_references = new Dictionary<nint, int>();

    internal static unsafe void DestroyBalusterInfo(BalusterInfo* p) { *p = default; }

    internal static unsafe void DestroyBalusterPattern(BalusterPattern* p) { *p = default; }

    internal static unsafe void DestroyPostPattern(PostPattern* p) { *p = default; }

    internal static unsafe void DestroyBalusterPlacement(BalusterPlacement* p) { *p = default; }

    internal static unsafe void DestroyNonContinuousRailInfo(NonContinuousRailInfo* p) { *p = default; }

    internal static unsafe void DestroyNonContinuousRailStructure(NonContinuousRailStructure* p) { *p = default; }

    internal static unsafe void DestructStairsLogicJoin(StairsLogicJoin* p) { *p = default; }

    internal static unsafe void DestructSketchedStairsCurveData(SketchedStairsCurveData* p) { *p = default; }

    internal static unsafe void DestroyCurveLoop(CurveLoop* p) { *p = default; }

    internal static unsafe void DestroyDoubleParameterValue(DoubleParameterValue* p) { *p = default; }

    internal static unsafe void DestroySpecialParameterValue(SpecialParameterValue* p) { *p = default; }

    internal static unsafe void DestroyFailureMessage(FailureMessage* p) { *p = default; }

    internal static unsafe void DestroyPick(Pick* p) { *p = default; }

    internal static unsafe void DestroySubelement(Subelement* p) { *p = default; }

    internal static unsafe void DestroyStdHandle(std.NativeStdHandle* p) { *p = default; }

    internal static unsafe int ReferenceCountOf(void* p)
    {
        lock (s_references)
        {
            return s_references.GetValueOrDefault((nint)p);
        }
    }

    internal static unsafe ReferenceableClass* AddReference(ReferenceableClass* p)
    {
        lock (s_references)
        {
            s_references[(nint)p] = s_references.GetValueOrDefault((nint)p) + 1;
        }
        return p;
    }

    /// <summary>
    /// Drops one reference; the last one clears the object's bytes and frees its block.
    /// </summary>
    private static unsafe void DropReference(ReferenceableClass* p)
    {
        lock (s_references)
        {
            int count = s_references[(nint)p] - 1;
            if (count > 0)
            {
                s_references[(nint)p] = count;
                return;
            }
            s_references.Remove((nint)p);
        }
        if (!IsLiveBlock(p, out ulong size, out _))
        {
            throw new InvalidOperationException("Host: the last reference went to an object that is not on the heap.");
        }
        new Span<byte>(p, checked((int)size)).Clear();
        delete(p, size);
    }

    internal static unsafe ReferenceableClass* GetLinkedObject(ProxyLink* link)
    {
        return link->Target;
    }

    /// <summary>
    /// The link takes over the reference the caller added to target and drops the one it held.
    /// </summary>
    internal static unsafe void SetLinkedObject(ProxyLink* link, ReferenceableClass* target)
    {
        ReferenceableClass* old = link->Target;
        link->Target = target;
        if (old != null)
        {
            DropReference(old);
        }
    }

    internal static unsafe void ReleaseLink(ProxyLink* link)
    {
        SetLinkedObject(link, null);
    }

    internal static unsafe void CopyHandle(NativeHandleValue* h, NativeHandleValue* other)
    {
        *h = *other;
    }

    internal static unsafe bool IteratorPairEquals(IteratorPairLeft* h, IteratorPairRight* x)
    {
        return h->Pointer == x->Pointer;
    }

    /// <summary>
    /// The host's iterators are plain addresses, so the value stays as it is.
    /// </summary>
    internal static long TranslateIteratorValue(long value)
    {
        return value;
    }
}
