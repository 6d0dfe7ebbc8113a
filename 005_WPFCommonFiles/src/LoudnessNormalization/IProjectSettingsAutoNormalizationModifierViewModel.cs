/*
 * Like the preferences variant, this adds description and tooltip text and a load call, but it
 * exposes no settable apply flag.
 */
using WPFCommonFiles.LoudnessNormalization;
using System;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.LoudnessNormalization
{
    public interface IProjectSettingsAutoNormalizationModifierViewModel : IAutoNormalizationModifierViewModel
    {
        string Description { get; }
        string ToolTip { get; }
        void LoadShouldApplyNormalization();
    }
}
