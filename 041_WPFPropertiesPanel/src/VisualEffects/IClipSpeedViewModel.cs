/*
 * Declares clip speed state: a double speed value, original and media durations as longs, and a
 * flag that enables its control.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    public interface IClipSpeedViewModel
    {
        double ClipSpeedValue { get; set; }

        long ClipSpeedOriginalDuration { get; set; }

        long MediaDuration { get; set; }

        bool ShouldEnableClipSpeedUserControl { get; set; }
    }
}
