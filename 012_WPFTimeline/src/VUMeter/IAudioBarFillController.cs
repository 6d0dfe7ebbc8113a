/*
 * Declares peak and RMS decibel inputs plus a refresh of the bar fill.
 */
namespace WPFTimeline.VUMeter
{
    public interface IAudioBarFillController
    {
        void UpdatePeak(float peakDecibels);
        void UpdateRMS(float rmsDecibels);
        void RefreshFill();
    }
}
