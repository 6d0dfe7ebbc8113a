/*
 * Immutable pair of a track's height and its offset from the bottom, both fixed at construction.
 */
namespace WPFTimeline.Tracks
{
    public class TrackInfo
    {
        public TrackInfo(double height, double offsetFromBottom)
        {
            Height = height;
            OffsetFromBottom = offsetFromBottom;
        }

        public double Height { get; }
        public double OffsetFromBottom { get; }
    }
}
