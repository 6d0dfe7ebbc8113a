/*
 * Declares what a chroma key panel exposes: a key color with a swatch toggle, four double tuning
 * values (tolerance, softness, hue, defringe), and an invert option. It can list the property
 * types that make up the key color and accepts the set of revertable properties.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;
    using System.Windows.Media;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    public interface IChromaKeyViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowChromaKeyColorSwatch { get; set; }

        Color ChromaKeyColor { get; set; }

        double ChromaKeyTolerance { get; set; }

        double ChromaKeySoftness { get; set; }

        double ChromaKeyHue { get; set; }

        double ChromaKeyDefringe { get; set; }

        /// <summary>
        /// This is a nullable bool, so it can represent a third state besides on and off.
        /// </summary>
        bool? ChromaKeyInvert { get; set; }

        /// <summary>
        /// Returns property types rather than color values.
        /// </summary>
        IEnumerable<PropertyType> ChromaKeyColorComponents();

        void UpdateChromaKeyRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
