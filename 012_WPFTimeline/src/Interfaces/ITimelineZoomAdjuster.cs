/*
 * Zoom controls: zoom in, zoom out, or a directional pixels-per-frame step whose zoom fraction
 * defaults to 10.
 */
using static WPFTimeline.TimelineZoomAdjuster;

namespace WPFTimeline.Interfaces;

public interface ITimelineZoomAdjuster
{
	void ZoomIn();
	void ZoomOut();
	void IncrementPixelsPerFrame(IncrementDirection direction, double zoomFraction = 10);
}
