/*
 * Holds all markers in an observable collection and exposes ICollectionView views of mixer markers
 * and of visible mixer markers, plus a context query, clear and refresh.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

public interface IMarkerRepository
{
	public ObservableCollection<ParameterViewModel> AllMarkers { get; }
	public ICollectionView MixerMarkers { get; }
	ICollectionView VisibleMarkersInMixer { get; }

	IEnumerable<ParameterViewModel> GetMarkersInContext();
	void ClearRepository();
	void RefreshRepository();
}
