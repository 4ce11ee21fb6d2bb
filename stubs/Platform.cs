// Plain stand-in for the platform calls the module makes: Win32 critical sections and the last
// error, OLE's BSTR and VARIANT routines, the MFC and ATL exception and string helpers, the C
// runtime's exit registration and the C++ runtime's atomics and exception_ptr. Each does the work
// from its input with managed means: a critical section is a re-entrant Monitor lock, a BSTR a
// heap block with its byte length in front, an exception a managed exception carrying the code or
// the native object's address.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// What a native C++ exception becomes when it reaches managed code.
/// </summary>
internal sealed class HostNativeException : Exception
{
    internal HostNativeException(nint nativeObject)
        : base($"A native exception was thrown (object at 0x{nativeObject:X}).")
    {
        NativeObject = nativeObject;
    }

    internal nint NativeObject { get; }
}

internal partial class Module1
{
    private const uint CRITICAL_SECTION_NO_DEBUG_INFO = 0x01000000;
    private const uint ERROR_INVALID_PARAMETER = 87;
    private const int DISP_E_BADVARTYPE = unchecked((int)0x80020008);

    [ThreadStatic]
    private static uint s_lastError;

    private static unsafe ATL.IAtlStringMgr* s_stringManager;

    private static readonly object s_stringManagerLock = new object();

    /// <summary>
    /// The functions registered through _atexit_m, run in reverse order when the process exits.
    /// </summary>
    internal static readonly List<nint> s_exitFunctions = new List<nint>();

    internal static uint GetLastError()
    {
        return s_lastError;
    }

    /// <summary>
    /// InitializeCriticalSectionEx: gives nonzero on success; an unknown flag fails with
    /// ERROR_INVALID_PARAMETER as the last error.
    /// </summary>
    internal static unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* cs, uint spinCount, uint flags)
    {
        if ((flags & ~CRITICAL_SECTION_NO_DEBUG_INFO) != 0)
        {
            s_lastError = ERROR_INVALID_PARAMETER;
            return 0;
        }
        *cs = default;
        cs->LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 1;
    }

    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        GCHandle.FromIntPtr(cs->LockHandle).Free();
        *cs = default;
    }

    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        Monitor.Enter(GCHandle.FromIntPtr(cs->LockHandle).Target);
    }

    internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* cs)
    {
        Monitor.Exit(GCHandle.FromIntPtr(cs->LockHandle).Target);
    }

    /// <summary>
    /// A BSTR points just past a 4-byte byte count; two zero bytes follow the data.
    /// </summary>
    internal static unsafe char* SysAllocStringByteLen(long psz, uint len)
    {
        byte* block = (byte*)NativeMemory.AllocZeroed((nuint)len + 6);
        *(uint*)block = len;
        if (psz != 0)
        {
            Buffer.MemoryCopy((void*)psz, block + 4, len, len);
        }
        return (char*)(block + 4);
    }

    internal static unsafe uint SysStringByteLen(ulong bstr)
    {
        return bstr == 0 ? 0U : *(uint*)(bstr - 4);
    }

    internal static unsafe void SysFreeString(char* bstr)
    {
        if (bstr != null)
        {
            NativeMemory.Free((byte*)bstr - 4);
        }
    }

    /// <summary>
    /// Clears the destination, then copies the source: a BSTR into a new BSTR, a plain value as it
    /// is; a VARIANT copied onto itself stays as it is. This stand-in has no COM objects, arrays or
    /// references, so those types give DISP_E_BADVARTYPE.
    /// </summary>
    internal static unsafe int VariantCopy(tagVARIANT* dest, tagVARIANT* src)
    {
        var vt = (VarEnum)src->vt;
        if (vt > VarEnum.VT_UINT || vt == VarEnum.VT_DISPATCH || vt == VarEnum.VT_VARIANT
            || vt == VarEnum.VT_UNKNOWN || (int)vt == 15)
        {
            return DISP_E_BADVARTYPE;
        }
        if (dest == src)
        {
            return 0;
        }
        if ((VarEnum)dest->vt == VarEnum.VT_BSTR)
        {
            SysFreeString((char*)dest->Value);
        }
        *dest = *src;
        if (vt == VarEnum.VT_BSTR && src->Value != 0)
        {
            dest->Value = (long)SysAllocStringByteLen(src->Value, SysStringByteLen((ulong)src->Value));
        }
        return 0;
    }

    internal static void AfxThrowMemoryException()
    {
        throw new OutOfMemoryException();
    }

    internal static void AfxThrowOleException(int sc)
    {
        throw new COMException("OLE exception", sc);
    }

    internal static unsafe void ThrowNativeException(ApplicationException* e)
    {
        throw new HostNativeException((nint)e);
    }

    /// <summary>
    /// Creates the static string manager once, also when several threads ask for it first.
    /// </summary>
    internal static unsafe void CreateStaticStringManager()
    {
        lock (s_stringManagerLock)
        {
            if (s_stringManager == null)
            {
                s_stringManager = (ATL.IAtlStringMgr*)@new((ulong)sizeof(ATL.IAtlStringMgr));
            }
        }
    }

    internal static unsafe void DestroyStaticStringManager()
    {
        delete(s_stringManager);
        s_stringManager = null;
    }

    internal static unsafe ATL.IAtlStringMgr* AfxGetStringManager()
    {
        CreateStaticStringManager();
        return s_stringManager;
    }

    internal static unsafe int _atexit_m(delegate*<void> function)
    {
        lock (s_exitFunctions)
        {
            if (s_exitFunctions.Count == 0)
            {
                AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
                {
                    for (int i = s_exitFunctions.Count - 1; i >= 0; i--)
                    {
                        ((delegate*<void>)s_exitFunctions[i])();
                    }
                };
            }
            s_exitFunctions.Add((nint)function);
        }
        return 0;
    }

    /// <summary>
    /// Assigns text to the string: the old buffer is freed and a new terminated one made.
    /// </summary>
    internal static unsafe void AssignCString(ATL.CStringT* s, string text)
    {
        text ??= string.Empty;
        delete(s->Chars);
        char* chars = (char*)@new((ulong)(text.Length + 1) * 2);
        text.AsSpan().CopyTo(new Span<char>(chars, text.Length));
        chars[text.Length] = '\0';
        s->Chars = chars;
    }

    internal static unsafe char* GetAStringChars(AString* s)
    {
        return s->Chars;
    }

    /// <summary>
    /// Releases the held interface pointer; this stand-in has no COM objects to release.
    /// </summary>
    internal static unsafe void ReleaseHeldInterface(ATL.PiHolder* h)
    {
        h->Pointer = null;
    }

    internal static unsafe uint FetchAdd(std.atomic_uint* value, uint operand, std.memory_order order)
    {
        return (uint)Interlocked.Add(ref *(int*)value, (int)operand) - operand;
    }

    internal static unsafe void __ExceptionPtrDestroy(void* p)
    {
        *(std.exception_ptr*)p = default;
    }
}
