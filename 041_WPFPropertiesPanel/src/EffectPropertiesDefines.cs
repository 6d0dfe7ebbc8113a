/*
 * Default ease-in and ease-out values for effects, both zero.
 */
namespace WPFPropertiesPanel;

public static class EffectPropertiesDefines
{
    public const double EaseInDefault = 0.0;

    public const double EaseOutDefault = 0.0;
}
