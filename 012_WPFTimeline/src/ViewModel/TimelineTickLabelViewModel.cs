/*
 * Holds the data for one timeline tick label. Its frame and horizontal offset change and notify
 * bindings, while the frame rate and duration per frame are fixed at construction.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.ViewModel
{
    public class TimelineTickLabelViewModel : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        private double _horizontalOffset = 0;
        private long _frame;

        public TimelineTickLabelViewModel(int frameRate, long durationPerFrame)
        {
            FrameRate = frameRate;
            DurationPerFrame = durationPerFrame;
        }

        public double HorizontalOffset
        {
            get => _horizontalOffset;
            set => SetProperty(ref _horizontalOffset, value);
        }

        public long Frame
        {
            get => _frame;
            set => SetProperty(ref _frame, value);
        }

        public int FrameRate { get; }
        public long DurationPerFrame { get; }
    }
}
