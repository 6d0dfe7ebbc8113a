/*
 * Audio tab view model for the exporter. It holds one ExporterAudioData, which the base class
 * reaches through SettingsData, and a fixed list of seven AAC bitrate items. The constructor
 * builds the list and picks a default. LoadFrom then selects the list item whose Bitrate matches
 * the given data.
 */
using System.Collections.Generic;
using System.Linq;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterAudioSettingsViewModel : ExporterSettingsViewModel
    {
        public ExporterAudioData AudioData { get; } = new ExporterAudioData();

        public List<AudioBitrateItem> AudioBitrateCollection { get; private set; } = new List<AudioBitrateItem>();

        public ExporterAudioSettingsViewModel()
        {
            Title = Resources.IDS_Exporter_Dialog_Tab_Header_Audio;
            AudioBitrateCollection = new List<AudioBitrateItem>
            {
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_96KBPS,},
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_128KBPS,},
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_160KBPS,},
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_192KBPS,},
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_224KBPS,},
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_256KBPS,},
                new AudioBitrateItem { Bitrate = AudioBitRateOption.AAC_AUDIO_320KBPS,},
            };
            // Index 3 is the 192 kbps entry, so a new view model starts at that bitrate.
            AudioData.AudioBitrate = AudioBitrateCollection[3];
        }

        public override ExporterSettingsData SettingsData => AudioData;

        public void LoadFrom(ExporterAudioData audioData)
        {
            // This selects the list's own item, not the passed one, and First throws if no item
            // matches.
            AudioData.AudioBitrate = AudioBitrateCollection.First(a => a.Bitrate == audioData.AudioBitrate.Bitrate);
        }
    }
}
