using System.Runtime.InteropServices;

namespace ObsaDex.Luma.CSRenderLib;

/// <summary>
/// Lays the host's resource paths out as the native struct: each string as NUL-terminated UTF-8,
/// each folder list as an array of such strings with its count. The memory lives until Dispose,
/// so the struct must only be used while the marshaller is alive.
/// </summary>
internal sealed class NativeClientResourcePathsMarshaller : IDisposable
{
    private readonly List<nint> _allocations = new List<nint>();
    private PreviewServiceNativeMethods.NativeClientResourcePaths _nativeClientResourcePaths;

    internal NativeClientResourcePathsMarshaller(ClientResourcePaths clientResourcePaths)
    {
        if (clientResourcePaths == null)
        {
            throw new ArgumentNullException(nameof(clientResourcePaths));
        }

        _nativeClientResourcePaths.mediaImagesFolder = AllocateString(clientResourcePaths.MediaImagesFolder);
        _nativeClientResourcePaths.keystrokeInformationDirectory = AllocateString(clientResourcePaths.KeystrokeInformationDirectory);
        _nativeClientResourcePaths.keystrokeImagesDirectory = AllocateString(clientResourcePaths.KeystrokeImagesDirectory);
        _nativeClientResourcePaths.macKeystrokeImagesDirectory = AllocateString(clientResourcePaths.MacKeystrokeImagesDirectory);
        _nativeClientResourcePaths.cursorSoundFXFolder = AllocateString(clientResourcePaths.CursorSoundFXFolder);
        _nativeClientResourcePaths.deviceFrameFolders = AllocateStringArray(clientResourcePaths.DeviceFrameFolders, out _nativeClientResourcePaths.deviceFrameFolderCount);
        _nativeClientResourcePaths.colorLUTFolders = AllocateStringArray(clientResourcePaths.ColorLUTFolders, out _nativeClientResourcePaths.colorLUTFolderCount);
        _nativeClientResourcePaths.cursorImagesFolder = AllocateString(clientResourcePaths.CursorImagesFolder);
        _nativeClientResourcePaths.cursorImagePacksFolder = AllocateString(clientResourcePaths.CursorImagePacksFolder);
        _nativeClientResourcePaths.backgroundRemovalModelJSONPath = AllocateString(clientResourcePaths.BackgroundRemovalModelJSONPath);
        _nativeClientResourcePaths.backgroundRemovalModelWeightsPath = AllocateString(clientResourcePaths.BackgroundRemovalModelWeightsPath);
        _nativeClientResourcePaths.transcriptionLanguageModel = AllocateString(clientResourcePaths.TranscriptionLanguageModel);
        _nativeClientResourcePaths.deepFilterNet3ModelPath = AllocateString(clientResourcePaths.DeepFilterNet3ModelPath);
    }

    /// <summary>
    /// A copy of the struct; its pointers stay valid until Dispose.
    /// </summary>
    internal PreviewServiceNativeMethods.NativeClientResourcePaths NativeClientResourcePaths => _nativeClientResourcePaths;

    public void Dispose()
    {
        foreach (var allocation in _allocations)
        {
            Marshal.FreeCoTaskMem(allocation);
        }

        _allocations.Clear();
        _nativeClientResourcePaths = default;
    }

    /// <summary>
    /// A null string stays a null pointer.
    /// </summary>
    private nint AllocateString(string value)
    {
        if (value == null)
        {
            return IntPtr.Zero;
        }

        var pointer = Marshal.StringToCoTaskMemUTF8(value);
        _allocations.Add(pointer);
        return pointer;
    }

    /// <summary>
    /// An empty or missing list is a null pointer with a count of 0.
    /// </summary>
    private nint AllocateStringArray(IList<string> values, out int count)
    {
        count = values?.Count ?? 0;
        if (count == 0)
        {
            return IntPtr.Zero;
        }

        var array = Marshal.AllocCoTaskMem(IntPtr.Size * count);
        _allocations.Add(array);
        for (var i = 0; i < count; i++)
        {
            Marshal.WriteIntPtr(array, i * IntPtr.Size, AllocateString(values[i]));
        }

        return array;
    }
}
