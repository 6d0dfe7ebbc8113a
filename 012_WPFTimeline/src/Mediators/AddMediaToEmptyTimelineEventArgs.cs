/*
 * Event data carrying the file name of media to add to an empty timeline.
 */
using System;

namespace WPFTimeline.Mediators
{
    public class AddMediaToEmptyTimelineEventArgs : EventArgs
    {
        public AddMediaToEmptyTimelineEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
