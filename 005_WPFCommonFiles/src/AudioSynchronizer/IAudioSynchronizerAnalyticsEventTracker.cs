namespace WPFCommonFiles.AudioSynchronizer
{
    /// <summary>
    /// Records audio sync starts and failures.
    /// </summary>
    public interface IAudioSynchronizerAnalyticsEventTracker
    {
        void TrackAudioSyncMediaInitiated();
        void TrackAudioSyncMediaFailed();
    }
}
