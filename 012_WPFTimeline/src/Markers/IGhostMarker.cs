/*
 * Holds a ghost marker's global frame, which is set either from a global pixel offset on the
 * timeline or from a relative offset within one media. Each placement has its own show flag, and
 * an event covers changes to the frame.
 */
using System;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Markers;

public interface IGhostMarker
{
	event EventHandler? GhostMarkerGlobalFrameChanged;
	long GhostMarkerGlobalFrame { get; }

	bool ShouldShowGhostTimelineMarker { get; set; }
	bool ShouldShowGhostMediaMarker { get; set; }

	void SetGhostTimelineMarkerGlobalFrame(double globalPixelOffset);
	void SetGhostMediaMarkerGlobalFrame(double relativePixelOffset, IMediaViewModel mediaVM);
}
