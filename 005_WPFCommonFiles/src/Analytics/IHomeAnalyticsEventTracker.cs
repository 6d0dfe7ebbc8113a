namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records use of the home window tabs.
    /// </summary>
    public interface IHomeAnalyticsEventTracker
    {
        void ClickedOnAnAsset(string url);
        void ClickedOnAssetsTab(string title);
        void SwitchedToAgentsTab();
        void SwitchedToHelpTab();
        void SwitchedToLearningTab();
    }
}
