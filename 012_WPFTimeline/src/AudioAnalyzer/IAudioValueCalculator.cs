/*
 * Contract for converting audio measurements and gains to decibels and back.
 */
namespace WPFTimeline.AudioAnalyzer
{
    public interface IAudioValueCalculator
    {
        float ConvertToDecibels(float audioMeasurement);

        double ConvertToGain(double decibels);

        double ConvertToDecibels(double gain);
    }
}
