using System;
using System.Windows.Media.Imaging;

namespace InteropDependencies.Thumbnail
{
    /// <summary>
    /// Raised when a thumbnail the engine was asked for is ready. Every listener gets every result and
    /// keeps the ones whose request source (and file or object) match its own request.
    /// </summary>
    public class ThumbnailLoadedEventArgs : EventArgs
    {
        public ThumbnailLoadedEventArgs(ObjectId id, string filePath, string requestSource, BitmapSource thumbnail)
        {
            Id = id;
            FilePath = filePath;
            RequestSource = requestSource;
            Thumbnail = thumbnail;
        }

        /// <summary>
        /// The object the thumbnail shows, when it was asked for an object rather than a file.
        /// </summary>
        public ObjectId Id { get; }

        /// <summary>
        /// The file the thumbnail shows, when it was asked for a file.
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// The tag the requester passed with its request.
        /// </summary>
        public string RequestSource { get; }

        /// <summary>
        /// The picture; null when none could be made. It is made on a worker thread, so it must be
        /// frozen before the UI uses it.
        /// </summary>
        public BitmapSource Thumbnail { get; }
    }
}
