/*
 * Binds the native peak listener lifecycle: create a listener, set its two callbacks, register it
 * with an adaptor, and later unregister, clear and destroy it.
 */
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// Audio peak listeners (GoTREC's AudioPeakListener_* C ABI): a listener created here is
    /// registered with the manager's peak listener adaptor.
    /// </summary>
    internal static class AudioPeakListenerNativeMethods
    {
        private const string NativeDllName = "GoTREC.dll";

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern nint AudioPeakListener_Create();

        /// <summary>
        /// The two delegates become native function pointers, so the caller must keep them
        /// referenced until ClearCallback, or the garbage collector can collect them while native
        /// code still calls them.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioPeakListener_SetCallback(nint audioPeakListener, VolumeUpdateCallback volumeUpdateCallback, AudioVolumeLevelChangedCallback volumeLevelChangedCallback);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioPeakListener_ClearCallback(nint audioPeakListener);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioPeakListener_Destroy(nint audioPeakListener);

        /// <summary>
        /// The adaptor and the listener are separate handles, and Unregister takes the same pair
        /// that Register was given.
        /// </summary>
        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioPeakListenerAdaptor_RegisterAudioPeakListener(nint audioPeakListenerAdaptor, nint audioPeakListener);

        [DllImport(NativeDllName, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void AudioPeakListenerAdaptor_UnregisterAudioPeakListener(nint audioPeakListenerAdaptor, nint audioPeakListener);
    }
}
