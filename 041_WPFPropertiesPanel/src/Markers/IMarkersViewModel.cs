/*
 * Exposes the selected markers as an ObservableCollection, so bound views see changes, plus an
 * UpdateUI refresh.
 */
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.Markers
{
    public interface IMarkersViewModel
    {
        void UpdateUI();
        ObservableCollection<PropertiesPanelMarkerViewModel> SelectedMarkers { get; }
    }
}
