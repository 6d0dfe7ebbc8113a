/*
 * Marker operations for one context: checks whether an untyped marker object is on the mixer or
 * visible in it, and adds markers to a media by relative pixels or to the mixer by pixels or by
 * frame.
 */
using System.Collections.Generic;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Markers;
public interface IMarkerContext
{
	bool IsMarkerOnTheMixer(object markerObject);
	bool IsMarkerVisibleInMixer(object markerObject);
	void AddMarkerToMedia(IEnumerable<ParameterViewModel> markers, IMediaViewModel mediaViewModel, double relativeMediaTimeInPixels);
	void AddMarkerToMixer(IEnumerable<ParameterViewModel> markers, double timeInPixels);
	void AddMarkerToMixerAtFrame(IEnumerable<ParameterViewModel> markers, long frame);
}
