namespace WPFCommonFiles.BlendingRange
{
    /// <summary>
    /// One entry of the blending-range panel's channel list. Written from its caller, which
    /// creates one per channel and compares entries by their Channel.
    /// </summary>
    public class BlendingRangeChannel
    {
        public BlendingRangeChannel(Channel channel)
        {
            Channel = channel;
        }

        public Channel Channel { get; }
    }
}
