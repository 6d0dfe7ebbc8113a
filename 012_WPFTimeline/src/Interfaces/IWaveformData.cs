/*
 * Returns waveform samples for a given stretch, plus the wave's length in seconds.
 */
namespace WPFTimeline.Interfaces;

public interface IWaveformData
{
	double[] GetWaveData(double stretch);

	double WaveDurationInSeconds { get; }
}
