/*
 * Declares what a spotlight panel exposes, built on ISupportEaseViewModel: a color with a swatch
 * toggle, and double brightness, focus and opacity values. It lists the property types that make
 * up the color and accepts revertable properties.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;
    using System.Windows.Media;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    public interface ISpotlightViewModel : ISupportEaseViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowSpotlightColorSwatch { get; set; }

        /// <summary>
        /// These underscore-separated names differ from the other panels' naming, so bindings must
        /// use them exactly as written.
        /// </summary>
        Color Spotlight_Color { get; set; }

        double Spotlight_Brightness { get; set; }

        double Spotlight_Focus { get; set; }

        double Spotlight_Opacity { get; set; }

        List<PropertyType> SpotlightColorComponents();

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
