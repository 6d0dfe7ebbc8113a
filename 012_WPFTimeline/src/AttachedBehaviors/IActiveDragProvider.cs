/*
 * Contract for an object that holds a settable ActiveDrag value.
 */
namespace WPFTimeline.AttachedBehaviors
{
    public interface IActiveDragProvider
    {
        ActiveDrag ActiveDrag { get; set; }
    }
}
