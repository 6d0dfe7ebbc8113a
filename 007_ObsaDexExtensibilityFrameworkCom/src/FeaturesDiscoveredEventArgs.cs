using System;
using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework.Composition
{
    /// <summary>
    /// Carries the features a plug-in provider found.
    /// </summary>
    public class FeaturesDiscoveredEventArgs : EventArgs
    {
        public IEnumerable<IFeature> Features { get; set; }
    }
}
