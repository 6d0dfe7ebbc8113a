/*
 * Wraps one AAC bitrate option so it can be stored as JSON and shown in lists. The enum value maps
 * to bits per second, which is divided down to kilobits and placed into a localized label that
 * ToString returns.
 */
using System;
using WPFCommonFiles.Exporter.Presets;
using Newtonsoft.Json;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class AudioBitrateItem
    {
        [JsonConverter(typeof(AudioBitRateOptionJsonConverter))]
        public AudioBitRateOption Bitrate { get; set; }

        
        /// <summary>
        /// Maps each listed option to bits per second. Any other value throws
        /// NotImplementedException, and that exception also reaches callers of ToString.
        /// </summary>
        public int GetBitrateInt()
        {
            switch (Bitrate)
            {
                case AudioBitRateOption.AAC_AUDIO_96KBPS:
                    return 96000;
                case AudioBitRateOption.AAC_AUDIO_128KBPS:
                    return 128000;
                case AudioBitRateOption.AAC_AUDIO_160KBPS:
                    return 160000;
                case AudioBitRateOption.AAC_AUDIO_192KBPS:
                    return 192000;
                case AudioBitRateOption.AAC_AUDIO_224KBPS:
                    return 224000;
                case AudioBitRateOption.AAC_AUDIO_256KBPS:
                    return 256000;
                case AudioBitRateOption.AAC_AUDIO_320KBPS:
                    return 320000;
                default:
                    throw new NotImplementedException();
            }
        }

        private int GetKbpsInt()
        {
            // Integer division. Every mapped rate is a whole multiple of 1000, so 192000 gives 192
            // with nothing lost.
            return GetBitrateInt() / 1000;
        }

        private String DisplayName()
        {
            return string.Format(Resources.IDS_Audio_Bitrate_kbps, GetKbpsInt());
        }

        public override string ToString()
        {
            return DisplayName();
        }
    }
}
