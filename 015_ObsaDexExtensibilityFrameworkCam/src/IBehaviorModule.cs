/*
 * Feature module contract that also exposes an effect type and a category as strings.
 */
namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    public interface IBehaviorModule : IFeatureModule
    {
        string EffectType { get; }

        string Category { get; }
    }
}
