namespace CamtasiaRecorder.ErrorHandler
{
    /// <summary>
    /// Error codes the webcam engine reports; zero is no error.
    /// </summary>
    public enum WebcamSDKErrorCode
    {
        wseCreateGroupFailed = 1,
        wseAddVideoSamplerFailed,
        wseAddAudioSamplerFailed,
        wseStartGroupFailed,
        wseStopGroupFalied,
        wsePauseGroupFailed,
        wseResumeGroupFailed,
        wseDestroyGroupFailed,
        wseDeviceNotAvailable,
        wseDeviceRemoved,
        wseWebcamSDKError,
    }
}
