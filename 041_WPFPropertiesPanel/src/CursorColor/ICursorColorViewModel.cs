/*
 * Contract for a cursor colour view model with a bypassable effect part, refreshed from dynamic
 * properties and from effect easing data.
 */
using System.Collections.Generic;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.CursorColor;

public interface ICursorColorViewModel
{
    IBypassableEffectViewModel BypassableEffectViewModel { get; }
    void UpdateProperties(IEnumerable<DynamicProperty> properties);
    void UpdateEasingData(EffectEasingData effectEasingData);
}
