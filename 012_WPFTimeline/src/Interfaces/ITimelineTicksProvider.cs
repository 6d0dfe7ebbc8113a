/*
 * Supplies a list of timeline tick data and accepts the frame rate as an int.
 */
using System.Collections.Generic;
using WPFTimeline.DataTypes;

namespace WPFTimeline.Interfaces;

public interface ITimelineTicksProvider
{
	List<TimelineTickData> TimelineTicks { get; }
	void SetFrameRate(int frameRate);
}
