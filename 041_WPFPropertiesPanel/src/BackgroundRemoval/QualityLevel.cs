/*
 * Background removal quality levels: None is -1, Accurate 0, Balanced 1, Fast 2.
 */
namespace WPFPropertiesPanel.BackgroundRemoval;

public enum QualityLevel
{
    None = -1,
    Accurate,
    Balanced,
    Fast
}
