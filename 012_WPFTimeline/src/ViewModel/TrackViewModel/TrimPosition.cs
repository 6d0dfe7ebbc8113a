/*
 * Names three trim positions: start, middle and end, in that order.
 */
namespace WPFTimeline.ViewModel.TrackViewModel
{
    public enum TrimPosition
    {
        Start,
        Middle,
        End
    }
}
