namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// What the info controller tells a phone about this server.
    /// </summary>
    public interface IServerInfoProvider
    {
        string FriendlyName { get; set; }

        /// <summary>
        /// The largest width or height an image sent should have; 0 sets no limit.
        /// </summary>
        int MaxImageDimension { get; set; }

        string GetHostName();

        string GetServiceId();

        string[] GetSupportedApplications();

        string GetPlatform();
    }
}
