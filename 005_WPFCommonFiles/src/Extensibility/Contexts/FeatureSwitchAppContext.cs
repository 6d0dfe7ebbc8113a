/*
 * Adapts an injected feature manager to the extensibility framework's feature switch context,
 * passing each query, registration and override straight through so both share the same feature
 * state.
 */
namespace WPFCommonFiles.Extensibility.Contexts
{
   public class FeatureSwitchAppContext: ObsaDex.ExtensibilityFramework.Camtasia.IFeatureSwitchAppContext
   {
      private readonly FeatureSwitching.ICamtasiaFeatureManager _featureManager;

      public FeatureSwitchAppContext(FeatureSwitching.ICamtasiaFeatureManager featureManager)
      {
         // A null manager fails here at construction, not at the first call.
         _featureManager = featureManager ?? throw new System.ArgumentNullException(nameof(featureManager));
      }

      public bool IsFeatureEnabled(string featureName)
      {
         return _featureManager.IsFeatureEnabled(featureName);
      }

      public void RegisterFeature(string featureName, bool enabled)
      {
         _featureManager.RegisterFeature(featureName, enabled);
      }

      public void OverrideEnabledState(string featureName, bool enabled)
      {
         _featureManager.OverrideEnabledState(featureName, enabled);
      }
   }
}
