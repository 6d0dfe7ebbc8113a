namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records captures received from and edited in Snagit.
    /// </summary>
    public interface ISnagXAnalyticsEventTracker
    {
        void SnagXReceivedFromSnagit();
        void TrackStepCaptureReceivedFromSnagit();
        void EditInSnagitStarted();
        void EditInSnagitCompleted();
        void EditInSnagitStartedFromTimeline();
    }
}
