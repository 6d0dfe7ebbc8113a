/*
 * Chooses the panel template for an effect definition by an exact, case-sensitive match on its
 * ModelName against five fixed names. Any other name falls through to NonAudioTemplate. A template
 * property that was never assigned comes back as null.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.CustomControls
{
    public class AudioEffectTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AudioCompressionTemplate { get; set; }
        public DataTemplate AINoiseRemovalTemplate { get; set; }
        public DataTemplate NoiseRemovalTemplate { get; set; }
        public DataTemplate AudioEmphasizeTemplate { get; set; }
        public DataTemplate ClipSpeedTemplate { get; set; }
        public DataTemplate NonAudioTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The direct cast throws InvalidCastException for an item that is not an EffectDef. A
            // null item fails with NullReferenceException, either at the cast or when ModelName is
            // read.
            var effect = (InteropDependencies.Effects.EffectDef)item;
            switch (effect.ModelName)
            {
                case "WinCompression":
                    return AudioCompressionTemplate;

                case "VSTEffect-DFN3NoiseRemoval":
                    return AINoiseRemovalTemplate;

                case "NoiseReduction":
                    return NoiseRemovalTemplate;

                case "Emphasize":
                    return AudioEmphasizeTemplate;

                case "Clip Speed":
                    return ClipSpeedTemplate;

                default:
                    return NonAudioTemplate;
            }
        }
    }
}
