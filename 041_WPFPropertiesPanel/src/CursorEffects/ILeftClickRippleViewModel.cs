/*
 * Declares the bindable contract for a left-click ripple cursor effect. Size, intensity, duration
 * and show-before settings each come with an Is...Revertable flag and a matching Revert...Command.
 * It also has a revert-all command, a shared bypass view model, and UpdateRevertableProperties,
 * which takes PropertyType values.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;

namespace WPFPropertiesPanel.CursorEffects
{
    public interface ILeftClickRippleViewModel
    {
        WPFPropertiesPanel.Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Intensity { get; set; }
        bool IsIntensityRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable, so besides true and false it can hold a third, unset state.
        /// </summary>
        bool? ShouldShowBefore { get; set; }
        bool IsShouldShowBeforeRevertable { get; set; }

        ICommand RevertAllCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertIntensityCommand { get; }
        ICommand RevertDurationCommand { get; }
        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
