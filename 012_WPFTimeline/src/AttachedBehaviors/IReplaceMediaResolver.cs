/*
 * Contract to update replace-media drop zones from cached under-mouse info, then finish.
 */
namespace WPFTimeline.AttachedBehaviors
{
    public interface IReplaceMediaResolver
    {
        void UpdateReplaceMediaDropZones(UnderMouseTargetInfo underMouseInfoCache);
        void FinishReplaceMedia();
    }
}
