/*
 * Wraps a volume variation preset with its localized label for display; the label is looked up on
 * every read, and a preset outside Custom, High, Medium and Low shows an empty string.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class VolumeVariation
    {
        public VolumeVariation(VariationPresets variationPreset)
        {
            VariationPreset = variationPreset;
        }

        public VariationPresets VariationPreset { get; }

        public string DisplayName => ToDisplayName();

        private string ToDisplayName()
        {
            return VariationPreset switch
            {
                VariationPresets.Custom => Resources.IDS_Custom,
                VariationPresets.High => Resources.IDS_High,
                VariationPresets.Medium => Resources.IDS_Medium,
                VariationPresets.Low => Resources.IDS_Low,
                _ => string.Empty
            };
        }
    }
}
