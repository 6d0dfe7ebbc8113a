/*
 * Declares what a noise removal panel exposes: double sensitivity and amount settings with
 * revertable flags, and a NoiseTrainingType. It also offers commands to revert each setting,
 * revert everything, and run or revert analyzed training. Revertable state arrives through
 * UpdateRevertableProperties.
 */
namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    using System.Collections.Generic;
    using System.Windows.Input;
    using InteropDependencies.Effects;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    public interface INoiseRemovalViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Sensitivity { get; set; }

        bool IsSensitivityRevertable { get; set; }

        double Amount { get; set; }

        bool IsAmountRevertable { get; set; }

        NoiseTrainingType NoiseTrainingType { get; set; }

        /// <summary>
        /// Unlike the sensitivity and amount flags, this one is read-only through the interface, so
        /// callers cannot set it here.
        /// </summary>
        bool IsNoiseTrainingTypeRevertable { get; }

        ICommand RevertAllCommand { get; }

        ICommand RevertSensitivityCommand { get; }

        ICommand RevertAmountCommand { get; }

        ICommand AnalyzedTrainingCommand { get; }
        
        ICommand RevertAnalyzedTrainingCommand { get; }

        /// <summary>
        /// Takes the training type as a name string, while the NoiseTrainingType property works
        /// with the enum value.
        /// </summary>
        void UpdateNoiseTrainingType(string noiseTrainingName);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
