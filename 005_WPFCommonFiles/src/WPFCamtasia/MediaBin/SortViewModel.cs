/*
 * Pairs a sort strategy with the text displayed for it; both are set once at construction and
 * exposed as read-only properties.
 */
using WPFCamtasia.Sorting;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.MediaBin;

public class SortViewModel : ViewModelBase
{
    #region Constructors

    public SortViewModel(SortStrategy sortStrategy, string displayText)
    {
        SortStrategy = sortStrategy;
        DisplayText = displayText;
    }

    #endregion

    #region Information

    public SortStrategy SortStrategy { get; }

    public string DisplayText { get; }

    #endregion
}
