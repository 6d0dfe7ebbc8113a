using InteropDependencies;
using System;

namespace WPFCommonFiles
{
    /// <summary>
    /// Event args for communicating a feature Update.
    /// </summary>
    public class FeatureUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// True if the feature is enabled, false otherwise.
        /// </summary>
        public bool IsFeatureEnabled { get; set; }

        /// <summary>
        /// The name of the feature.
        /// </summary>
        public string FeatureName { get; set; }
    }
}
