using System.Net;

namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Describes this server: the computer's name, an id made for this server, the application it
    /// receives files for and the settings the host gives it.
    /// </summary>
    public class ServerInfoProvider : IServerInfoProvider
    {
        private readonly string _applicationId;
        private readonly string _serviceId = Guid.NewGuid().ToString();

        public ServerInfoProvider(string applicationId, string friendlyName, int maxImageDimension)
        {
            _applicationId = applicationId;
            FriendlyName = friendlyName;
            MaxImageDimension = maxImageDimension;
        }

        public string FriendlyName { get; set; }

        public int MaxImageDimension { get; set; }

        public string GetHostName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        /// Made once per server, so a phone can tell two servers with the same names apart.
        /// </summary>
        public string GetServiceId()
        {
            return _serviceId;
        }

        public string[] GetSupportedApplications()
        {
            return new[] { _applicationId };
        }

        public string GetPlatform()
        {
            return "Windows";
        }
    }
}
