namespace CamtasiaRecorder.ErrorHandler
{
    /// <summary>
    /// Error codes the TREC file writer reports; zero is no error.
    /// </summary>
    public enum TrecSDKErrorCode
    {
        tseCreateTRECWriterFailed = 1,
        tseCreateTSC2TrackFailed,
        tseCreateH264TrackFailed,
        tseCreateAACTrackFailed,
        tseDiskSpaceLow,
        tseZeroDurationFrames,
    }
}
