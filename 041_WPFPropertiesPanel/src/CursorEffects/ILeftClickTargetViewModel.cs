/*
 * Declares the bindable contract for a left-click target cursor effect. Color, opacity, size, ring
 * count, duration and show-before settings each pair with a revertable flag and a revert command.
 * It also has a color swatch flag, revert-all, a bypass view model, and UpdateRevertableProperties
 * taking PropertyType values.
 */
using InteropDependencies.PropertiesPanel;
using System.Collections.Generic;
using System.Windows.Input;

namespace WPFPropertiesPanel.CursorEffects
{
    public interface ILeftClickTargetViewModel
    {
        WPFPropertiesPanel.Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
        System.Windows.Media.Color Color { get; set; }
        bool ShouldShowColorSwatch { get; set; }
        bool IsColorRevertable { get; set; }
        double Opacity { get; set; }
        bool IsOpacityRevertable { get; set; }
        double Size { get; set; }
        bool IsSizeRevertable { get; set; }
        /// <summary>
        /// The only integer setting here; the other numeric settings are doubles.
        /// </summary>
        int Rings { get; set; }
        bool IsRingsRevertable { get; set; }
        double Duration { get; set; }
        bool IsDurationRevertable { get; set; }
        /// <summary>
        /// Nullable, so it has a third, unset state besides true and false.
        /// </summary>
        bool? ShouldShowBefore { get; set; }
        bool IsShouldShowBeforeRevertable { get; set; }

        ICommand RevertAllCommand { get; }
        ICommand RevertColorCommand { get; }
        ICommand RevertOpacityCommand { get; }
        ICommand RevertSizeCommand { get; }
        ICommand RevertRingsCommand { get; }
        ICommand RevertDurationCommand { get; }
        ICommand RevertShouldShowBeforeCommand { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
