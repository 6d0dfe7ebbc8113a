/*
 * Relays a request to add a file to an empty timeline by raising an event. If nobody has
 * subscribed, the request goes nowhere.
 */
using System;

namespace WPFTimeline.Mediators
{
    public class TimelineMediaMediator : ITimelineMediaMediator
    {
        public event System.EventHandler<AddMediaToEmptyTimelineEventArgs> AddMediaToEmptyTimelineRequested;

        public void RequestAddMediaToEmptyTimeline(string fileName)
        {
            AddMediaToEmptyTimelineRequested?.Invoke(this, new AddMediaToEmptyTimelineEventArgs(fileName));
        }
    }
}
