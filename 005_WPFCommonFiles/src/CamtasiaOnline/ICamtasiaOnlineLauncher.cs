namespace WPFCommonFiles.CamtasiaOnline
{
    /// <summary>
    /// Opens the online editor in the user's browser.
    /// </summary>
    public interface ICamtasiaOnlineLauncher
    {
        void LaunchCamtasiaOnline();
    }
}
