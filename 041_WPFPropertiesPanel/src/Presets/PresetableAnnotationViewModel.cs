/*
 * Provides the command that turns the current annotation into a preset. When a dynamic caption is
 * selected, it first asks for a preset name in a modal dialog over the main window. The dialog
 * receives the caption's display name, a 50-character limit and a rule that checks for characters
 * valid in file names. A cancelled or empty name stops the command. Otherwise the properties panel
 * makes the preset, and the analytics tracker records a new preset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.DynamicCaption;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFSharedFiles;
using WPFElementsRes.Properties;
using WPFCommonFiles.ValidationRules;
using WPFCommonFiles.Analytics;

namespace WPFPropertiesPanel.Presets
{
    public class PresetableAnnotationViewModel : IPresetableAnnotationViewModel
    {
        /// <summary>
        /// Passed to the dialog as the maximum name length.
        /// </summary>
        private const int _presetNameMaxLength = 50;

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IDynamicCaptionGate _dynamicCaptionGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;
        private ICommand _makeAnnotationPresetCommand;

        public PresetableAnnotationViewModel(IPropertiesPanel propertiesPanel,
            IDynamicCaptionGate dynamicCaptionGate,
            IReusableDialogWrapper reusableDialogWrapper,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            ITimelineSelectionState timelineSelectionState,
            IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
        }

        /// <summary>
        /// Built once, on first read; the lambda makes the command unavailable while the timeline
        /// selection is a multiselect.
        /// </summary>
        public ICommand MakeAnnotationPresetCommand => _makeAnnotationPresetCommand ??
            (_makeAnnotationPresetCommand =
                new RelayCommand(MakeAnnotationPreset,
                    () => !_timelineSelectionState.Multiselect));

        private void MakeAnnotationPreset()
        {
            // Stays empty when no dynamic caption is selected. In that case no dialog is shown,
            // and the empty name goes straight to the panel.
            string annotationPresetName = string.Empty;

            if(_dynamicCaptionGate.IsDynamicCaptionSelected())
            {
                annotationPresetName = GetPresetName();

                // A null or empty result from the dialog returns before any preset is made or
                // tracked.
                if (string.IsNullOrEmpty(annotationPresetName))
                {
                    return;
                }
            }

            _propertiesPanel.MakeAnnotationPreset(annotationPresetName);
            _projectAnalyticsEventTracker.NewPreset();
        }

        private string GetPresetName()
        {
            // Local helper that builds a new list holding one rule, which rejects characters not
            // allowed in file names and carries a localized error message.
            IEnumerable<ValidationRule> GetValidationRules()
            {
                return new List<ValidationRule> {new ContainsValidFilenameCharsValidationRule
                {
                    ErrorMessage = new ErrorMessageContainer
                    {
                        ErrorMessage = Resources.IDS_Validation_Invalid_Characters
                    }}};
            }

            // The selected caption's display name is handed to the dialog along with the title,
            // prompt, rules and length limit.
            var dynamicCaptionName = _dynamicCaptionGate.GetSelectedDynamicCaptionVisualizerCalloutDisplayName();

            return _reusableDialogWrapper.ShowModal(_applicationMainWindowWrapper.Window,
                Resources.IDS_Add_Dynamic_Caption_Style_Preset,
                Resources.IDS_Preset_Name,
                GetValidationRules(),
                _presetNameMaxLength,
                dynamicCaptionName);
        }
    }
}
