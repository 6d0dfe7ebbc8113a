/*
 * Declares the bindable contract for a right-click warp cursor effect. It mirrors
 * ILeftClickWarpViewModel member for member: size, intensity, duration and nullable show-before,
 * each with a revertable flag and a revert command, plus revert-all, a bypass view model and
 * UpdateRevertableProperties taking PropertyType values.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;

namespace WPFPropertiesPanel.CursorEffects
{
    public interface IRightClickWarpViewModel
    {
        WPFPropertiesPanel.Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        double Intensity { get; set; }
        bool IsIntensityRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable, so it can hold an unset state besides true and false.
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
