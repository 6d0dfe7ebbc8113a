/*
 * Lists the cursor smoothing easing curves: linear, then in, out and in-out variants for quadratic
 * and cubic.
 */
namespace WPFPropertiesPanel.CursorSmoothing
{
    public enum CursorSmoothingEasingType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic
    }
}
