using Autodesk.Revit.Proxy;
using Xunit;

/// <summary>
/// The host's part in the tests: native objects come from the stand-in heap.
/// </summary>
internal static unsafe class Native
{
    internal static T* New<T>() where T : unmanaged
    {
        return (T*)Module1.@new((ulong)sizeof(T));
    }

    internal static bool IsLive(void* p)
    {
        return Module1.IsLiveBlock(p, out _, out _);
    }

    internal static void AssertProxy(NativeObjectProxy proxy, void* expected, bool owned)
    {
        Assert.NotNull(proxy);
        Assert.Equal((nint)expected, (nint)proxy.NativeObject);
        Assert.Equal(owned, proxy.Owned);
    }
}
