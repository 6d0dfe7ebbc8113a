namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Records use of the bridge window and its media.
    /// </summary>
    public interface IBridgeAnalyticsEventTracker
    {
        void AddToTimeline(bool useMediaInProject);
        void CancelRevMedia();
        void CompletedZoomImportToRev();
        void ModifyRevMedia();
        void SaveRevMedia();
        void UnpackRevMedia();
        void WindowDisplayed();
    }
}
