/*
 * Holds every marker in one observable list and exposes two collection views over it, MixerMarkers
 * and VisibleMarkersInMixer. No filter or sort is set on either view here. Adding to or clearing
 * AllMarkers updates both views. RefreshRepository makes both views re-evaluate their contents.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

/// <summary>
/// Repository for markers. Maintains collection views over all markers for the mixer.
/// </summary>
public class MarkerRepository : IMarkerRepository
{
    public ObservableCollection<ParameterViewModel> AllMarkers { get; } = [];

    private readonly CollectionViewSource _mixerMarkersSource;
    private readonly CollectionViewSource _visibleMarkersInMixerSource;


    public MarkerRepository()
    {
        // Each view has its own CollectionViewSource, so filters or sorting applied to one view do
        // not affect the other.
        _mixerMarkersSource = new()
        {
            Source = AllMarkers,
        };
        MixerMarkers = _mixerMarkersSource.View;

        _visibleMarkersInMixerSource = new()
        {
            Source = AllMarkers,
        };
        VisibleMarkersInMixer = _visibleMarkersInMixerSource.View;
    }

    public ICollectionView MixerMarkers { get; }

    public ICollectionView VisibleMarkersInMixer { get; }

    public void ClearRepository()
    {
        AllMarkers.Clear();
    }

    public void RefreshRepository()
    {
        MixerMarkers.Refresh();
        VisibleMarkersInMixer.Refresh();
    }

    public IEnumerable<ParameterViewModel> GetMarkersInContext()
    {
        // The view is enumerated lazily each time the result is read, so callers see the view's
        // contents at that moment.
        return VisibleMarkersInMixer.Cast<ParameterViewModel>();
    }
}
