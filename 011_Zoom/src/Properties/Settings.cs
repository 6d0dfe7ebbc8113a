namespace Zoom.Properties
{
    /// <summary>
    /// The plug-in's settings: the service addresses the endpoints are built on.
    /// </summary>
    public sealed class Settings
    {
        public static Settings Default { get; } = new Settings();

        public string ZoomUrl { get; set; } = "https://zoom.us";

        public string ZoomApiUrl { get; set; } = "https://api.zoom.us";

        /// <summary>
        /// The production auth connection, where the sign-in code is exchanged for tokens; it ends
        /// with a slash.
        /// </summary>
        public string AuthConnectionUrl { get; set; } = "https://api.vendor.example/auth-connection/";

        /// <summary>
        /// Where the service sends the browser back to with the authorization code.
        /// </summary>
        public string RedirectUrl { get; set; } = "http://127.0.0.1:33333/zoom/signin";
    }
}
