/*
 * Requests adding a named file to an empty timeline, with an event that announces that request.
 */
using System;

namespace WPFTimeline.Mediators;

public interface ITimelineMediaMediator
{
	void RequestAddMediaToEmptyTimeline(string fileName);
	event EventHandler<AddMediaToEmptyTimelineEventArgs>? AddMediaToEmptyTimelineRequested;
}
