/*
 * Converts between proxies and native values in both directions. Toward native, a converter writes
 * through its output pointer, either copying ids and points by value or filling a newly allocated
 * buffer of ids or pointers. A null proxy goes to NullToNativeWritesEmpty, which decides whether
 * the empty value is written, the output is left alone, or an exception is thrown. Toward managed,
 * element pointers become proxies with Owned false, handles give their object to a proxy with
 * Owned true, and native First-to-Last ranges become lists or sets. The tag parameters are never
 * read; they only select the overload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Autodesk.Revit.Proxy.Exceptions;

internal partial class Module1
{
    /// <summary>
    /// The null rule of the ToNative converters (see ConvertCurveToNative). With no parameter it
    /// gives false and the output stays as it was; ReplaceNullWithEmpty gives true and the caller
    /// writes the empty value; any other option throws ArgumentNullExceptionProxy.
    /// </summary>
    internal static bool NullToNativeWritesEmpty(ManagedProxyToNativeParameter convParam, [CallerMemberName] string function = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
    {
        if (convParam == null)
        {
            return false;
        }
        if (convParam.Option == ManagedProxyToNativeOption.ReplaceNullWithEmpty)
        {
            return true;
        }
        // The caller-info defaults are filled in at each call site, so the FunctionIdProxy names
        // the calling converter with its file and line; the message is the parameter's ToString.
        throw new ArgumentNullExceptionProxy(new FunctionIdProxy(file, line, function), convParam.ArgName, convParam.ToString());
    }

    /// <summary>
    /// Copies the id by value. A non-null proxy never consults convParam, so the parameter matters
    /// only for null; with no parameter, a null proxy leaves *nativeObj as it was.
    /// </summary>
    internal static unsafe void ConvertElementIdToNative(ElementIdProxy managedObj, ElementId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj != null)
            *nativeObj = managedObj.Id;
        else if (NullToNativeWritesEmpty(convParam))
            *nativeObj = default;
    }

    internal static unsafe void ConvertStringToNative(string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The ?? takes effect only when the null passed through ReplaceNullWithEmpty, which turns
        // it into an empty string; a non-null string is assigned as is.
        if (managedObj != null || NullToNativeWritesEmpty(convParam))
            AssignCString((ATL.CStringT*)nativeObj, managedObj ?? string.Empty);
    }

    internal static unsafe void CopyLinkElementIdToNative(LinkElementIdProxy managedObj, HostOrLinkElementId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj != null)
            *nativeObj = managedObj.Id;
        else if (NullToNativeWritesEmpty(convParam))
            *nativeObj = default;
    }

    /// <summary>
    /// The empty value written for a null proxy is the default struct, with all fields zero.
    /// </summary>
    internal static unsafe void CopyXYZToNative(XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj != null)
            *nativeObj = new XYZUtils.XYZ { X = managedObj.X, Y = managedObj.Y, Z = managedObj.Z };
        else if (NullToNativeWritesEmpty(convParam))
            *nativeObj = default;
    }

    /// <summary>
    /// There is no null check: nativeObj must point to a valid id, which is copied into a new
    /// proxy.
    /// </summary>
    internal static unsafe void BuildLinkElementIdProxy(HostOrLinkElementId* nativeObj, ref LinkElementIdProxy managedObj)
    {
        managedObj = new LinkElementIdProxy(*nativeObj);
    }

    /// <summary>
    /// Element kinds: the proxy views the native object and does not own it.
    /// </summary>
    internal static unsafe void BuildMultistoryStairsProxy(MultistoryStairs* nativeObj, ref MultistoryStairsProxy managedObj)
    {
        // A null pointer gives a null proxy, never a proxy over null, so callers test the proxy
        // itself; every element builder below does the same.
        managedObj = nativeObj == null ? null : new MultistoryStairsProxy(nativeObj, false);
    }

    internal static unsafe void BuildStairsProxy(StairsElement* nativeObj, ref StairsProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new StairsProxy(nativeObj, false);
    }

    internal static unsafe void BuildNumberSystemProxy(NumberSystem* nativeObj, ref NumberSystemProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new NumberSystemProxy(nativeObj, false);
    }

    internal static unsafe void BuildStairsLandingProxy(StairsLanding* nativeObj, ref StairsLandingProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new StairsLandingProxy(nativeObj, false);
    }

    internal static unsafe void BuildStairsPathProxy(StairsPathElement* nativeObj, ref StairsPathProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new StairsPathProxy(nativeObj, false);
    }

    internal static unsafe void BuildStairsRunProxy(StairsRun* nativeObj, ref StairsRunProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new StairsRunProxy(nativeObj, false);
    }

    internal static unsafe void BuildRailingProxy(BaseRailing* nativeObj, ref RailingProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new RailingProxy(nativeObj, false);
    }

    internal static unsafe void BuildStairsComponentConnectionProxy(StairsLogicJoin* nativeObj, ref StairsComponentConnectionProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new StairsComponentConnectionProxy(nativeObj, false);
    }

    /// <summary>
    /// Owner-handle kinds: the proxy takes the object out of the handle, which is left empty, and
    /// owns it.
    /// </summary>
    internal static unsafe void BuildCurveProxy(CurveHandle* nativeObj, ref CurveProxy managedObj)
    {
        // When TakeGCurve gives null, as for an empty handle, the result is a null proxy; the
        // three handle builders below follow the same rule.
        GCurve* curve = TakeGCurve(nativeObj);
        managedObj = curve == null ? null : new CurveProxy(curve, true);
    }

    internal static unsafe void BuildCurveLoopProxy(CurveLoopHandle* nativeObj, ref CurveLoopProxy managedObj)
    {
        CurveLoop* loop = TakeCurveLoop(nativeObj);
        managedObj = loop == null ? null : new CurveLoopProxy(loop, true);
    }

    internal static unsafe void BuildReferenceProxy(NativePickHandle* nativeObj, ref ReferenceProxy managedObj)
    {
        Pick* pick = TakePick(nativeObj);
        managedObj = pick == null ? null : new ReferenceProxy(pick, true);
    }

    internal static unsafe void BuildSubelementProxy(NativeSubelementHandle* nativeObj, ref SubelementProxy managedObj)
    {
        Subelement* subelement = TakeSubelement(nativeObj);
        managedObj = subelement == null ? null : new SubelementProxy(subelement, true);
    }

    /// <summary>
    /// Each handle is passed by address so MarshalCurveToManaged can act on it in place. The list
    /// gets one entry per handle from First to Last, in native order, holding whatever each call
    /// produced, null included.
    /// </summary>
    internal static unsafe void MarshalCurveListToManaged(NativeCurveArray* nativeObj, ref IList<CurveProxy> managedObj, _api_proxytype_tag_ownerarr tag)
    {
        var curves = new List<CurveProxy>();
        for (CurveHandle* handle = nativeObj->First; handle != nativeObj->Last; handle++)
        {
            CurveProxy curve = null;
            MarshalCurveToManaged(handle, ref curve);
            curves.Add(curve);
        }
        managedObj = curves;
    }

    /// <summary>
    /// A null first pointer, as ResetElementIdSet leaves a set, means no elements.
    /// </summary>
    private static unsafe T AddElementIds<T>(T ids, ElementId* first, ElementId* last) where T : ICollection<ElementIdProxy>
    {
        // Adds one entry per id in the half-open range and returns the collection passed in, so
        // one loop serves both list and set. Example: Last three slots past First gives three
        // ConvertElementIdFromNative calls and three Add calls.
        for (ElementId* id = first; id != null && id != last; id++)
        {
            ElementIdProxy proxy = null;
            ConvertElementIdFromNative(id, ref proxy);
            ids.Add(proxy);
        }
        return ids;
    }

    internal static unsafe void MarshalElementIdArrayToManaged(NativeElementIdArray* nativeObj, ref IList<ElementIdProxy> managedObj, _api_proxytype_tag_arr tag)
    {
        // The list keeps native order and any repeated ids.
        managedObj = AddElementIds(new List<ElementIdProxy>(), nativeObj->First, nativeObj->Last);
    }

    internal static unsafe void MarshalElementIdSetToManaged(crs_impl.NativeElementIdSet* nativeObj, ref ISet<ElementIdProxy> managedObj, _api_proxytype_tag_set tag)
    {
        managedObj = AddElementIds(new HashSet<ElementIdProxy>(), nativeObj->First, nativeObj->Last);
    }

    /// <summary>
    /// Same work as MarshalElementIdSetToManaged, typed as ICollection; the object underneath is
    /// still a HashSet.
    /// </summary>
    internal static unsafe void ConvertElementIdSetFromNative(crs_impl.NativeElementIdSet* nativeObj, ref ICollection<ElementIdProxy> managedObj, _api_proxytype_tag_set tag)
    {
        managedObj = AddElementIds(new HashSet<ElementIdProxy>(), nativeObj->First, nativeObj->Last);
    }

    /// <summary>
    /// The ids are written sorted and without repeats, as the native set keeps them.
    /// </summary>
    internal static unsafe void MarshalElementIdSetToNative(ref ISet<ElementIdProxy> managedObj, crs_impl.NativeElementIdSet* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_set tag)
    {
        if (managedObj == null)
        {
            if (NullToNativeWritesEmpty(convParam))
                *nativeObj = default;
            return;
        }
        // Counts the slots written; it ends equal to the managed Count unless a conversion throws.
        int count = 0;
        // The size is multiplied in ulong, so a large Count cannot overflow int arithmetic.
        ElementId* ids = (ElementId*)AllocateBuffer((ulong)managedObj.Count * (ulong)sizeof(ElementId));
        foreach (ElementIdProxy proxy in managedObj)
        {
            // Zeroed first because a null proxy with no parameter leaves the slot untouched;
            // ThrowIfNull instead ends the loop with the exception.
            ids[count] = default;
            ConvertElementIdToNative(proxy, &ids[count++], convParam);
        }
        // Sorting by Value brings equal ids side by side, which the single pass below needs to
        // drop repeats.
        new Span<ElementId>(ids, count).Sort((a, b) => a.Value.CompareTo(b.Value));
        // Dedupes in place: unique counts the kept ids, and an id is kept when it differs from the
        // last kept one. Example: 30, 10, 10 sorts to 10, 10, 30, giving unique 2, so First..Last
        // holds 10 and 30 while End stays three slots on.
        int unique = 0;
        for (int i = 0; i < count; i++)
        {
            if (unique == 0 || ids[i].Value != ids[unique - 1].Value)
                ids[unique++] = ids[i];
        }
        *nativeObj = new crs_impl.NativeElementIdSet { First = ids, Last = ids + unique, End = ids + count };
    }

    internal static unsafe void ConvertCurveListToNative(ref IList<CurveProxy> managedObj, NativeCurveList* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
    {
        // When NullToNativeWritesEmpty says so, the default, empty list is written; otherwise
        // *nativeObj keeps its old value.
        if (managedObj == null)
        {
            if (NullToNativeWritesEmpty(convParam))
                *nativeObj = default;
            return;
        }
        int count = managedObj.Count;
        GCurve** curves = (GCurve**)AllocateBuffer((ulong)count * (ulong)sizeof(GCurve*));
        for (int i = 0; i < count; i++)
        {
            // Nulled first so that a null proxy left alone by ConvertCurveToNative reads as a null
            // pointer; Last and End both sit count slots on, so the list is full.
            curves[i] = null;
            ConvertCurveToNative(managedObj[i], &curves[i], convParam);
        }
        *nativeObj = new NativeCurveList { First = curves, Last = curves + count, End = curves + count };
    }

    internal static unsafe void ConvertSketchedStairsCurveDataListToNative(ref IList<SketchedStairsCurveDataProxy> managedObj, NativeSketchedStairsCurveDataList* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
    {
        if (managedObj == null)
        {
            if (NullToNativeWritesEmpty(convParam))
                *nativeObj = default;
            return;
        }
        int count = managedObj.Count;
        SketchedStairsCurveData** data = (SketchedStairsCurveData**)AllocateBuffer((ulong)count * (ulong)sizeof(SketchedStairsCurveData*));
        for (int i = 0; i < count; i++)
        {
            // Same pattern as the curve list: each slot starts null, so a null proxy with no
            // parameter leaves a null entry.
            data[i] = null;
            ConvertSketchedStairsCurveDataToNative(managedObj[i], &data[i], convParam);
        }
        *nativeObj = new NativeSketchedStairsCurveDataList { First = data, Last = data + count, End = data + count };
    }

    /// <summary>
    /// The start iterator comes from AssignIterator and the end one straight from Last; each step
    /// dereferences the slot from GetPathElementSlots to get the element pointer.
    /// </summary>
    internal static unsafe void ConvertStairsPathListFromNative(IteratorSource* nativeObj, ref IList<StairsPathProxy> managedObj, _api_proxytype_tag_arr tag)
    {
        var paths = new List<StairsPathProxy>();
        PathIterator it, end = new PathIterator { Slot = nativeObj->Last };
        for (AssignIterator(nativeObj, &it); !PathIteratorEquals(&it, &end); PathIteratorIncrement(&it))
        {
            StairsPathProxy path = null;
            MarshalStairsPathToManaged(*GetPathElementSlots(&it), ref path);
            paths.Add(path);
        }
        managedObj = paths;
    }

    /// <summary>
    /// Unlike the path list, both iterators are built straight from First and Last, and the slot
    /// from GetStairsLogicJoinSlot is passed on without dereferencing.
    /// </summary>
    internal static unsafe void ConvertStairsComponentConnectionListFromNative(NativeStairsConnectionList* nativeObj, ref IList<StairsComponentConnectionProxy> managedObj, _api_proxytype_tag_arr tag)
    {
        var connections = new List<StairsComponentConnectionProxy>();
        LogicJoinIterator it = new LogicJoinIterator { Slot = nativeObj->First }, end = new LogicJoinIterator { Slot = nativeObj->Last };
        for (; !LogicJoinIteratorEquals(&it, &end); AdvanceLogicJoinIterator(&it))
        {
            StairsComponentConnectionProxy connection = null;
            ConvertStairsComponentConnectionFromNative(GetStairsLogicJoinSlot(&it), ref connection);
            connections.Add(connection);
        }
        managedObj = connections;
    }
}
