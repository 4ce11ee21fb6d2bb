/*
 * Moves values between managed proxy objects and native structures, and manages the pointer-sized
 * slots that hold native objects. Enum values cross the boundary by reading or writing the native
 * enum storage as a 32-bit int, and primitives are copied directly. Reference types are either
 * wrapped in a new proxy or passed to Convert* and Marshal*FromNative helpers, often with a
 * default tag value. Slot helpers share one pattern: Take reads the slot and zeroes it, Peek reads
 * it unchanged, Release destroys and frees a non-null pointer and then zeroes the slot, and Move
 * shifts a value from one slot to another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;

internal partial class Module1
{
	/// <summary>
	/// Adapter for the ref-parameter calling shape: the proxy is passed by value to
	/// ConvertDocumentToNative together with the target slot and the conversion parameter.
	/// </summary>
	internal static unsafe void MarshalDocumentToNative(
		ref DocumentProxy managedObj,
		ADocument** nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		ConvertDocumentToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Forwards to the overload that takes a fourth tag argument; the tag passed is a default value
	/// and holds no data of its own.
	/// </summary>
	internal static unsafe void MarshalLinkElementIdToNative(
		ref LinkElementIdProxy managedObj,
		HostOrLinkElementId* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		MarshalLinkElementIdToNative(managedObj, nativeObj, convParam, default);
	}

	/// <summary>
	/// Reads a native NumberSystem into the managed proxy through the FromNative helper with a
	/// default tag. Unlike the CurveLoop and Curve readers, it runs no null or zero check of its
	/// own first.
	/// </summary>
	internal static unsafe void MarshalNumberSystemToManaged(
		NumberSystem* nativeObj,
		ref NumberSystemProxy managedObj)
	{
		MarshalNumberSystemFromNative(nativeObj, ref managedObj, default);
	}

	/// <summary>
	/// The proxy enum is cast to int and written over the native enum storage, so the numeric
	/// values on both sides must line up. For example, a proxy member with value 2 is stored as 2.
	/// The conversion parameter is not used for enums.
	/// </summary>
	internal static unsafe void MarshalStairsNumberSystemReferenceOptionToNative(
		ref StairsNumberSystemReferenceOptionProxy managedObj,
		StairsNumberSystemReferenceOption.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Despite the name, data flows from native to managed here. The native element id set is read
	/// into the managed collection passed by ref, using a default set tag.
	/// </summary>
	internal static unsafe void MarshalElementIdSetToNative(
		crs_impl.NativeElementIdSet* nativeObj,
		ref ICollection<ElementIdProxy> managedObj)
	{
		_api_proxytype_tag_set h = default(_api_proxytype_tag_set);
		ConvertElementIdSetFromNative(nativeObj, ref managedObj, h);
	}

	/// <summary>
	/// Reads the native enum storage as an int and casts it to the proxy enum. A C# cast from int
	/// to an enum performs no range check, so a native value with no matching proxy member comes
	/// through as an unnamed enum value rather than failing.
	/// </summary>
	internal static unsafe void MarshalStairsComponentConnectionEndTypeToManaged(
		StairsComponentLogicJoinEndType.Enum* nativeObj,
		ref StairsComponentConnectionEndTypeProxy managedObj)
	{
		managedObj = (StairsComponentConnectionEndTypeProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Treats the handle as a single 64-bit slot and reports whether it holds zero. The second
	/// argument is ignored.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNullCurveLoopHandle(
		CurveLoopHandle* x,
		void* unused)
	{
		return *(long*)x == 0L;
	}

	internal static unsafe void MarshalStairsLandingToManaged(
		StairsLanding* nativeObj,
		ref StairsLandingProxy managedObj)
	{
		MarshalStairsLandingFromNative(nativeObj, ref managedObj, default);
	}

	/// <summary>
	/// Uses an array tag to convert a managed list of sketched curve data into the native list
	/// structure; the list is passed on by ref.
	/// </summary>
	internal static unsafe void MarshalSketchedStairsCurveDataListToNative(
		ref IList<SketchedStairsCurveDataProxy> managedObj,
		NativeSketchedStairsCurveDataList* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr h = default(_api_proxytype_tag_arr);
		ConvertSketchedStairsCurveDataListToNative(ref managedObj, nativeObj, convParam, h);
	}

	/// <summary>
	/// A handle whose slot holds zero becomes a null proxy. Only a non-zero slot reaches the
	/// Unchecked reader, which therefore never sees an empty handle from this path.
	/// </summary>
	internal static unsafe void MarshalCurveLoopToManaged(
		CurveLoopHandle* nativeObj,
		ref CurveLoopProxy managedObj)
	{
		if (*(long*)nativeObj == 0L)
		{
			managedObj = null;
		}
		else
		{
			MarshalCurveLoopFromNativeUnchecked(nativeObj, ref managedObj, default);
		}
	}

	/// <summary>
	/// Native-to-managed despite the ToNative name: the native connection list is read into the
	/// managed list passed by ref.
	/// </summary>
	internal static unsafe void MarshalStairsComponentConnectionListToNative(
		NativeStairsConnectionList* nativeObj,
		ref IList<StairsComponentConnectionProxy> managedObj)
	{
		_api_proxytype_tag_arr h = default(_api_proxytype_tag_arr);
		ConvertStairsComponentConnectionListFromNative(nativeObj, ref managedObj, h);
	}

	/// <summary>
	/// Same adapter pattern as the LinkElementId case: it forwards to the tag-taking overload with
	/// a default tag.
	/// </summary>
	internal static unsafe void MarshalXYZToNative(
		ref XYZProxy managedObj,
		XYZUtils.XYZ* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		MarshalXYZToNative(managedObj, nativeObj, convParam, default);
	}

	internal static unsafe void MarshalStairsTextOrientationToManaged(
		TextOrientation.Enum* nativeObj,
		ref StairsTextOrientationProxy managedObj)
	{
		managedObj = (StairsTextOrientationProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsTextOrientationToNative(
		ref StairsTextOrientationProxy managedObj,
		TextOrientation.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalStairsPathToManaged(
		StairsPathElement* nativeObj,
		ref StairsPathProxy managedObj)
	{
		MarshalStairsPathFromNative(nativeObj, ref managedObj, default);
	}

	/// <summary>
	/// Fills the managed path list from a native iterator source, again in the native-to-managed
	/// direction.
	/// </summary>
	internal static unsafe void MarshalStairsPathListToNative(
		IteratorSource* nativeObj,
		ref IList<StairsPathProxy> managedObj)
	{
		_api_proxytype_tag_arr h = default(_api_proxytype_tag_arr);
		ConvertStairsPathListFromNative(nativeObj, ref managedObj, h);
	}

	internal static unsafe void MarshalStairsPathLineShapeAtCornerToManaged(
		LineShape.Enum* nativeObj,
		ref StairsPathLineShapeAtCornerProxy managedObj)
	{
		managedObj = (StairsPathLineShapeAtCornerProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsPathLineShapeAtCornerToNative(
		ref StairsPathLineShapeAtCornerProxy managedObj,
		LineShape.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalStairsPathDirectionToManaged(
		StairsPathDirection.Enum* nativeObj,
		ref StairsPathDirectionProxy managedObj)
	{
		managedObj = (StairsPathDirectionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsRunStyleToManaged(
		InternalRunType.Enum* nativeObj,
		ref StairsRunStyleProxy managedObj)
	{
		managedObj = (StairsRunStyleProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsRunJustificationToManaged(
		StairsRunLocationPathJustification.Enum* nativeObj,
		ref StairsRunJustificationProxy managedObj)
	{
		managedObj = (StairsRunJustificationProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsRunJustificationToNative(
		ref StairsRunJustificationProxy managedObj,
		StairsRunLocationPathJustification.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Passes the run proxy and the slot that will receive the native StairsRun pointer on to
	/// ConvertStairsRunToNative.
	/// </summary>
	internal static unsafe void MarshalStairsRunToNative(
		ref StairsRunProxy managedObj,
		StairsRun** nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		ConvertStairsRunToNative(managedObj, nativeObj, convParam);
	}

	internal static unsafe void MarshalLineToNative(
		ref LineProxy managedObj,
		GLine** nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		ConvertLineToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Managed curve list to native curve list, using an array tag in the same way as the sketched
	/// curve data list.
	/// </summary>
	internal static unsafe void MarshalCurveListToNative(
		ref IList<CurveProxy> managedObj,
		NativeCurveList* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr h = default(_api_proxytype_tag_arr);
		ConvertCurveListToNative(ref managedObj, nativeObj, convParam, h);
	}

	internal static unsafe void MarshalStairsRunToManaged(
		StairsRun* nativeObj,
		ref StairsRunProxy managedObj)
	{
		MarshalStairsRunFromNative(nativeObj, ref managedObj, default);
	}

	internal static unsafe void MarshalStairsUndersideSurfaceStyleToManaged(
		StairsUndersideSurfaceType.Enum* nativeObj,
		ref StairsUndersideSurfaceStyleProxy managedObj)
	{
		managedObj = (StairsUndersideSurfaceStyleProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsUndersideSurfaceStyleToNative(
		ref StairsUndersideSurfaceStyleProxy managedObj,
		StairsUndersideSurfaceType.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalTreadNosingPositionToManaged(
		StairsNosingPlacement.Enum* nativeObj,
		ref TreadNosingPositionProxy managedObj)
	{
		managedObj = (TreadNosingPositionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalTreadNosingPositionToNative(
		ref TreadNosingPositionProxy managedObj,
		StairsNosingPlacement.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalRiserToTreadConnectionOptionToManaged(
		StairsRiserToTreadConnection.Enum* nativeObj,
		ref RiserToTreadConnectionOptionProxy managedObj)
	{
		managedObj = (RiserToTreadConnectionOptionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalRiserToTreadConnectionOptionToNative(
		ref RiserToTreadConnectionOptionProxy managedObj,
		StairsRiserToTreadConnection.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalStairsEndConnectionTypeToManaged(
		StairsGeomUnjoinedEndCutStyle.Enum* nativeObj,
		ref StairsEndConnectionTypeProxy managedObj)
	{
		managedObj = (StairsEndConnectionTypeProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalStairsEndConnectionTypeToNative(
		ref StairsEndConnectionTypeProxy managedObj,
		StairsGeomUnjoinedEndCutStyle.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalStairsConstructionMethodToManaged(
		StairsConstructionMethod.Enum* nativeObj,
		ref StairsConstructionMethodProxy managedObj)
	{
		managedObj = (StairsConstructionMethodProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalCurveToNative(
		ref CurveProxy managedObj,
		GCurve** nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		ConvertCurveToNative(managedObj, nativeObj, convParam);
	}

	internal static unsafe void MarshalSketchedCurveSlopeOptionToNative(
		ref SketchedCurveSlopeOptionProxy managedObj,
		SketchedCurveSlopeOption.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Same zero-slot check as MarshalCurveToManaged's CurveLoop counterpart. An empty curve handle
	/// produces a null proxy instead of calling the Unchecked reader.
	/// </summary>
	internal static unsafe void MarshalCurveToManaged(
		CurveHandle* nativeObj,
		ref CurveProxy managedObj)
	{
		if (*(long*)nativeObj == 0L)
		{
			managedObj = null;
		}
		else
		{
			MarshalCurveFromNativeUnchecked(nativeObj, ref managedObj, default);
		}
	}

	/// <summary>
	/// Here the null test is on the pointer itself, not on the contents of a handle slot. A null
	/// pointer gives a null proxy.
	/// </summary>
	internal static unsafe void MarshalBalusterPlacementToManaged(
		BalusterPlacement* nativeObj,
		ref BalusterPlacementProxy managedObj)
	{
		if (nativeObj == null)
		{
			managedObj = null;
		}
		else
		{
			// The new proxy wraps the same native address; the native object is not copied at this
			// point.
			managedObj = new BalusterPlacementProxy(nativeObj, false);
		}
	}

	internal static unsafe void MarshalNonContinuousRailStructureToManaged(
		NonContinuousRailStructure* nativeObj,
		ref NonContinuousRailStructureProxy managedObj)
	{
		if (nativeObj == null)
		{
			managedObj = null;
		}
		else
		{
			managedObj = new NonContinuousRailStructureProxy(nativeObj, false);
		}
	}

	internal static unsafe void MarshalHandRailPositionToManaged(
		HandRailPosition.Enum* nativeObj,
		ref HandRailPositionProxy managedObj)
	{
		managedObj = (HandRailPositionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalHandRailPositionToNative(
		ref HandRailPositionProxy managedObj,
		HandRailPosition.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Reports whether the subelement handle's 64-bit slot is zero. The second parameter is unused.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNullSubelementHandle(
		NativeSubelementHandle* x,
		void* unused)
	{
		return *(long*)x == 0L;
	}

	internal static unsafe void MarshalRailingPlacementPositionToNative(
		ref RailingPlacementPositionProxy managedObj,
		RailingPlacementPosition.Enum* nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalCurveLoopToNative(
		ref CurveLoopProxy managedObj,
		CurveLoop** nativeObj,
		ManagedProxyToNativeParameter convParam)
	{
		ConvertCurveLoopToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Reads a native railing into the proxy with a default tag and no local null check.
	/// </summary>
	internal static unsafe void MarshalRailingToManaged(
		BaseRailing* nativeObj,
		ref RailingProxy managedObj)
	{
		MarshalRailingFromNative(nativeObj, ref managedObj, default);
	}

	/// <summary>
	/// A zero slot becomes null; only a non-empty handle reaches the Unchecked reader.
	/// </summary>
	internal static unsafe void MarshalSubelementToManaged(
		NativeSubelementHandle* nativeObj,
		ref SubelementProxy managedObj)
	{
		if (*(long*)nativeObj == 0L)
		{
			managedObj = null;
		}
		else
		{
			MarshalSubelementFromNativeUnchecked(nativeObj, ref managedObj, default);
		}
	}

	/// <summary>
	/// Transfers ownership out of the handle. The pointer is returned and the slot is zeroed, so a
	/// later Release on the same handle does nothing and the caller becomes responsible for the
	/// object.
	/// </summary>
	internal static unsafe StairsLogicJoin* TakeStairsLogicJoin(NativeStairsLogicJoinHandle* h)
	{
		long result = *(long*)h;
		*(long*)h = 0L;
		return (StairsLogicJoin*)result;
	}

	/// <summary>
	/// The object is destroyed first and its memory freed second, and only when the slot is
	/// non-zero. The slot is then cleared in every case, so calling this twice is harmless.
	/// </summary>
	internal static unsafe void ReleaseStairsLogicJoin(NativeStairsLogicJoinHandle* h)
	{
		StairsLogicJoin* ptr = (StairsLogicJoin*)(*(long*)h);
		if (ptr != null)
		{
			DestructStairsLogicJoin(ptr);
			FreeStairsLogicJoin(ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Stores p in the slot as is and returns the handle so calls can be chained. Whatever the slot
	/// held before is overwritten, not released.
	/// </summary>
	internal static unsafe NativeStairsLogicJoinHandle* SetStairsLogicJoin(NativeStairsLogicJoinHandle* h, StairsLogicJoin* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	/// <summary>
	/// Uses the same destroy-then-free sequence as ReleaseCurveLoop, applied to a different holder
	/// type that uses the same slot layout.
	/// </summary>
	internal static unsafe void ReleaseCurveLoopSlot(CurveLoopPointerHolder* h)
	{
		CurveLoop* ptr = (CurveLoop*)(*(long*)h);
		if (ptr != null)
		{
			DestroyCurveLoop(ptr);
			FreeCurveLoop(ptr);
		}
		*(long*)h = 0L;
	}

	internal static unsafe void ReleaseOpaqueHandleA(crs.NativeOpaqueHandleA* h)
	{
	}

	internal static unsafe void ReleaseOpaqueHandleB(crs.NativeOpaqueHandleB* h)
	{
	}

	/// <summary>
	/// Unlike the other release helpers, this one passes the handle itself to DestroyStdHandle
	/// instead of reading a pointer out of it, and it does not zero anything here.
	/// </summary>
	internal static unsafe void ReleaseStdHandle(std.NativeStdHandle* h)
	{
		DestroyStdHandle(h);
	}

	/// <summary>
	/// Ownership transfer: the CurveLoop pointer is returned and the slot is zeroed.
	/// </summary>
	internal static unsafe CurveLoop* TakeCurveLoop(CurveLoopHandle* h)
	{
		long result = *(long*)h;
		*(long*)h = 0L;
		return (CurveLoop*)result;
	}

	/// <summary>
	/// Reads the pointer without clearing it, so the handle still owns the object and will release
	/// it later.
	/// </summary>
	internal static unsafe CurveLoop* PeekCurveLoop(CurveLoopHandle* h)
	{
		return (CurveLoop*)(*(long*)h);
	}

	/// <summary>
	/// Destroys and frees a non-null CurveLoop, then zeroes the slot so the handle reads as empty
	/// for IsNullCurveLoopHandle and MarshalCurveLoopToManaged.
	/// </summary>
	internal static unsafe void ReleaseCurveLoop(CurveLoopHandle* h)
	{
		CurveLoop* ptr = (CurveLoop*)(*(long*)h);
		if (ptr != null)
		{
			DestroyCurveLoop(ptr);
			FreeCurveLoop(ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// The slot holds a GCHandle stored as a 64-bit integer. Free releases the handle, and zeroing
	/// the slot marks it empty. GCHandle.Free throws InvalidOperationException on a zero handle, so
	/// calling this on a slot that has already been cleared fails.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCHandle(NativeGCHandleSlot* h)
	{
		IntPtr handle = new IntPtr(*(long*)h);
		((GCHandle)handle).Free();
		*(long*)h = 0L;
	}

	/// <summary>
	/// Copy-assignment for GCHandle slots. A new handle is allocated to the same target object
	/// rather than copying r's handle value, so h and r each own a separate handle that must be
	/// freed on its own.
	/// </summary>
	[SpecialName]
	internal static unsafe NativeGCHandleSlot* AssignGCHandle(NativeGCHandleSlot* h, NativeGCHandleSlot* r)
	{
		IntPtr handle = new IntPtr(*(long*)r);
		IntPtr hnd = (IntPtr)GCHandle.Alloc(((GCHandle)handle).Target);
		*(long*)h = (long)hnd;
		return h;
	}

	/// <summary>
	/// Destroys and frees a non-null SpecialParameterValue, then zeroes the slot.
	/// </summary>
	internal static unsafe void ReleaseSpecialParameterValue(NativeSpecialParameterValueSlot* h)
	{
		SpecialParameterValue* ptr = (SpecialParameterValue*)(*(long*)h);
		if (ptr != null)
		{
			DestroySpecialParameterValue(ptr);
			FreeSpecialParameterValue(ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Destroys and frees a non-null DoubleParameterValue, then zeroes the slot.
	/// </summary>
	internal static unsafe void ReleaseDoubleParameterValue(DoubleParameterValueHolder* h)
	{
		DoubleParameterValue* ptr = (DoubleParameterValue*)(*(long*)h);
		if (ptr != null)
		{
			DestroyDoubleParameterValue(ptr);
			FreeDoubleParameterValue(ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Returns the curve pointer and empties the handle, handing ownership to the caller.
	/// </summary>
	internal static unsafe GCurve* TakeGCurve(CurveHandle* h)
	{
		long result = *(long*)h;
		*(long*)h = 0L;
		return (GCurve*)result;
	}

	/// <summary>
	/// Non-owning read of the curve pointer; the handle keeps ownership.
	/// </summary>
	internal static unsafe GCurve* PeekGCurve(CurveHandle* h)
	{
		return (GCurve*)(*(long*)h);
	}

	/// <summary>
	/// Move-assignment: o's value goes to h and o is zeroed, so exactly one handle refers to the
	/// curve afterwards. Any value h held before is overwritten as is.
	/// </summary>
	internal static unsafe CurveHandle* MoveGCurveHandle(CurveHandle* h, CurveHandle* o)
	{
		long result = *(long*)o;
		*(long*)o = 0L;
		*(long*)h = result;
		return h;
	}

	/// <summary>
	/// Destroys a non-null FailureMessage, then frees it with a sized delete instead of a Free*
	/// helper, and clears the slot.
	/// </summary>
	internal static unsafe void ReleaseFailureMessage(FailureMessageHolder* h)
	{
		FailureMessage* ptr = (FailureMessage*)(*(long*)h);
		if (ptr != null)
		{
			DestroyFailureMessage(ptr);
			delete(ptr, 184uL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Moves the failure message pointer from o into h and zeroes o, the same pattern as
	/// MoveGCurveHandle.
	/// </summary>
	internal static unsafe FailureMessageHolder* MoveFailureMessageHandle(FailureMessageHolder* h, FailureMessageHolder* o)
	{
		long result = *(long*)o;
		*(long*)o = 0L;
		*(long*)h = result;
		return h;
	}

	/// <summary>
	/// Ownership transfer for Pick: returns the pointer and zeroes the slot.
	/// </summary>
	internal static unsafe Pick* TakePick(NativePickHandle* h)
	{
		long result = *(long*)h;
		*(long*)h = 0L;
		return (Pick*)result;
	}

	/// <summary>
	/// Reads the Pick pointer without changing ownership.
	/// </summary>
	internal static unsafe Pick* PeekPick(NativePickHandle* h)
	{
		return (Pick*)(*(long*)h);
	}

	/// <summary>
	/// Destroys and frees a non-null Pick, then zeroes the slot.
	/// </summary>
	internal static unsafe void ReleasePick(NativePickHandle* h)
	{
		Pick* ptr = (Pick*)(*(long*)h);
		if (ptr != null)
		{
			DestroyPick(ptr);
			FreePick(ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Returns the subelement pointer and zeroes the slot, so IsNullSubelementHandle reports the
	/// handle as empty afterwards.
	/// </summary>
	internal static unsafe Subelement* TakeSubelement(NativeSubelementHandle* h)
	{
		long result = *(long*)h;
		*(long*)h = 0L;
		return (Subelement*)result;
	}

	/// <summary>
	/// Destroys a non-null subelement, releases it with a sized delete, and clears the slot.
	/// </summary>
	internal static unsafe void ReleaseSubelement(NativeSubelementHandle* h)
	{
		Subelement* ptr = (Subelement*)(*(long*)h);
		if (ptr != null)
		{
			DestroySubelement(ptr);
			delete(ptr, 32uL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle for the Type and stores it as a 64-bit value in the slot. The
	/// Type then stays reachable until that handle is freed.
	/// </summary>
	internal static unsafe APIUnmanagedBoxes.NativeTypeBoxHandle* CreateTypeHandle(APIUnmanagedBoxes.NativeTypeBoxHandle* h, Type pObject)
	{
		IntPtr n = (IntPtr)GCHandle.Alloc(pObject);
		*(long*)h = (long)n;
		return h;
	}

	/// <summary>
	/// Zeroes the slot without releasing anything it held, giving the set handle an empty starting
	/// state.
	/// </summary>
	internal static unsafe crs_impl.NativeElementIdSet* ResetElementIdSet(crs_impl.NativeElementIdSet* h)
	{
		*(long*)h = 0L;
		return h;
	}

	/// <summary>
	/// The destination is zeroed before CopyHandle runs, so the copy starts from an empty slot and
	/// not from leftover memory.
	/// </summary>
	internal static unsafe NativeHandleValue* ResetAndCopyHandle(NativeHandleValue* h, NativeHandleValue* other)
	{
		*(long*)h = 0L;
		CopyHandle(h, other);
		return h;
	}

	/// <summary>
	/// Destructor with flags. The object is always destroyed, and bit 1 decides whether its memory
	/// is freed as well, while bit 4 chooses how. For example, flags 0 destroys only, flags 1
	/// destroys and then calls FreeDoubleParameterValue, and flags 5 destroys and then uses a sized
	/// delete. The same pointer is returned in every case.
	/// </summary>
	internal static unsafe void* DisposeDoubleParameterValue(DoubleParameterValue* h, uint flags)
	{
		DestroyDoubleParameterValue(h);
		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				FreeDoubleParameterValue(h);
			}
			else
			{
				delete(h, 32uL);
			}
		}
		return h;
	}

	/// <summary>
	/// Same flag logic as DisposeDoubleParameterValue: bit 1 frees the memory, and bit 4 switches
	/// from FreeSpecialParameterValue to a sized delete.
	/// </summary>
	internal static unsafe void* DisposeSpecialParameterValue(SpecialParameterValue* h, uint flags)
	{
		DestroySpecialParameterValue(h);
		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				FreeSpecialParameterValue(h);
			}
			else
			{
				delete(h, 32uL);
			}
		}
		return h;
	}

	/// <summary>
	/// Same flag scheme as the other Dispose* helpers: destroy always, free when bit 1 is set, and
	/// use the sized delete when bit 4 is also set.
	/// </summary>
	internal static unsafe void* DisposeCurveLoop(CurveLoop* h, uint flags)
	{
		DestroyCurveLoop(h);
		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				FreeCurveLoop(h);
			}
			else
			{
				delete(h, 40uL);
			}
		}
		return h;
	}

	/// <summary>
	/// Only bit 1 matters here. When it is set the destroyed message is released with a sized
	/// delete, and bit 4 has no effect.
	/// </summary>
	internal static unsafe void* DisposeFailureMessage(FailureMessage* h, uint flags)
	{
		DestroyFailureMessage(h);
		if ((flags & 1) != 0)
		{
			delete(h, 184uL);
		}
		return h;
	}

	/// <summary>
	/// Destroys the Pick. With bit 1 set it is then freed, through FreePick unless bit 4 selects
	/// the sized delete.
	/// </summary>
	internal static unsafe void* DisposePick(Pick* h, uint flags)
	{
		DestroyPick(h);
		if ((flags & 1) != 0)
		{
			if ((flags & 4) == 0)
			{
				FreePick(h);
			}
			else
			{
				delete(h, 48uL);
			}
		}
		return h;
	}

	/// <summary>
	/// As with DisposeFailureMessage, bit 1 alone decides whether the destroyed subelement is
	/// released with a sized delete.
	/// </summary>
	internal static unsafe void* DisposeSubelement(Subelement* h, uint flags)
	{
		DestroySubelement(h);
		if ((flags & 1) != 0)
		{
			delete(h, 32uL);
		}
		return h;
	}

	/// <summary>
	/// The native ElementId is dereferenced and passed to the proxy constructor, so nativeObj must
	/// not be null. The tag argument is unused.
	/// </summary>
	internal static unsafe void MarshalElementIdToManaged(
		ElementId* nativeObj,
		ref ElementIdProxy managedObj,
		_api_proxytype_tag_elementid tag)
	{
		managedObj = new ElementIdProxy(*nativeObj);
	}

	internal static unsafe void MarshalElementIdToNative(
		ElementIdProxy managedObj,
		ElementId* nativeObj,
		ManagedProxyToNativeParameter convParam,
		_api_proxytype_tag_elementid tag)
	{
		ConvertElementIdToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The string(char*) constructor copies characters up to the first null terminator, so the
	/// managed string does not stay tied to the AString's buffer.
	/// </summary>
	internal static unsafe void MarshalStringToManaged(
		AString* nativeObj,
		ref string managedObj,
		_api_proxytype_tag_astring tag)
	{
		managedObj = new string(GetAStringChars(nativeObj));
	}

	internal static unsafe void MarshalStringToNative(
		string managedObj,
		AString* nativeObj,
		ManagedProxyToNativeParameter convParam,
		_api_proxytype_tag_astring tag)
	{
		ConvertStringToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Primitive doubles are copied by value in both directions, and the trailing tag parameter is
	/// ignored.
	/// </summary>
	internal static unsafe void MarshalDoubleToManaged(double* nativeObj, ref double managedObj, _api_proxytype_tag_implicit _api_innerTypeIsPrimitive)
	{
		managedObj = *nativeObj;
	}

	internal static unsafe void MarshalDoubleToNative(ref double managedObj, double* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit _api_innerTypeIsPrimitive)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Enum reader variant with a tag parameter: the int-reinterpret cast works the same way as in
	/// the tag-less versions above it.
	/// </summary>
	internal static unsafe void MarshalBreakPatternConditionToManaged(BreakPatternCondition.Enum* nativeObj, ref BreakPatternConditionProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (BreakPatternConditionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalBreakPatternConditionToNative(ref BreakPatternConditionProxy managedObj, BreakPatternCondition.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalPatternJustificationToManaged(PatternJustification.Enum* nativeObj, ref PatternJustificationProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (PatternJustificationProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalPatternJustificationToNative(ref PatternJustificationProxy managedObj, PatternJustification.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalIntToManaged(int* nativeObj, ref int managedObj, _api_proxytype_tag_implicit _api_innerTypeIsPrimitive)
	{
		managedObj = *nativeObj;
	}

	internal static unsafe void MarshalIntToNative(ref int managedObj, int* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit _api_innerTypeIsPrimitive)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// A null native pointer maps to a null proxy. Otherwise the proxy wraps the given BalusterInfo
	/// pointer.
	/// </summary>
	internal static unsafe void MarshalBalusterInfoToManaged(BalusterInfo* nativeObj, ref BalusterInfoProxy managedObj, _api_proxytype_tag_refclass tag)
	{
		if (nativeObj == null)
		{
			managedObj = null;
		}
		else
		{
			managedObj = new BalusterInfoProxy(nativeObj, false);
		}
	}

	internal static unsafe void MarshalBalusterPatternToManaged(BalusterPattern* nativeObj, ref BalusterPatternProxy managedObj, _api_proxytype_tag_refclass tag)
	{
		if (nativeObj == null)
		{
			managedObj = null;
		}
		else
		{
			managedObj = new BalusterPatternProxy(nativeObj, false);
		}
	}

	internal static unsafe void MarshalPostPatternToManaged(PostPattern* nativeObj, ref PostPatternProxy managedObj, _api_proxytype_tag_refclass tag)
	{
		if (nativeObj == null)
		{
			managedObj = null;
		}
		else
		{
			managedObj = new PostPatternProxy(nativeObj, false);
		}
	}

	/// <summary>
	/// Only the first byte is read, and any non-zero byte counts as true. For example, a stored
	/// byte of 2 becomes true.
	/// </summary>
	internal static unsafe void MarshalBoolToManaged(bool* nativeObj, ref bool managedObj, _api_proxytype_tag_implicit _api_innerTypeIsPrimitive)
	{
		managedObj = *(byte*)nativeObj != 0;
	}

	/// <summary>
	/// The managed bool is written directly into the native bool storage.
	/// </summary>
	internal static unsafe void MarshalBoolToNative(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit _api_innerTypeIsPrimitive)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Identity helpers: each returns its pointer argument unchanged.
	/// </summary>
	internal static unsafe double* PassThroughDoublePointer(double* _Arg)
	{
		return _Arg;
	}

	internal static unsafe Err* PassThroughErrPointer(Err* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ElementId* PassThroughElementIdPointer(ElementId* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Rail enums use the same int cast in both directions, so a native value outside the proxy's
	/// members passes through unchecked.
	/// </summary>
	internal static unsafe void MarshalRailExtensionStyleToManaged(RailExtensionStyle.Enum* nativeObj, ref RailExtensionStyleProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (RailExtensionStyleProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalRailExtensionStyleToNative(ref RailExtensionStyleProxy managedObj, RailExtensionStyle.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalRailTransitionOptionToManaged(RailTransitionOption.Enum* nativeObj, ref RailTransitionOptionProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (RailTransitionOptionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalRailTransitionOptionToNative(ref RailTransitionOptionProxy managedObj, RailTransitionOption.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalRailTypeDefaultJoinOptionToManaged(RailTypeDefaultJoinOption.Enum* nativeObj, ref RailTypeDefaultJoinOptionProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (RailTypeDefaultJoinOptionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalRailTypeDefaultJoinOptionToNative(ref RailTypeDefaultJoinOptionProxy managedObj, RailTypeDefaultJoinOption.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Null-checked wrap, the same as the other refclass readers: null stays null, and any other
	/// pointer gets a proxy over the same address.
	/// </summary>
	internal static unsafe void MarshalNonContinuousRailInfoToManaged(NonContinuousRailInfo* nativeObj, ref NonContinuousRailInfoProxy managedObj, _api_proxytype_tag_refclass tag)
	{
		if (nativeObj == null)
		{
			managedObj = null;
		}
		else
		{
			managedObj = new NonContinuousRailInfoProxy(nativeObj, false);
		}
	}

	internal static unsafe ElementId* PassThroughElementIdArgPointer(ElementId* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void MarshalBreakCornerConditionToManaged(BreakCornerCondition.Enum* nativeObj, ref BreakCornerConditionProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (BreakCornerConditionProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalBreakCornerConditionToNative(ref BreakCornerConditionProxy managedObj, BreakCornerCondition.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalCutMarkSymbolToManaged(CutMarkSymbol.Enum* nativeObj, ref CutMarkSymbolProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (CutMarkSymbolProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalCutMarkSymbolToNative(ref CutMarkSymbolProxy managedObj, CutMarkSymbol.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalCutLineTypeToManaged(CutLineType.Enum* nativeObj, ref CutLineTypeProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (CutLineTypeProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalCutLineTypeToNative(ref CutLineTypeProxy managedObj, CutLineType.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalRailSupportJustificationToManaged(RailSupportJustification.Enum* nativeObj, ref RailSupportJustificationProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (RailSupportJustificationProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalRailSupportJustificationToNative(ref RailSupportJustificationProxy managedObj, RailSupportJustification.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	internal static unsafe void MarshalRailSupportsLayoutToManaged(RailSupportsLayout.Enum* nativeObj, ref RailSupportsLayoutProxy managedObj, _api_proxytype_tag_enum tag)
	{
		managedObj = (RailSupportsLayoutProxy)(*(int*)nativeObj);
	}

	internal static unsafe void MarshalRailSupportsLayoutToNative(ref RailSupportsLayoutProxy managedObj, RailSupportsLayout.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum tag)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// The tag parameter only adds an overload shape. It is not used, and the call goes to
	/// ConvertStairsToNative with the proxy, the target slot and the conversion parameter.
	/// </summary>
	internal static unsafe void MarshalStairsToNative(
		ref StairsProxy managedObj,
		StairsElement** nativeObj,
		ManagedProxyToNativeParameter convParam,
		_api_proxytype_tag_refclass tag)
	{
		ConvertStairsToNative(managedObj, nativeObj, convParam);
	}
}
