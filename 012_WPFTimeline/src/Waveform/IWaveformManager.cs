using InteropDependencies;
using WPFCommonFiles.Logging;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Waveform
{
    /// <summary>
    /// Loads and unloads waveform data for media on the timeline. AddMedia and RemoveMedia must be
    /// called in pairs, because unloading happens only when no other media still uses the waveform.
    /// </summary>
    public interface IWaveformManager
    {
        /// <summary>
        /// After adding media, waveform will be calculated if it hasn't been loaded yet.
        /// Call this on AddMedia. 
        /// </summary>
        void AddMedia(IMediaViewModel media);

        /// <summary>
        /// On RemoveMedia, waveform will be unloaded if there is nothing else using it.
        /// Call this on RemoveMedia.
        /// </summary>
        void RemoveMedia(IMediaViewModel media);

        /// <summary>
        /// On media load, fill the waveform data with raw data stored in the mediainfo.
        /// </summary>
        void SetWaveformData(ObjectId waveformId, IWaveformData waveformData);
        
        /// <summary>
        /// This function will return the wavform data, or null if it isn't calculated yet.
        /// </summary>
        IWaveformData GetWaveformData(IMediaViewModel media);

        /// <summary>
        /// This should be called when the waveforms are toggled back on.
        /// </summary>
        void LoadAllWaveforms();

        /// <summary>
        /// This should be called when the waveform generator is taken offline.
        /// </summary>
        void ResetAll();
    }
}
