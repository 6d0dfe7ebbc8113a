using System;
namespace WPFCommonFiles
{
    /// <summary>
    /// Represents the state of the backgroundworker thread that adds media to the timeline
    /// </summary>
    public class MediaBeingAddedChangedEventArgs : EventArgs
    {
        /// <summary>
        /// True if the WorkerBeingAdded thread is working on AddMedia, False when done
        /// </summary>
        public bool State { get; set; }

    }
}
