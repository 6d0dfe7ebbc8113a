namespace WPFSharedFiles.DeploymentTool
{
    /// <summary>
    /// Deployment settings that can switch features on or off.
    /// </summary>
    public interface IDeploymentSwitchProvider
    {
        bool IsCrashReportingAllowed();
        bool ShowAssetService();
        bool ShowAudiate();
        bool IsRecordingEnabled();
        bool IsCheckForUpdatesAllowed();
        bool IsUpdateRingSelectionAllowed();
        /// <summary>
        /// The update ring name set by the deployment, or null when none is set.
        /// </summary>
        string DefaultUpdateRing();
        bool IsC2PAAIContentLabelingEnabled();
        bool HasAgenticAlwaysAllowCapability();
    }
}
