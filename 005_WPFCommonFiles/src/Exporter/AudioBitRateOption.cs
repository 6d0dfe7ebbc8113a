// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// Implicit values run from 0 to 6 in ascending bit-rate order, so comparing values also orders
    /// the options by rate.
    /// </summary>
    public enum AudioBitRateOption
    {
        AAC_AUDIO_96KBPS,
        AAC_AUDIO_128KBPS,
        AAC_AUDIO_160KBPS,
        AAC_AUDIO_192KBPS,
        AAC_AUDIO_224KBPS,
        AAC_AUDIO_256KBPS,
        AAC_AUDIO_320KBPS
    }
}
