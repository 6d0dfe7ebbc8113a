/*
 * Declares a master gain value in decibels that can be read and written.
 */
namespace WPFTimeline.VUMeter
{
    public interface IMasterGainSliderViewModel
    {
        double Decibels { get; set; }
    }
}
