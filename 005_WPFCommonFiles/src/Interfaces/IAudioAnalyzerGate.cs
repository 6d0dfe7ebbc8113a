/*
 * Declares an audio analyzer contract: events for playback measurements and timeline gain changes,
 * a channel-count query, and a gain setter.
 */
using System;
using WPFCommonFiles.EventArguments;

namespace WPFCommonFiles.Interfaces
{
	public interface IAudioAnalyzerGate
	{
		event EventHandler<AudioPlaybackMeasurementsCalculatedEventArgs> AudioPlaybackMeasurementsCalculated;
		int GetNumberOfAudioChannels();
		event EventHandler<InteropDependencies.AudioAnalyzer.TimelineGainChangedEventArgs> TimelineGainChanged;
		void SetTimelineGain(double gain);
	}
}
