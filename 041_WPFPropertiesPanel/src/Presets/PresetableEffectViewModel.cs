/*
 * Provides the command that saves one effect or behavior of the current selection as a named
 * preset, with the EffectDef as the command parameter. The command is available only for a
 * recognised category, and only when the selection is not a multiselect and holds exactly one item
 * with that model name. Running it shows a modal name dialog over the main window, titled by
 * category and given the effect's display name. It then asks the properties panel to make the
 * preset and records it for analytics. A cancelled or empty name does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using InteropDependencies.Effects;
using WPFCommonFiles.ValidationRules;
using WPFCommonFiles.Analytics;

namespace WPFPropertiesPanel.Presets
{
    public class PresetableEffectViewModel : IPresetableEffectViewModel
    {
        /// <summary>
        /// Passed to the dialog as the maximum name length.
        /// </summary>
        private const int _presetNameMaxLength = 50;

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
        private ICommand _makeEffectPresetCommand;

        public PresetableEffectViewModel(IPropertiesPanel propertiesPanel,
            ITimelineSelectionState timelineSelectionState,
            IReusableDialogWrapper reusableDialogWrapper,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
        }

        /// <summary>
        /// Created once, on first read; CanMakeEffectPreset is its can-execute check.
        /// </summary>
        public ICommand MakeEffectPresetCommand => _makeEffectPresetCommand ??
            (_makeEffectPresetCommand = new RelayCommand<EffectDef>(MakeEffectPreset, CanMakeEffectPreset));

        private bool CanMakeEffectPreset(EffectDef effectDef)
        {
            // A null parameter disables the command.
            if (effectDef == null)
            {
                return false;
            }

            // Effects are counted with NumEffectsWithName and behaviors with NumBehaviorsWithName.
            // For example, a selection holding two effects with the same model name gives a count
            // of 2 and disables the command, as does any multiselect.
            switch (effectDef.Category)
            {
                case "categoryVisualEffects":
                case "categoryAudioEffects":
                case "categoryCursorEffects":
                case "categoryClickEffects":
                    return _timelineSelectionState.NumEffectsWithName(effectDef.ModelName) == 1 &&
                           !_timelineSelectionState.Multiselect;
                case "categoryBehaviors":
                    return _timelineSelectionState.NumBehaviorsWithName(effectDef.ModelName) == 1 &&
                           !_timelineSelectionState.Multiselect;
                // Any other category, including a null one, is never presetable.
                default:
                    return false;
            }
        }

        private void MakeEffectPreset(EffectDef effectDef)
        {
            var effectPresetName = GetPresetName(effectDef);

            // A null or empty dialog result means no preset is made or tracked.
            if (string.IsNullOrEmpty(effectPresetName))
            {
                return;
            }

            _propertiesPanel.MakeEffectPreset(effectDef.ModelName, effectPresetName);
            _projectAnalyticsEventTracker.NewPreset();
        }

        private string GetPresetName(EffectDef effectDef)
        {
            // The title depends on the category, and the dialog is handed the effect's display
            // name, found from its model name.
            return _reusableDialogWrapper.ShowModal(_applicationMainWindowWrapper.Window,
                GetDialogTitle(effectDef.Category),
                Resources.IDS_Preset_Name,
                GetAddEffectPresetValidationRules(),
                _presetNameMaxLength,
                EffectDisplayNameFinder.FromModelName(effectDef.ModelName));
        }

        /// <summary>
        /// Handles the same five categories that CanMakeEffectPreset accepts, with cursor and click
        /// effects sharing one title; any other category throws ArgumentException.
        /// </summary>
        private string GetDialogTitle(string effectCategory)
        {
            switch (effectCategory)
            {
                case "categoryVisualEffects":
                    return Resources.IDS_Add_Visual_Effect_Preset;
                case "categoryAudioEffects":
                    return Resources.IDS_Add_Audio_Effect_Preset;
                case "categoryCursorEffects":
                case "categoryClickEffects":
                    return Resources.IDS_Add_Cursor_Effect_Preset;
                case "categoryBehaviors":
                    return Resources.IDS_Add_Behavior_Preset;
                default:
                    throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate(
                        $"{nameof(effectCategory)} is not presetable"));
            }
        }

        /// <summary>
        /// Returns a new list on each call, holding a single file-name character rule with its
        /// localized error message.
        /// </summary>
        private IEnumerable<ValidationRule> GetAddEffectPresetValidationRules()
        {
            return new List<ValidationRule> {new ContainsValidFilenameCharsValidationRule
            {
                    ErrorMessage = new ErrorMessageContainer
                    {
                        ErrorMessage = Resources.IDS_Validation_Invalid_Characters
                    }
            }};
        }
    }
}
