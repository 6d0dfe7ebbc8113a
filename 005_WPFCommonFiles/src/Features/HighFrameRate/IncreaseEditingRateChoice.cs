/*
 * Two choices, keeping or increasing the editing rate, valued 0 and 1.
 */
namespace WPFCommonFiles.Features.HighFrameRate
{
    public enum IncreaseEditingRateChoice
    {
        KeepCurrentEditingRate,
        IncreaseEditingRate
    }
}
