/*
 * Same shape as ICursorShadowViewModel: a bypass view model plus separate updates for
 * DynamicProperty values and for EffectEasingData.
 */
using InteropDependencies.Effects;
using InteropDependencies.Model;
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.Mask
{
    public interface IMaskViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        void UpdateProperties(IEnumerable<DynamicProperty> properties);
        void UpdateEasingData(EffectEasingData effectEasingData);
    }
}
