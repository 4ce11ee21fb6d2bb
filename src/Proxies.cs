/*
 * Declares the managed side of the proxy layer. Empty tag structs select among converter
 * overloads, and the option and parameter types tell a ToNative converter what to do with a null
 * proxy. NativeObjectProxy and its subclasses hold a native pointer plus an ownership flag, while
 * ElementIdProxy, LinkElementIdProxy and XYZProxy hold plain values. Module1's conversions build
 * these proxies and read them back. ArgumentNullExceptionProxy, carrying a FunctionIdProxy,
 * reports a rejected null together with the converter that saw it.
 */
using System;

/// <summary>
/// The tags only pick a converter overload; they carry no data.
/// </summary>
internal struct _api_proxytype_tag_arr { }
internal struct _api_proxytype_tag_astring { }
internal struct _api_proxytype_tag_elementid { }
internal struct _api_proxytype_tag_enum { }
internal struct _api_proxytype_tag_hostorlinkelementid { }
internal struct _api_proxytype_tag_implicit { }
internal struct _api_proxytype_tag_owner { }
/// <summary>
/// Selects MarshalCurveListToManaged, whose list holds curve proxies built from handles.
/// </summary>
internal struct _api_proxytype_tag_ownerarr { }
internal struct _api_proxytype_tag_refclass { }
/// <summary>
/// Selects the element id set converters in both directions.
/// </summary>
internal struct _api_proxytype_tag_set { }
internal struct _api_proxytype_tag_xyz { }

namespace Autodesk.Revit.Proxy
{
    /// <summary>
    /// What a ToNative converter does with a null proxy: ReplaceNullWithEmpty writes the empty
    /// value, ThrowIfNull throws ArgumentNullExceptionProxy.
    /// </summary>
    public enum ManagedProxyToNativeOption
    {
        /// <summary>
        /// NullToNativeWritesEmpty tests only for ReplaceNullWithEmpty, so ThrowIfNull, and any
        /// member added here, ends in the throw.
        /// </summary>
        ThrowIfNull,
        ReplaceNullWithEmpty,
    }

    /// <summary>
    /// Carries the null policy into a converter. Passing no parameter at all is a third case: the
    /// converter leaves its output as it was.
    /// </summary>
    public class ManagedProxyToNativeParameter
    {
        public ManagedProxyToNativeParameter(ManagedProxyToNativeOption option, string argName)
        {
            Option = option;
            ArgName = argName;
        }

        public ManagedProxyToNativeOption Option { get; }

        /// <summary>
        /// Becomes ParamName of the thrown ArgumentNullExceptionProxy.
        /// </summary>
        public string ArgName { get; }

        /// <summary>
        /// Used as the exception message: with ArgName "stairs" it reads "The argument stairs must
        /// not be null."; a null ArgName concatenates as empty text.
        /// </summary>
        public override string ToString()
        {
            return "The argument " + ArgName + " must not be null.";
        }
    }

    /// <summary>
    /// A proxy over a native object: it keeps the pointer and whether it owns the object.
    /// </summary>
    public abstract unsafe class NativeObjectProxy
    {
        /// <summary>
        /// Internal, so only this assembly's conversions create proxies; the pointer is stored as
        /// given, with no null check.
        /// </summary>
        internal NativeObjectProxy(void* pNativeObj, bool owned)
        {
            NativeObject = pNativeObj;
            Owned = owned;
        }

        /// <summary>
        /// Subclasses read this back through typed getters that cast it to their own native type.
        /// </summary>
        internal void* NativeObject { get; }

        /// <summary>
        /// The handle-taking builders in Module1 set this true and the element builders set it
        /// false.
        /// </summary>
        internal bool Owned { get; }
    }
}

namespace Autodesk.Revit.Proxy.Exceptions
{
    /// <summary>
    /// Filled from the caller-info attributes of NullToNativeWritesEmpty, so it records the file,
    /// line and member name of the converter that called it, for example ConvertElementIdToNative.
    /// </summary>
    public class FunctionIdProxy
    {
        public FunctionIdProxy(string file, int line, string function)
        {
            File = file;
            Line = line;
            Function = function;
        }

        public string File { get; }

        public int Line { get; }

        public string Function { get; }
    }

    /// <summary>
    /// Derives from ArgumentNullException, so a catch of that type also catches it; the base call
    /// sets ParamName and Message.
    /// </summary>
    public class ArgumentNullExceptionProxy : ArgumentNullException
    {
        public ArgumentNullExceptionProxy(FunctionIdProxy functionId, string argName, string message)
            : base(argName, message)
        {
            FunctionId = functionId;
        }

        public FunctionIdProxy FunctionId { get; }
    }
}

namespace Autodesk.Revit.Proxy.DB
{
    /// <summary>
    /// Holds an ElementId by value. It overrides neither Equals nor GetHashCode, so a HashSet
    /// compares proxies by reference: two proxies of Value 10 are both kept, and
    /// MarshalElementIdSetToNative drops the repeat on the native side.
    /// </summary>
    public class ElementIdProxy
    {
        internal ElementIdProxy(ElementId id) { Id = id; }

        internal ElementId Id { get; }
    }

    /// <summary>
    /// Like ElementIdProxy, a value holder with reference equality; BuildLinkElementIdProxy copies
    /// the native id in and CopyLinkElementIdToNative copies it back out.
    /// </summary>
    public class LinkElementIdProxy
    {
        internal LinkElementIdProxy(HostOrLinkElementId id) { Id = id; }

        internal HostOrLinkElementId Id { get; }
    }

    /// <summary>
    /// Unlike the id proxies, its constructor is public, so any caller can build a point;
    /// CopyXYZToNative copies the three components into the native struct.
    /// </summary>
    public class XYZProxy
    {
        public XYZProxy(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    /// <summary>
    /// Each pointer proxy passes its typed native pointer to the base and, where it has a getter,
    /// casts NativeObject back to that type.
    /// </summary>
    public unsafe class CurveProxy : NativeObjectProxy
    {
        internal CurveProxy(GCurve* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal GCurve* getNativeObjectAsConstGCurve() { return (GCurve*)NativeObject; }
    }

    public unsafe class CurveLoopProxy : NativeObjectProxy
    {
        internal CurveLoopProxy(CurveLoop* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal CurveLoop* getNativeObjectAsCurveLoop() { return (CurveLoop*)NativeObject; }
    }

    public unsafe class DocumentProxy : NativeObjectProxy
    {
        internal DocumentProxy(ADocument* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal ADocument* getNativeObjectAsADocument() { return (ADocument*)NativeObject; }
    }

    public unsafe class LineProxy : NativeObjectProxy
    {
        internal LineProxy(GLine* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal GLine* getNativeObjectAsConstGLine() { return (GLine*)NativeObject; }
    }

    /// <summary>
    /// Has no typed getter, so its pointer is reached only through NativeObject.
    /// </summary>
    public unsafe class NumberSystemProxy : NativeObjectProxy
    {
        internal NumberSystemProxy(NumberSystem* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class ReferenceProxy : NativeObjectProxy
    {
        internal ReferenceProxy(Pick* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal Pick* getNativeObjectAsConstPick() { return (Pick*)NativeObject; }
    }

    public unsafe class SketchedStairsCurveDataProxy : NativeObjectProxy
    {
        internal SketchedStairsCurveDataProxy(SketchedStairsCurveData* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal SketchedStairsCurveData* getNativeObjectAsSketchedStairsCurveData() { return (SketchedStairsCurveData*)NativeObject; }
    }

    public unsafe class StairsEditScopeProxy : NativeObjectProxy
    {
        internal StairsEditScopeProxy(StairsEditScope* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class SubelementProxy : NativeObjectProxy
    {
        internal SubelementProxy(Subelement* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    /// <summary>
    /// These enums declare no members; their values come only from casts, such as
    /// (TagOrientationProxy)2.
    /// </summary>
    public enum NumberSystemDisplayRuleProxy { }
    public enum NumberSystemJustifyOptionProxy { }
    public enum TagOrientationProxy { }
}

namespace Autodesk.Revit.Proxy.DB.Architecture
{
    /// <summary>
    /// The architecture proxies follow the same pattern as CurveProxy; those without a getter
    /// expose the pointer only through NativeObject.
    /// </summary>
    public unsafe class BalusterInfoProxy : NativeObjectProxy
    {
        internal BalusterInfoProxy(BalusterInfo* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class BalusterPatternProxy : NativeObjectProxy
    {
        internal BalusterPatternProxy(BalusterPattern* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class BalusterPlacementProxy : NativeObjectProxy
    {
        internal BalusterPlacementProxy(BalusterPlacement* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class ContinuousRailProxy : NativeObjectProxy
    {
        internal ContinuousRailProxy(ContinuousRail* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class ContinuousRailTypeProxy : NativeObjectProxy
    {
        internal ContinuousRailTypeProxy(ContinuousRailType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class CutMarkTypeProxy : NativeObjectProxy
    {
        internal CutMarkTypeProxy(CutMarkType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class HandRailProxy : NativeObjectProxy
    {
        internal HandRailProxy(HandRail* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class HandRailTypeProxy : NativeObjectProxy
    {
        internal HandRailTypeProxy(HandRailType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class MultistoryStairsProxy : NativeObjectProxy
    {
        internal MultistoryStairsProxy(MultistoryStairs* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class NonContinuousRailInfoProxy : NativeObjectProxy
    {
        internal NonContinuousRailInfoProxy(NonContinuousRailInfo* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class NonContinuousRailStructureProxy : NativeObjectProxy
    {
        internal NonContinuousRailStructureProxy(NonContinuousRailStructure* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class NumberSystemTypeProxy : NativeObjectProxy
    {
        internal NumberSystemTypeProxy(NumberSystemType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class PostPatternProxy : NativeObjectProxy
    {
        internal PostPatternProxy(PostPattern* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    /// <summary>
    /// The proxy name and its native type differ here: a railing wraps BaseRailing, and
    /// RailingTypeProxy below wraps BaseRailingAttr.
    /// </summary>
    public unsafe class RailingProxy : NativeObjectProxy
    {
        internal RailingProxy(BaseRailing* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class RailingTypeProxy : NativeObjectProxy
    {
        internal RailingTypeProxy(BaseRailingAttr* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsComponentConnectionProxy : NativeObjectProxy
    {
        /// <summary>
        /// Wraps a StairsLogicJoin; BuildStairsComponentConnectionProxy creates these with Owned
        /// false.
        /// </summary>
        internal StairsComponentConnectionProxy(StairsLogicJoin* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsLandingProxy : NativeObjectProxy
    {
        internal StairsLandingProxy(StairsLanding* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsLandingTypeProxy : NativeObjectProxy
    {
        internal StairsLandingTypeProxy(StairsLandingType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsPathProxy : NativeObjectProxy
    {
        /// <summary>
        /// Wraps StairsPathElement; BuildStairsPathProxy returns a proxy with Owned false, and null
        /// for a null pointer.
        /// </summary>
        internal StairsPathProxy(StairsPathElement* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsPathTypeProxy : NativeObjectProxy
    {
        internal StairsPathTypeProxy(StairsPathType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsProxy : NativeObjectProxy
    {
        /// <summary>
        /// Wraps StairsElement; getNativeObjectAsStairsElement hands the pointer back typed.
        /// </summary>
        internal StairsProxy(StairsElement* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal StairsElement* getNativeObjectAsStairsElement() { return (StairsElement*)NativeObject; }
    }

    public unsafe class StairsRunProxy : NativeObjectProxy
    {
        internal StairsRunProxy(StairsRun* pNativeObj, bool owned) : base(pNativeObj, owned) { }

        internal StairsRun* getNativeObjectAsStairsRun() { return (StairsRun*)NativeObject; }
    }

    public unsafe class StairsRunTypeProxy : NativeObjectProxy
    {
        internal StairsRunTypeProxy(StairsRunType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class StairsTypeProxy : NativeObjectProxy
    {
        internal StairsTypeProxy(StairsType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class TopRailProxy : NativeObjectProxy
    {
        internal TopRailProxy(TopRail* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    public unsafe class TopRailTypeProxy : NativeObjectProxy
    {
        internal TopRailTypeProxy(TopRailType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }

    /// <summary>
    /// Like the DB enums, these declare no members.
    /// </summary>
    public enum BreakCornerConditionProxy { }
    public enum BreakPatternConditionProxy { }
    public enum CutLineTypeProxy { }
    public enum CutMarkSymbolProxy { }
    public enum HandRailPositionProxy { }
    public enum PatternJustificationProxy { }
    public enum RailExtensionStyleProxy { }
    public enum RailSupportJustificationProxy { }
    public enum RailSupportsLayoutProxy { }
    public enum RailTransitionOptionProxy { }
    public enum RailTypeDefaultJoinOptionProxy { }
    public enum RailingPlacementPositionProxy { }
    public enum RiserToTreadConnectionOptionProxy { }
    public enum SketchedCurveSlopeOptionProxy { }
    public enum StairsComponentConnectionEndTypeProxy { }
    public enum StairsConstructionMethodProxy { }
    public enum StairsEndConnectionTypeProxy { }
    public enum StairsNumberSystemReferenceOptionProxy { }
    public enum StairsPathDirectionProxy { }
    public enum StairsPathLineShapeAtCornerProxy { }
    public enum StairsRunJustificationProxy { }
    public enum StairsRunStyleProxy { }
    public enum StairsTextOrientationProxy { }
    public enum StairsUndersideSurfaceStyleProxy { }
    public enum TreadNosingPositionProxy { }
}
