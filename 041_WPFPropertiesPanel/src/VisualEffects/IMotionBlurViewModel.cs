/*
 * Declares what a motion blur panel exposes: one double intensity setting with its revertable
 * flag, updated from a set of revertable property types.
 */
namespace WPFPropertiesPanel.VisualEffects
{
    using System.Collections.Generic;

    using InteropDependencies.PropertiesPanel;
    using WPFPropertiesPanel.Effects;

    public interface IMotionBlurViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        double Intensity { get; set; }

        bool IsIntensityRevertable { get; set; }
    }
}
