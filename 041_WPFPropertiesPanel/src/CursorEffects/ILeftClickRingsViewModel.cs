/*
 * Contract for the left click rings settings: colour with swatch visibility, opacity, size, width,
 * duration and a nullable show-before flag, each paired with a revertable flag and a revert
 * command, plus a revert-all command. UpdateRevertableProperties takes the set of property types
 * that can revert, and the bypassable effect part is exposed alongside.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.CursorEffects;

public interface ILeftClickRingsViewModel
{
    IBypassableEffectViewModel BypassableEffectViewModel { get; }
    Color Color { get; set; }
    bool ShouldShowColorSwatch { get; set; }
    bool IsColorRevertable { get; set; }
    double Opacity { get; set; }
    bool IsOpacityRevertable { get; set; }
    double Size { get; set; }
    bool IsSizeRevertable { get; set; }
    double Width { get; set; }
    bool IsWidthRevertable { get; set; }
    double Duration { get; set; }
    bool IsDurationRevertable { get; set; }
    bool? ShouldShowBefore { get; set; }
    bool IsShouldShowBeforeRevertable { get; set; }

    ICommand RevertAllCommand { get; }
    ICommand RevertColorCommand { get; }
    ICommand RevertOpacityCommand { get; }
    ICommand RevertSizeCommand { get; }
    ICommand RevertWidthCommand { get; }
    ICommand RevertDurationCommand { get; }
    ICommand RevertShouldShowBeforeCommand { get; }
    void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
}
