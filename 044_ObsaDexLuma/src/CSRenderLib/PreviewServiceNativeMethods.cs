/*
 * Declares the Cdecl imports for the native preview service in CSRenderLib.dll, the struct of
 * resource paths it receives by reference, and the three StdCall callback types it invokes. Four
 * create functions each return a handle for a different preview source: media or project,
 * transition, effect, or dynamic caption. The handle is then passed to the callback, playback,
 * seek, duration and destroy calls. Times in SeekTo and TimelineDuration are long values in
 * edit-rate units; EditRate gives units per second as a double. Strings go through the
 * UTF8Marshaler custom marshaler, and bools are marshaled as one byte (I1) rather than the
 * four-byte default.
 */
using System.Runtime.InteropServices;

namespace ObsaDex.Luma.CSRenderLib;

internal static class PreviewServiceNativeMethods
{
    /// <summary>
    /// A C# struct is laid out sequentially by default, so field order and types here must match
    /// the native struct exactly, because it is passed by reference.
    /// </summary>
    internal struct NativeClientResourcePaths
    {
        public nint mediaImagesFolder;
        public nint keystrokeInformationDirectory;
        public nint keystrokeImagesDirectory;
        public nint macKeystrokeImagesDirectory;
        public nint cursorSoundFXFolder;
        public nint deviceFrameFolders;
        /// <summary>
        /// The count gives the number of entries behind deviceFrameFolders; colorLUTFolderCount
        /// plays the same role for colorLUTFolders.
        /// </summary>
        public int deviceFrameFolderCount;
        public nint colorLUTFolders;
        public int colorLUTFolderCount;
        public nint cursorImagesFolder;
        public nint cursorImagePacksFolder;
        public nint backgroundRemovalModelJSONPath;
        public nint backgroundRemovalModelWeightsPath;
        public nint transcriptionLanguageModel;
        public nint deepFilterNet3ModelPath;
    }

    /// <summary>
    /// The callbacks use StdCall while the imported functions use Cdecl; each must match how the
    /// native side declares it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void ReceivedVideoFrameCallback(nint bitmapHandle, long time);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void ReceivedSharedPlayHeadDataUpdateCallback(long newTime);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    internal delegate void ReceivedSharedPlayStateUpdateCallback();

    // Preview Service Creation Methods
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint CSRenderLib_CreatePreviewService(
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string sourceMediaOrProjectName,
        double frameRate,
        int maxPreviewSize,
        int rendererType,
        [MarshalAs(UnmanagedType.I1)] bool useHardwareDecoding,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string gpuName,
        ref NativeClientResourcePaths clientResourcePaths,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string localizedPlaceholderMediaSubText,
        [MarshalAs(UnmanagedType.I1)] bool shouldPreviewWithEndFrame,
        [MarshalAs(UnmanagedType.I1)] bool isThumbnailPreview);

    /// <summary>
    /// Takes explicit float preview dimensions instead of a frame rate and a maximum size.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint CSRenderLib_CreateTransitionPreviewService(
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string transitionName,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string leftMediaFileName,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string rightMediaFileName,
        float previewWidth,
        float previewHeight,
        int rendererType,
        [MarshalAs(UnmanagedType.I1)] bool useHardwareDecoding,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string gpuName,
        ref NativeClientResourcePaths clientResourcePaths,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string localizedPlaceholderMediaSubText,
        [MarshalAs(UnmanagedType.I1)] bool shouldPreviewWithEndFrame,
        [MarshalAs(UnmanagedType.I1)] bool isThumbnailPreview);

    /// <summary>
    /// Takes a base project path and an effect path, with no frame rate or size arguments.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint CSRenderLib_CreateEffectPreviewService(
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string baseProjectPath,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string effectPath,
        int rendererType,
        [MarshalAs(UnmanagedType.I1)] bool useHardwareDecoding,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string gpuName,
        ref NativeClientResourcePaths clientResourcePaths,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string localizedPlaceholderMediaSubText,
        [MarshalAs(UnmanagedType.I1)] bool shouldPreviewWithEndFrame,
        [MarshalAs(UnmanagedType.I1)] bool isThumbnailPreview);

    /// <summary>
    /// Same parameter shape as the effect variant, with a dynamic-caption path in place of the
    /// effect path.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint CSRenderLib_CreateDynamicCaptionPreviewService(
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string baseProjectPath,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string dynamicCaptionPath,
        int rendererType,
        [MarshalAs(UnmanagedType.I1)] bool useHardwareDecoding,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string gpuName,
        ref NativeClientResourcePaths clientResourcePaths,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string localizedPlaceholderMediaSubText,
        [MarshalAs(UnmanagedType.I1)] bool shouldPreviewWithEndFrame,
        [MarshalAs(UnmanagedType.I1)] bool isThumbnailPreview);

    /// <summary>
    /// After this call the handle must not be used again; PreviewManager sets its copy to zero
    /// right away.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CSRenderLib_DestroyPreviewService(nint handle);

    /// <summary>
    /// Native code keeps these function pointers, so the delegates passed in must stay referenced
    /// by the caller for as long as the service lives.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CSRenderLib_PreviewServiceSetCallbacks(
        nint handle,
        ReceivedVideoFrameCallback receivedVideoFrameCallback,
        ReceivedSharedPlayStateUpdateCallback receivedSharedPlayStateUpdateCallback,
        ReceivedSharedPlayHeadDataUpdateCallback receivedSharedPlayHeadDataUpdateCallback);

    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CSRenderLib_PreviewServicePlay(nint handle);

    /// <summary>
    /// The one-byte waitForCompletion flag chooses whether the call waits for the pause to finish.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CSRenderLib_PreviewServicePause(
        nint handle,
        [MarshalAs(UnmanagedType.I1)] bool waitForCompletion);

    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    internal static extern bool CSRenderLib_PreviewServiceIsPlaying(nint handle);

    /// <summary>
    /// seekTime is in edit-rate units, not seconds; the caller multiplies seconds by EditRate
    /// first.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CSRenderLib_PreviewServiceSeekTo(
        nint handle,
        long seekTime);

    /// <summary>
    /// Returns the length in the same edit-rate units that SeekTo uses.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern long CSRenderLib_PreviewServiceTimelineDuration(nint handle);

    /// <summary>
    /// Units per second for timeline values; a result of zero is treated as no duration by the
    /// caller.
    /// </summary>
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double CSRenderLib_PreviewServiceEditRate(nint handle);
}
