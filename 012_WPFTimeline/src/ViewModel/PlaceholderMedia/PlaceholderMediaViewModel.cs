/*
 * Holds an editable note for placeholder media and exposes HasNote, which is true only for
 * non-blank text.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.ViewModel.PlaceholderMedia
{
    public class PlaceholderMediaViewModel : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        public bool HasNote => !string.IsNullOrWhiteSpace(Note);

        public string Note
        {
            get { return _note; }
            set
            {
                if(SetProperty(ref _note, value, nameof(Note)))
                {
                    // HasNote has no setter, so this is its only change notification.
                    OnPropertyChanged(nameof(HasNote));
                }
            }
        }

        private string _note;
    }
}
