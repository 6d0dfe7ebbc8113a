namespace WPFCommonFiles.DeploymentTool
{
    /// <summary>
    /// Deployment settings that can switch features on or off.
    /// </summary>
    public interface IDeploymentSwitchProvider
    {
        bool IsCrashReportingAllowed();
    }
}
