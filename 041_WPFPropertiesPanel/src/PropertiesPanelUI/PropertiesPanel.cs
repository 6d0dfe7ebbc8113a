using System;
using System.ComponentModel;
using System.Windows.Controls;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Markers;
using WPFPropertiesPanel.Transitions;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// The properties panel that the editor's main window hosts beside the canvas, over the panel's
    /// view model. It shows the no-selection view while nothing is selected, the transition, quiz or
    /// marker view while one of those is selected, and otherwise the media tabs (the selected media's
    /// tab and its sections) once the engine reports a selection.
    /// </summary>
    public class PropertiesPanel : UserControl
    {
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly PropertiesPanelNoSelection _noSelection = new PropertiesPanelNoSelection();
        private readonly PropertiesPanelMedia _media = new PropertiesPanelMedia();
        private readonly PropertiesPanelTransitions _transitions = new PropertiesPanelTransitions();
        private readonly PropertiesPanelQuizzes _quizzes = new PropertiesPanelQuizzes();
        private readonly PropertiesPanelMarkers _markers = new PropertiesPanelMarkers();

        public PropertiesPanel(PropertiesPanelViewModel propertiesPanelViewModel)
        {
            DataContext = propertiesPanelViewModel ?? throw new ArgumentNullException(nameof(propertiesPanelViewModel));
            _transitions.DataContext = propertiesPanelViewModel.TransitionsViewModel;
            _quizzes.DataContext = propertiesPanelViewModel.QuizInfoViewModel;
            _markers.DataContext = propertiesPanelViewModel.MarkersViewModel;
            _timelineSelectionState = propertiesPanelViewModel.TimelineSelectionState;
            ((INotifyPropertyChanged)_timelineSelectionState).PropertyChanged += TimelineSelectionState_PropertyChanged;
            ShowSelection();
        }

        private void TimelineSelectionState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName is nameof(ITimelineSelectionState.NothingSelected) or nameof(ITimelineSelectionState.TransitionSelected)
                or nameof(ITimelineSelectionState.AnyQuizSelected) or nameof(ITimelineSelectionState.MarkerSelected))
            {
                ShowSelection();
            }
        }

        private void ShowSelection()
        {
            Content = _timelineSelectionState.TransitionSelected ? _transitions
                : _timelineSelectionState.AnyQuizSelected ? _quizzes
                : _timelineSelectionState.MarkerSelected ? _markers
                : _timelineSelectionState.NothingSelected ? _noSelection : _media;
        }
    }
}
