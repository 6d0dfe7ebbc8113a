/*
 * Declares what a border effect panel exposes: a color with a swatch toggle, a thickness, and an
 * alpha option. Properties are refreshed from a sequence of DynamicProperty values, and easing
 * data is pushed in separately.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;
    using System.Windows.Media;

    using InteropDependencies.Effects;
    using InteropDependencies.Model;

    using WPFPropertiesPanel.Effects;

    public interface IBorderViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowBorderColorSwatch { get; set; }

        Color BorderColor { get; set; }

        double BorderThickness { get; set; }

        /// <summary>
        /// This is a nullable bool, so it can hold a third, unset state besides true and false.
        /// </summary>
        bool? UseAlpha { get; set; }

        void UpdateProperties(IEnumerable<DynamicProperty> properties);

        void UpdateEasingData(EffectEasingData effectEasingData);
    }
}
