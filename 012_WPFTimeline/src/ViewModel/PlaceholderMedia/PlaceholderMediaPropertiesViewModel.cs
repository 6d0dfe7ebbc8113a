/*
 * Holds a free-text note for placeholder media and reports whether the note has visible content.
 */
using System.Windows;
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.ViewModel.PlaceholderMedia
{
    public class PlaceholderMediaPropertiesViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, IPlaceholderMediaPropertiesViewModel
    {
        private string _note;
        /// <summary>
        /// Null, empty or whitespace-only text such as "   " counts as having no note.
        /// </summary>
        public bool HasNote => !string.IsNullOrWhiteSpace(Note);

        public string Note
        {
            get => _note;
            set
            {
                if (SetProperty(ref _note, value))
                {
                    // HasNote is computed from Note, so bindings only refresh when it is announced
                    // here after SetProperty reports a change.
                    OnPropertyChanged(nameof(HasNote));
                }
            }
        }
    }
}
