/*
 * Declares what a drop shadow panel exposes, built on ISupportEaseViewModel: a color with a swatch
 * toggle, and double offset, angle, opacity and blur values. It also has a quick angle picked as a
 * Direction with its own visibility flag. Revertable properties are pushed in, and the property
 * types that make up the color can be listed.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;
    using System.Windows.Media;

    using InteropDependencies.PropertiesPanel;

    using WPFCommonControls;

    using WPFPropertiesPanel.Effects;

    public interface IDropShadowViewModel : ISupportEaseViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        bool ShowDropShadowColorSwatch { get; set; } 
        
        /// <summary>
        /// This is a separate value from the double DropShadowAngle below, held as a Direction.
        /// </summary>
        Direction QuickDropShadowAngle { get; set; }

        bool ShowQuickDropShadowAngle { get; set; }

        Color DropShadowColor { get; set; }

        double DropShadowOffset { get; set; }

        double DropShadowAngle { get; set; }

        double DropShadowOpacity { get; set; }

        double DropShadowBlur { get; set; }

        void UpdateDropShadowRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        /// <summary>
        /// Returns a concrete List, whereas the chroma key counterpart returns an IEnumerable.
        /// </summary>
        List<PropertyType> DropShadowColorComponents();
    }
}
