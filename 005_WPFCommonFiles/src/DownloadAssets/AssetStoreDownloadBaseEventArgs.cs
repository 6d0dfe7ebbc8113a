using System;

namespace WPFCommonFiles.DownloadAssets
{
    /// <summary>
    /// Common payload for all asset download events: the download id and the file name as reported,
    /// which may be empty when the progress data lacked one.
    /// </summary>
    public class AssetStoreDownloadBaseEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="guid">The download guid</param>
        /// <param name="downloadFileName">The download file name</param>
        public AssetStoreDownloadBaseEventArgs(in Guid guid, string downloadFileName)
        {
            Guid = guid;
            // The name may include a path; notification text passes it through Path.GetFileName
            // before display.
            DownloadFileName = downloadFileName;
        }
        
        /// <summary>
        /// The download guid
        /// </summary>
        public Guid Guid { get; }

        /// <summary>
        /// The download file name (including extension)
        /// </summary>
        public string DownloadFileName { get; }
    }
}
