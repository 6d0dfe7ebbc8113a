/*
 * Links a media id to the id of its waveform.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class MediaWaveformIdEventArgs : EventArgs
    {
        public ObjectId MediaId { get; set; }
        public ObjectId WaveformId { get; set; }
    }
}
