// Stand-in for the native engine's waveform store: it computes no waveform; it keeps which waveforms
// it was asked to load, which media asked for a recalculation, and the drawing setting it is told.
using System.Collections.Generic;
using InteropDependencies;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace Editor
{
    public class WaveformProvider : IWaveformProvider
    {
        public List<ObjectId> LoadedWaveforms { get; } = new List<ObjectId>();

        public List<IMediaViewModel> UpdatedMedia { get; } = new List<IMediaViewModel>();

        public bool DrawDoubleSidedWaveforms { get; set; }

        public void UpdateWaveform(IMediaViewModel media) => UpdatedMedia.Add(media);

        public void UpdateWaveformSingleNode(IMediaViewModel media) => UpdatedMedia.Add(media);

        public void LoadWaveform(ObjectId waveformId) => LoadedWaveforms.Add(waveformId);
    }
}
