using System;
using System.ComponentModel;
using System.Windows.Controls;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// The properties panel that the editor's main window hosts beside the canvas, over the panel's
    /// view model. It shows the no-selection view while nothing is selected, and the media tabs
    /// (the selected media's tab and its sections) once the engine reports a selection.
    /// </summary>
    public class PropertiesPanel : UserControl
    {
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly PropertiesPanelNoSelection _noSelection = new PropertiesPanelNoSelection();
        private readonly PropertiesPanelMedia _media = new PropertiesPanelMedia();

        public PropertiesPanel(PropertiesPanelViewModel propertiesPanelViewModel)
        {
            DataContext = propertiesPanelViewModel ?? throw new ArgumentNullException(nameof(propertiesPanelViewModel));
            _timelineSelectionState = propertiesPanelViewModel.TimelineSelectionState;
            ((INotifyPropertyChanged)_timelineSelectionState).PropertyChanged += TimelineSelectionState_PropertyChanged;
            ShowSelection();
        }

        private void TimelineSelectionState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ITimelineSelectionState.NothingSelected))
            {
                ShowSelection();
            }
        }

        private void ShowSelection()
        {
            Content = _timelineSelectionState.NothingSelected ? _noSelection : _media;
        }
    }
}
