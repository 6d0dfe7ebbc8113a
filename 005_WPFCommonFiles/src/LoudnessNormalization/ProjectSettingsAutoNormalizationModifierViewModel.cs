/*
 * Backs the per-project toggle for automatic loudness normalization through the
 * loudness-normalization gate. LoadShouldApplyNormalization reads the gate's current value and
 * assigns it through the property setter. The setter sends the value back to the gate only when it
 * actually changes.
 */
using WPFCommonFiles.LoudnessNormalization;
using System;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.LoudnessNormalization
{
    public class ProjectSettingsAutoNormalizationModifierViewModel : ViewModelBase, IProjectSettingsAutoNormalizationModifierViewModel
    {
        private bool _shouldApplyNormalization;
        private readonly ILoudnessNormalizationGate _loudnessNormalizationGate;

        public ProjectSettingsAutoNormalizationModifierViewModel(ILoudnessNormalizationGate loudnessNormalizationGate)
        {
            _loudnessNormalizationGate = loudnessNormalizationGate ?? throw new ArgumentNullException(nameof(loudnessNormalizationGate));
        }

        public string Description => Resources.IDS_Auto_Normalize_Loudness;
        public string ToolTip => Resources.IDS_ToolTip_AutoNormalizeLoudness_Project;

        public bool ShouldApplyNormalization
        {
            get => _shouldApplyNormalization;
            set
            {
                // SetProperty returns true only on a change, so assigning the current value, false
                // at start, skips both the notification and the gate call.
                if (SetProperty(ref _shouldApplyNormalization, value))
                {
                    _loudnessNormalizationGate.SetShouldApplyNormalization(_shouldApplyNormalization);
                }
            }
        }

        public void LoadShouldApplyNormalization()
        {
            // Going through the setter means a loaded true is sent straight back to the gate once,
            // along with a change notification.
            ShouldApplyNormalization = _loudnessNormalizationGate.ShouldApplyNormalization();
        }
    }
}
