/*
 * Contract for the cursor shadow effect: a bypass view model plus two separate update calls. One
 * takes DynamicProperty values and the other takes EffectEasingData, so properties and easing
 * arrive apart.
 */
using InteropDependencies.Effects;
using InteropDependencies.Model;
using System.Collections.Generic;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.CursorShadow
{
    public interface ICursorShadowViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }
        void UpdateProperties(IEnumerable<DynamicProperty> properties);
        void UpdateEasingData(EffectEasingData effectEasingData);
    }
}
