/*
 * Answers whether a named feature is enabled. Local overrides are checked first, then a per-name
 * cache, and only on a cache miss is the native feature-switch layer asked. Whenever that layer
 * signals an update, the cache is cleared so later queries fetch again. Every read and write of
 * the two dictionaries happens under one lock, so update notifications and queries never touch
 * them at the same time.
 */
using System;
using System.Collections.Generic;

namespace WPFFeatureSwitching
{
    public class CamtasiaFeatureManager : FeatureSwitching.ICamtasiaFeatureManager
    {
        private readonly IFeatureSwitchInteropManager _featureSwitchManager;
        /// <summary>
        /// Overrides take priority over both the cache and the native state. An entry under the key
        /// returned by NeverTranslate("*") applies to every feature.
        /// </summary>
        private readonly Dictionary<string, bool> _overrides = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> _features = new Dictionary<string, bool>();
        private readonly object _syncRoot = new object();

        public CamtasiaFeatureManager(IFeatureSwitchInteropManager featureSwitchManager)
        {
            _featureSwitchManager = featureSwitchManager ?? throw new ArgumentNullException(nameof(featureSwitchManager));

            _featureSwitchManager.FeatureSwitchesUpdated += FeatureSwitchesUpdated;
            _featureSwitchManager.RegisterForUpdates();
        }

        private void FeatureSwitchesUpdated(object sender, EventArgs e)
        {
            lock (_syncRoot)
            {
                _features.Clear();
            }
        }

        public bool IsFeatureEnabled(string featureName)
        {
            lock (_syncRoot)
            {
                var neverTranslateEverything = NeverTranslateNS.NeverTranslateClass.NeverTranslate("*");
                // The wildcard override beats a per-feature one: with the wildcard set to false
                // and featureName overridden to true, false is returned.
                if (_overrides.TryGetValue(neverTranslateEverything, out var overrideEnabled))
                {
                    return overrideEnabled;
                }

                if (_overrides.ContainsKey(featureName))
                {
                    return _overrides[featureName];
                }

                // On a cache miss the native answer is stored, so repeated queries for one name
                // make a single native call until the next update clears the cache. The native
                // call happens while the lock is held.
                if (!_features.ContainsKey(featureName))
                {
                    _features[featureName] = _featureSwitchManager.IsFeatureEnabled(featureName);
                }

                return _features[featureName];
            }
        }

        public void RegisterFeature(string featureName, bool enabled)
        {
            // Registration goes straight to the native layer without the lock and leaves the cache
            // alone. A value already cached for this name stays until the next update
            // notification.
            _featureSwitchManager.RegisterFeature(featureName, enabled);
        }

        public void OverrideEnabledState(string featureName, bool enabled)
        {
            lock (_syncRoot)
            {
                _overrides[featureName] = enabled;
            }
        }

        public void ClearOverride(string featureName)
        {
            lock (_syncRoot)
            {
                // Removing a name that has no override does nothing.
                _overrides.Remove(featureName);
            }
        }

        public bool IsEnabledStateOverridden(string featureName)
        {
            lock (_syncRoot)
            {
                return _overrides.ContainsKey(featureName);
            }
        }
    }
}
