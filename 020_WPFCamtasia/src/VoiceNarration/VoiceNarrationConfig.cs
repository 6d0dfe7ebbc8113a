/*
 * Stores the name of the last used microphone in the registry under the current user, in a
 * VoiceNarration subkey of the editor's key path. Each read or write opens the key, creating it if
 * needed, and disposes it when done. Reading returns an empty string when nothing is stored, and
 * null values are never written.
 */
using System;
using EditionConstantsCS;
using SystemInterface.Microsoft.Win32;
using IRegistryKey = SystemInterface.Microsoft.Win32.IRegistryKey;

namespace WPFCamtasia.VoiceNarration
{
    public class VoiceNarrationConfig : IVoiceNarrationConfig
    {
        #region Fields
        
        private const string VOICENARRATION_REGISTRY_KEY = "VoiceNarration";
        private const string LAST_USED_MIC = "LastUsedMicName";
        private readonly IRegistry _registry;
        private readonly IRegistryKeyPathProviderWrapper _registryKeyPathProviderWrapper;

        #endregion

        #region Construction

        public VoiceNarrationConfig(IRegistry registry, IRegistryKeyPathProviderWrapper registryKeyPathProviderWrapper)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            _registryKeyPathProviderWrapper = registryKeyPathProviderWrapper ?? throw new ArgumentNullException(nameof(registryKeyPathProviderWrapper));
        }

        #endregion

        #region Properties

        public string LastUsedMic
        {
            get
            {
                using (var voiceNarrationKey = VoiceNarrationKey())
                {
                    // The default argument makes a missing value read as an empty string, which
                    // matches no device in InitializeSelectedAudioDevice.
                    return voiceNarrationKey.GetValue(LAST_USED_MIC, string.Empty).ToString();
                }
            }
            set
            {
                // Null is skipped, so clearing the selection keeps the previously stored
                // microphone.
                if (value != null)
                {
                    using (var voiceNarrationKey = VoiceNarrationKey())
                    {
                        voiceNarrationKey.SetValue(LAST_USED_MIC, value);
                    }
                }
            }
        }

        #endregion

        #region Methods

        private IRegistryKey VoiceNarrationKey()
        {
            // CreateSubKey opens the key if it exists and creates it otherwise, at both levels, so
            // the getter also works on first run.
            return _registry.CurrentUser.CreateSubKey(_registryKeyPathProviderWrapper.EditorRegKeyPath)
                .CreateSubKey(VOICENARRATION_REGISTRY_KEY);
        }
        #endregion
    }
}
