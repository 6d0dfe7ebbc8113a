/*
 * Keeps seven effect section view models, each given once by the constructor, and brings them in
 * line with each engine update through UpdateUI. Every update first passes the revertable flags to
 * each section except the border, and the indeterminate values to the media matte. Only when the
 * update has an effect selection does it refresh EffectTypes and every section's bypass state. It
 * then applies the double values through UpdateDoubleProperties and the media matte's integer
 * apply mode. EffectTypes is the one piece of state kept here, and it changes only when the
 * selection's set of types changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.VisualEffects;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Holds the visual effect sections and refreshes them from each engine UpdateUI: their
    /// revertable flags, the media matte's indeterminate values and, with an effect selection,
    /// their bypass states, their values (as PropertiesPanelViewModel does for audio) and the types of the
    /// selection's effects, which the visual effects tab shows a section for.
    /// </summary>
    public class PropertiesPanelVisualEffectsViewModel : IPropertiesPanelVisualEffectsViewModel
    {
        /// <summary>
        /// Each section is set once in the constructor and is never null afterwards, so UpdateUI
        /// calls them without null checks.
        /// </summary>
        public IBorderViewModel BorderViewModel { get; }
        public IChromaKeyViewModel ChromaKeyViewModel { get; }
        public IMotionBlurViewModel MotionBlurViewModel { get; }
        public IOutlineEdgesViewModel OutlineEdgesViewModel { get; }
        public IRoundedCornersViewModel RoundedCornersViewModel { get; }
        public ISpotlightViewModel SpotlightViewModel { get; }
        public IMediaMatteViewModel MediaMatteViewModel { get; }

        /// <summary>
        /// The types of the effects on the selected media, from the engine's last effect selection.
        /// </summary>
        public ObservableCollection<EffectType> EffectTypes { get; } = new ObservableCollection<EffectType>();

        /// <summary>
        /// Throws ArgumentNullException for the first missing section, so a half-built instance
        /// never exists.
        /// </summary>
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
            // The border section takes no revertable flags; only its bypass state is refreshed
            // below.
            ChromaKeyViewModel.UpdateChromaKeyRevertableProperties(e.RevertableProperties);
            MotionBlurViewModel.UpdateRevertableProperties(e.RevertableProperties);
            OutlineEdgesViewModel.UpdateRevertableProperties(e.RevertableProperties);
            RoundedCornersViewModel.UpdateRoundedCornersRevertableProperties(e.RevertableProperties);
            SpotlightViewModel.UpdateRevertableProperties(e.RevertableProperties);
            MediaMatteViewModel.UpdateRevertableProperties(e.RevertableProperties);
            // Only the media matte takes indeterminate values.
            MediaMatteViewModel.UpdateIndeterminateProperties(e.IndeterminateProperties);

            // As for the panel's other effects, bypass states keep their contents without an
            // effect selection.
            if (e.EffectSelectionArgs != null)
            {
                // Distinct keeps each type once, in order of first appearance: for example Border,
                // ChromaKey, Border becomes Border, ChromaKey.
                var effectTypes = e.EffectSelectionArgs.ListEffectsOnSelectedMedia.Distinct().ToList();
                // The collection is cleared and refilled only when the order or content differs,
                // so bound views get no Reset and Add notifications for an unchanged selection.
                if (!effectTypes.SequenceEqual(EffectTypes))
                {
                    EffectTypes.Clear();
                    effectTypes.ForEach(EffectTypes.Add);
                }

                BorderViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                ChromaKeyViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                MotionBlurViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                OutlineEdgesViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RoundedCornersViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                SpotlightViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                MediaMatteViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            }

            // Values are applied on every update, with or without an effect selection;
            // DoubleProperties must not be null because foreach reads it directly.
            UpdateDoubleProperties(e.DoubleProperties);
            // Mode keeps its previous value when the update carries no apply mode key.
            if (e.IntProperties.TryGetValue(PropertyType.MediaMatteApplyMode, out var mode))
            {
                MediaMatteViewModel.Mode = mode;
            }
        }

        /// <summary>
        /// The engine's values, in the units each section sends them in (fractions shown as percents).
        /// Keys of other sections are ignored.
        /// </summary>
        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            // Only keys present in the dictionary change a section; missing keys leave their
            // values as they were.
            foreach (var param in doubleProps)
            {
                switch (param.Key)
                {
                    // Fractions become percents: for example 0.35 gives a tolerance of 35.
                    case PropertyType.ChromaKeyTolerance:
                        ChromaKeyViewModel.ChromaKeyTolerance = param.Value * 100;
                        break;
                    case PropertyType.ChromaKeySoftness:
                        ChromaKeyViewModel.ChromaKeySoftness = param.Value * 100;
                        break;
                    case PropertyType.ChromaKeyHue:
                        ChromaKeyViewModel.ChromaKeyHue = param.Value * 100;
                        break;
                    case PropertyType.ChromaKeyDefringe:
                        ChromaKeyViewModel.ChromaKeyDefringe = param.Value * 100;
                        break;
                    // Any nonzero value counts as true: 1.0 gives true and 0.0 gives false.
                    case PropertyType.ChromaKeyInvert:
                        ChromaKeyViewModel.ChromaKeyInvert = param.Value != 0;
                        break;
                    case PropertyType.MotionBlurEffectBlurIntensity:
                        MotionBlurViewModel.Intensity = param.Value * 100;
                        break;
                    case PropertyType.SketchEffectIntensity:
                        OutlineEdgesViewModel.Intensity = param.Value * 100;
                        break;
                    case PropertyType.SketchEffectDesaturate:
                        OutlineEdgesViewModel.Desaturation = param.Value * 100;
                        break;
                    // The radius is passed on unscaled, unlike the percent values.
                    case PropertyType.CornerRoundingRadius:
                        RoundedCornersViewModel.CornerRoundingRadius = param.Value;
                        break;
                    case PropertyType.CornerRoundingTopLeft:
                        RoundedCornersViewModel.CornerRoundingTopLeft = param.Value != 0;
                        break;
                    case PropertyType.CornerRoundingTopRight:
                        RoundedCornersViewModel.CornerRoundingTopRight = param.Value != 0;
                        break;
                    case PropertyType.CornerRoundingBottomLeft:
                        RoundedCornersViewModel.CornerRoundingBottomLeft = param.Value != 0;
                        break;
                    case PropertyType.CornerRoundingBottomRight:
                        RoundedCornersViewModel.CornerRoundingBottomRight = param.Value != 0;
                        break;
                    case PropertyType.SpotlightOpacity:
                        SpotlightViewModel.Spotlight_Opacity = param.Value * 100;
                        break;
                    case PropertyType.SpotlightFocus:
                        SpotlightViewModel.Spotlight_Focus = param.Value * 100;
                        break;
                    // Brightness is scaled by 10, not 100: for example 0.5 gives 5.
                    case PropertyType.SpotlightBrightness:
                        SpotlightViewModel.Spotlight_Brightness = param.Value * 10;
                        break;
                    // No default case, so keys of other sections fall through the switch and are
                    // skipped.
                    case PropertyType.MediaMatteIntensity:
                        MediaMatteViewModel.Intensity = param.Value * 100;
                        break;
                }
            }
        }
    }
}
