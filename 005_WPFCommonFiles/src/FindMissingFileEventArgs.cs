using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Maps a missing media file's old path to the location where it was found.
    /// </summary>
    public class FindMissingFileEventArgs : EventArgs
    {
        /// <summary>
        /// The original file path of the media we are looking for.
        /// </summary>
        public string OriginalFilePath { get; set; }

        /// <summary>
        /// The new file path where the media we are looking for is currently located.
        /// </summary>
        public string NewFilePath { get; set; }
    }
}
