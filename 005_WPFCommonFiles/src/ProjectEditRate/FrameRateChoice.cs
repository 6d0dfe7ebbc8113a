/*
 * Pairs a frame rate with its label; for example, 60 is filled into the IDS_EditingRateLabel
 * format on each read.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.ProjectEditRate
{
    public class FrameRateChoice
    {
        public FrameRateChoice(int frameRate)
        {
            FrameRate = frameRate;
        }

        public int FrameRate { get; }

        public string DisplayString => string.Format(Resources.IDS_EditingRateLabel, FrameRate);
    }
}
