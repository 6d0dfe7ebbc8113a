namespace WPFCommonFiles.Extensibility.Contexts
{
   public class FeatureSwitchAppContext: ObsaDex.ExtensibilityFramework.Camtasia.IFeatureSwitchAppContext
   {
      /// <summary>
      /// Every name, including null or unknown ones, reports enabled, so no feature can be switched
      /// off here.
      /// </summary>
      public bool IsFeatureEnabled(string featureName)
      {
         return true;
      }
   }
}
