/*
 * Holds the name, note and multi-selection flag shown for the selected placeholder media, and
 * forwards edits of the name and note to the placeholder media gate. UpdateUI pulls the current
 * state from the same gate. It records on the shared timeline selection state whether placeholder
 * media is selected, and it fills the properties only when it is.
 */
using System;
using WPFCommonFiles.PlaceholderMedia;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.PlaceholderMedia
{
    public class PlaceholderMediaPropertiesViewModel : ViewModelBase, IPlaceholderMediaPropertiesViewModel
    {
        private readonly IPlaceholderMedia _placeholderMediaGate;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private bool _multipleSelected;
        private string _name;
        private string _note;

        public PlaceholderMediaPropertiesViewModel(IPlaceholderMedia placeholderMediaGate,
            ITimelineSelectionState timelineSelectionState)
        {
            _placeholderMediaGate = placeholderMediaGate ?? throw new ArgumentNullException(nameof(placeholderMediaGate));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        }

        public bool MultipleSelected
        {
            get => _multipleSelected;
            set => SetProperty(ref _multipleSelected, value);
        }

        public string Name
        {
            get => _name;
            set
            {
                // Only a changed name is forwarded, so assigning the same text again makes no gate
                // call.
                if(SetProperty(ref _name, value))
                {
                    _placeholderMediaGate.ChangeSelectedPlaceholderName(value);
                }
            }
        }

        public string Note
        {
            get => _note;
            set
            {
                if (SetProperty(ref _note, value))
                {
                    _placeholderMediaGate.ChangeSelectedPlaceholderNote(value);
                }
            }
        }

        public void UpdateUI()
        {
            var placeholderMediaPropertiesEventArgs = _placeholderMediaGate.GetPlaceholderMediaPropertiesArgs();

            if (placeholderMediaPropertiesEventArgs == null)
            {
                return;
            }

            // Written even when nothing is selected, so the shared flag is cleared while the
            // properties keep their last values.
            _timelineSelectionState.PlaceholderMediaSelected = placeholderMediaPropertiesEventArgs.PlaceholderMediaSelected;

            if (placeholderMediaPropertiesEventArgs.PlaceholderMediaSelected)
            {
                MultipleSelected = placeholderMediaPropertiesEventArgs.MultiplePlaceholderMediaSelected;
                // These assignments go through the setters, so a value that differs from the
                // stored one is also sent back to the gate as a change to the selected
                // placeholder.
                Name = placeholderMediaPropertiesEventArgs.Name;
                Note = placeholderMediaPropertiesEventArgs.Note;
            }
        }
    }
}
