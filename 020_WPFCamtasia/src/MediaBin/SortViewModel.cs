/*
 * Pairs a sort strategy with the text shown for it; both are set once in the constructor and have
 * no setters.
 */
using WPFCamtasia.Sorting;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.MediaBin
{
    public class SortViewModel : ViewModelBase
    {
        public SortStrategy SortStrategy { get; }
        public string DisplayText { get; }

        public SortViewModel(SortStrategy sortStrategy, string displayText)
        {
            SortStrategy = sortStrategy;
            DisplayText = displayText;
        }
    }
}
