using System;

namespace FeatureSwitching
{
    /// <summary>
    ///  Implementation of the <see cref="EventArgs"/> for feature switch status requests. 
    /// </summary>
    public class FeatureSwitchStatusRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the name of the featured switch.
        /// </summary>
        public string? FeatureName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the feature is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
