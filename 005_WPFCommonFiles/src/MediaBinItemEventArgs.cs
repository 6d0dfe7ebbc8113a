using System;
using WPFCommonFiles.Interfaces;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Contains additional information about a media bin item
    /// </summary>
    public class MediaBinItemEventArgs : BinItemEventArgs
    {
        /// <summary>
        /// The size of the file in bytes
        /// </summary>
        public ulong FileSize { get; set; }

        /// <summary>
        /// The duration of the file in seconds
        /// </summary>
        public double Duration { get; set; }

        /// <summary>
        /// The width of the file in pixels
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// The height of the file in pixels
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// The id of the transfer for a transfer
        /// </summary>
        public int TransferID { get; set; }

        /// <summary>
        /// Is this transfer indeterminate
        /// </summary>
        public bool IsProgressIndeterminate { get; set; }

        /// <summary>
        /// True if this has a transfer arrow, false otherwise
        /// </summary>
        public bool IsTransfer { get; set; }

        /// <summary>
        /// True if this media item has audio
        /// </summary>
        public bool HasAudio { get; set; }

        /// <summary>
        /// The date the item was added to the UI
        /// </summary>
        public DateTime? DateAdded { get; set; }

        /// <summary>
        /// The progress of the transfer
        /// </summary>
        public int TransferProgress { get; set; }
    }
}
