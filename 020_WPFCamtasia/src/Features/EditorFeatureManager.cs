using System.Collections.Generic;
using FeatureSwitching;

namespace WPFCamtasia.Features
{
    /// <summary>
    /// The editor's feature switches (the recorder's CamtasiaFeatureManager asks its native switch
    /// manager; the editor's features register their own switches). A switch holds the default it
    /// was registered with; an override wins over the default; a switch never registered nor
    /// overridden is off.
    /// </summary>
    public class EditorFeatureManager : ICamtasiaFeatureManager
    {
        private readonly Dictionary<string, bool> _defaults = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> _overrides = new Dictionary<string, bool>();
        private readonly object _syncRoot = new object();

        public bool IsFeatureEnabled(string featureName)
        {
            lock (_syncRoot)
            {
                if (_overrides.TryGetValue(featureName, out var overridden))
                {
                    return overridden;
                }

                return _defaults.TryGetValue(featureName, out var enabled) && enabled;
            }
        }

        public void RegisterFeature(string featureName, bool enabled)
        {
            lock (_syncRoot)
            {
                _defaults[featureName] = enabled;
            }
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
