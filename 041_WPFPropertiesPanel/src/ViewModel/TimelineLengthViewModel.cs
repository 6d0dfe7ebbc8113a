/*
 * Holds a timeline length in edit units and exposes it as whole minutes, derived on demand from
 * the project's edit rate.
 */
using System;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel;

public class TimelineLengthViewModel : ViewModelBase, ITimelineLengthViewModel
{
    private readonly IProjectRatesProvider _projectRatesProvider;
    private long _timelineLength;


    public TimelineLengthViewModel(IProjectRatesProvider projectRatesProvider)
    {
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
    }

    public int TimelineLengthMinutes => GetTimelineLengthInMinutes();

    public long TimelineLength
    {
        get => _timelineLength;
        set
        {
            // TimelineLengthMinutes has no backing field, so its only change notification is
            // raised here, and only when SetProperty reports a new value.
            if (SetProperty(ref _timelineLength, value))
            {
                OnPropertyChanged(nameof(TimelineLength));
                OnPropertyChanged(nameof(TimelineLengthMinutes));
            }
        }
    }

    private int GetTimelineLengthInMinutes()
    {
        // For example, a length of 9000 at an edit rate of 25 gives 9000 / 25 = 360 seconds, then
        // 360 / 60 = 6 minutes, and any fraction is truncated. The checked context throws
        // OverflowException if the result does not fit in an int.
        return checked((int)(TimelineLength / _projectRatesProvider.EditRate / 60));
    }
}
