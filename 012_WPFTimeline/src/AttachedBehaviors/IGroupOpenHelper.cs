/*
 * Declares calls that take the collapsed group under the mouse, for drop zones and timers, plus a
 * reset.
 */
using WPFTimeline.ViewModel;


namespace WPFTimeline.AttachedBehaviors
{
    public interface IGroupOpenHelper
    {
        void UpdateCollapsedGroupDropZones(IGroupViewModel collapsedGroupUnderMouse);
        void UpdateCollapsedGroupTimers(IGroupViewModel collapsedGroupWithDropZoneUnderMouse);
        void Reset();
    }
}
