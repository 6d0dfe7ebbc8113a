using System;
using System.Threading.Tasks;

namespace Downloads
{
    /// <summary>
    /// Interface for abstracting download launching logic between different browsers
    /// </summary>
    public interface IDownloadLauncher
    {
        /// <summary>
        /// Abstract creation of new downloaders that point to a subclass of IDownloader.
        /// </summary>
        IDownloader GetNewDownloader(in Guid downloadId, string downloadUrl);

        /// <summary>
        /// Return a custom download url for a given protocol if the protocol is one of the launcher protocols
        /// </summary>
        Task<string> GetUrlFromProtocol(string protocol);

        /// <summary>
        /// Validate if a given protocol is one of the protocols available to the launcher
        /// </summary>
        bool IsProtocolSchemeMatching(string protocol);
    }
}
