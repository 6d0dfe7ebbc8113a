using System;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Media;

// The times and frames that relate to a media being on a track and subject to Trim
public interface IMediaTimeDetails : ITimeDetails
{
	/// <summary>
	/// Raised whenever StartTrimOffset changes.
	/// </summary>
	event EventHandler? StartTrimOffsetChanged;
	
	// amount of time that has been trimmed off from the beginning of the media's original time
	long StartTrimOffset { get; set; }
	
	// the media's add time + the trim offset
	long StartTimeWithOffset { get; }
	
	// same as StartTimeWithOffset in frames
	long StartFrameWithOffset { get; }
	
	// the offset from the end that is currently visible
	long VisibleEndOffset { get; }
	
	// the time that the media originally ended at regardless of the end trim offset value
	long EndTime { get; }
	
	#region Global Times
	
	// the start time this media has as it appears on the mixer
	long GlobalStartTime { get; }
	/// <summary>
	/// Frame forms of the global start and end times.
	/// </summary>
	long GlobalStartFrame { get; }
	
	// the end time this media has as it appears on the mixer
	long GlobalEndTime { get; }
	long GlobalEndFrame { get; }
	
	// start time of the visible portion of this media
	// taking the mixer View port the trim offset into account
	long GlobalVisibleStartTime { get; }
	/// <summary>
	/// Frame forms of the visible global start and end times.
	/// </summary>
	long GlobalVisibleStartFrame { get; }
	
	// end time of the visible portion of this media
	// taking the mixer View port the trim offset into account
	long GlobalVisibleEndTime { get; }
	long GlobalVisibleEndFrame { get; }
	#endregion Global Times
	
	#region Visible Times
	// with mixer view, timeline zoom, and media trim taken into consideration.
	
	// the time that the media starts rendering on the tracks pane
	// taking the mixer View port the trim offset into account
	long VisibleStartTime { get; }
	/// <summary>
	/// End of the rendered part of the media, with viewport and trim applied. VisibleDuration is
	/// VisibleEndTime minus VisibleStartTime, for example 900 - 300 = 600.
	/// </summary>
	long VisibleEndTime { get; }
	
	// media's visible start time subtracted from the media's visible end time
	// taking the mixer View port the trim offset into account
	// set by UpdateVisibleAndGlobalTimes
	long VisibleDuration { get; }
	
	// the number of frames this media occupies whenever it's in range of the timeline
	// does not take the media trim into account
	// does not include the media's start time as part of its duration
	// This is set from the model's duration
	long VisibleDurationInFrames { get; }
	#endregion Visible Times

	// takes the new range and applies it to the appropriate global times and trim boundaries
	void UpdateVisibleAndGlobalTimes(MediaRangeChangedEventArgs args);
}
