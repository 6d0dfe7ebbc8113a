/*
 * Declares what a compression effect panel exposes: three integer settings (ratio, threshold,
 * gain), each with a revertable flag and its own revert command, plus a revert-all command. It
 * also holds a preset picked from VariationPresets and a sequence of volume variations. Callers
 * report revertable properties through UpdateRevertableProperties, ask for a fresh preset through
 * UpdateVariationPreset, and reset the panel with Clear.
 */
namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    using System.Collections.Generic;
    using System.Windows.Input;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    /// <summary>
    /// Custom is declared first, so it is the enum's default value of zero.
    /// </summary>
    public enum VariationPresets
    {
        Custom,
        Low,
        Medium,
        High
    }

    public interface IAudioCompressionViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        IEnumerable<VolumeVariation> VolumeVariations { get; }

        int Ratio { get; set; }

        bool IsRatioRevertable { get; set; }

        int Threshold { get; set; }

        bool IsThresholdRevertable { get; set; }

        int Gain { get; set; }

        bool IsGainRevertable { get; set; }

        VariationPresets VariationPreset { get; set; }

        bool IsVariationPresetEditable { get; }

        ICommand RevertAllCommand { get; }

        ICommand RevertRatioCommand { get; }

        ICommand RevertThresholdCommand { get; }

        ICommand RevertGainCommand { get; }

        void UpdateVariationPreset();

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void Clear();
    }
}
