/*
 * Marker operations at the timeline level: updates one media's markers and returns the selected
 * markers or a media's marker collection. It clears or deselects the selection, and adds a marker
 * at a global pixel offset on the mixer or at a relative offset inside a media.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InteropDependencies;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Markers;

public interface IMarkerManager
{
	void UpdateMarkersForMedia(IMediaViewModel mediaVM);
	IEnumerable<ParameterViewModel> GetSelectedMarkers();
	ObservableCollection<ParameterViewModel> GetMarkersForMediaId(ObjectId mediaId);
	void ClearMarkerSelection();
	void AddMarkerToMixer(double globalPixelOffset);
	void AddMarkerToMedia(double relativePixelOffset, IMediaViewModel mediaVM);
	void DeselectAllMarkers();
}
