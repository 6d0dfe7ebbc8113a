namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    /// <summary>
    /// The body of GET v1/info.
    /// </summary>
    public class ServerInfoResponseModel
    {
        public string HostName { get; set; }

        public string ServiceId { get; set; }

        public string FriendlyName { get; set; }

        public string[] SupportedApplications { get; set; }

        /// <summary>
        /// 0 sets no limit.
        /// </summary>
        public int MaximumImageDimension { get; set; }

        public string Platform { get; set; }
    }
}
