/*
 * Defines webcam error codes as an enum with implicit integer values.
 */
namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    public enum WebcamError
    {
        /// <summary>
        /// Implicit values run 0 through 6, starting here.
        /// </summary>
        weNone,
        weAVINotSupported,
        weNoWebcamAvailable,
        weCanNotChangeDevice,
        weCanNotAccessWebcam,
        weInvalidParam,
        weCanNotGetDimension
    };
}
