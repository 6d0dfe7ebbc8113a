/*
 * Resolves what lies under the mouse for a host, global time and offset.
 */
using WPFTimeline.Interfaces;

namespace WPFTimeline.AttachedBehaviors
{
    public interface IMediaMoverTargetCalculator
    {
        UnderMouseTargetInfo GetTargetInfo(UnderMouseTargetInfoRetrievalDetails retrievalDetails, IMediaHost activeMediaHost, long globalTimeOfTarget, double targetOffset);
    }
}
