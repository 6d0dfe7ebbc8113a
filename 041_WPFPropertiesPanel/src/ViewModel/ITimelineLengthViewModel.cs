/*
 * Declares a timeline length held as a settable long, plus a read-only count of minutes.
 */
namespace WPFPropertiesPanel.ViewModel
{
    public interface ITimelineLengthViewModel
    {
        long TimelineLength { get; set; }

        int TimelineLengthMinutes { get; }
    }
}
