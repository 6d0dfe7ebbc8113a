using System.Runtime.InteropServices;

/// <summary>
/// Passes strings to the native renderer as NUL-terminated UTF-8 and reads them back. The imports
/// name it by its bare type name, which the runtime looks up in the global namespace of this
/// assembly, so it sits outside any namespace.
/// </summary>
internal sealed class UTF8Marshaler : ICustomMarshaler
{
    private static readonly UTF8Marshaler _instance = new UTF8Marshaler();

    /// <summary>
    /// The runtime calls this once per import; the cookie is not used.
    /// </summary>
    public static ICustomMarshaler GetInstance(string cookie)
    {
        return _instance;
    }

    /// <summary>
    /// A null string becomes a null pointer. The buffer is freed by CleanUpNativeData after the
    /// call.
    /// </summary>
    public IntPtr MarshalManagedToNative(object managedObj)
    {
        if (managedObj == null)
        {
            return IntPtr.Zero;
        }

        if (managedObj is not string text)
        {
            throw new MarshalDirectiveException("UTF8Marshaler marshals strings only.");
        }

        return Marshal.StringToCoTaskMemUTF8(text);
    }

    public object MarshalNativeToManaged(IntPtr pNativeData)
    {
        return Marshal.PtrToStringUTF8(pNativeData);
    }

    public void CleanUpNativeData(IntPtr pNativeData)
    {
        Marshal.FreeCoTaskMem(pNativeData);
    }

    public void CleanUpManagedData(object managedObj)
    {
    }

    /// <summary>
    /// -1: the data is passed by pointer, not as a value of fixed size.
    /// </summary>
    public int GetNativeDataSize()
    {
        return -1;
    }
}
