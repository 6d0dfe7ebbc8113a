/*
 * Holds one channel's measurement as a channel index, peak and RMS value, each set once by the
 * constructor and read-only afterwards.
 */
namespace WPFCommonFiles.DataTypes
{
    public class AudioPlaybackMeasurementValues
    {
        /// <summary>
        /// Values are stored unchecked, so a negative index or NaN passes through.
        /// </summary>
        public AudioPlaybackMeasurementValues(int channelIndex, float peak, float rms)
        {
            ChannelIndex = channelIndex;
            Peak = peak;
            RMS = rms;
        }

        public int ChannelIndex
        {
            get;
        }

        public float Peak
        {
            get;
        }

        public float RMS
        {
            get;
        }
    }
}
