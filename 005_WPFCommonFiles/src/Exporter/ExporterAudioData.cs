/*
 * Export settings data that adds an audio bitrate, which starts at 192 kbps and is assigned
 * through the base class's SetProperty.
 */
namespace WPFCommonFiles.Exporter
{
    public class ExporterAudioData : ExporterSettingsData
    {
        private AudioBitrateItem _audioBitrate = new AudioBitrateItem
            {Bitrate = AudioBitRateOption.AAC_AUDIO_192KBPS};

        public AudioBitrateItem AudioBitrate
        {
            get { return _audioBitrate; }
            set { SetProperty(ref _audioBitrate, value); }
        }
    }
}
