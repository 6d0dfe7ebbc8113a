/*
 * Declares a single reset operation for an Audiate boundaries view model.
 */
namespace WPFTimeline.TimelineUI.Audiate
{
    public interface IAudiateBoundariesViewModel
    {
        void ResetAll();
    }
}
