namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// The protocol version is the one in the controllers' routes ("v1/...").
    /// </summary>
    public class VersionProvider : IVersionProvider
    {
        private const int CurrentVersion = 1;
        private const int MinimumVersion = 1;

        public int GetCurrent()
        {
            return CurrentVersion;
        }

        public int GetMinimum()
        {
            return MinimumVersion;
        }
    }
}
