using System;

namespace InteropDependencies.ReverseVideo
{
    /// <summary>
    /// Raised by the engine when a reversed copy of a video could not be made.
    /// </summary>
    public class ReverseVideoFailedEventArgs : EventArgs
    {
        public ReverseVideoFailedEventArgs(string filePath, int proxyError)
        {
            FilePath = filePath;
            ProxyError = proxyError;
        }

        public string FilePath { get; }

        /// <summary>
        /// The error code the transcoder reported.
        /// </summary>
        public int ProxyError { get; }
    }
}
