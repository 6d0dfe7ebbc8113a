/*
 * Declares what a media matte panel exposes, built on ISupportEaseViewModel: a double intensity
 * and an integer mode. Callers push in separate sets of indeterminate and revertable properties.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;

    using WPFPropertiesPanel.Effects;

    using InteropDependencies.PropertiesPanel;

    public interface IMediaMatteViewModel : ISupportEaseViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Intensity { get; set; }

        /// <summary>
        /// The mode is held as a plain int, not as an enum.
        /// </summary>
        int Mode { get; set; }

        void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties);

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
