using InteropDependencies;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Interfaces;

/// <summary>
/// Loads waveforms and recalculates them for media.
/// </summary>
public interface IWaveformProvider
{
	/// <summary>
	/// When a Media View Model has a mute keyframe added or removed, the waveform may need to be recalculated
	/// </summary>
	/// <param name="media">waveform provider of this media</param>
	void UpdateWaveform(IMediaViewModel media);

	/// <summary>
	/// When a Media View Model has a mute keyframe added or removed, the waveform may need to be recalculated
	/// </summary>
	/// <param name="media">waveform provider of this media</param>
	void UpdateWaveformSingleNode(IMediaViewModel media);

	// load the waveform from the data store
	void LoadWaveform(ObjectId waveformId);

	// draw the waveform on top of center so that 0 volume is right in the middle
	bool DrawDoubleSidedWaveforms { get; set; }
}
