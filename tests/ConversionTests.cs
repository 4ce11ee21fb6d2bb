/*
 * Unit tests that fix how Module1's conversion routines move values between managed proxies and
 * native host objects, with the stub structs standing in for the native side. Proxy-to-native
 * calls must write the wrapped pointer or value into the caller's output. Native-to-proxy calls
 * must set the proxy's owning flag by source: a bare pointer gives a non-owning view, and an owner
 * handle hands ownership to the proxy and is emptied. A null proxy is steered by the
 * ManagedProxyToNativeParameter, and the collection tests check element order, repeats and empty
 * input.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;

public unsafe class ConversionTests
{
    /// <summary>
    /// Under ReplaceNullWithEmpty a null proxy makes the converter write the empty value of the
    /// output type; "stairs" is the argument name that ParamName must carry when a conversion
    /// throws.
    /// </summary>
    private static readonly ManagedProxyToNativeParameter Replace = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.ReplaceNullWithEmpty, "stairs");
    /// <summary>
    /// ThrowIfNull stands for every option other than ReplaceNullWithEmpty, which must raise
    /// ArgumentNullExceptionProxy for a null proxy.
    /// </summary>
    private static readonly ManagedProxyToNativeParameter Throw = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.ThrowIfNull, "stairs");

    /// <summary>
    /// Both owning (true) and non-owning (false) proxies are used, to show that the owning flag
    /// does not change which pointer is written.
    /// </summary>
    [Fact]
    public void J1_ProxyWritesItsNativePointer()
    {
        GCurve* curve = Native.New<GCurve>();
        StairsElement* stairs = Native.New<StairsElement>();
        ADocument* document = Native.New<ADocument>();
        Pick* pick = Native.New<Pick>();
        CurveLoop* loop = Native.New<CurveLoop>();
        SketchedStairsCurveData* data = Native.New<SketchedStairsCurveData>();
        GLine* line = Native.New<GLine>();
        StairsRun* run = Native.New<StairsRun>();
        // Every output starts as null, so each equality check below can pass only if the converter
        // wrote the proxy's pointer.
        GCurve* curveOut = null; StairsElement* stairsOut = null; ADocument* documentOut = null; Pick* pickOut = null;
        CurveLoop* loopOut = null; SketchedStairsCurveData* dataOut = null; GLine* lineOut = null; StairsRun* runOut = null;

        var curveProxy = new CurveProxy(curve, true);
        Module1.MarshalCurveToNative(ref curveProxy, &curveOut, null);
        // The stairs proxy comes from the creator rather than a constructor, so the pointer must
        // survive the creator's wrapping as well.
        var stairsProxy = (StairsProxy)Module1.StairsProxy_StairsElement_Creator(stairs, false);
        Module1.ConvertStairsRefToNative(ref stairsProxy, &stairsOut, null);
        var documentProxy = new DocumentProxy(document, false);
        // The document, sketched curve data and run converters take a fourth, tagged argument;
        // default is passed because only the written pointer is under test.
        Module1.MarshalDocumentToNative(ref documentProxy, &documentOut, null, default);
        var referenceProxy = new ReferenceProxy(pick, true);
        Module1.ConvertReferenceRefToNative(ref referenceProxy, &pickOut, null);
        var loopProxy = new CurveLoopProxy(loop, true);
        Module1.MarshalCurveLoopToNative(ref loopProxy, &loopOut, null);
        var dataProxy = new SketchedStairsCurveDataProxy(data, false);
        Module1.MarshalSketchedStairsCurveDataToNative(ref dataProxy, &dataOut, null, default);
        var lineProxy = new LineProxy(line, false);
        Module1.MarshalLineToNative(ref lineProxy, &lineOut, null);
        var runProxy = new StairsRunProxy(run, false);
        Module1.MarshalStairsRunToNative(ref runProxy, &runOut, null, default);

        Assert.Equal((nint)curve, (nint)curveOut);
        Assert.Equal((nint)stairs, (nint)stairsOut);
        Assert.Equal((nint)document, (nint)documentOut);
        Assert.Equal((nint)pick, (nint)pickOut);
        Assert.Equal((nint)loop, (nint)loopOut);
        Assert.Equal((nint)data, (nint)dataOut);
        Assert.Equal((nint)line, (nint)lineOut);
        Assert.Equal((nint)run, (nint)runOut);
    }

    /// <summary>
    /// Converts a null stairs proxy, element id, link element id, XYZ, string and curve list over
    /// outputs that already hold a value, and gives what each output holds afterwards.
    /// </summary>
    private static (nint Stairs, long Id, long Link, double Z, string Text, nint Curves) ConvertNulls(ManagedProxyToNativeParameter convParam)
    {
        // Every starting value is nonzero or non-empty, so the null-parameter case can show it was
        // kept and the Replace case can show it was overwritten with zero or "".
        StairsElement* stairs = (StairsElement*)0x1234;
        var id = new ElementId { Value = 7 };
        var link = new HostOrLinkElementId { ElementId = new ElementId { Value = 2 } };
        var xyz = new XYZUtils.XYZ { X = 1, Y = 2, Z = 3 };
        var text = new AString();
        Module1.InitAString(&text, "kept");
        // Only First is checked afterwards: it must stay 0x10 when the output is left alone and
        // become 0 when it is emptied.
        var curves = new NativeCurveList { First = (GCurve**)0x10, Last = (GCurve**)0x10 };
        StairsProxy nullStairs = null; ElementIdProxy nullId = null; LinkElementIdProxy nullLink = null;
        XYZProxy nullXyz = null; string nullText = null; IList<CurveProxy> nullCurves = null;

        Module1.ConvertStairsRefToNative(ref nullStairs, &stairs, convParam);
        Module1.ConvertElementIdToNative(ref nullId, &id, convParam);
        Module1.MarshalLinkElementIdToNative(ref nullLink, &link, convParam);
        Module1.MarshalXYZToNative(ref nullXyz, &xyz, convParam);
        Module1.ConvertStringToNative(ref nullText, &text, convParam);
        Module1.MarshalCurveListToNative(ref nullCurves, &curves, convParam);
        // The string(char*) constructor reads up to the first '\0', so this gives the text the
        // AString held after conversion.
        return ((nint)stairs, id.Value, link.ElementId.Value, xyz.Z, new string(Module1.GetAStringChars(&text)), (nint)curves.First);
    }

    [Fact]
    public void NullProxyWithoutParameter_LeavesEachOutputAsItWas()
    {
        // With no parameter the tuple must equal the starting values exactly: 0x1234, 7, 2, Z of
        // 3.0, "kept" and 0x10.
        Assert.Equal((0x1234, 7L, 2L, 3.0, "kept", 0x10), ConvertNulls(null));
    }

    [Fact]
    public void NullProxyWithReplaceNullWithEmpty_WritesTheEmptyValue()
    {
        // With ReplaceNullWithEmpty each output becomes its empty form: null pointer, id 0, link
        // id 0, Z of 0.0, "" and a null first-element pointer.
        Assert.Equal((0, 0L, 0L, 0.0, "", 0), ConvertNulls(Replace));
    }

    [Fact]
    public void NullProxyWithAnyOtherOption_ThrowsNamingTheArgument()
    {
        // The 32 bytes cover the largest output written here, 24 bytes for the three doubles of
        // XYZ and for the three pointers of NativeCurveList.
        byte* output = stackalloc byte[32];
        StairsProxy nullStairs = null; ElementIdProxy nullId = null; LinkElementIdProxy nullLink = null;
        XYZProxy nullXyz = null; string nullText = null; IList<CurveProxy> nullCurves = null;

        var thrown = new[]
        {
            Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.ConvertStairsRefToNative(ref nullStairs, (StairsElement**)output, Throw)),
            Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.ConvertElementIdToNative(ref nullId, (ElementId*)output, Throw)),
            Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.MarshalLinkElementIdToNative(ref nullLink, (HostOrLinkElementId*)output, Throw)),
            Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.MarshalXYZToNative(ref nullXyz, (XYZUtils.XYZ*)output, Throw)),
            Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.ConvertStringToNative(ref nullText, (AString*)output, Throw)),
            Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.MarshalCurveListToNative(ref nullCurves, (NativeCurveList*)output, Throw)),
        };

        // The ParamName must be the name given to the parameter, not the name of the converter's
        // own argument.
        Assert.All(thrown, e => Assert.Equal("stairs", e.ParamName));
    }

    /// <summary>
    /// Creators must keep the ownership flag they are given, while the From/ToManaged converters
    /// must give views that do not own the object.
    /// </summary>
    [Fact]
    public void J2_CreatorsHandOwnedOnAndConvertersViewTheObject()
    {
        StairsElement* stairs = Native.New<StairsElement>();
        BaseRailing* railing = Native.New<BaseRailing>();
        MultistoryStairs* multistory = Native.New<MultistoryStairs>();
        StairsLanding* landing = Native.New<StairsLanding>();
        StairsPathElement* path = Native.New<StairsPathElement>();
        StairsRun* run = Native.New<StairsRun>();
        NumberSystem* numbers = Native.New<NumberSystem>();
        StairsLogicJoin* join = Native.New<StairsLogicJoin>();
        BalusterInfo* baluster = Native.New<BalusterInfo>();
        StairsProxy stairsProxy = null; RailingProxy railingProxy = null; MultistoryStairsProxy multistoryProxy = null;
        StairsLandingProxy landingProxy = null; StairsPathProxy pathProxy = null; StairsRunProxy runProxy = null;
        NumberSystemProxy numbersProxy = null; StairsComponentConnectionProxy joinProxy = null; BalusterInfoProxy balusterProxy = null;

        // The creator is called once with true and once with false, and the flag must come back
        // unchanged both times.
        Native.AssertProxy((NativeObjectProxy)Module1.StairsProxy_StairsElement_Creator(stairs, true), stairs, true);
        Native.AssertProxy((NativeObjectProxy)Module1.RailingProxy_BaseRailing_Creator(railing, false), railing, false);
        Module1.ConvertStairsFromNative(stairs, ref stairsProxy);
        Module1.MarshalRailingToManaged(railing, ref railingProxy);
        Module1.ConvertMultistoryStairsFromNative(multistory, ref multistoryProxy);
        Module1.MarshalStairsLandingToManaged(landing, ref landingProxy);
        Module1.MarshalStairsPathToManaged(path, ref pathProxy);
        Module1.MarshalStairsRunToManaged(run, ref runProxy);
        Module1.MarshalNumberSystemToManaged(numbers, ref numbersProxy);
        Module1.ConvertStairsComponentConnectionFromNative(join, ref joinProxy);
        Module1.MarshalBalusterInfoToManaged(baluster, ref balusterProxy, default);

        Native.AssertProxy(stairsProxy, stairs, false);
        Native.AssertProxy(railingProxy, railing, false);
        Native.AssertProxy(multistoryProxy, multistory, false);
        Native.AssertProxy(landingProxy, landing, false);
        Native.AssertProxy(pathProxy, path, false);
        Native.AssertProxy(runProxy, run, false);
        Native.AssertProxy(numbersProxy, numbers, false);
        Native.AssertProxy(joinProxy, join, false);
        Native.AssertProxy(balusterProxy, baluster, false);
        // The proxies are non-null at this point, so these calls check that a null native pointer
        // replaces an existing proxy with null rather than leaving it.
        Module1.ConvertStairsFromNative(null, ref stairsProxy);
        Module1.MarshalStairsRunFromNative(null, ref runProxy, default);
        Assert.Null(stairsProxy);
        Assert.Null(runProxy);
    }

    [Fact]
    public void J3_OwnerHandleGivesAnOwningProxyAndIsEmptied()
    {
        var curve = new CurveHandle { Pointer = Native.New<GCurve>() };
        var loop = new CurveLoopHandle { Pointer = Native.New<CurveLoop>() };
        var subelement = new NativeSubelementHandle { Pointer = Native.New<Subelement>() };
        var pick = new NativePickHandle { Pointer = Native.New<Pick>() };
        // The pointers are saved first because each conversion is expected to clear the handle it
        // reads.
        void* curvePointer = curve.Pointer, loopPointer = loop.Pointer, subelementPointer = subelement.Pointer, pickPointer = pick.Pointer;
        CurveProxy curveProxy = null; CurveLoopProxy loopProxy = null; SubelementProxy subelementProxy = null; ReferenceProxy referenceProxy = null;

        Module1.MarshalCurveToManaged(&curve, ref curveProxy);
        Module1.MarshalCurveLoopToManaged(&loop, ref loopProxy);
        Module1.MarshalSubelementToManaged(&subelement, ref subelementProxy);
        Module1.ConvertReferenceFromNative(&pick, ref referenceProxy);

        Native.AssertProxy(curveProxy, curvePointer, true);
        Native.AssertProxy(loopProxy, loopPointer, true);
        Native.AssertProxy(subelementProxy, subelementPointer, true);
        Native.AssertProxy(referenceProxy, pickPointer, true);
        // An emptied handle shows the proxy now owns the object, so nothing else will free it.
        Assert.True(curve.Pointer == null && loop.Pointer == null && subelement.Pointer == null && pick.Pointer == null);
        // A second call reads the now-null handle and must give a null proxy, overwriting the
        // owning one made by the first call.
        Module1.MarshalCurveToManaged(&curve, ref curveProxy);
        Module1.ConvertReferenceFromNative(&pick, ref referenceProxy);
        Assert.Null(curveProxy);
        Assert.Null(referenceProxy);
    }

    /// <summary>
    /// The same four owner-handle rules are checked for the marshallers that take the extra tagged
    /// argument.
    /// </summary>
    [Fact]
    public void OwnerHandleForms_OfTheTaggedMarshallers_EmptyTheHandleOrGiveNull()
    {
        var curve = new CurveHandle { Pointer = Native.New<GCurve>() };
        var loop = new CurveLoopHandle { Pointer = Native.New<CurveLoop>() };
        var subelement = new NativeSubelementHandle { Pointer = Native.New<Subelement>() };
        var pick = new NativePickHandle { Pointer = Native.New<Pick>() };
        void* curvePointer = curve.Pointer, loopPointer = loop.Pointer, subelementPointer = subelement.Pointer, pickPointer = pick.Pointer;
        CurveProxy curveProxy = null; CurveLoopProxy loopProxy = null; SubelementProxy subelementProxy = null; ReferenceProxy referenceProxy = null;

        Module1.MarshalCurveFromNative(&curve, ref curveProxy, default);
        Module1.MarshalCurveLoopFromNative(&loop, ref loopProxy, default);
        Module1.MarshalSubelementFromNative(&subelement, ref subelementProxy, default);
        Module1.MarshalReferenceFromNative(&pick, ref referenceProxy, default);

        Native.AssertProxy(curveProxy, curvePointer, true);
        Native.AssertProxy(loopProxy, loopPointer, true);
        Native.AssertProxy(subelementProxy, subelementPointer, true);
        Native.AssertProxy(referenceProxy, pickPointer, true);
        Assert.True(curve.Pointer == null && loop.Pointer == null && subelement.Pointer == null && pick.Pointer == null);
        Module1.MarshalCurveLoopFromNative(&loop, ref loopProxy, default);
        Module1.MarshalSubelementFromNative(&subelement, ref subelementProxy, default);
        Assert.Null(loopProxy);
        Assert.Null(subelementProxy);
    }

    [Fact]
    public void J4_EnumNumbersPassUnchangedBothWays()
    {
        // 42, 43 and 44 are cast straight to the enum types, and the stub enums have no members,
        // so the test shows the number passes through as a number with no lookup or range check.
        var native = (BreakPatternCondition.Enum)42;
        BreakPatternConditionProxy pattern = default;
        Module1.ConvertBreakPatternConditionFromNative(&native, ref pattern);
        var run = (StairsRunJustificationProxy)43;
        StairsRunLocationPathJustification.Enum runNative = default;
        Module1.MarshalStairsRunJustificationToNative(ref run, &runNative, null);
        var tag = (TagOrientation.Enum)44;
        TagOrientationProxy tagProxy = default;
        Module1.MarshalTagOrientationFromNative(&tag, ref tagProxy, default);
        TagOrientation.Enum tagBack = default;
        // The tag value makes a full round trip, native to proxy and back to native, and must
        // still be 44.
        Module1.ConvertTagOrientationToNative(ref tagProxy, &tagBack, null);

        Assert.Equal(42, (int)pattern);
        Assert.Equal(43, (int)runNative);
        Assert.Equal(44, (int)tagProxy);
        Assert.Equal(44, (int)tagBack);
    }

    [Fact]
    public void J5_ValuesArriveUnchanged()
    {
        double d = 2.5, dOut = 0;
        int i = -3, iOut = 0;
        bool b = true, bOut = false;
        Module1.ConvertDoubleToNative(ref d, &dOut, null);
        Module1.MarshalIntToNative(ref i, &iOut, null, default);
        Module1.ConvertBoolToNative(ref b, &bOut, null);
        var idProxy = new ElementIdProxy(new ElementId { Value = 99 });
        ElementId idNative = default;
        Module1.ConvertElementIdToNative(ref idProxy, &idNative, null);
        ElementIdProxy idBack = null;
        Module1.MarshalElementIdToManaged(&idNative, ref idBack, default);
        var link = new HostOrLinkElementId { LinkInstanceId = new ElementId { Value = 5 }, ElementId = new ElementId { Value = 6 } };
        LinkElementIdProxy linkProxy = null;
        Module1.ConvertLinkElementIdFromNative(&link, ref linkProxy);
        HostOrLinkElementId linkBack = default;
        Module1.MarshalLinkElementIdToNative(ref linkProxy, &linkBack, null);
        var xyzProxy = new XYZProxy(1.5, -2, 3.25);
        XYZUtils.XYZ xyz = default;
        Module1.MarshalXYZToNative(ref xyzProxy, &xyz, null);
        // The embedded '\0' splits the text, and the value read back is expected to stop there,
        // giving "Stair".
        string text = "Stair\0run", back = null;
        AString native = default;
        Module1.ConvertStringToNative(ref text, &native, null);
        Module1.ConvertStringFromNative(&native, ref back);

        Assert.Equal(2.5, dOut);
        Assert.Equal(-3, iOut);
        Assert.True(bOut);
        Assert.Equal(99, idBack.Id.Value);
        Assert.Equal(5, linkBack.LinkInstanceId.Value);
        Assert.Equal(6, linkBack.ElementId.Value);
        Assert.Equal((1.5, -2.0, 3.25), (xyz.X, xyz.Y, xyz.Z));
        Assert.Equal("Stair", back);
    }

    [Fact]
    public void BoolFromNative_AnyNonZeroByteIsTrue()
    {
        // The byte 2 is read through a bool pointer, so the native side holds a nonzero value
        // other than 1.
        byte two = 2, zero = 0;
        bool first = false, second = false, third = true;
        Module1.ConvertBoolFromNative((bool*)&two, ref first);
        Module1.MarshalBoolToManaged((bool*)&two, ref second, default);
        Module1.ConvertBoolFromNative((bool*)&zero, ref third);

        // Both readers must turn the byte 2 into true, and the byte 0 must give false even though
        // third started as true.
        Assert.True(first);
        Assert.True(second);
        Assert.False(third);
    }

    [Fact]
    public void J6_CollectionsKeepEveryElementInOrder()
    {
        GCurve* c1 = Native.New<GCurve>(), c2 = Native.New<GCurve>();
        IList<CurveProxy> curves = new List<CurveProxy> { new CurveProxy(c1, true), new CurveProxy(c2, true) };
        NativeCurveList curveList = default;
        Module1.MarshalCurveListToNative(ref curves, &curveList, null);
        // The list's element pointers are reused as an array of CurveHandle, which works because
        // the stub CurveHandle holds only its GCurve pointer, in the first 8 bytes.
        var curveArray = new NativeCurveArray { First = (CurveHandle*)curveList.First, Last = (CurveHandle*)curveList.Last };
        IList<CurveProxy> curvesBack = null;
        Module1.ConvertCurveListFromNative(&curveArray, ref curvesBack);

        // The ids are 3 then 1, out of order, so the test shows that an array keeps its order and
        // is not sorted.
        ElementId* ids = stackalloc ElementId[] { new ElementId { Value = 3 }, new ElementId { Value = 1 } };
        var idArray = new NativeElementIdArray { First = ids, Last = ids + 2 };
        IList<ElementIdProxy> idsBack = null;
        Module1.ConvertElementIdArrayFromNative(&idArray, ref idsBack);

        // The value 8 appears twice. Whether the HashSet or the conversion drops the repeat, the
        // native set must end up holding 4 then 8: sorted, with exactly two entries.
        ISet<ElementIdProxy> set = new HashSet<ElementIdProxy> { new ElementIdProxy(new ElementId { Value = 8 }), new ElementIdProxy(new ElementId { Value = 4 }), new ElementIdProxy(new ElementId { Value = 8 }) };
        crs_impl.NativeElementIdSet nativeSet = default;
        Module1.ConvertElementIdSetToNative(ref set, &nativeSet, null);
        ISet<ElementIdProxy> setBack = null;
        Module1.ConvertElementIdSetFromNative(&nativeSet, ref setBack);
        ICollection<ElementIdProxy> collectionBack = null;
        // The same native set is read back twice, as an ISet and as an ICollection. Both are
        // sorted before comparison because their order is not fixed.
        Module1.MarshalElementIdSetToNative(&nativeSet, ref collectionBack);

        SketchedStairsCurveData* data = Native.New<SketchedStairsCurveData>();
        IList<SketchedStairsCurveDataProxy> dataList = new List<SketchedStairsCurveDataProxy> { new SketchedStairsCurveDataProxy(data, false) };
        NativeSketchedStairsCurveDataList dataNative = default;
        Module1.MarshalSketchedStairsCurveDataListToNative(ref dataList, &dataNative, null);

        StairsPathElement* p1 = Native.New<StairsPathElement>(), p2 = Native.New<StairsPathElement>();
        StairsPathElement** paths = stackalloc StairsPathElement*[] { p1, p2 };
        var pathSource = new IteratorSource { First = paths, Last = paths + 2 };
        IList<StairsPathProxy> pathsBack = null;
        Module1.MarshalStairsPathListToNative(&pathSource, ref pathsBack);

        // The joins lie inline in the native list, so each proxy must point into the list itself;
        // the second is 128 bytes on, the stub size of StairsLogicJoin.
        StairsLogicJoin* joins = stackalloc StairsLogicJoin[2];
        var joinList = new NativeStairsConnectionList { First = joins, Last = joins + 2 };
        IList<StairsComponentConnectionProxy> joinsBack = null;
        Module1.MarshalStairsComponentConnectionListToNative(&joinList, ref joinsBack);

        Assert.Equal(new[] { (nint)c1, (nint)c2 }, curvesBack.Select(c => (nint)c.NativeObject));
        Assert.Equal(new long[] { 3, 1 }, idsBack.Select(id => id.Id.Value));
        Assert.Equal(new long[] { 4, 8 }, new[] { nativeSet.First[0].Value, nativeSet.First[1].Value });
        Assert.Equal(2, nativeSet.Last - nativeSet.First);
        Assert.Equal(new long[] { 4, 8 }, setBack.Select(id => id.Id.Value).Order());
        Assert.Equal(new long[] { 4, 8 }, collectionBack.Select(id => id.Id.Value).Order());
        Assert.Equal(1, dataNative.Last - dataNative.First);
        Assert.Equal((nint)data, (nint)dataNative.First[0]);
        // Path proxies must wrap the elements p1 and p2 that the slots point to, not the addresses
        // of the slots.
        Assert.Equal(new[] { (nint)p1, (nint)p2 }, pathsBack.Select(p => (nint)p.NativeObject));
        Assert.Equal(new[] { (nint)joins, (nint)(joins + 1) }, joinsBack.Select(j => (nint)j.NativeObject));
    }

    [Fact]
    public void EmptyCollections_StayEmpty()
    {
        NativeCurveArray curves = default;
        NativeElementIdArray ids = default;
        crs_impl.NativeElementIdSet set = default;
        IteratorSource paths = default;
        NativeStairsConnectionList joins = default;
        IList<CurveProxy> curvesBack = null;
        IList<ElementIdProxy> idsBack = null;
        ISet<ElementIdProxy> setBack = null;
        IList<StairsPathProxy> pathsBack = null;
        IList<StairsComponentConnectionProxy> joinsBack = null;
        IList<SketchedStairsCurveDataProxy> emptyData = new List<SketchedStairsCurveDataProxy>();
        // First is 0x10 while Last is null. After an empty list is converted, the two must be
        // equal, which shows the output was rewritten.
        NativeSketchedStairsCurveDataList dataNative = new NativeSketchedStairsCurveDataList { First = (SketchedStairsCurveData**)0x10 };

        Module1.ConvertCurveListFromNative(&curves, ref curvesBack);
        Module1.ConvertElementIdArrayFromNative(&ids, ref idsBack);
        Module1.ConvertElementIdSetFromNative(&set, ref setBack);
        Module1.MarshalStairsPathListToNative(&paths, ref pathsBack);
        Module1.MarshalStairsComponentConnectionListToNative(&joins, ref joinsBack);
        Module1.MarshalSketchedStairsCurveDataListToNative(ref emptyData, &dataNative, null);
        crs_impl.NativeElementIdSet resetSet = default;
        ISet<ElementIdProxy> one = new HashSet<ElementIdProxy> { new ElementIdProxy(new ElementId { Value = 5 }) }, resetBack = null;
        Module1.ConvertElementIdSetToNative(ref one, &resetSet, null);
        // Reset must leave a set that reads back as empty, even though it held the value 5 before.
        Module1.ResetElementIdSet(&resetSet);
        Module1.ConvertElementIdSetFromNative(&resetSet, ref resetBack);

        Assert.Empty(resetBack);
        Assert.Empty(curvesBack);
        Assert.Empty(idsBack);
        Assert.Empty(setBack);
        Assert.Empty(pathsBack);
        Assert.Empty(joinsBack);
        Assert.True(dataNative.First == dataNative.Last);
    }
}
