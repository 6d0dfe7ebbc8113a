namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// The host as an output plug-in sees it; a plug-in reports its usage events through it.
    /// </summary>
    public interface IPluginContext : IAppContext
    {
        void TrackPluginEvent(string pluginId, int eventId);
    }
}
