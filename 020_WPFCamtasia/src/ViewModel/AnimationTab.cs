/*
 * Animation tabs with explicit values, ZoomPan at 0 and Animation at 1, for the int
 * CurrentAnimationTab.
 */
namespace WPFCamtasia.ViewModel
{
    public enum AnimationTab
    {
        ZoomPan = 0,
        Animation = 1,
    }
}
