namespace FeatureSwitching
{
    /// <summary>
    /// Defines a method for determining if a feature is enabled.
    /// </summary>
    public interface ICamtasiaFeatureManager
    {
        /// <summary>
        /// Returns true if the feature is enabled in the current configuration.
        /// </summary>
        /// <param name="featureName">The feature to check.</param>
        /// <returns>True if the feature is enabled. False otherwise.</returns>
        bool IsFeatureEnabled(string featureName);

        /// <summary>
        /// Adds the feature to the featureManager with the default enabled value.
        /// </summary>
        /// <param name="featureName">The feature to register.</param>
        /// <param name="enabled">Whether the feature is enabled or not.</param>
        void RegisterFeature(string featureName, bool enabled);

        /// <summary>
        /// Overrides the default enabled state for a specific feature.
        /// </summary>
        /// <param name="featureName">The feature to override.</param>
        /// <param name="enabled">Whether the feature should be enabled or disabled.</param>
        void OverrideEnabledState(string featureName, bool enabled);

        /// <summary>
        /// Removes any override on featureName if it exists.
        /// </summary>
        /// <param name="featureName">The feature to clear the override from.</param>
        void ClearOverride(string featureName);

        /// <summary>
        /// Checks if the enabled state has an override for featureName.
        /// </summary>
        /// <param name="featureName">The feature to clear the override from.</param>
        /// <returns>True is ee has an override, otherwise false.</returns>
        bool IsEnabledStateOverridden(string featureName);
    }
}
