namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    /// <summary>
    /// The host's feature switches as features see them: a feature registers its switch with a
    /// default, may force its state, and asks whether a switch is on.
    /// </summary>
    public interface IFeatureSwitchAppContext : IAppContext
    {
        bool IsFeatureEnabled(string featureName);

        void RegisterFeature(string featureName, bool enabled);

        void OverrideEnabledState(string featureName, bool enabled);
    }
}
