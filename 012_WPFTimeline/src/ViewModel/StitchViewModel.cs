/*
 * Holds one stitch position, in frames, as a bindable value whose changes notify the view through
 * SetProperty.
 */
using Prism.Mvvm;

namespace WPFTimeline.ViewModel
{
    public class StitchViewModel : BindableBase
    {
        private long _stitchFrame;

        public StitchViewModel(long frame)
        {
            StitchFrame = frame;
        }

        public long StitchFrame
        {
            get => _stitchFrame;
            set => SetProperty(ref _stitchFrame, value);
        }
    }
}
