// Plain stand-in for the native declarations of the host CAD program and of the platform
// libraries it links (ATL, MFC, the C++ standard library). The host's headers cannot be had here;
// these structs give each native type the layout the module reads: the sizes the code states,
// and handles, holders and slots that keep their pointer in the first 8 bytes. Types the module
// only passes by address are empty.
using System.Runtime.InteropServices;

#pragma warning disable CS0169, CS0649, CS8981

// Host objects the module only points at.
internal struct ADocument { }
internal struct BaseRailing { }
internal struct BaseRailingAttr { }
internal struct ContinuousRail { }
internal struct ContinuousRailType { }
internal struct CutMarkType { }
internal struct GCurve { }
internal struct GLine { }
internal struct HandRail { }
internal struct HandRailType { }
internal struct MultistoryStairs { }
internal struct NumberSystem { }
internal struct NumberSystemType { }
internal struct StairsEditScope { }
internal struct StairsElement { }
internal struct StairsLanding { }
internal struct StairsLandingType { }
internal struct StairsPathElement { }
internal struct StairsPathType { }
internal struct StairsRun { }
internal struct StairsRunType { }
internal struct StairsType { }
internal struct TopRail { }
internal struct TopRailType { }
internal struct CDumpContext { }
internal struct CurveLoopOpenFlagSettingAccessor { }
internal struct AssignableValue { }
internal struct FieldLocation { }
internal struct ca { }
internal struct nv { }
internal struct nw { }

// Host objects of a stated size.
[StructLayout(LayoutKind.Sequential, Size = 120)] internal struct BalusterInfo { }
[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct BalusterPattern { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct PostPattern { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct BalusterPlacement { }
[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct NonContinuousRailInfo { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct NonContinuousRailStructure { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct StairsLogicJoin { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct SketchedStairsCurveData { }
[StructLayout(LayoutKind.Sequential, Size = 184)] internal struct FailureMessage { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct Subelement { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct Pick { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CurveLoop { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct DoubleParameterValue { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct SpecialParameterValue { }

// Values.
internal struct ElementId { internal long Value; }
internal struct HostOrLinkElementId { internal ElementId LinkInstanceId; internal ElementId ElementId; }
internal unsafe struct AString { internal char* Chars; }
internal struct Int64Wrapper { internal long Value; }
internal struct EoaType { internal int Type; }
internal struct ReferenceCount { internal int Count; }
internal struct PrivateReferenceCount { internal int Count; }
internal struct ThreadSafeReferenceCount { internal int Count; }
internal struct tagVARIANT { internal ushort vt; internal ushort wReserved1, wReserved2, wReserved3; internal long Value; internal long Record; }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct _RTL_CRITICAL_SECTION { internal nint LockHandle; }

// Handles, holders, slots and iterators: the pointer is in the first 8 bytes.
internal unsafe struct ReferenceableClass { internal struct ProxyHolder { internal void* Pointer; } }
internal unsafe struct ProxyLink { internal ReferenceableClass* Target; }
internal unsafe struct ProxyObject { internal void* Pointer; }
internal unsafe struct alt { internal void* Pointer; }
internal unsafe struct BalusterInfoHandle { internal void* Pointer; }
internal unsafe struct BalusterPatternHandle { internal void* Pointer; }
internal unsafe struct BalusterPlacementHandle { internal void* Pointer; }
internal unsafe struct PostPatternHandle { internal void* Pointer; }
internal unsafe struct NonContinuousRailInfoHandle { internal void* Pointer; }
internal unsafe struct NonContinuousRailStructureHandle { internal void* Pointer; }
internal unsafe struct SketchedStairsCurveDataHandle { internal void* Pointer; }
internal unsafe struct CurveHandle { internal GCurve* Pointer; }
internal unsafe struct CurveLoopHandle { internal CurveLoop* Pointer; }
internal unsafe struct CurveLoopPointerHolder { internal CurveLoop* Pointer; }
internal unsafe struct DoubleParameterValueHolder { internal DoubleParameterValue* Pointer; }
internal unsafe struct FailureMessageHolder { internal FailureMessage* Pointer; }
internal struct NativeGCHandleSlot { internal nint Handle; }
internal unsafe struct NativeHandleOne { internal void* Pointer; }
internal unsafe struct NativeHandleValue { internal void* Pointer; }
internal unsafe struct NativeParameterValueHandle { internal void* Pointer; }
internal unsafe struct NativePickHandle { internal Pick* Pointer; }
internal unsafe struct NativeSpecialParameterValueSlot { internal SpecialParameterValue* Pointer; }
internal unsafe struct NativeStairsLogicJoinHandle { internal StairsLogicJoin* Pointer; }
internal unsafe struct NativeSubelementHandle { internal Subelement* Pointer; }
internal unsafe struct PathIterator { internal StairsPathElement** Slot; }
internal unsafe struct LogicJoinIterator { internal StairsLogicJoin* Slot; }
internal unsafe struct IteratorPairLeft { internal void* Pointer; }
internal unsafe struct IteratorPairRight { internal void* Pointer; }
internal unsafe struct FirstBufferOwner { internal FirstBufferSlot* Buffer; }
internal unsafe struct SecondBufferOwner { internal SecondBufferSlot* Buffer; }
internal unsafe struct ThirdBufferOwner { internal ThirdBufferSlot* Buffer; }
internal unsafe struct FourthBufferOwner { internal FourthBufferSlot* Buffer; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct FirstBufferSlot { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SecondBufferSlot { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ThirdBufferSlot { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct FourthBufferSlot { }
internal struct FirstBufferSlotAllocator { }
internal struct SecondBufferSlotAllocator { }
internal struct ThirdBufferSlotAllocator { }
internal struct FirstDisposable { }
internal struct SecondDisposable { }
internal struct ThirdDisposable { }
internal struct FourthDisposable { }
internal struct FifthDisposable { }
internal struct SixthDisposable { }
internal struct SeventhDisposable { }

// Native vectors: first element, end of the elements, end of the storage.
internal unsafe struct NativeCurveArray { internal CurveHandle* First, Last, End; }
internal unsafe struct NativeCurveList { internal GCurve** First, Last, End; }
internal unsafe struct NativeElementIdArray { internal ElementId* First, Last, End; }
internal unsafe struct NativeSketchedStairsCurveDataList { internal SketchedStairsCurveData** First, Last, End; }
internal unsafe struct NativeStairsConnectionList { internal StairsLogicJoin* First, Last, End; }
internal unsafe struct IteratorSource { internal StairsPathElement** First, Last, End; }

// Failures the host throws.
internal struct ApplicationException { }
internal struct RevitServerNativeException { }
internal struct RevitServerCommunicationNativeException { }
internal struct RevitServerInternalNativeException { }
internal struct RevitServerLowDiskSpaceNativeException { }
internal struct RevitServerUnauthorizedNativeException { }
internal struct RevitServerUnauthenticatedUserNativeException { }
internal struct RevitServerCollaborationNotAvailableNativeException { }
internal struct RevitServerModelAlreadyExistsNativeException { }
internal struct RevitServerModelNameBreaksConventionNativeException { }
internal struct CentralModelException { }
internal struct ServerModelCorruptedException { }
internal struct CentralFileCommunicationException { }
internal struct CentralModelAccessDeniedException { }
internal struct CentralModelContentionException { }
internal struct CentralModelIncompatibleRollbackException { }
internal struct CentralModelIncompatibleException { }
internal struct CentralModelIncompatibleRelinquishException { }
internal struct CentralModelVersionArchivedException { }
internal struct CentralModelVersionArchivedOnCheckoutElementsException { }
internal struct CentralModelVersionArchivedOnCheckoutWorksetsException { }
internal struct CheckoutElementsRequestTooLargeException { }
internal struct CentralModelIncompatibleSTCWithoutSaveException { }
internal struct CentralModelIncompatibleOverwrittenException { }
internal struct CentralModelIncompatibleMergeException { }
internal struct CentralModelIsOldVersionException { }
internal struct CentralModelMissingException { }
internal struct OutdatedDirectlyOpenedCentralException { }
internal struct CentralModelHasNewVersionException { }
internal struct CentralModelAlreadyExistsException { }

/// <summary>
/// The codes the managed side raises for the host's failures.
/// </summary>
internal enum Err
{
    InvalidOperationException = 1,
    RevitServerCommunicationException,
    RevitServerLowDiskSpaceException,
    RevitServerUnauthorizedNativeException,
    RevitServerCommunicationUnauthenticatedUserException,
    RevitServerCollaborationNotAvailableException,
    RevitServerModelAlreadyExistsException,
    RevitServerModelNameBreaksConventionException,
    RevitServerModelCommunicationException,
    RevitServerModelAccessDeniedException,
    RevitServerModelContentionException,
    RevitServerCheckoutElementsRequestOversizedException,
    RevitServerModelCollaborationOverwrittenException,
    RevitServerModelIsOldException,
    RevitServerModelMissingException,
    RevitServerModelHasNewVersionException,
}

// Holders of the host's enums; each number passes unchanged.
internal static class BreakCornerCondition { internal enum Enum { } }
internal static class BreakPatternCondition { internal enum Enum { } }
internal static class CutLineType { internal enum Enum { } }
internal static class CutMarkSymbol { internal enum Enum { } }
internal static class HandRailPosition { internal enum Enum { } }
internal static class InternalRunType { internal enum Enum { } }
internal static class LineShape { internal enum Enum { } }
internal static class NumberSystemDisplayRule { internal enum Enum { } }
internal static class NumberSystemJustifyOption { internal enum Enum { } }
internal static class PatternJustification { internal enum Enum { } }
internal static class RailExtensionStyle { internal enum Enum { } }
internal static class RailSupportJustification { internal enum Enum { } }
internal static class RailSupportsLayout { internal enum Enum { } }
internal static class RailTransitionOption { internal enum Enum { } }
internal static class RailTypeDefaultJoinOption { internal enum Enum { } }
internal static class RailingPlacementPosition { internal enum Enum { } }
internal static class SketchedCurveSlopeOption { internal enum Enum { } }
internal static class StairsComponentLogicJoinEndType { internal enum Enum { } }
internal static class StairsConstructionMethod { internal enum Enum { } }
internal static class StairsGeomUnjoinedEndCutStyle { internal enum Enum { } }
internal static class StairsNosingPlacement { internal enum Enum { } }
internal static class StairsNumberSystemReferenceOption { internal enum Enum { } }
internal static class StairsPathDirection { internal enum Enum { } }
internal static class StairsRiserToTreadConnection { internal enum Enum { } }
internal static class StairsRunLocationPathJustification { internal enum Enum { } }
internal static class StairsUndersideSurfaceType { internal enum Enum { } }
internal static class TagOrientation { internal enum Enum { } }
internal static class TextOrientation { internal enum Enum { } }

namespace ATL
{
    internal struct CAtlReleaseManagedClassFactories { }
    internal struct CAtlStringMgr { }
    internal unsafe struct IAtlStringMgr { internal void* VTable; }
    /// <summary>
    /// ATL's CNilStringData derives from CStringData, so the manager pointer is followed by data
    /// length, allocated length, reference count and a two-character nil buffer. This stub keeps
    /// only the manager pointer.
    /// </summary>
    internal unsafe struct CNilStringData { internal IAtlStringMgr* Manager; }
    internal unsafe struct CComBSTR { internal char* Bstr; }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComCriticalSection { }
    internal struct CComVariant { internal tagVARIANT Variant; }
    internal struct CFileTimeSpan { internal long Span; }
    internal unsafe struct CHandle { internal void* Handle; }
    internal unsafe struct PiHolder { internal void* Pointer; }
    internal unsafe struct CStringT { internal char* Chars; }

    namespace ATLImplementationDetails
    {
        internal struct CAtlStringMgrStaticInitializer { }
    }
}

namespace std
{
    internal enum memory_order { relaxed, consume, acquire, release, acq_rel, seq_cst }
    internal struct _Stop_state { internal uint Count; }
    internal struct atomic_uint { internal uint Value; }
    internal unsafe struct stop_token { internal _Stop_state* State; }
    internal unsafe struct exception_ptr { internal void* Data1, Data2; }
    internal struct ForwardedValue { }
    internal unsafe struct NativeStdHandle { internal void* Pointer; }
    internal struct _Container_base0 { }
    internal struct _Fake_allocator { }
    internal struct _Fake_proxy_ptr_impl { }
    /// <summary>
    /// The MSVC _Iterator_base12 used with checked iterators holds a container-proxy pointer and
    /// then a pointer to the next iterator. This stub keeps only the first.
    /// </summary>
    internal unsafe struct _Iterator_base12 { internal void* Proxy; }
    internal struct _One_then_variadic_args_t { }
    internal struct _Zero_then_variadic_args_t { }
    // Strings and their allocators (Sbyte: C++ char, Char: wchar_t), and the owning pointers of
    // an OnDetachedFieldConcept with their deleters.
    internal struct CharAllocator { }
    internal struct CharString { }
    internal struct CharStringPair { }
    internal struct CharStringValue { internal struct _Bxty { } }
    internal struct SbyteAllocator { }
    internal struct SbyteString { }
    internal struct SbyteStringPair { }
    internal struct SbyteStringValue { internal struct _Bxty { } }
    internal unsafe struct OnDetachedFieldPtr { internal void* Pointer; }
    internal unsafe struct OnDetachedFieldPtrPair { internal void* Pointer; }
    internal unsafe struct OnDetachedFieldDeleter { internal void* Pointer; }
    internal unsafe struct SourceOnDetachedFieldPtr { internal void* Pointer; }
    internal unsafe struct SourceOnDetachedFieldPtrPair { internal void* Pointer; }
    internal unsafe struct SourceOnDetachedFieldDeleter { internal void* Pointer; }
    internal struct va { }
    internal struct vd { }
    internal struct vf { }
    internal struct vj { internal int Value; }
}

namespace crs
{
    internal struct NativeOpaqueHandleA { }
    internal struct NativeOpaqueHandleB { }
}

namespace crs_impl
{
    /// <summary>A set of element ids kept sorted and without repeats.</summary>
    internal unsafe struct NativeElementIdSet { internal ElementId* First, Last, End; }
}

namespace j
{
    internal struct __clr_placement_new_t { }
}

namespace APIUnmanagedBoxes
{
    internal struct NativeTypeBoxHandle { internal nint Handle; }
}

namespace DiscardedObjectsHospice
{
    internal unsafe struct CriticalBlock { internal _RTL_CRITICAL_SECTION* Section; }
}

namespace OnDetachedField
{
    internal struct OnDetachedFieldConcept { }
}

namespace XYZUtils
{
    internal struct XYZ { internal double X, Y, Z; }
}
