/*
 * Allows trimming and dragging an effect only when none of its five kind flags is set.
 */
namespace WPFTimeline.ViewModel.EffectViewModel
{
    public static class EffectTrimDragHelper
    {
        public static bool CanTrimAndDragEffect(bool isClipspeed, bool isHotSpot, bool isBehaviorEffect, bool isDeviceFrameEffect, bool isUnknownEffect)
        {
            if (isClipspeed || isHotSpot || isBehaviorEffect || isDeviceFrameEffect || isUnknownEffect) return false;

            return true;
        }
    }
}
