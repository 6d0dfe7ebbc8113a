using System;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.VisualEffects;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Holds the visual effect sections and refreshes them from each engine UpdateUI: their
    /// revertable flags, the media matte's indeterminate values and, with an effect selection,
    /// their bypass states.
    /// </summary>
    public class PropertiesPanelVisualEffectsViewModel : IPropertiesPanelVisualEffectsViewModel
    {
        public IBorderViewModel BorderViewModel { get; }
        public IChromaKeyViewModel ChromaKeyViewModel { get; }
        public IMotionBlurViewModel MotionBlurViewModel { get; }
        public IOutlineEdgesViewModel OutlineEdgesViewModel { get; }
        public IRoundedCornersViewModel RoundedCornersViewModel { get; }
        public ISpotlightViewModel SpotlightViewModel { get; }
        public IMediaMatteViewModel MediaMatteViewModel { get; }

        public PropertiesPanelVisualEffectsViewModel(IBorderViewModel borderViewModel,
                                                     IChromaKeyViewModel chromaKeyViewModel,
                                                     IMotionBlurViewModel motionBlurViewModel,
                                                     IOutlineEdgesViewModel outlineEdgesViewModel,
                                                     IRoundedCornersViewModel roundedCornersViewModel,
                                                     ISpotlightViewModel spotlightViewModel,
                                                     IMediaMatteViewModel mediaMatteViewModel)
        {
            BorderViewModel = borderViewModel ?? throw new ArgumentNullException(nameof(borderViewModel));
            ChromaKeyViewModel = chromaKeyViewModel ?? throw new ArgumentNullException(nameof(chromaKeyViewModel));
            MotionBlurViewModel = motionBlurViewModel ?? throw new ArgumentNullException(nameof(motionBlurViewModel));
            OutlineEdgesViewModel = outlineEdgesViewModel ?? throw new ArgumentNullException(nameof(outlineEdgesViewModel));
            RoundedCornersViewModel = roundedCornersViewModel ?? throw new ArgumentNullException(nameof(roundedCornersViewModel));
            SpotlightViewModel = spotlightViewModel ?? throw new ArgumentNullException(nameof(spotlightViewModel));
            MediaMatteViewModel = mediaMatteViewModel ?? throw new ArgumentNullException(nameof(mediaMatteViewModel));
        }

        public void UpdateUI(UpdateUIEventArgs e)
        {
            ChromaKeyViewModel.UpdateChromaKeyRevertableProperties(e.RevertableProperties);
            MotionBlurViewModel.UpdateRevertableProperties(e.RevertableProperties);
            OutlineEdgesViewModel.UpdateRevertableProperties(e.RevertableProperties);
            RoundedCornersViewModel.UpdateRoundedCornersRevertableProperties(e.RevertableProperties);
            SpotlightViewModel.UpdateRevertableProperties(e.RevertableProperties);
            MediaMatteViewModel.UpdateRevertableProperties(e.RevertableProperties);
            MediaMatteViewModel.UpdateIndeterminateProperties(e.IndeterminateProperties);

            // As for the panel's other effects, bypass states keep their contents without an
            // effect selection.
            if (e.EffectSelectionArgs != null)
            {
                BorderViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                ChromaKeyViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                MotionBlurViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                OutlineEdgesViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RoundedCornersViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                SpotlightViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                MediaMatteViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            }
        }
    }
}
