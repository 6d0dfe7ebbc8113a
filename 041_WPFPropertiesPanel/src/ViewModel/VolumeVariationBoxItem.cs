/*
 * Pairs an audio variation preset value with its display string.
 */
namespace WPFPropertiesPanel.ViewModel
{
    public struct VolumeVariationBoxItem
    {
        public AudioEffects.VariationPresets enumVal { get; set; }

        public string stringVal { get; set; }
    }
}
