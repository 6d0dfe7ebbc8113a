/*
 * Settable flag for whether a marker is selected, plus the observable collection of selected
 * markers.
 */
using System.Collections.ObjectModel;
using WPFCommonFiles.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
    public interface ISelectedMarkersInfoProvider
    {
        bool MarkerSelected { get; set; }
        ObservableCollection<MarkerItem> SelectedMarkers { get; set; }
    }
}
