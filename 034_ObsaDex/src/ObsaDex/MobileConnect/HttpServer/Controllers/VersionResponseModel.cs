namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    /// <summary>
    /// The body of GET version.
    /// </summary>
    public class VersionResponseModel
    {
        public int Current { get; set; }

        public int Minimum { get; set; }
    }
}
