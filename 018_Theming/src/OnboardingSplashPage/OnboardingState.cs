/*
 * Records whether onboarding was shown as a registry value named OnboardingShown. The value sits
 * under a key built from the editor's plugin config path plus an optional subkey. Each read and
 * write of the property goes straight to the registry, with nothing cached.
 */
using System;
using SystemInterface.Microsoft.Win32;
using WPFCommonFiles.DataTypes;

namespace Theming.OnboardingSplashPage
{
	public class OnboardingState : IOnboardingStateProvider
	{
		private string _pathToBaseKey;
		private const string regKeyPathSeparator = "\\";
		private const string onboardingShownName = "OnboardingShown";
		private readonly IRegistry _registry;

		public OnboardingState(IEditorConfig editorConfig, string subkeyRelativePath, IRegistry registry)
		{
			if (editorConfig == null) throw new ArgumentNullException(nameof(editorConfig));
			if (subkeyRelativePath == null) throw new ArgumentNullException(nameof(subkeyRelativePath));
			_pathToBaseKey = editorConfig.PluginConfigPath;
			// An empty subkey keeps the base path; path P with subkey S gives P\S.
			if (!String.IsNullOrEmpty(subkeyRelativePath))
			{
				_pathToBaseKey = _pathToBaseKey + regKeyPathSeparator + subkeyRelativePath;
			}

			_registry = registry ?? throw new ArgumentNullException(nameof(registry));
		}

		public bool OnboardingWasShown
		{
			get
			{
				// A missing value defaults to false, so onboarding reads as not shown.
				var shownValue = _registry.GetValue(_pathToBaseKey, onboardingShownName, false);
				return Convert.ToBoolean(shownValue);
			}
			set
			{
				_registry.SetValue(_pathToBaseKey, onboardingShownName, value);
			}
		}
	}
}
