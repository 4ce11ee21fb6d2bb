internal partial class Module1
{
    /// <summary>
    /// All ...ToNative converters for proxy objects follow this rule for a null proxy. With no
    /// conversion parameter they return and leave the output untouched. With ReplaceNullWithEmpty
    /// they write a null native pointer. Any other option throws ArgumentNullExceptionProxy, naming
    /// the argument from convParam. A non-null proxy has its wrapped native pointer written out.
    /// </summary>
    internal static unsafe void ConvertCurveToNative(Autodesk.Revit.Proxy.DB.CurveProxy managedObj, GCurve** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        // A null proxy has no native object to hand over, so this check must come before the
        // getter call below, which would otherwise fail on a null reference.
        if (managedObj == null)
        {
            // The option is only read when convParam exists, so a null convParam never reaches the
            // Option test.
            if (convParam != null)
            {
                // ReplaceNullWithEmpty is the single option that turns a null proxy into a
                // success. Every other value of Option falls through to the throw.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                // The constant names this converter so the exception can say which conversion
                // rejected the null argument.
                const string cppParam1 = "APIGCurveProxyTypeConverter::ManagedToNative";
                // convParam supplies both the argument name and its own string form, so the error
                // reports which caller argument was null and under what conversion settings.
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGCurveProxyTypeConverter.h", 99, cppParam1), convParam.ArgName, convParam.ToString());
            }
            // Returns with *nativeObj unchanged, so the caller's initial value is what it keeps.
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsConstGCurve();
    }

    /// <summary>
    /// Returns the first pointer as is and never reads the second. The function therefore acts as
    /// an identity step wherever a two-argument signature is expected.
    /// </summary>
    internal static unsafe CurveLoopOpenFlagSettingAccessor* PassThroughAccessor(CurveLoopOpenFlagSettingAccessor* accessor, CurveLoopOpenFlagSettingAccessor* other)
    {
        // No copy or validation happens here, so a null accessor comes back as null.
        return accessor;
    }

    /// <summary>
    /// Proxy factories of this kind hand the ownership flag straight to the proxy. With true the
    /// proxy is responsible for the native object; with false it only refers to it.
    /// </summary>
    internal static unsafe object ContinuousRailProxy_ContinuousRail_Creator(ContinuousRail* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.ContinuousRailProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Same pattern as the rail creator above: the ownership flag passes through unchanged and the
    /// result is returned as object, so callers must cast it to the proxy type.
    /// </summary>
    internal static unsafe object ContinuousRailTypeProxy_ContinuousRailType_Creator(ContinuousRailType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.ContinuousRailTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The proxy for a cut mark type is built the same way, and the owned value decides whether the
    /// proxy is responsible for the native object.
    /// </summary>
    internal static unsafe object CutMarkTypeProxy_CutMarkType_Creator(CutMarkType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.CutMarkTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Handrail proxies follow the same factory shape. Passing owned as false gives a proxy that
    /// only refers to native memory it must not outlive.
    /// </summary>
    internal static unsafe object HandRailProxy_HandRail_Creator(HandRail* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.HandRailProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The factory for handrail types differs from the one above only in the native and proxy
    /// types.
    /// </summary>
    internal static unsafe object HandRailTypeProxy_HandRailType_Creator(HandRailType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.HandRailTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Multistory stairs proxies are created here. ConvertMultistoryStairsFromNative below goes
    /// through a marshaller instead of this factory.
    /// </summary>
    internal static unsafe object MultistoryStairsProxy_MultistoryStairs_Creator(MultistoryStairs* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.MultistoryStairsProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Each FromNative wrapper of this kind maps a null native pointer to a null proxy. Otherwise
    /// it passes false as the ownership flag, so the proxy views native memory it does not own and
    /// must not outlive that memory.
    /// </summary>
    internal static unsafe void ConvertNonContinuousRailInfoFromNative(NonContinuousRailInfo* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.NonContinuousRailInfoProxy managedObj)
    {
        // Same null-to-null rule as the other FromNative wrappers. The proxy is built with false,
        // so it does not own the info object.
        if (nativeObj == null)
            managedObj = null;
        else
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.NonContinuousRailInfoProxy(nativeObj, false);
    }

    /// <summary>
    /// The rail structure pointer gets the same treatment: null stays null, and otherwise the proxy
    /// is a non-owning view.
    /// </summary>
    internal static unsafe void ConvertNonContinuousRailStructureFromNative(NonContinuousRailStructure* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.NonContinuousRailStructureProxy managedObj)
    {
        if (nativeObj == null)
            managedObj = null;
        else
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.NonContinuousRailStructureProxy(nativeObj, false);
    }

    /// <summary>
    /// This proxy lives directly in the DB namespace, while the matching type proxy below lives in
    /// Architecture. The namespaces of the two differ, but the factory shape is the same.
    /// </summary>
    internal static unsafe object NumberSystemProxy_NumberSystem_Creator(NumberSystem* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.NumberSystemProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The ownership flag is forwarded untouched, like every creator in this group.
    /// </summary>
    internal static unsafe object NumberSystemTypeProxy_NumberSystemType_Creator(NumberSystemType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.NumberSystemTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Null handling matches ConvertCurveToNative. A non-null proxy yields the pointer from
    /// getNativeObjectAsStairsElement, a non-const getter, unlike the curve, line and reference
    /// converters.
    /// </summary>
    internal static unsafe void ConvertStairsToNative(Autodesk.Revit.Proxy.DB.Architecture.StairsProxy managedObj, StairsElement** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                // Only this option accepts a null stairs proxy and writes a null StairsElement
                // pointer.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APIStairsElementProxyTypeConverter::ManagedToNative";
                // convParam.ArgName identifies which parameter of the calling API was null.
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\StairRamp\\StairRampDBAPI\\inc\\APIStairsElementProxyTypeConverter.h", 79, cppParam1), convParam.ArgName, convParam.ToString());
            }
            // With no conversion parameter, a null proxy is silently accepted and the output
            // pointer keeps whatever the caller put there.
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsStairsElement();
    }

    /// <summary>
    /// The document converter follows the same three-way null rule. Its pointer comes from the
    /// document proxy's ADocument getter.
    /// </summary>
    internal static unsafe void ConvertDocumentToNative(Autodesk.Revit.Proxy.DB.DocumentProxy managedObj, ADocument** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                // A caller that allows an empty document asks for it through ReplaceNullWithEmpty
                // and receives a null ADocument pointer.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APIADocumentProxyTypeConverter::ManagedToNative";
                // The thrown exception names the document converter rather than a generic
                // location, which helps trace which conversion failed.
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIADocumentProxyTypeConverter.h", 79, cppParam1), convParam.ArgName, convParam.ToString());
            }
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsADocument();
    }

    /// <summary>
    /// The managed type here is a reference proxy, but the native side is a Pick pointer. The
    /// non-null path uses the const getter.
    /// </summary>
    internal static unsafe void ConvertReferenceToNative(Autodesk.Revit.Proxy.DB.ReferenceProxy managedObj, Pick** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                // When ReplaceNullWithEmpty is set, a null reference becomes a null Pick pointer
                // instead of an error.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APIPickProxyTypeConverter::ManagedToNative";
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIPickProxyTypeConverter.h", 75, cppParam1), convParam.ArgName, convParam.ToString());
            }
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsConstPick();
    }

    /// <summary>
    /// Runs the destructor first, then frees according to the flag bits: bit 1 set means the
    /// storage is released, and bit 4 chooses between the native free routine and a sized delete of
    /// 128 bytes. With bit 1 clear only the destructor runs and the caller keeps the storage. The
    /// same pointer is returned in every case.
    /// </summary>
    internal static unsafe void* DestroyStairsLogicJoin(StairsLogicJoin* @this, uint flags)
    {
        // The destructor runs before any freeing, so it still works on valid storage. Reversing
        // the order would destruct freed memory.
        DestructStairsLogicJoin(@this);
        // With bit 1 clear, this branch is skipped, so placement-style destruction can reuse the
        // storage. For example, flags 0 runs only the destructor, flags 1 frees through
        // FreeNativeMemory, and flags 5 uses the sized delete.
        if ((flags & 1u) != 0u)
        {
            // Bit 4 set selects the sized delete, so the 128-byte size passed there has to match
            // the allocation size of a StairsLogicJoin.
            if ((flags & 4u) == 0u)
                FreeNativeMemory(@this);
            else
                delete(@this, 128ul);
        }
        // When bit 1 was set, the returned address no longer refers to live storage, so callers
        // may only compare it, not dereference it.
        return @this;
    }

    /// <summary>
    /// The curve loop converter uses the same null rules. A non-null proxy yields its CurveLoop
    /// through a non-const getter.
    /// </summary>
    internal static unsafe void ConvertCurveLoopToNative(Autodesk.Revit.Proxy.DB.CurveLoopProxy managedObj, CurveLoop** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                // A null curve loop is only accepted as an empty native pointer when the caller
                // asks for it with this option.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APICurveLoopProxyTypeConverter::ManagedToNative";
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APICurveLoopProxyTypeConverter.h", 79, cppParam1), convParam.ArgName, convParam.ToString());
            }
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsCurveLoop();
    }

    /// <summary>
    /// The sketched curve data converter follows the same null rules. Its non-null path reads the
    /// proxy's SketchedStairsCurveData pointer.
    /// </summary>
    internal static unsafe void ConvertSketchedStairsCurveDataToNative(Autodesk.Revit.Proxy.DB.SketchedStairsCurveDataProxy managedObj, SketchedStairsCurveData** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APISketchedStairsCurveDataProxyTypeConverter::ManagedToNative";
                // The error carries the converter name and the argument name, so a failed call can
                // be traced to the parameter that was left null.
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\StairRamp\\StairRampDBAPI\\inc\\APISketchedStairsCurveDataProxyTypeConverter.h", 75, cppParam1), convParam.ArgName, convParam.ToString());
            }
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsSketchedStairsCurveData();
    }

    /// <summary>
    /// The native type is StairsLogicJoin, while the managed side is a component-connection proxy.
    /// The work is delegated entirely to the marshaller.
    /// </summary>
    internal static unsafe void ConvertStairsComponentConnectionFromNative(StairsLogicJoin* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.StairsComponentConnectionProxy managedObj)
    {
        // The default third argument carries no data; it only satisfies the marshaller's
        // signature.
        MarshalStairsComponentConnectionFromNative(nativeObj, ref managedObj, default);
    }

    /// <summary>
    /// Clears only the first 8 bytes, which are treated as the handle's pointer field. The Zero...
    /// helpers all return the same address so they can be used in place as initialisers.
    /// </summary>
    internal static unsafe NativeHandleOne* ZeroNativeHandleOne(NativeHandleOne* @this)
    {
        *(long*)@this = 0L;
        return @this;
    }

    /// <summary>
    /// Same eight-byte clear as ZeroNativeHandleOne. Any bytes past the first pointer field are
    /// left as they were.
    /// </summary>
    internal static unsafe CurveLoopPointerHolder* ZeroCurveLoopPointerHolder(CurveLoopPointerHolder* @this)
    {
        *(long*)@this = 0L;
        // Returning the address lets the call initialise a holder in place and pass it on in one
        // expression.
        return @this;
    }

    /// <summary>
    /// Only the leading pointer field of the list is zeroed. Other fields, if the layout has any,
    /// keep their previous contents.
    /// </summary>
    internal static unsafe NativeSketchedStairsCurveDataList* ZeroSketchedStairsCurveDataList(NativeSketchedStairsCurveDataList* @this)
    {
        *(long*)@this = 0L;
        return @this;
    }

    /// <summary>
    /// The line converter keeps the shared null rule. For a non-null proxy it writes the pointer
    /// from getNativeObjectAsConstGLine.
    /// </summary>
    internal static unsafe void ConvertLineToNative(Autodesk.Revit.Proxy.DB.LineProxy managedObj, GLine** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                // With ReplaceNullWithEmpty, a null line proxy maps to a null GLine pointer.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APIGLineProxyTypeConverter::ManagedToNative";
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGLineProxyTypeConverter.h", 99, cppParam1), convParam.ArgName, convParam.ToString());
            }
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsConstGLine();
    }

    /// <summary>
    /// The stairs run converter shares the three-way null rule. Its non-null path uses the
    /// non-const StairsRun getter.
    /// </summary>
    internal static unsafe void ConvertStairsRunToNative(Autodesk.Revit.Proxy.DB.Architecture.StairsRunProxy managedObj, StairsRun** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam != null)
            {
                // Only this option lets a null run reach native code, as a null pointer.
                if (convParam.Option == Autodesk.Revit.Proxy.ManagedProxyToNativeOption.ReplaceNullWithEmpty)
                {
                    *nativeObj = null;
                    return;
                }
                const string cppParam1 = "APIStairsRunProxyTypeConverter::ManagedToNative";
                throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\StairRamp\\StairRampDBAPI\\inc\\APIStairsRunProxyTypeConverter.h", 79, cppParam1), convParam.ArgName, convParam.ToString());
            }
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsStairsRun();
    }

    /// <summary>
    /// This is one more eight-byte clear, here for a curve list. Its result reads as null to any
    /// check that tests the first eight bytes, such as IsNullCurveHandle.
    /// </summary>
    internal static unsafe NativeCurveList* ZeroCurveList(NativeCurveList* @this)
    {
        *(long*)@this = 0L;
        return @this;
    }

    /// <summary>
    /// Unlike DestroyStairsLogicJoin, this has no bit-4 branch: bit 1 set always ends in a sized
    /// delete of 40 bytes, which must match the size of SketchedStairsCurveData.
    /// </summary>
    internal static unsafe void* DestroySketchedStairsCurveData(SketchedStairsCurveData* @this, uint flags)
    {
        // As in DestroyStairsLogicJoin, destruction precedes the release so the object's members
        // are torn down while its storage is still valid.
        DestructSketchedStairsCurveData(@this);
        // Bits other than 1 have no effect here. For example, flags 4 alone runs only the
        // destructor and keeps the storage.
        if ((flags & 1u) != 0u)
            delete(@this, 40ul);
        // The pointer is returned even after a delete, so it must not be dereferenced when bit 1
        // was set.
        return @this;
    }

    /// <summary>
    /// The edit scope proxy sits in the DB namespace rather than Architecture. The ownership flag
    /// is still passed straight through.
    /// </summary>
    internal static unsafe object StairsEditScopeProxy_StairsEditScope_Creator(StairsEditScope* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.StairsEditScopeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// StairsProxy wraps a StairsElement, the same native type that ConvertStairsToNative reads
    /// back out of the proxy.
    /// </summary>
    internal static unsafe object StairsProxy_StairsElement_Creator(StairsElement* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Landing proxies use the same factory shape with owned forwarded.
    /// </summary>
    internal static unsafe object StairsLandingProxy_StairsLanding_Creator(StairsLanding* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsLandingProxy(pNativeObj, owned);
    }

    internal static unsafe object StairsLandingTypeProxy_StairsLandingType_Creator(StairsLandingType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsLandingTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The path proxy wraps StairsPathElement, so its native type name differs from the proxy name
    /// in the same way as StairsProxy and StairsElement.
    /// </summary>
    internal static unsafe object StairsPathProxy_StairsPathElement_Creator(StairsPathElement* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsPathProxy(pNativeObj, owned);
    }

    internal static unsafe object StairsPathTypeProxy_StairsPathType_Creator(StairsPathType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsPathTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// StairsRunProxy built here is the same type that ConvertStairsRunToNative unwraps.
    /// </summary>
    internal static unsafe object StairsRunProxy_StairsRun_Creator(StairsRun* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsRunProxy(pNativeObj, owned);
    }

    internal static unsafe object StairsRunTypeProxy_StairsRunType_Creator(StairsRunType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsRunTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The factory for stairs types forwards owned unchanged.
    /// </summary>
    internal static unsafe object StairsTypeProxy_StairsType_Creator(StairsType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.StairsTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Top rail proxies follow the same pattern. A true owned value makes the proxy responsible for
    /// the native rail.
    /// </summary>
    internal static unsafe object TopRailProxy_TopRail_Creator(TopRail* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.TopRailProxy(pNativeObj, owned);
    }

    /// <summary>
    /// This is the last creator in the group, with the same shape as the rest.
    /// </summary>
    internal static unsafe object TopRailTypeProxy_TopRailType_Creator(TopRailType* pNativeObj, bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Architecture.TopRailTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Dereferences the pointer with no null check, so nativeObj must be valid. The value is passed
    /// by value into the proxy constructor.
    /// </summary>
    internal static unsafe void ConvertElementIdFromNative(ElementId* nativeObj, ref Autodesk.Revit.Proxy.DB.ElementIdProxy managedObj)
    {
        managedObj = new Autodesk.Revit.Proxy.DB.ElementIdProxy(*nativeObj);
    }

    /// <summary>
    /// The ref parameter is read, but the marshaller receives the proxy by value, so it cannot
    /// replace the caller's variable.
    /// </summary>
    internal static unsafe void ConvertElementIdToNative(ref Autodesk.Revit.Proxy.DB.ElementIdProxy managedObj, ElementId* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        // The default tag only fills the marshaller's last parameter.
        MarshalElementIdToNative(managedObj, nativeObj, convParam, default);
    }

    /// <summary>
    /// Builds a new managed string from the native character buffer; nativeObj must not be null.
    /// </summary>
    internal static unsafe void ConvertStringFromNative(AString* nativeObj, ref string managedObj)
    {
        // The managed string is a separate object built from the buffer's characters.
        managedObj = new string(GetAStringChars(nativeObj));
    }

    /// <summary>
    /// As with the element id, the ref proxy is passed on by value, so the caller's string
    /// reference never changes here.
    /// </summary>
    internal static unsafe void ConvertStringToNative(ref string managedObj, AString* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        MarshalStringToNative(managedObj, nativeObj, convParam, default);
    }

    /// <summary>
    /// A plain eight-byte copy: NaN, infinities and negative zero come through bit for bit.
    /// </summary>
    internal static unsafe void ConvertDoubleFromNative(double* nativeObj, ref double managedObj)
    {
        managedObj = *nativeObj;
    }

    /// <summary>
    /// convParam is ignored, since a double has no null case to handle.
    /// </summary>
    internal static unsafe void ConvertDoubleToNative(ref double managedObj, double* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Enum converters cast the underlying integer directly with no range check. The managed and
    /// native enums must therefore keep identical numeric values, and an unknown value passes
    /// through unchanged. The convParam argument is ignored on the ToNative side.
    /// </summary>
    internal static unsafe void ConvertBreakPatternConditionFromNative(BreakPatternCondition.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BreakPatternConditionProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.BreakPatternConditionProxy)(*nativeObj);
    }

    /// <summary>
    /// The reverse cast works the same way. For example, a proxy value of 7 with no matching native
    /// member is still written as 7.
    /// </summary>
    internal static unsafe void ConvertBreakPatternConditionToNative(ref Autodesk.Revit.Proxy.DB.Architecture.BreakPatternConditionProxy managedObj, BreakPatternCondition.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (BreakPatternCondition.Enum)managedObj;
    }

    /// <summary>
    /// Direct cast from native to proxy enum, with no range check.
    /// </summary>
    internal static unsafe void ConvertPatternJustificationFromNative(PatternJustification.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.PatternJustificationProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.PatternJustificationProxy)(*nativeObj);
    }

    /// <summary>
    /// The managed enum value is cast straight to the native enum; convParam plays no part.
    /// </summary>
    internal static unsafe void ConvertPatternJustificationToNative(ref Autodesk.Revit.Proxy.DB.Architecture.PatternJustificationProxy managedObj, PatternJustification.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (PatternJustification.Enum)managedObj;
    }

    /// <summary>
    /// The int is copied as is. Both sides have the same width, so no value can overflow.
    /// </summary>
    internal static unsafe void ConvertIntFromNative(int* nativeObj, ref int managedObj)
    {
        managedObj = *nativeObj;
    }

    /// <summary>
    /// convParam is unused because an int has no null or empty case.
    /// </summary>
    internal static unsafe void ConvertIntToNative(ref int managedObj, int* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// A null baluster info pointer gives a null proxy. Otherwise the proxy is a non-owning view
    /// with false as its flag.
    /// </summary>
    internal static unsafe void ConvertBalusterInfoFromNative(BalusterInfo* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BalusterInfoProxy managedObj)
    {
        if (nativeObj == null)
            managedObj = null;
        else
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.BalusterInfoProxy(nativeObj, false);
    }

    /// <summary>
    /// The same null rule and non-owning proxy apply to baluster patterns.
    /// </summary>
    internal static unsafe void ConvertBalusterPatternFromNative(BalusterPattern* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BalusterPatternProxy managedObj)
    {
        if (nativeObj == null)
            managedObj = null;
        else
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.BalusterPatternProxy(nativeObj, false);
    }

    /// <summary>
    /// Post patterns follow the identical rule. The proxy must not outlive the native pattern it
    /// views.
    /// </summary>
    internal static unsafe void ConvertPostPatternFromNative(PostPattern* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.PostPatternProxy managedObj)
    {
        if (nativeObj == null)
            managedObj = null;
        else
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.PostPatternProxy(nativeObj, false);
    }

    /// <summary>
    /// Reads the native bool as a byte and treats any nonzero value as true, so values other than 0
    /// and 1 still map to a valid managed bool.
    /// </summary>
    internal static unsafe void ConvertBoolFromNative(bool* nativeObj, ref bool managedObj)
    {
        // For example, a stored byte of 2 reads as true, just as 1 does.
        managedObj = *(byte*)nativeObj != 0;
    }

    /// <summary>
    /// The managed bool is written back without normalisation, and convParam is unused.
    /// </summary>
    internal static unsafe void ConvertBoolToNative(ref bool managedObj, bool* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Transfers ownership of the held DoubleParameterValue pointer into the handle. The source
    /// slot is cleared before the target is written, so exactly one holder owns the value
    /// afterwards. The previous contents of the target are overwritten without being released, so
    /// the target must not already own a value.
    /// </summary>
    internal static unsafe NativeParameterValueHandle* MoveDoubleParameterValueHandle(NativeParameterValueHandle* @this, DoubleParameterValueHolder* o, void* unused)
    {
        // The pointer is read before the source is cleared. If @this and o are the same slot, p is
        // read, the slot is nulled, then p is written back, so moving a handle onto itself keeps
        // the value.
        DoubleParameterValue* p = *(DoubleParameterValue**)o;
        *(DoubleParameterValue**)o = null;
        *(DoubleParameterValue**)@this = p;
        // The third argument is never used, and the target address is returned for chaining.
        return @this;
    }

    /// <summary>
    /// Same ownership transfer as MoveDoubleParameterValueHandle, for a SpecialParameterValue. The
    /// source ends up null and the target's old pointer is overwritten, not freed.
    /// </summary>
    internal static unsafe NativeParameterValueHandle* MoveSpecialParameterValueHandle(NativeParameterValueHandle* @this, NativeSpecialParameterValueSlot* o, void* unused)
    {
        // Read, clear, then write, in the same order as the double version, so a self-move also
        // preserves the pointer here.
        SpecialParameterValue* p = *(SpecialParameterValue**)o;
        *(SpecialParameterValue**)o = null;
        *(SpecialParameterValue**)@this = p;
        return @this;
    }

    /// <summary>
    /// An identity function: the set pointer is returned unchanged and never dereferenced.
    /// </summary>
    internal static unsafe crs_impl.NativeElementIdSet* PassThroughElementIdSet(crs_impl.NativeElementIdSet* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The handle counts as null when its first 8-byte field is zero. ConvertReferenceFromNative
    /// uses the same test on a NativePickHandle.
    /// </summary>
    internal static unsafe bool IsNullCurveHandle(CurveHandle* x, void* unused)
    {
        // Only the first eight bytes are compared, and the second argument is ignored.
        return *(long*)x == 0L;
    }

    internal static unsafe void ConvertCurveListFromNative(NativeCurveArray* nativeObj, ref System.Collections.Generic.IList<Autodesk.Revit.Proxy.DB.CurveProxy> managedObj)
    {
        // The default tag value only selects the owner-array overload of the marshaller; it
        // carries no data.
        _api_proxytype_tag_ownerarr tag = default;
        // managedObj is passed by ref, so the marshaller can replace the caller's list outright.
        MarshalCurveListToManaged(nativeObj, ref managedObj, tag);
    }

    /// <summary>
    /// The element id array uses the plain array tag rather than the owner-array tag used for
    /// curves, so a different marshaller overload handles it.
    /// </summary>
    internal static unsafe void ConvertElementIdArrayFromNative(NativeElementIdArray* nativeObj, ref System.Collections.Generic.IList<Autodesk.Revit.Proxy.DB.ElementIdProxy> managedObj)
    {
        _api_proxytype_tag_arr tag = default;
        // The resulting list flows back through the ref parameter.
        MarshalElementIdArrayToManaged(nativeObj, ref managedObj, tag);
    }

    /// <summary>
    /// Direct cast with no range check, like the other enum converters.
    /// </summary>
    internal static unsafe void ConvertRailExtensionStyleFromNative(RailExtensionStyle.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.RailExtensionStyleProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.RailExtensionStyleProxy)(*nativeObj);
    }

    /// <summary>
    /// The proxy's numeric value is written to native unchanged.
    /// </summary>
    internal static unsafe void ConvertRailExtensionStyleToNative(ref Autodesk.Revit.Proxy.DB.Architecture.RailExtensionStyleProxy managedObj, RailExtensionStyle.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (RailExtensionStyle.Enum)managedObj;
    }

    /// <summary>
    /// A rail transition option value maps one to one by its numeric value.
    /// </summary>
    internal static unsafe void ConvertRailTransitionOptionFromNative(RailTransitionOption.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.RailTransitionOptionProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.RailTransitionOptionProxy)(*nativeObj);
    }

    internal static unsafe void ConvertRailTransitionOptionToNative(ref Autodesk.Revit.Proxy.DB.Architecture.RailTransitionOptionProxy managedObj, RailTransitionOption.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (RailTransitionOption.Enum)managedObj;
    }

    /// <summary>
    /// Join option values cross unchecked in both directions.
    /// </summary>
    internal static unsafe void ConvertRailTypeDefaultJoinOptionFromNative(RailTypeDefaultJoinOption.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.RailTypeDefaultJoinOptionProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.RailTypeDefaultJoinOptionProxy)(*nativeObj);
    }

    internal static unsafe void ConvertRailTypeDefaultJoinOptionToNative(ref Autodesk.Revit.Proxy.DB.Architecture.RailTypeDefaultJoinOptionProxy managedObj, RailTypeDefaultJoinOption.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (RailTypeDefaultJoinOption.Enum)managedObj;
    }

    /// <summary>
    /// This gives the same result as ConvertNonContinuousRailInfoFromNative for the same input:
    /// null stays null, and otherwise the proxy is non-owning.
    /// </summary>
    internal static unsafe void ConvertRailInfoFromNative(NonContinuousRailInfo* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.NonContinuousRailInfoProxy managedObj)
    {
        if (nativeObj == null)
            managedObj = null;
        else
            managedObj = new Autodesk.Revit.Proxy.DB.Architecture.NonContinuousRailInfoProxy(nativeObj, false);
    }

    /// <summary>
    /// Corner conditions are cast by number. An unknown native value becomes a proxy value with
    /// that same number.
    /// </summary>
    internal static unsafe void ConvertBreakCornerConditionFromNative(BreakCornerCondition.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.BreakCornerConditionProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.BreakCornerConditionProxy)(*nativeObj);
    }

    internal static unsafe void ConvertBreakCornerConditionToNative(ref Autodesk.Revit.Proxy.DB.Architecture.BreakCornerConditionProxy managedObj, BreakCornerCondition.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (BreakCornerCondition.Enum)managedObj;
    }

    /// <summary>
    /// Cut mark symbol values pass straight through the cast.
    /// </summary>
    internal static unsafe void ConvertCutMarkSymbolFromNative(CutMarkSymbol.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.CutMarkSymbolProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.CutMarkSymbolProxy)(*nativeObj);
    }

    internal static unsafe void ConvertCutMarkSymbolToNative(ref Autodesk.Revit.Proxy.DB.Architecture.CutMarkSymbolProxy managedObj, CutMarkSymbol.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (CutMarkSymbol.Enum)managedObj;
    }

    /// <summary>
    /// The cut line type uses the same unchecked cast.
    /// </summary>
    internal static unsafe void ConvertCutLineTypeFromNative(CutLineType.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.CutLineTypeProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.CutLineTypeProxy)(*nativeObj);
    }

    internal static unsafe void ConvertCutLineTypeToNative(ref Autodesk.Revit.Proxy.DB.Architecture.CutLineTypeProxy managedObj, CutLineType.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (CutLineType.Enum)managedObj;
    }

    /// <summary>
    /// Rail support justification values are converted by their underlying integer.
    /// </summary>
    internal static unsafe void ConvertRailSupportJustificationFromNative(RailSupportJustification.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.RailSupportJustificationProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.RailSupportJustificationProxy)(*nativeObj);
    }

    internal static unsafe void ConvertRailSupportJustificationToNative(ref Autodesk.Revit.Proxy.DB.Architecture.RailSupportJustificationProxy managedObj, RailSupportJustification.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (RailSupportJustification.Enum)managedObj;
    }

    /// <summary>
    /// Supports layout values are converted the same way, so both enums must keep matching numbers.
    /// </summary>
    internal static unsafe void ConvertRailSupportsLayoutFromNative(RailSupportsLayout.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.RailSupportsLayoutProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.Architecture.RailSupportsLayoutProxy)(*nativeObj);
    }

    internal static unsafe void ConvertRailSupportsLayoutToNative(ref Autodesk.Revit.Proxy.DB.Architecture.RailSupportsLayoutProxy managedObj, RailSupportsLayout.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (RailSupportsLayout.Enum)managedObj;
    }

    /// <summary>
    /// Ref variants forward the current proxy value to the by-value converter, so their null
    /// handling is the same.
    /// </summary>
    internal static unsafe void ConvertStairsRefToNative(ref Autodesk.Revit.Proxy.DB.Architecture.StairsProxy managedObj, StairsElement** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        ConvertStairsToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// The marshaller does all the work and receives the ref so it can set the caller's proxy.
    /// </summary>
    internal static unsafe void ConvertMultistoryStairsFromNative(MultistoryStairs* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.MultistoryStairsProxy managedObj)
    {
        MarshalMultistoryStairsFromNative(nativeObj, ref managedObj, default);
    }

    /// <summary>
    /// The set tag selects the set overload of the marshaller. The ref set and convParam are
    /// forwarded as given.
    /// </summary>
    internal static unsafe void ConvertElementIdSetToNative(ref System.Collections.Generic.ISet<Autodesk.Revit.Proxy.DB.ElementIdProxy> managedObj, crs_impl.NativeElementIdSet* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        _api_proxytype_tag_set tag = default;
        MarshalElementIdSetToNative(ref managedObj, nativeObj, convParam, tag);
    }

    /// <summary>
    /// In the reverse direction, the same set tag picks the marshaller that fills or replaces the
    /// caller's managed set.
    /// </summary>
    internal static unsafe void ConvertElementIdSetFromNative(crs_impl.NativeElementIdSet* nativeObj, ref System.Collections.Generic.ISet<Autodesk.Revit.Proxy.DB.ElementIdProxy> managedObj)
    {
        _api_proxytype_tag_set tag = default;
        MarshalElementIdSetToManaged(nativeObj, ref managedObj, tag);
    }

    /// <summary>
    /// Stairs come back through the marshaller rather than by calling the stairs creator directly.
    /// </summary>
    internal static unsafe void ConvertStairsFromNative(StairsElement* nativeObj, ref Autodesk.Revit.Proxy.DB.Architecture.StairsProxy managedObj)
    {
        MarshalStairsElementFromNative(nativeObj, ref managedObj, default);
    }

    /// <summary>
    /// This is the same zero test that ConvertReferenceFromNative applies inline before
    /// marshalling.
    /// </summary>
    internal static unsafe bool IsNullPickHandle(NativePickHandle* x, void* unused)
    {
        return *(long*)x == 0L;
    }

    /// <summary>
    /// The host-or-link id is marshalled by the helper, which can assign the caller's proxy through
    /// the ref parameter.
    /// </summary>
    internal static unsafe void ConvertLinkElementIdFromNative(HostOrLinkElementId* nativeObj, ref Autodesk.Revit.Proxy.DB.LinkElementIdProxy managedObj)
    {
        MarshalLinkElementIdFromNative(nativeObj, ref managedObj, default);
    }

    /// <summary>
    /// Display rule values are cast directly between the two enums.
    /// </summary>
    internal static unsafe void ConvertNumberSystemDisplayRuleFromNative(NumberSystemDisplayRule.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.NumberSystemDisplayRuleProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.NumberSystemDisplayRuleProxy)(*nativeObj);
    }

    internal static unsafe void ConvertNumberSystemDisplayRuleToNative(ref Autodesk.Revit.Proxy.DB.NumberSystemDisplayRuleProxy managedObj, NumberSystemDisplayRule.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (NumberSystemDisplayRule.Enum)managedObj;
    }

    /// <summary>
    /// Tag orientation values are converted by number in both directions.
    /// </summary>
    internal static unsafe void ConvertTagOrientationFromNative(TagOrientation.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.TagOrientationProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.TagOrientationProxy)(*nativeObj);
    }

    internal static unsafe void ConvertTagOrientationToNative(ref Autodesk.Revit.Proxy.DB.TagOrientationProxy managedObj, TagOrientation.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (TagOrientation.Enum)managedObj;
    }

    /// <summary>
    /// Justify option values cross unchecked, so both enum definitions must agree.
    /// </summary>
    internal static unsafe void ConvertNumberSystemJustifyOptionFromNative(NumberSystemJustifyOption.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.NumberSystemJustifyOptionProxy managedObj)
    {
        managedObj = (Autodesk.Revit.Proxy.DB.NumberSystemJustifyOptionProxy)(*nativeObj);
    }

    internal static unsafe void ConvertNumberSystemJustifyOptionToNative(ref Autodesk.Revit.Proxy.DB.NumberSystemJustifyOptionProxy managedObj, NumberSystemJustifyOption.Enum* nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = (NumberSystemJustifyOption.Enum)managedObj;
    }

    /// <summary>
    /// A handle whose first 8 bytes are zero becomes a null reference proxy rather than being
    /// marshalled.
    /// </summary>
    internal static unsafe void ConvertReferenceFromNative(NativePickHandle* nativeObj, ref Autodesk.Revit.Proxy.DB.ReferenceProxy managedObj)
    {
        // Only a nonzero handle reaches the unchecked marshaller, so that call never receives a
        // null handle.
        if (*(long*)nativeObj == 0L)
            managedObj = null;
        else
            MarshalReferenceFromNativeUnchecked(nativeObj, ref managedObj, default);
    }

    /// <summary>
    /// The ref wrapper gives the by-value converter the current proxy, so a null proxy is handled
    /// by its three-way rule.
    /// </summary>
    internal static unsafe void ConvertReferenceRefToNative(ref Autodesk.Revit.Proxy.DB.ReferenceProxy managedObj, Pick** nativeObj, Autodesk.Revit.Proxy.ManagedProxyToNativeParameter convParam)
    {
        ConvertReferenceToNative(managedObj, nativeObj, convParam);
    }
}
