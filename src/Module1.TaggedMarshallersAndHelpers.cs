/*
 * Converts values between native objects and the managed proxy types under DBProxy, and supplies
 * small native helpers that those conversions and their container code rely on. Enum conversions
 * copy the four-byte integer in place in either direction. Object conversions forward to
 * Build*Proxy or Convert*ToNative routines; the owner-tagged variants first test the pointer
 * stored in the handle and map zero to null. The helper half manipulates raw 8-byte slots:
 * detaching and zeroing owned pointers, reading and clearing buffer pointers, linking
 * reference-counted objects through ProxyLink, stepping iterators by fixed byte strides, and
 * allocating or freeing slot blocks. Every method is static, so the only state involved lives in
 * the native memory passed in.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy;
using DBProxy = Autodesk.Revit.Proxy.DB;

internal partial class Module1
{
    #region Proxy conversions

    #region MultistoryStairs

    /// <summary>
    /// Forwards straight to BuildMultistoryStairsProxy with no null test here, so what a null
    /// nativeObj produces is decided by the builder; managedObj is passed by ref so the builder can
    /// replace the caller's reference.
    /// </summary>
    unsafe internal static void MarshalMultistoryStairsFromNative(MultistoryStairs* nativeObj, ref DBProxy.Architecture.MultistoryStairsProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildMultistoryStairsProxy(nativeObj, ref managedObj);
    }

    #endregion
    #region Stairs

    /// <summary>
    /// Same refclass pattern as the multistory case: no null test, the builder receives nativeObj
    /// and the caller's managedObj slot unchanged.
    /// </summary>
    unsafe internal static void MarshalStairsElementFromNative(StairsElement* nativeObj, ref DBProxy.Architecture.StairsProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildStairsProxy(nativeObj, ref managedObj);
    }

    #endregion
    #region LinkElementId

    /// <summary>
    /// The native side is a HostOrLinkElementId held by value behind a single pointer; building the
    /// proxy is left entirely to BuildLinkElementIdProxy.
    /// </summary>
    unsafe internal static void MarshalLinkElementIdFromNative(HostOrLinkElementId* nativeObj, ref DBProxy.LinkElementIdProxy managedObj, _api_proxytype_tag_hostorlinkelementid tag)
    {
        BuildLinkElementIdProxy(nativeObj, ref managedObj);
    }

    #endregion
    #region NumberSystemDisplayRule.Enum

    /// <summary>
    /// Reads the first four bytes at nativeObj as an int and casts it to the proxy enum. C# enum
    /// casts do not range-check, so the mapping is purely numeric: each proxy member must carry the
    /// same integer as its native counterpart, and a native value with no proxy member still
    /// arrives unchanged. Example: a native value of 2 becomes the proxy member whose underlying
    /// value is 2.
    /// </summary>
    unsafe internal static void MarshalNumberSystemDisplayRuleFromNative(NumberSystemDisplayRule.Enum* nativeObj, ref DBProxy.NumberSystemDisplayRuleProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.NumberSystemDisplayRuleProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Writes the proxy's underlying integer into the first four bytes at nativeObj; convParam is
    /// not consulted, so no context is needed for enum values.
    /// </summary>
    unsafe internal static void MarshalNumberSystemDisplayRuleToNative(ref DBProxy.NumberSystemDisplayRuleProxy managedObj, NumberSystemDisplayRule.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region TagOrientation.Enum

    /// <summary>
    /// Same four-byte reinterpretation as the number system display rule, for tag orientation.
    /// </summary>
    unsafe internal static void MarshalTagOrientationFromNative(TagOrientation.Enum* nativeObj, ref DBProxy.TagOrientationProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.TagOrientationProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Reverse of the tag orientation read: the proxy's integer overwrites the native enum in
    /// place.
    /// </summary>
    unsafe internal static void MarshalTagOrientationToNative(ref DBProxy.TagOrientationProxy managedObj, TagOrientation.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region NumberSystemJustifyOption.Enum

    /// <summary>
    /// Integer-preserving cast from the native justify option to its proxy enum.
    /// </summary>
    unsafe internal static void MarshalNumberSystemJustifyOptionFromNative(NumberSystemJustifyOption.Enum* nativeObj, ref DBProxy.NumberSystemJustifyOptionProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.NumberSystemJustifyOptionProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Stores the justify option proxy's integer into the native enum slot.
    /// </summary>
    unsafe internal static void MarshalNumberSystemJustifyOptionToNative(ref DBProxy.NumberSystemJustifyOptionProxy managedObj, NumberSystemJustifyOption.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region Reference

    /// <summary>
    /// The null test looks at the first 8 bytes of the handle, the native pointer it holds, not at
    /// nativeObj itself, which is always dereferenced and so must be valid. A stored zero yields a
    /// managed null without calling the builder; any other value is forwarded to
    /// BuildReferenceProxy.
    /// </summary>
    unsafe internal static void MarshalReferenceFromNative(NativePickHandle* nativeObj, ref DBProxy.ReferenceProxy managedObj, _api_proxytype_tag_owner tag)
    {
        if (*(long*)nativeObj == 0)
            managedObj = null;
        else BuildReferenceProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// The native target is a Pick** so ConvertReferenceToNative receives the address of a pointer
    /// slot to fill, together with convParam for the conversion context.
    /// </summary>
    unsafe internal static void MarshalReferenceToNativePick(ref DBProxy.ReferenceProxy managedObj, Pick** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertReferenceToNative(managedObj, nativeObj, convParam);
    }

    #endregion
    #region Document

    /// <summary>
    /// Fills the ADocument* slot at nativeObj through ConvertDocumentToNative; no null handling
    /// happens at this level.
    /// </summary>
    unsafe internal static void MarshalDocumentToNative(ref DBProxy.DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertDocumentToNative(managedObj, nativeObj, convParam);
    }

    #endregion
    #region LinkElementId

    /// <summary>
    /// Unlike most to-native shims, managedObj is taken by value and the native side is a single
    /// pointer, so the callee copies into an existing HostOrLinkElementId rather than setting a
    /// pointer slot.
    /// </summary>
    unsafe internal static void MarshalLinkElementIdToNative(DBProxy.LinkElementIdProxy managedObj, HostOrLinkElementId* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_hostorlinkelementid tag)
    {
        CopyLinkElementIdToNative(managedObj, nativeObj, convParam);
    }

    #endregion
    #region NumberSystem

    /// <summary>
    /// Proxy building for NumberSystem is delegated whole to BuildNumberSystemProxy.
    /// </summary>
    unsafe internal static void MarshalNumberSystemFromNative(NumberSystem* nativeObj, ref DBProxy.NumberSystemProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildNumberSystemProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Only the managed-to-native direction exists for this option; the integer is written as is.
    /// </summary>
    unsafe internal static void MarshalStairsNumberSystemReferenceOptionToNative(ref DBProxy.Architecture.StairsNumberSystemReferenceOptionProxy managedObj, StairsNumberSystemReferenceOption.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }
    #endregion
    #region JoinEndType

    /// <summary>
    /// Native StairsComponentLogicJoinEndType values are reinterpreted as
    /// StairsComponentConnectionEndTypeProxy; despite the different names, only the integer is
    /// carried across.
    /// </summary>
    unsafe internal static void MarshalStairsComponentConnectionEndTypeFromNative(StairsComponentLogicJoinEndType.Enum* nativeObj, ref DBProxy.Architecture.StairsComponentConnectionEndTypeProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsComponentConnectionEndTypeProxy)(*(int*)nativeObj);
    }
    #endregion
    #region StairsLanding

    /// <summary>
    /// Delegates to BuildStairsLandingProxy without a null check.
    /// </summary>
    unsafe internal static void MarshalStairsLandingFromNative(StairsLanding* nativeObj, ref DBProxy.Architecture.StairsLandingProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildStairsLandingProxy(nativeObj, ref managedObj);
    }

    #endregion
    #region CurveLoop

    /// <summary>
    /// Same zero test as the Reference handle: a CurveLoopHandle whose stored pointer is zero gives
    /// a null CurveLoopProxy, otherwise the builder runs.
    /// </summary>
    unsafe internal static void MarshalCurveLoopFromNative(CurveLoopHandle* nativeObj, ref DBProxy.CurveLoopProxy managedObj, _api_proxytype_tag_owner tag)
    {
        if (*(long*)nativeObj == 0)
            managedObj = null;
        else BuildCurveLoopProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// managedObj is passed by value and copied into the XYZ at nativeObj, so the caller's proxy
    /// reference cannot be replaced.
    /// </summary>
    unsafe internal static void MarshalXYZToNative(DBProxy.XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_xyz tag)
    {
        CopyXYZToNative(managedObj, nativeObj, convParam);
    }
    #endregion
    #region TextOrientation.Enum

    /// <summary>
    /// The native TextOrientation integer becomes the stairs text orientation proxy unchanged.
    /// </summary>
    unsafe internal static void MarshalStairsTextOrientationFromNative(TextOrientation.Enum* nativeObj, ref DBProxy.Architecture.StairsTextOrientationProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsTextOrientationProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Writes the stairs text orientation proxy's integer back into the native TextOrientation.
    /// </summary>
    unsafe internal static void MarshalStairsTextOrientationToNative(ref DBProxy.Architecture.StairsTextOrientationProxy managedObj, TextOrientation.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region StairsPath

    /// <summary>
    /// Builds the stairs path proxy from a StairsPathElement pointer via BuildStairsPathProxy.
    /// </summary>
    unsafe internal static void MarshalStairsPathFromNative(StairsPathElement* nativeObj, ref DBProxy.Architecture.StairsPathProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildStairsPathProxy(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Native LineShape values map to the corner line shape proxy purely by integer.
    /// </summary>
    unsafe internal static void MarshalStairsPathLineShapeAtCornerFromNative(LineShape.Enum* nativeObj, ref DBProxy.Architecture.StairsPathLineShapeAtCornerProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsPathLineShapeAtCornerProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Reverse of the corner line shape read.
    /// </summary>
    unsafe internal static void MarshalStairsPathLineShapeAtCornerToNative(ref DBProxy.Architecture.StairsPathLineShapeAtCornerProxy managedObj, LineShape.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    /// <summary>
    /// Native-to-managed only; the direction's integer value is copied into the proxy enum.
    /// </summary>
    unsafe internal static void MarshalStairsPathDirectionFromNative(StairsPathDirection.Enum* nativeObj, ref DBProxy.Architecture.StairsPathDirectionProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsPathDirectionProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// The native InternalRunType integer is taken as the run style proxy value.
    /// </summary>
    unsafe internal static void MarshalStairsRunStyleFromNative(InternalRunType.Enum* nativeObj, ref DBProxy.Architecture.StairsRunStyleProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsRunStyleProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Run justification read by four-byte integer cast.
    /// </summary>
    unsafe internal static void MarshalStairsRunJustificationFromNative(StairsRunLocationPathJustification.Enum* nativeObj, ref DBProxy.Architecture.StairsRunJustificationProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsRunJustificationProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Run justification written back as its integer.
    /// </summary>
    unsafe internal static void MarshalStairsRunJustificationToNative(ref DBProxy.Architecture.StairsRunJustificationProxy managedObj, StairsRunLocationPathJustification.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }
    #endregion
    #region StairsRun

    /// <summary>
    /// Fills the StairsRun* slot through ConvertStairsRunToNative, passing convParam on.
    /// </summary>
    unsafe internal static void MarshalStairsRunToNative(ref DBProxy.Architecture.StairsRunProxy managedObj, StairsRun** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertStairsRunToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// A LineProxy is converted into a GLine* slot; the work is done by ConvertLineToNative.
    /// </summary>
    unsafe internal static void MarshalLineToNative(ref DBProxy.LineProxy managedObj, GLine** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertLineToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Delegates to BuildStairsRunProxy with no null test.
    /// </summary>
    unsafe internal static void MarshalStairsRunFromNative(StairsRun* nativeObj, ref DBProxy.Architecture.StairsRunProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildStairsRunProxy(nativeObj, ref managedObj);
    }

    #endregion
    #region StairsUndersideSurfaceType.Enum

    /// <summary>
    /// Underside surface type integer becomes the style proxy value.
    /// </summary>
    unsafe internal static void MarshalStairsUndersideSurfaceStyleFromNative(StairsUndersideSurfaceType.Enum* nativeObj, ref DBProxy.Architecture.StairsUndersideSurfaceStyleProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsUndersideSurfaceStyleProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Style proxy integer written into the native underside surface type.
    /// </summary>
    unsafe internal static void MarshalStairsUndersideSurfaceStyleToNative(ref DBProxy.Architecture.StairsUndersideSurfaceStyleProxy managedObj, StairsUndersideSurfaceType.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region StairsNosingPlacement.Enum

    /// <summary>
    /// Native nosing placement is mapped to the tread nosing position proxy by integer.
    /// </summary>
    unsafe internal static void MarshalTreadNosingPositionFromNative(StairsNosingPlacement.Enum* nativeObj, ref DBProxy.Architecture.TreadNosingPositionProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.TreadNosingPositionProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Reverse of the nosing placement read.
    /// </summary>
    unsafe internal static void MarshalTreadNosingPositionToNative(ref DBProxy.Architecture.TreadNosingPositionProxy managedObj, StairsNosingPlacement.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region StairsRiserToTreadConnection.Enum

    /// <summary>
    /// Riser-to-tread connection integer copied into the option proxy.
    /// </summary>
    unsafe internal static void MarshalRiserToTreadConnectionOptionFromNative(StairsRiserToTreadConnection.Enum* nativeObj, ref DBProxy.Architecture.RiserToTreadConnectionOptionProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.RiserToTreadConnectionOptionProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Option proxy integer written back to the native connection enum.
    /// </summary>
    unsafe internal static void MarshalRiserToTreadConnectionOptionToNative(ref DBProxy.Architecture.RiserToTreadConnectionOptionProxy managedObj, StairsRiserToTreadConnection.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region StairsGeomUnjoinedEndCutStyle.Enum

    /// <summary>
    /// The native unjoined end cut style is read as the end connection type proxy by integer.
    /// </summary>
    unsafe internal static void MarshalStairsEndConnectionTypeFromNative(StairsGeomUnjoinedEndCutStyle.Enum* nativeObj, ref DBProxy.Architecture.StairsEndConnectionTypeProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsEndConnectionTypeProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Writes the end connection type proxy's integer into the native cut style.
    /// </summary>
    unsafe internal static void MarshalStairsEndConnectionTypeToNative(ref DBProxy.Architecture.StairsEndConnectionTypeProxy managedObj, StairsGeomUnjoinedEndCutStyle.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region StairsConstructionMethod.Enum

    /// <summary>
    /// Construction method is only read from native here, by integer cast.
    /// </summary>
    unsafe internal static void MarshalStairsConstructionMethodFromNative(StairsConstructionMethod.Enum* nativeObj, ref DBProxy.Architecture.StairsConstructionMethodProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.StairsConstructionMethodProxy)(*(int*)nativeObj);
    }

    #endregion
    #region Curve

    /// <summary>
    /// Fills a GCurve* slot from a CurveProxy via ConvertCurveToNative.
    /// </summary>
    unsafe internal static void MarshalCurveToNative(ref DBProxy.CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertCurveToNative(managedObj, nativeObj, convParam);
    }
    #endregion
    #region SketchedCurveSlopeOption.Enum

    /// <summary>
    /// Slope option goes managed to native only, as a plain integer.
    /// </summary>
    unsafe internal static void MarshalSketchedCurveSlopeOptionToNative(ref DBProxy.Architecture.SketchedCurveSlopeOptionProxy managedObj, SketchedCurveSlopeOption.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region Curve

    /// <summary>
    /// Zero-test pattern on the handle's stored pointer: zero gives a null CurveProxy, otherwise
    /// BuildCurveProxy fills managedObj.
    /// </summary>
    unsafe internal static void MarshalCurveFromNative(CurveHandle* nativeObj, ref DBProxy.CurveProxy managedObj, _api_proxytype_tag_owner tag)
    {
        if (*(long*)nativeObj == 0)
            managedObj = null;
        else BuildCurveProxy(nativeObj, ref managedObj);
    }

    #endregion
    #region BalusterPlacement

    /// <summary>
    /// Here the test is on nativeObj itself, not on a stored pointer. A non-null pointer is wrapped
    /// in a new proxy on every call, passing false as the second argument, so two calls with the
    /// same pointer give two distinct proxy objects.
    /// </summary>
    unsafe internal static void MarshalBalusterPlacementFromNative(BalusterPlacement* nativeObj, ref DBProxy.Architecture.BalusterPlacementProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        if (nativeObj == null)
            managedObj = null;
        else managedObj = new DBProxy.Architecture.BalusterPlacementProxy(nativeObj, false);
    }

    #endregion
    #region RailingStructure

    /// <summary>
    /// Same direct-pointer test and fresh-proxy construction as BalusterPlacement.
    /// </summary>
    unsafe internal static void MarshalNonContinuousRailStructureFromNative(NonContinuousRailStructure* nativeObj, ref DBProxy.Architecture.NonContinuousRailStructureProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        if (nativeObj == null)
            managedObj = null;
        else managedObj = new DBProxy.Architecture.NonContinuousRailStructureProxy(nativeObj, false);
    }

    #endregion
    #region HandRailPosition.Enum

    /// <summary>
    /// Hand rail position integer copied into the proxy enum.
    /// </summary>
    unsafe internal static void MarshalHandRailPositionFromNative(HandRailPosition.Enum* nativeObj, ref DBProxy.Architecture.HandRailPositionProxy managedObj, _api_proxytype_tag_enum tag)
    {
        managedObj = (DBProxy.Architecture.HandRailPositionProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Hand rail position proxy integer written into the native enum.
    /// </summary>
    unsafe internal static void MarshalHandRailPositionToNative(ref DBProxy.Architecture.HandRailPositionProxy managedObj, HandRailPosition.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region RailingPlacementPosition.Enum

    /// <summary>
    /// Placement position is converted managed to native only, by integer.
    /// </summary>
    unsafe internal static void MarshalRailingPlacementPositionToNative(ref DBProxy.Architecture.RailingPlacementPositionProxy managedObj, RailingPlacementPosition.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    #endregion
    #region CurveLoop

    /// <summary>
    /// Fills the CurveLoop* slot from a CurveLoopProxy through ConvertCurveLoopToNative.
    /// </summary>
    unsafe internal static void MarshalCurveLoopToNative(ref DBProxy.CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertCurveLoopToNative(managedObj, nativeObj, convParam);
    }

    #endregion
    #region Railing

    /// <summary>
    /// The native side is typed as BaseRailing; BuildRailingProxy produces the RailingProxy.
    /// </summary>
    unsafe internal static void MarshalRailingFromNative(BaseRailing* nativeObj, ref DBProxy.Architecture.RailingProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildRailingProxy(nativeObj, ref managedObj);
    }
    #endregion


    #region Subelement
    /// <summary>
    /// Same zero test on the handle's stored pointer as the other owner-tagged reads.
    /// </summary>
    unsafe internal static void MarshalSubelementFromNative(NativeSubelementHandle* nativeObj, ref DBProxy.SubelementProxy managedObj, _api_proxytype_tag_owner tag)
    {
        if (*(long*)nativeObj == 0)
            managedObj = null;
        else BuildSubelementProxy(nativeObj, ref managedObj);
    }
    #endregion

    #endregion

    #region Native helpers

    #region Sized blocks
    /// <summary>
    /// The body is empty, so size and block are left as they are and the call has no effect.
    /// </summary>
    unsafe internal static void ReleaseSizedBlock(ulong size, void* block)
    {
    }
    /// <summary>
    /// Empty body, like ReleaseSizedBlock.
    /// </summary>
    unsafe internal static void ReleaseSizedBlockCopy(ulong size, void* block)
    {
    }
    #endregion


    #region CurveLoop pointer
    /// <summary>
    /// Reads the CurveLoop pointer from the first 8 bytes of the holder, zeroes that slot, and
    /// returns the pointer. After the call the holder reads zero, so anything that later inspects
    /// the holder sees nothing, and the caller holds the only copy. Example: a slot holding pointer
    /// P returns P and is left holding 0.
    /// </summary>
    unsafe internal static CurveLoop* DetachCurveLoopPointer(CurveLoopPointerHolder* h)
    {
        var n = *(CurveLoop**)h;
        *(long*)h = 0;
        return n;
    }
    #endregion


    #region Disposable handles
    /// <summary>
    /// Empty body; calling it leaves the handle untouched.
    /// </summary>
    unsafe internal static void DisposeFirstHandle(FirstDisposable* h)
    {
    }

    unsafe internal static void DisposeSecondHandle(SecondDisposable* h)
    {
    }

    unsafe internal static void DisposeThirdHandle(ThirdDisposable* h)
    {
    }
    #endregion


    #region SketchedStairsCurveData link
    /// <summary>
    /// Views the handle as a ProxyLink and returns whatever GetLinkedObject yields, cast to
    /// SketchedStairsCurveData*.
    /// </summary>
    unsafe internal static SketchedStairsCurveData* GetSketchedStairsCurveData(SketchedStairsCurveDataHandle* h)
    {
        return (SketchedStairsCurveData*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// A non-null ptr is passed through AddReference first and the pointer it returns is what gets
    /// stored; null is stored as null without calling AddReference. The handle itself is returned
    /// so calls can be chained.
    /// </summary>
    unsafe internal static SketchedStairsCurveDataHandle* SetSketchedStairsCurveData(SketchedStairsCurveDataHandle* h, SketchedStairsCurveData* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion


    #region Disposable handle
    /// <summary>
    /// Empty body.
    /// </summary>
    unsafe internal static void DisposeFourthHandle(FourthDisposable* h)
    {
    }
    #endregion


    #region First buffer
    /// <summary>
    /// Returns the owner's own address viewed as the address of its first pointer field, so writing
    /// through the result replaces the owner's buffer pointer.
    /// </summary>
    unsafe internal static FirstBufferSlot** AsBufferSlots(FirstBufferOwner* h)
    {
        return (FirstBufferSlot**)h;
    }

    /// <summary>
    /// Reads the buffer pointer held in the owner's first 8 bytes.
    /// </summary>
    unsafe internal static FirstBufferSlot* GetBufferPointer(FirstBufferOwner* h)
    {
        return *(FirstBufferSlot**)h;
    }

    /// <summary>
    /// Tests the first 8 bytes for zero; the U1 attribute marshals the result as a single byte, 0
    /// or 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool IsBufferNonNull(FirstBufferOwner* h)
    {
        return (*(long*)h) != 0;
    }

    /// <summary>
    /// Zeroes only the 8-byte pointer field; the block it pointed to is not released here, so
    /// whoever cleared it must already own or have freed that memory.
    /// </summary>
    unsafe internal static FirstBufferOwner* ClearBufferPointer(FirstBufferOwner* h)
    {
        *(long*)h = 0;
        return h;
    }
    #endregion


    #region Disposable handle
    /// <summary>
    /// Empty body.
    /// </summary>
    unsafe internal static void DisposeFifthHandle(FifthDisposable* h)
    {
    }
    #endregion


    #region Second buffer
    /// <summary>
    /// Same slot reinterpretation as AsBufferSlots, for the second buffer owner.
    /// </summary>
    unsafe internal static SecondBufferSlot** AsSecondBufferSlots(SecondBufferOwner* h)
    {
        return (SecondBufferSlot**)h;
    }

    /// <summary>
    /// Reads the second owner's stored buffer pointer.
    /// </summary>
    unsafe internal static SecondBufferSlot* GetSecondBufferPointer(SecondBufferOwner* h)
    {
        return *(SecondBufferSlot**)h;
    }

    /// <summary>
    /// Nonzero test on the second owner's pointer field, returned as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool IsSecondBufferNonNull(SecondBufferOwner* h)
    {
        return (*(long*)h) != 0;
    }

    /// <summary>
    /// Zeroes the second owner's pointer without freeing what it referenced.
    /// </summary>
    unsafe internal static SecondBufferOwner* ClearSecondBufferPointer(SecondBufferOwner* h)
    {
        *(long*)h = 0;
        return h;
    }
    #endregion


    #region NonContinuousRailStructure link
    /// <summary>
    /// Link read for NonContinuousRailStructure through GetLinkedObject.
    /// </summary>
    unsafe internal static NonContinuousRailStructure* GetNonContinuousRailStructure(NonContinuousRailStructureHandle* h)
    {
        return (NonContinuousRailStructure*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// Same AddReference-then-SetLinkedObject order as the sketched stairs setter; null bypasses
    /// AddReference.
    /// </summary>
    unsafe internal static NonContinuousRailStructureHandle* SetNonContinuousRailStructure(NonContinuousRailStructureHandle* h, NonContinuousRailStructure* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion


    #region NonContinuousRailInfo link
    /// <summary>
    /// Link read for NonContinuousRailInfo.
    /// </summary>
    unsafe internal static NonContinuousRailInfo* GetNonContinuousRailInfo(NonContinuousRailInfoHandle* h)
    {
        return (NonContinuousRailInfo*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// Non-null ptr is passed through AddReference before being stored in the link; returns h.
    /// </summary>
    unsafe internal static NonContinuousRailInfoHandle* SetNonContinuousRailInfo(NonContinuousRailInfoHandle* h, NonContinuousRailInfo* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion


    #region Sized block
    /// <summary>
    /// Empty body, matching the other sized-block releases.
    /// </summary>
    unsafe internal static void ReleaseSizedBlockAlt(ulong size, void* block)
    {
    }
    #endregion


    #region Type handle
    /// <summary>
    /// GCHandle.Alloc with no type argument creates a normal handle, which keeps the Type object
    /// reachable until GCHandle.Free is called on it; the handle's IntPtr value is stored in the
    /// slot.
    /// </summary>
    unsafe internal static NativeGCHandleSlot* AllocTypeHandle(NativeGCHandleSlot* h, System.Type t)
    {
        *(IntPtr*)h = (IntPtr)GCHandle.Alloc(t);
        return h;
    }
    #endregion


    #region SpecialParameterValue
    /// <summary>
    /// Reads the stored pointer, zeroes the 8-byte slot, and returns the pointer, leaving the slot
    /// empty and the caller holding the value.
    /// </summary>
    unsafe internal static SpecialParameterValue* TakeSpecialParameterValue(NativeSpecialParameterValueSlot* h)
    {
        var value = *(SpecialParameterValue**)h;
        *(long*)h = 0;
        return value;
    }

    /// <summary>
    /// Stores p directly without AddReference, unlike the link setters, and overwrites any previous
    /// pointer without touching it.
    /// </summary>
    unsafe internal static NativeSpecialParameterValueSlot* SetSpecialParameterValue(NativeSpecialParameterValueSlot* h, SpecialParameterValue* p)
    {
        *(SpecialParameterValue**)h = p;
        return h;
    }
    #endregion


    #region DoubleParameterValue
    /// <summary>
    /// Same take-and-zero sequence as TakeSpecialParameterValue.
    /// </summary>
    unsafe internal static DoubleParameterValue* TakeDoubleParameterValue(DoubleParameterValueHolder* h)
    {
        var value = *(DoubleParameterValue**)h;
        *(long*)h = 0;
        return value;
    }

    /// <summary>
    /// Plain pointer store into the holder; the previous value is overwritten as is.
    /// </summary>
    unsafe internal static DoubleParameterValueHolder* SetDoubleParameterValue(DoubleParameterValueHolder* h, DoubleParameterValue* p)
    {
        *(DoubleParameterValue**)h = p;
        return h;
    }
    #endregion


    #region FailureMessage
    /// <summary>
    /// Take-and-zero for a FailureMessage holder: the holder reads zero afterwards.
    /// </summary>
    unsafe internal static FailureMessage* TakeFailureMessage(FailureMessageHolder* h)
    {
        var value = *(FailureMessage**)h;
        *(long*)h = 0;
        return value;
    }
    #endregion

    #region Block copies
    /// <summary>
    /// Copies count times 4 bytes with memmove, which tolerates overlapping ranges; flag is not
    /// read. Example: count 5 moves 20 bytes.
    /// </summary>
    unsafe internal static void CopyInt32Block(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        memmove(toObj, fromObj, count * 4);
    }
    #endregion

    #region Subelement
    /// <summary>
    /// Returns the handle's stored Subelement pointer with no zero test, so a zero slot yields
    /// null.
    /// </summary>
    unsafe internal static Subelement* GetSubelement(NativeSubelementHandle* h)
    {
        return *(Subelement**)h;
    }
    #endregion

    #region Third buffer
    /// <summary>
    /// Third owner's first field viewed as a slot pointer address.
    /// </summary>
    unsafe internal static ThirdBufferSlot** AsThirdBufferSlots(ThirdBufferOwner* h)
    {
        return (ThirdBufferSlot**)h;
    }

    /// <summary>
    /// Reads the third owner's buffer pointer.
    /// </summary>
    unsafe internal static ThirdBufferSlot* GetThirdBufferPointer(ThirdBufferOwner* h)
    {
        return *(ThirdBufferSlot**)h;
    }

    /// <summary>
    /// Nonzero test on the third owner's pointer, one-byte bool result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool IsThirdBufferNonNull(ThirdBufferOwner* h)
    {
        return (*(long*)h) != 0;
    }

    /// <summary>
    /// Zeroes the third owner's pointer only; no memory is released.
    /// </summary>
    unsafe internal static ThirdBufferOwner* ClearThirdBufferPointer(ThirdBufferOwner* h)
    {
        *(long*)h = 0;
        return h;
    }
    #endregion


    #region PostPattern link
    /// <summary>
    /// Link read for PostPattern.
    /// </summary>
    unsafe internal static PostPattern* GetPostPattern(PostPatternHandle* h)
    {
        return (PostPattern*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// PostPattern setter: AddReference on non-null, then SetLinkedObject, returning h.
    /// </summary>
    unsafe internal static PostPatternHandle* SetPostPattern(PostPatternHandle* h, PostPattern* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion


    #region BalusterPlacement link
    /// <summary>
    /// Link read for BalusterPlacement.
    /// </summary>
    unsafe internal static BalusterPlacement* GetBalusterPlacement(BalusterPlacementHandle* h)
    {
        return (BalusterPlacement*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// BalusterPlacement setter with the same reference-then-store order.
    /// </summary>
    unsafe internal static BalusterPlacementHandle* SetBalusterPlacement(BalusterPlacementHandle* h, BalusterPlacement* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion


    #region BalusterPattern link
    /// <summary>
    /// Link read for BalusterPattern.
    /// </summary>
    unsafe internal static BalusterPattern* GetBalusterPattern(BalusterPatternHandle* h)
    {
        return (BalusterPattern*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// BalusterPattern setter; null is stored without AddReference.
    /// </summary>
    unsafe internal static BalusterPatternHandle* SetBalusterPattern(BalusterPatternHandle* h, BalusterPattern* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion

    #region Block copies
    /// <summary>
    /// Eight-byte counterpart of CopyInt32Block: count 3 moves 24 bytes; flag is not read.
    /// </summary>
    unsafe internal static void CopyInt64Block(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool flag)
    {
        memmove(toObj, fromObj, count * 8);
    }
    #endregion

    #region BalusterInfo link
    /// <summary>
    /// Link read for BalusterInfo.
    /// </summary>
    unsafe internal static BalusterInfo* GetBalusterInfo(BalusterInfoHandle* h)
    {
        return (BalusterInfo*)GetLinkedObject((ProxyLink*)h);
    }

    /// <summary>
    /// BalusterInfo setter following the same AddReference and SetLinkedObject sequence.
    /// </summary>
    unsafe internal static BalusterInfoHandle* SetBalusterInfo(BalusterInfoHandle* h, BalusterInfo* ptr)
    {
        ReferenceableClass* target;
        if (ptr != null)
            target = AddReference((ReferenceableClass*)ptr);
        else
            target = null;
        SetLinkedObject((ProxyLink*)h, target);
        return h;
    }
    #endregion


    #region Disposable handle
    /// <summary>
    /// Empty body.
    /// </summary>
    unsafe internal static void DisposeSixthHandle(SixthDisposable* h)
    {
    }
    #endregion

    #region Link destruction
    /// <summary>
    /// ReleaseLink always runs first; the 8-byte handle is then passed to delete only when bit 0 of
    /// flags is set. Example: flags 1 or 3 release and delete, flags 0 or 2 only release. h is
    /// returned in both cases.
    /// </summary>
    unsafe internal static void* DestroySketchedStairsCurveLink(SketchedStairsCurveDataHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Same release then bit-0 delete sequence, for the rail structure link.
    /// </summary>
    unsafe internal static void* DestroyNonContinuousRailStructureLink(NonContinuousRailStructureHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Same release then bit-0 delete sequence, for the rail info link.
    /// </summary>
    unsafe internal static void* DestroyNonContinuousRailInfoLink(NonContinuousRailInfoHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Same release then bit-0 delete sequence, for the post pattern link.
    /// </summary>
    unsafe internal static void* DestroyPostPatternLink(PostPatternHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Same release then bit-0 delete sequence, for the baluster placement link.
    /// </summary>
    unsafe internal static void* DestroyBalusterPlacementLink(BalusterPlacementHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Same release then bit-0 delete sequence, for the baluster pattern link.
    /// </summary>
    unsafe internal static void* DestroyBalusterPatternLink(BalusterPatternHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Same release then bit-0 delete sequence, for the baluster info link.
    /// </summary>
    unsafe internal static void* DestroyBalusterInfoLink(BalusterInfoHandle* h, uint flags)
    {
        ReleaseLink((ProxyLink*)h);
        if ((flags & 1) != 0)
        {
            delete(h, 8u);
        }
        return h;
    }

    /// <summary>
    /// Releases the link but never deletes the handle storage, unlike the Destroy variant.
    /// </summary>
    unsafe internal static void ReleaseSketchedStairsCurveLink(SketchedStairsCurveDataHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }

    /// <summary>
    /// ReleaseLink only; the handle memory stays allocated.
    /// </summary>
    unsafe internal static void ReleaseNonContinuousRailStructureLink(NonContinuousRailStructureHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }

    /// <summary>
    /// ReleaseLink only.
    /// </summary>
    unsafe internal static void ReleaseNonContinuousRailInfoLink(NonContinuousRailInfoHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }

    /// <summary>
    /// ReleaseLink only.
    /// </summary>
    unsafe internal static void ReleasePostPatternLink(PostPatternHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }

    /// <summary>
    /// ReleaseLink only.
    /// </summary>
    unsafe internal static void ReleaseBalusterPlacementLink(BalusterPlacementHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }

    /// <summary>
    /// ReleaseLink only.
    /// </summary>
    unsafe internal static void ReleaseBalusterPatternLink(BalusterPatternHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }

    /// <summary>
    /// ReleaseLink only.
    /// </summary>
    unsafe internal static void ReleaseBalusterInfoLink(BalusterInfoHandle* h)
    {
        ReleaseLink((ProxyLink*)h);
    }
    #endregion


    #region ElementId
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    unsafe internal static ElementId* ElementIdIdentity(ElementId* t)
    {
        return t;
    }
    #endregion


    #region Reference
    /// <summary>
    /// Unlike MarshalReferenceFromNative, this skips the zero test and always calls the builder, so
    /// a handle holding zero goes to BuildReferenceProxy as is.
    /// </summary>
    unsafe internal static void MarshalReferenceFromNativeUnchecked(NativePickHandle* nativeObj, ref DBProxy.ReferenceProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildReferenceProxy(nativeObj, ref managedObj);
    }
    #endregion


    #region SketchedStairsCurveData
    /// <summary>
    /// Fills a SketchedStairsCurveData* slot via ConvertSketchedStairsCurveDataToNative.
    /// </summary>
    unsafe internal static void MarshalSketchedStairsCurveDataToNative(ref DBProxy.SketchedStairsCurveDataProxy managedObj, SketchedStairsCurveData** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
    {
        ConvertSketchedStairsCurveDataToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    unsafe internal static SketchedStairsCurveData* SketchedStairsCurveDataIdentity(SketchedStairsCurveData* t)
    {
        return t;
    }
    #endregion


    #region CurveLoop
    /// <summary>
    /// Unchecked form: no zero test before BuildCurveLoopProxy.
    /// </summary>
    unsafe internal static void MarshalCurveLoopFromNativeUnchecked(CurveLoopHandle* nativeObj, ref DBProxy.CurveLoopProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildCurveLoopProxy(nativeObj, ref managedObj);
    }
    #endregion


    #region StairsComponentConnection
    /// <summary>
    /// Builds the connection proxy from a StairsLogicJoin pointer via
    /// BuildStairsComponentConnectionProxy.
    /// </summary>
    unsafe internal static void MarshalStairsComponentConnectionFromNative(StairsLogicJoin* nativeObj, ref DBProxy.Architecture.StairsComponentConnectionProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildStairsComponentConnectionProxy(nativeObj, ref managedObj);
    }
    #endregion


    #region Curve
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    unsafe internal static GCurve* GCurveIdentity(GCurve* t)
    {
        return t;
    }

    /// <summary>
    /// Unchecked form of MarshalCurveFromNative: the builder is called even when the stored pointer
    /// is zero.
    /// </summary>
    unsafe internal static void MarshalCurveFromNativeUnchecked(CurveHandle* nativeObj, ref DBProxy.CurveProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildCurveProxy(nativeObj, ref managedObj);
    }
    #endregion


    #region Subelement
    /// <summary>
    /// Unchecked form: BuildSubelementProxy runs without the zero test.
    /// </summary>
    unsafe internal static void MarshalSubelementFromNativeUnchecked(NativeSubelementHandle* nativeObj, ref DBProxy.SubelementProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        BuildSubelementProxy(nativeObj, ref managedObj);
    }
    #endregion


    #region Buffer slots
    /// <summary>
    /// Returns the slot pointer unchanged.
    /// </summary>
    unsafe internal static FirstBufferSlot* FirstBufferSlotIdentity(FirstBufferSlot* _Arg)
    {
        return _Arg;
    }

    unsafe internal static SecondBufferSlot* SecondBufferSlotIdentity(SecondBufferSlot* _Arg)
    {
        return _Arg;
    }

    unsafe internal static ThirdBufferSlot* ThirdBufferSlotIdentity(ThirdBufferSlot* _Arg)
    {
        return _Arg;
    }
    #endregion


    #region Allocation
    /// <summary>
    /// Swaps the two 8-byte values through a long temporary. Example: if the left slot holds A and
    /// the right holds B, afterwards left holds B and right holds A.
    /// </summary>
    unsafe internal static void SwapDoublePointers(double** _Left, double** _Right)
    {
        var temp = *(long*)_Left;
        *(long*)_Left = *(long*)_Right;
        *(long*)_Right = temp;
    }

    /// <summary>
    /// Frees _Ptr through FreeBlock.
    /// </summary>
    unsafe internal static void DeallocateThirdBufferSlots(ThirdBufferSlotAllocator* _Al, ThirdBufferSlot* _Ptr, ulong _Count)
    {
        FreeBlock(_Ptr);
    }

    /// <summary>
    /// Requests the block from AllocateBlock with _Count and 16 as its arguments and returns it
    /// typed as third buffer slots.
    /// </summary>
    unsafe internal static ThirdBufferSlot* AllocateThirdBufferSlots(ThirdBufferSlotAllocator* _Al, ulong _Count)
    {
        return (ThirdBufferSlot*)AllocateBlock(_Count, 16u);
    }

    /// <summary>
    /// Frees the second buffer's slots through FreeBlock.
    /// </summary>
    unsafe internal static void DeallocateSecondBufferSlots(SecondBufferSlotAllocator* _Al, SecondBufferSlot* _Ptr, ulong _Count)
    {
        FreeBlock(_Ptr);
    }

    /// <summary>
    /// Same AllocateBlock(_Count, 16) request as the third buffer.
    /// </summary>
    unsafe internal static SecondBufferSlot* AllocateSecondBufferSlots(SecondBufferSlotAllocator* _Al, ulong _Count)
    {
        return (SecondBufferSlot*)AllocateBlock(_Count, 16u);
    }

    /// <summary>
    /// Frees the first buffer's slots through FreeBlock.
    /// </summary>
    unsafe internal static void DeallocateFirstBufferSlots(FirstBufferSlotAllocator* _Al, FirstBufferSlot* _Ptr, ulong _Count)
    {
        FreeBlock(_Ptr);
    }

    /// <summary>
    /// Same AllocateBlock(_Count, 16) request as the other buffers.
    /// </summary>
    unsafe internal static FirstBufferSlot* AllocateFirstBufferSlots(FirstBufferSlotAllocator* _Al, ulong _Count)
    {
        return (FirstBufferSlot*)AllocateBlock(_Count, 16u);
    }

    /// <summary>
    /// Exact negation of IteratorPairEquals, so the two always disagree for the same arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool IteratorPairNotEqual(IteratorPairLeft* h, IteratorPairRight* x)
    {
        return !IteratorPairEquals(h, x);
    }

    /// <summary>
    /// Reads the fourth owner's stored pointer.
    /// </summary>
    unsafe internal static FourthBufferSlot* GetFourthBufferPointer(FourthBufferOwner* h)
    {
        return *(FourthBufferSlot**)h;
    }
    #endregion

    #region Path iterator
    /// <summary>
    /// Equal only when the two stored 8-byte positions are identical; nothing beyond the first
    /// field is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool PathIteratorEquals(PathIterator* h, PathIterator* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Advances the stored position by 8 bytes, one 64-bit pointer slot. Example: 1000 becomes
    /// 1008.
    /// </summary>
    unsafe internal static PathIterator* PathIteratorIncrement(PathIterator* h)
    {
        *(long*)h = *(long*)h + 8;
        return h;
    }

    /// <summary>
    /// The stored value is read as StairsPathElement**, so the iterator points into an array of
    /// element pointers, which is why each step is 8 bytes.
    /// </summary>
    unsafe internal static StairsPathElement** GetPathElementSlots(PathIterator* h)
    {
        return *(StairsPathElement***)h;
    }
    #endregion


    #region Iterator assignment
    /// <summary>
    /// Stores TranslateIteratorValue applied to the source's position, not the raw value.
    /// </summary>
    unsafe internal static PathIterator* AssignTransformedIterator(IteratorSource* h, PathIterator* n)
    {
        *(long*)n = TranslateIteratorValue(*(long*)h);
        return n;
    }

    /// <summary>
    /// Copies the source's 8-byte position into n unchanged.
    /// </summary>
    unsafe internal static PathIterator* AssignIterator(IteratorSource* h, PathIterator* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }
    #endregion


    #region Value assignment
    /// <summary>
    /// Returns the destination pointer h unchanged.
    /// </summary>
    unsafe internal static AssignableValue* CopyAssignValue(AssignableValue* h, AssignableValue* other)
    {
        return h;
    }
    #endregion


    #region Logic join iterator
    /// <summary>
    /// Positional equality on the first 8 bytes, as for the path iterator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal static bool LogicJoinIteratorEquals(LogicJoinIterator* h, LogicJoinIterator* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Steps 128 bytes per advance, so elements sit inline at that stride. Example: 128 becomes
    /// 256. Iteration reaches its end only if the distance from begin to end is a multiple of 128.
    /// </summary>
    unsafe internal static LogicJoinIterator* AdvanceLogicJoinIterator(LogicJoinIterator* h)
    {
        *(long*)h = *(long*)h + 128;
        return h;
    }

    /// <summary>
    /// Unlike the path iterator, the stored position itself is returned as the StairsLogicJoin
    /// address, with no extra dereference.
    /// </summary>
    unsafe internal static StairsLogicJoin* GetStairsLogicJoinSlot(LogicJoinIterator* h)
    {
        return *(StairsLogicJoin**)h;
    }
    #endregion


    #region Disposable handle
    /// <summary>
    /// Empty body.
    /// </summary>
    unsafe internal static void DisposeSeventhHandle(SeventhDisposable* h)
    {
    }
    #endregion

    #endregion
}
