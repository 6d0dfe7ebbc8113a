/*
 * Declares the Cdecl imports for a native frame-grabber service in CSRenderLib.dll. Create returns
 * a handle for a media file, frame rate and maximum frame size. Every other call takes that handle
 * until Destroy releases it.
 */
using System.Runtime.InteropServices;

namespace ObsaDex.Luma.CSRenderLib
{
    internal static class FrameGrabberNativeMethods
    {
        // Frame Grabber Service Methods
        [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern nint CSRenderLib_CreateFrameGrabberService(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = nameof(UTF8Marshaler))] string mediaFileFullPathName,
            double frameRate,
            int maxFrameSize);

        [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CSRenderLib_DestroyFrameGrabberService(nint handle);

        /// <summary>
        /// Reuses the preview service's frame callback type, so frames arrive as a bitmap handle
        /// plus a long time.
        /// </summary>
        [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CSRenderLib_FrameGrabberServiceSetCallback(
            nint handle,
            PreviewServiceNativeMethods.ReceivedVideoFrameCallback receivedVideoFrameCallback);

        /// <summary>
        /// Unlike the preview service, seeking here takes plain seconds as a double rather than
        /// edit-rate units.
        /// </summary>
        [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CSRenderLib_FrameGrabberServiceSeekTo(
            nint handle,
            double timeInSeconds);

        /// <summary>
        /// Returns the duration already in seconds, so no edit-rate division is needed.
        /// </summary>
        [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern double CSRenderLib_FrameGrabberServiceMediaDurationInSeconds(nint handle);
    }
}
