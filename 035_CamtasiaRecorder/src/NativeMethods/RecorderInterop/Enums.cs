using System.ComponentModel.DataAnnotations;

namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    /// <summary>
    /// Native type of screen recording capture engine 
    /// </summary>
    public enum SDKType
    {
        /// <summary>
        /// The numeric values are sent across the native boundary, so the order must not be
        /// changed.
        /// </summary>
        RecorderSDK = 0,
        WebcamSDK,
        TrecSDK
    }

    /// <summary>
    /// Screen recording encoder mode
    /// </summary>
    public enum ScreenEncoderMode
    {
        TSC2 = 0,
        /// <summary>
        /// The display name is used for UI text only; the stored value stays 1.
        /// </summary>
        [Display(Name = "H.264")]
        H264CompressedViaMF = 1
    }

    /// <summary>
    /// Screen capture engine type
    /// </summary>
    public enum ScreenCaptureEngineType
    {
        /// <summary>
        /// Returned directly by RecorderManager_ScreenCaptureEngineType, so the values must match
        /// native.
        /// </summary>
        None_Engine = 0,
        AUTO_Engine,
        GDI_Engine,
        DXGI_Engine,
        WIN10_Engine
    };

    /// <summary>
    /// Mode for ScreenRecording callbacks
    /// </summary>
    internal enum ScreenRecordingCallbackMode
    {
        /// <summary>
        /// The first two values match ScreenEncoderMode's numbers.
        /// </summary>
        TSC2 = 0,
        H264CompressedViaMF,
        UncompressedForPreview
    }
}
