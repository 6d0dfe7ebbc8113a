using System;

namespace TorroTro
{
    /// <summary>
    /// The update server's answer to a check for updates: what a download of the update starts from.
    /// </summary>
    public class UpdateResponse
    {
        /// <summary>
        /// The newer version the server offers; null when there is no update.
        /// </summary>
        public Version Version { get; set; }
    }
}
