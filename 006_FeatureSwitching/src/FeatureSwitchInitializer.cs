using System.Collections.Generic;
using System.Reflection;
using EditionConstantsCS;
using Newtonsoft.Json.Linq;

namespace FeatureSwitching
{
    /// <summary>
    /// Initializes the camtasia feature manager with default and override values.
    /// </summary>
    public static class FeatureSwitchInitializer
    {
        /// <summary>
        /// Initialize the feature switches based on the provided list of strings.  Reads all of the override settings provided in the
        /// FeaturesManifest.json embedded resource.
        /// </summary>
        public static void InitializeFeatureSwitches(ICamtasiaFeatureManager camtasiaFeatureManager, List<string> featureNames)
        {
            // In this edition the manifest's BetaForcedDisabled list is the only input, and
            // ForcedEnabled and ForcedDisabled are ignored.
            if (EditionConstants.EnableAllFeatures)
            {
                // The manifest is parsed once, before the loop, and Contains is an exact,
                // case-sensitive string match.
                var overrideFeaturesManifestData = FeaturesManifestJson().BetaForcedDisabled.ToObject<List<string>>();
                // Enable all the features unless it's a beta feature.
                foreach (string name in featureNames)
                {
                    if (overrideFeaturesManifestData.Contains(name))
                    {
                        // Both a default and an override are set, so the state is pinned even if
                        // the registered default is changed later.
                        camtasiaFeatureManager.RegisterFeature(name, false);
                        camtasiaFeatureManager.OverrideEnabledState(name, false);
                    }
                    else
                    {
                        camtasiaFeatureManager.RegisterFeature(name, true);
                        camtasiaFeatureManager.OverrideEnabledState(name, true);
                    }
                }
            }
            else
            {
                // Disable all the features.
                foreach (string name in featureNames)
                {
                    // Every feature defaults to disabled, and the manifest overrides below are
                    // then applied on top of that default.
                    camtasiaFeatureManager.RegisterFeature(name, false);
                }

                // Must run after registration, because it overrides features that have already
                // been registered.
                InitializeFeatureSwitchOverrides(camtasiaFeatureManager);
            }
        }

        /// <summary>
        /// Sets enabled and disabled overrides from the embedded resource.
        /// </summary>
        private static void InitializeFeatureSwitchOverrides(ICamtasiaFeatureManager camtasiaFeatureManager)
        {
            dynamic overrideData = FeaturesManifestJson();

            foreach (var forcedEnabled in overrideData.ForcedEnabled)
            {
                camtasiaFeatureManager.OverrideEnabledState(forcedEnabled.Value, true);
            }

            // ForcedDisabled is applied after ForcedEnabled, so a name that appears in both lists
            // ends up disabled.
            foreach (var forcedDisabled in overrideData.ForcedDisabled)
            {
                camtasiaFeatureManager.OverrideEnabledState(forcedDisabled.Value, false);
            }
        }

        /// <summary>
        /// Read the embedded FeaturesManifest.json file.
        /// </summary>
        private static dynamic FeaturesManifestJson()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The manifest resource name is prefixed with the assembly name, and the lookup
            // depends on that naming.
            var resourceName = $"{assembly.GetName().Name}.FeaturesManifest.json";

            return EmbeddedResource.ReadAsJson(assembly, resourceName);
        }
    }
}
