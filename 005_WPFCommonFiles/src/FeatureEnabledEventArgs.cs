using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Used to publish a feature being enabled
    /// </summary>
    public class FeatureEnabledEventArgs : EventArgs
    {
        /// <summary>
        /// The status of the feature
        /// True is enabled, false is disabled
        /// </summary>
        public bool IsFeatureEnabled { get; set; }

        /// <summary>
        /// The name of the feature that was enabled
        /// </summary>
        public string FeatureName { get; set; }
    }
}
