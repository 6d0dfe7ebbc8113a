namespace WPFCommonFiles.Batch
{
    /// <summary>
    /// Records use of the batch export window.
    /// </summary>
    public interface IBatchAnalyticsEventTracker
    {
        void QueuedProject();
        void StartedExport();
        void WindowDisplayed();
    }
}
