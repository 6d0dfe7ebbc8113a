using InteropDependencies;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Waveform
{
    /// <summary>
    /// Tracks waveforms whose loading is delayed and finishes each one for its media. ResetAll
    /// cancels every pending calculation.
    /// </summary>
    public interface IDelayedWaveformTracker
    {
        /// <summary>
        /// Starts an asynchronous task to load the delayed waveform.
        /// </summary>
        void Track(IMediaViewModel media, ObjectId waveformId);

        /// <summary>
        /// Are any waveforms delayed loading?
        /// </summary>
        bool IsDelayWaveformLoading { get; set; }

        /// <summary>
        /// Cancel all delayed waveform calculations.
        /// </summary>
        void ResetAll();
    }
}
