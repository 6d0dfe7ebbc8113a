/*
 * Declares showing a clip indicator for a given duration.
 */
namespace WPFTimeline.VUMeter
{
    public interface IClipIndicatorVisibilityController
    {
        void ShowClipIndicator(double duration);
    }
}
