/*
 * Marker editing by frame: checks whether given markers already exist at a frame on the timeline
 * or on visible media. It adds markers to a media, given both the media-local and the global
 * frame, or to the timeline. Drags run as start, drag to a time, then end, alongside selection,
 * deselection and showing a marker.
 */
using System.Collections.Generic;
using InteropDependencies;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

public interface IMarkerService
{
	bool MarkersExistOnTimelineOrVisibleMedia(IEnumerable<ParameterViewModel> markers, long frame);
	void AddMarkerToMedia(IEnumerable<ParameterViewModel> markers, long frameOnMedia, long globalFrame,
		ObjectId mediaId);
	void AddMarkerToTimeline(IEnumerable<ParameterViewModel> markers, long frame);
	void StartMarkerDrag(ParameterViewModel parameter);
	void DragMarker(ParameterViewModel parameter, long time);
	void EndMarkerDrag(ParameterViewModel parameter);
	void SelectMarker(ParameterViewModel marker, bool isSelected);
	void DeselectMarkers(IEnumerable<ParameterViewModel> markers);
	void ShowMarker(ParameterViewModel parameterViewModel);
}
