/*
 * Declares what an outline edges panel exposes, built on ISupportEaseViewModel: double intensity
 * and desaturation settings, each with a revertable flag, fed from a set of revertable property
 * types.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;

    using InteropDependencies.PropertiesPanel;
    using WPFPropertiesPanel.Effects;

    public interface IOutlineEdgesViewModel : ISupportEaseViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        double Intensity { get; set; }

        double Desaturation { get; set; }

        bool IsIntensityRevertable { get; set; }

        bool IsDesaturationRevertable { get; set; }
    }
}
