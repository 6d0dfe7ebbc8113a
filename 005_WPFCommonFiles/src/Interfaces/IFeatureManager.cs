/*
 * Records named features with an on/off state, answers lookups by name, and exposes an
 * UpdateFeature event.
 */
using System;

namespace WPFCommonFiles.Interfaces
{
    public interface IFeatureManager
    {
        void AddFeature(string featureName, bool enabled);
        bool IsFeatureEnabled(string featureName);
        event EventHandler<FeatureUpdateEventArgs> UpdateFeature;
    }
}
