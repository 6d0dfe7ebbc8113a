/*
 * Records whether onboarding has been shown as a boolean value named OnboardingShown in the
 * registry. The constructor builds the key path once from the editor's plugin config path and an
 * optional relative subkey, and the property reads and writes that value through the injected
 * registry.
 */
using System;

using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;

using WPFCommonFiles.DataTypes;

namespace Theming.OnboardingSplashPage
{
    public class OnboardingState : IOnboardingStateProvider
    {
        private const string regKeyPathSeparator = "\\";
        private const string onboardingShownName = "OnboardingShown";
        private readonly IRegistry _registry;

        // The key path string is of this form:
        //
        // {pluginConfigPath}\{subkeyRelativePath}
        private string _pathToBaseKey;

        public OnboardingState(IEditorConfig editorConfig, string subkeyRelativePath, IRegistry registry)
        {
            if (editorConfig == null)
            {
                throw new ArgumentNullException(nameof(editorConfig));
            }

            if (subkeyRelativePath == null)
            {
                throw new ArgumentNullException(nameof(subkeyRelativePath));
            }

            _pathToBaseKey = editorConfig.PluginConfigPath;
            // An empty subkey leaves the path as the plugin config path alone; "Sub" gives
            // "{PluginConfigPath}\Sub".
            if (!string.IsNullOrEmpty(subkeyRelativePath))
            {
                _pathToBaseKey += regKeyPathSeparator + subkeyRelativePath;
            }

            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        }

        public bool OnboardingWasShown
        {
            get
            {
                // False is passed as the default. Convert.ToBoolean turns whatever stored object
                // comes back into a bool.
                return Convert.ToBoolean(_registry.GetValue(_pathToBaseKey, onboardingShownName, false));
            }

            set
            {
                _registry.SetValue(_pathToBaseKey, onboardingShownName, value);
            }
        }
    }
}
