/*
 * Runs one conversion of each kind and prints what went in and what came out. In turn it converts
 * a stairs proxy and a null stairs proxy to native pointers, native run and curve objects to
 * proxies, and a string, an element id and a bool byte across the boundary. Last it converts an
 * element id set to native and back, then a pair of stairs path pointers to proxies. Each step
 * stands on its own, with objects allocated through New.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;

// The host's part: native objects come from the stand-in heap, then Module1 converts them.
internal static unsafe class Program
{
    /// <summary>
    /// Asks Module1.@new for sizeof(T) bytes; that heap hands back a zeroed block and records it as
    /// live, so every object made here starts all-zero.
    /// </summary>
    private static T* New<T>() where T : unmanaged
    {
        return (T*)Module1.@new((ulong)sizeof(T));
    }

    private static void Main()
    {
        StairsElement* stairs = New<StairsElement>();
        var stairsProxy = (StairsProxy)Module1.StairsProxy_StairsElement_Creator(stairs, true);
        StairsElement* stairsOut = null;
        Module1.ConvertStairsRefToNative(ref stairsProxy, &stairsOut, null);
        Console.WriteLine($"J1 stairs proxy over 0x{(nint)stairs:X} -> native pointer 0x{(nint)stairsOut:X}");
        StairsProxy nullStairs = null;
        // Preset to a nonzero address so the printed pointer shows whether the null conversion
        // wrote to it; if the output is left alone, 0x1 is printed.
        stairsOut = (StairsElement*)0x1;
        Module1.ConvertStairsRefToNative(ref nullStairs, &stairsOut, new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.ReplaceNullWithEmpty, "stairs"));
        Console.WriteLine($"J1 null stairs with ReplaceNullWithEmpty -> native pointer 0x{(nint)stairsOut:X}");

        StairsRun* run = New<StairsRun>();
        StairsRunProxy runProxy = null;
        Module1.MarshalStairsRunToManaged(run, ref runProxy);
        Console.WriteLine($"J2 native run 0x{(nint)run:X} -> {runProxy.GetType().Name} over 0x{(nint)runProxy.NativeObject:X}, owned {runProxy.Owned}");

        // The handle is printed before and after the call so that any take-over of its pointer by
        // the conversion shows in the output.
        var curveHandle = new CurveHandle { Pointer = New<GCurve>() };
        Console.Write($"J3 curve handle holding 0x{(nint)curveHandle.Pointer:X}");
        CurveProxy curveProxy = null;
        Module1.MarshalCurveToManaged(&curveHandle, ref curveProxy);
        Console.WriteLine($" -> {curveProxy.GetType().Name} over 0x{(nint)curveProxy.NativeObject:X}, owned {curveProxy.Owned}; handle now 0x{(nint)curveHandle.Pointer:X}");

        // The embedded NUL tests whether the text after it survives the round trip; the print
        // swaps it for a visible \0.
        string text = "Run 1\0hidden", back = null;
        var native = new AString();
        Module1.ConvertStringToNative(ref text, &native, null);
        Module1.ConvertStringFromNative(&native, ref back);
        Console.WriteLine($"J5 string \"{text.Replace("\0", "\\0")}\" -> native -> \"{back}\"");
        var idProxy = new ElementIdProxy(new ElementId { Value = 311 });
        ElementId id = default;
        Module1.ConvertElementIdToNative(ref idProxy, &id, null);
        Console.WriteLine($"J5 element id proxy 311 -> native {id.Value}");
        // A byte of 2 read through a bool pointer tests how a native bool other than 0 or 1 comes
        // back.
        byte two = 2;
        bool flag = false;
        Module1.ConvertBoolFromNative((bool*)&two, ref flag);
        Console.WriteLine($"J5 native bool byte 2 -> {flag}");

        ISet<ElementIdProxy> ids = new HashSet<ElementIdProxy> { new ElementIdProxy(new ElementId { Value = 30 }), new ElementIdProxy(new ElementId { Value = 10 }) };
        crs_impl.NativeElementIdSet set = default;
        Module1.ConvertElementIdSetToNative(ref ids, &set, null);
        Console.Write("J6 element id set {30, 10} -> native [");
        // Walks the native buffer from First up to, but not including, Last.
        for (ElementId* e = set.First; e != set.Last; e++)
        {
            Console.Write(e == set.First ? $"{e->Value}" : $", {e->Value}");
        }
        ISet<ElementIdProxy> idsBack = null;
        Module1.ConvertElementIdSetFromNative(&set, ref idsBack);
        Console.WriteLine($"] -> {idsBack.Count} proxies back");
        // Two path objects sit in a stack array; Last is one past the second slot, so the range
        // holds exactly two.
        StairsPathElement** paths = stackalloc StairsPathElement*[] { New<StairsPathElement>(), New<StairsPathElement>() };
        var pathList = new IteratorSource { First = paths, Last = paths + 2 };
        IList<StairsPathProxy> pathProxies = null;
        Module1.MarshalStairsPathListToNative(&pathList, ref pathProxies);
        Console.WriteLine($"J6 stairs paths [0x{(nint)paths[0]:X}, 0x{(nint)paths[1]:X}] -> proxies over [0x{(nint)pathProxies[0].NativeObject:X}, 0x{(nint)pathProxies[1].NativeObject:X}]");
    }
}
