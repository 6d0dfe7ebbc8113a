/*
 * Pairs a display label with the edit rate it stands for.
 */
namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectEditRateChoice
    {
        public string DisplayString { get; set; }
        public double EditRate { get; set; }
    }
}
