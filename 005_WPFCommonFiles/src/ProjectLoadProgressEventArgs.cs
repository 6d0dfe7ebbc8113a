using System;
namespace WPFCommonFiles
{
    /// <summary>
    /// An EventArgs class for dealing with the progress of a project load operation
    /// </summary>
    public class ProjectLoadProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for ProjectLoadProgressEventArgs
        /// </summary>
        /// <param name="progress">a value 0-100  that represents the progress of the load</param>
        public ProjectLoadProgressEventArgs(int progress)
        {
            // Progress is passed through unchecked; callers must keep it within 0 to 100, for
            // example 45 for 45 percent.
            Progress = progress;
        }

        /// <summary>
        /// The progress as an int 0 to 100
        /// </summary>
        public int Progress { get; }
    }
}
