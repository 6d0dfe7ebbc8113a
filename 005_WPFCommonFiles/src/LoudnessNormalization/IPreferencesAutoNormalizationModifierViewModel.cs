/*
 * Extends the auto-normalization modifier view model with display text, a settable apply flag, and
 * a call that loads that flag.
 */
using InteropDependencies.Registry;
using System;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.LoudnessNormalization
{
    public interface IPreferencesAutoNormalizationModifierViewModel : IAutoNormalizationModifierViewModel
    {
        string Description { get; }
        string ToolTip { get; }
        bool ShouldApplyNormalization { get; set; }
        void LoadShouldApplyNormalization();
    }
}
