using System;
using WPFCommonFiles.Interfaces;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Contains information about a bin item
    /// </summary>
    public class BinItemEventArgs : EventArgs
    {        
        /// <summary>
        /// A reference of which update type this is
        /// </summary>
        public BinItemUpdateType UpdateType { get; set; }
        
        /// <summary>
        /// The path to ther thumbnail being changed
        /// or an empty string if it is a transition background
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// A string containing a serialized version of a new preset being created
        /// or an empty string if not a preset update
        /// </summary>
        public string Properties { get; set; }

        /// <summary>
        /// An integer representing which item type changed
        /// </summary>
        public int ItemType { get; set; }

        /// <summary>
        /// The duration of the file
        /// </summary>
        public string StrDuration { get; set; }

        /// <summary>
        /// If the file is online or not
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// An integer representing the type of status of the bin item's status
        /// </summary>
        public int ItemOfflineStatus { get; set; }

        /// <summary>
        /// The string representing the dimensions of the bin item
        /// </summary>
        public string StrDimensions { get; set; }

        /// <summary>
        /// The string representing the size of the bin item
        /// </summary>
        public string StrSize { get; set; }

        /// <summary>
        /// The frame rate of the bin item
        /// </summary>
        public double FrameRate { get; set; }
    }
}
