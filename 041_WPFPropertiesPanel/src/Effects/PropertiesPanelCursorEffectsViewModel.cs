/*
 * Fans each engine UpdateUI out to the thirteen cursor effect sections held as properties. The
 * same set of revertable properties goes to every section first; the bypass states are re-read
 * only when the update carries an effect selection; and last the double values are routed to their
 * sections by property key. The sections are injected and never replaced, so this class holds no
 * state beyond their references, and every update reaches all thirteen.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.CursorEffects;
using WPFPropertiesPanel.CursorSmoothing;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Holds the cursor effect sections and refreshes them from each engine UpdateUI: their
    /// revertable flags, their values (as PropertiesPanelViewModel does for audio) and, with an effect
    /// selection, their bypass states.
    /// </summary>
    public class PropertiesPanelCursorEffectsViewModel : IPropertiesPanelCursorEffectsViewModel
    {
        /// <summary>
        /// The twelve click sections follow one pattern: left click and right click each have
        /// rings, ripple, scope, sound, target and warp.
        /// </summary>
        public ILeftClickRingsViewModel LeftClickRingsViewModel { get; }
        public ILeftClickRippleViewModel LeftClickRippleViewModel { get; }
        public ILeftClickScopeViewModel LeftClickScopeViewModel { get; }
        public ILeftClickSoundViewModel LeftClickSoundViewModel { get; }
        public ILeftClickTargetViewModel LeftClickTargetViewModel { get; }
        public ILeftClickWarpViewModel LeftClickWarpViewModel { get; }
        public IRightClickRingsViewModel RightClickRingsViewModel { get; }
        public IRightClickRippleViewModel RightClickRippleViewModel { get; }
        public IRightClickScopeViewModel RightClickScopeViewModel { get; }
        public IRightClickSoundViewModel RightClickSoundViewModel { get; }
        public IRightClickTargetViewModel RightClickTargetViewModel { get; }
        public IRightClickWarpViewModel RightClickWarpViewModel { get; }
        /// <summary>
        /// Cursor smoothing is the one section whose revertable update has its own method name.
        /// </summary>
        public ICursorSmoothingViewModel CursorSmoothingViewModel { get; }

        public PropertiesPanelCursorEffectsViewModel(ILeftClickRingsViewModel leftClickRingsViewModel,
                                                     ILeftClickRippleViewModel leftClickRippleViewModel,
                                                     ILeftClickScopeViewModel leftClickScopeViewModel,
                                                     ILeftClickSoundViewModel leftClickSoundViewModel,
                                                     ILeftClickTargetViewModel leftClickTargetViewModel,
                                                     ILeftClickWarpViewModel leftClickWarpViewModel,
                                                     IRightClickRingsViewModel rightClickRingsViewModel,
                                                     IRightClickRippleViewModel rightClickRippleViewModel,
                                                     IRightClickScopeViewModel rightClickScopeViewModel,
                                                     IRightClickSoundViewModel rightClickSoundViewModel,
                                                     IRightClickTargetViewModel rightClickTargetViewModel,
                                                     IRightClickWarpViewModel rightClickWarpViewModel,
                                                     ICursorSmoothingViewModel cursorSmoothingViewModel)
        {
            // Every section is required, because each update calls into all of them; a null
            // section fails here rather than on the first engine update.
            LeftClickRingsViewModel = leftClickRingsViewModel ?? throw new ArgumentNullException(nameof(leftClickRingsViewModel));
            LeftClickRippleViewModel = leftClickRippleViewModel ?? throw new ArgumentNullException(nameof(leftClickRippleViewModel));
            LeftClickScopeViewModel = leftClickScopeViewModel ?? throw new ArgumentNullException(nameof(leftClickScopeViewModel));
            LeftClickSoundViewModel = leftClickSoundViewModel ?? throw new ArgumentNullException(nameof(leftClickSoundViewModel));
            LeftClickTargetViewModel = leftClickTargetViewModel ?? throw new ArgumentNullException(nameof(leftClickTargetViewModel));
            LeftClickWarpViewModel = leftClickWarpViewModel ?? throw new ArgumentNullException(nameof(leftClickWarpViewModel));
            RightClickRingsViewModel = rightClickRingsViewModel ?? throw new ArgumentNullException(nameof(rightClickRingsViewModel));
            RightClickRippleViewModel = rightClickRippleViewModel ?? throw new ArgumentNullException(nameof(rightClickRippleViewModel));
            RightClickScopeViewModel = rightClickScopeViewModel ?? throw new ArgumentNullException(nameof(rightClickScopeViewModel));
            RightClickSoundViewModel = rightClickSoundViewModel ?? throw new ArgumentNullException(nameof(rightClickSoundViewModel));
            RightClickTargetViewModel = rightClickTargetViewModel ?? throw new ArgumentNullException(nameof(rightClickTargetViewModel));
            RightClickWarpViewModel = rightClickWarpViewModel ?? throw new ArgumentNullException(nameof(rightClickWarpViewModel));
            CursorSmoothingViewModel = cursorSmoothingViewModel ?? throw new ArgumentNullException(nameof(cursorSmoothingViewModel));
        }

        /// <summary>
        /// Sections are refreshed in a fixed order: left click, then right click, then smoothing,
        /// first for revertable flags and then for bypass states.
        /// </summary>
        public void UpdateUI(UpdateUIEventArgs e)
        {
            // The same set object goes unchanged to every section, and each section is handed the
            // whole set rather than a filtered part.
            var revertableProperties = e.RevertableProperties;
            LeftClickRingsViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickRippleViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickScopeViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickSoundViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickTargetViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickWarpViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickRingsViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickRippleViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickScopeViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickSoundViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickTargetViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickWarpViewModel.UpdateRevertableProperties(revertableProperties);
            // Smoothing receives the same set as the click sections, through its own method.
            CursorSmoothingViewModel.UpdateCursorSmoothingRevertableProperties(revertableProperties);

            // As for the panel's other effects, bypass states keep their contents without an
            // effect selection.
            if (e.EffectSelectionArgs != null)
            {
                // The same thirteen sections, each re-reading its bypass state; this runs only
                // under the selection check above.
                LeftClickRingsViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                LeftClickRippleViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                LeftClickScopeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                LeftClickSoundViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                LeftClickTargetViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                LeftClickWarpViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RightClickRingsViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RightClickRippleViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RightClickScopeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RightClickSoundViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RightClickTargetViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                RightClickWarpViewModel.BypassableEffectViewModel.UpdateIsBypassed();
                CursorSmoothingViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            }

            // Values are applied last, after the revertable flags and bypass states of the same
            // update have been refreshed.
            UpdateDoubleProperties(e.DoubleProperties);
        }

        /// <summary>
        /// The engine's values, in the units each section sends them in: opacities and volumes are
        /// fractions shown as percents, "show before the click" is 25 (before) or 100. Keys of other
        /// sections are ignored.
        /// </summary>
        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            // Each entry sets at most one section property; a key without a case matches nothing
            // in the switch and is skipped, so a dictionary from another panel section passes
            // through harmlessly.
            foreach (var param in doubleProps)
            {
                // Worked out for every entry but used only by the show-before keys: exactly 25
                // gives true, and any other value, 100 included, gives false. The comparison is
                // exact, so 25.0001 counts as not before.
                var before = param.Value == 25;
                switch (param.Key)
                {
                    // An engine opacity of 0.4 is shown as 40; size and width keep the engine's
                    // value unchanged.
                    case PropertyType.LeftClickRing_Opacity: LeftClickRingsViewModel.Opacity = param.Value * 100; break;
                    case PropertyType.LeftClickRing_Size: LeftClickRingsViewModel.Size = param.Value; break;
                    case PropertyType.LeftClickRing_Width: LeftClickRingsViewModel.Width = param.Value; break;
                    // The ring expand frame count goes into Duration as is, with no conversion to
                    // time.
                    case PropertyType.LeftClickRing_ExpandFrameCount: LeftClickRingsViewModel.Duration = param.Value; break;
                    case PropertyType.LeftClickRing_DisplayLayerAdjustment: LeftClickRingsViewModel.ShouldShowBefore = before; break;
                    // Ripple sections have intensity in place of opacity and width, and their
                    // values pass through unscaled.
                    case PropertyType.LeftClickRipple_Size: LeftClickRippleViewModel.Size = param.Value; break;
                    case PropertyType.LeftClickRipple_Intensity: LeftClickRippleViewModel.Intensity = param.Value; break;
                    case PropertyType.LeftClickRipple_ExpandFrameCount: LeftClickRippleViewModel.Duration = param.Value; break;
                    case PropertyType.LeftClickRipple_DisplayLayerAdjustment: LeftClickRippleViewModel.ShouldShowBefore = before; break;
                    // Scope keys have no section prefix, unlike the rings and ripple keys, yet
                    // they map to LeftClickScopeViewModel.
                    case PropertyType.LeftClickOpacity: LeftClickScopeViewModel.Opacity = param.Value * 100; break;
                    case PropertyType.LeftClickSize: LeftClickScopeViewModel.Size = param.Value; break;
                    case PropertyType.LeftClickDuration: LeftClickScopeViewModel.Duration = param.Value; break;
                    case PropertyType.LeftClickShouldShowBefore: LeftClickScopeViewModel.ShouldShowBefore = before; break;
                    // A volume of 0.75 becomes 75; sound has no other value routed here.
                    case PropertyType.LeftClickSoundVolume: LeftClickSoundViewModel.Volume = param.Value * 100; break;
                    case PropertyType.LeftClickTarget_Opacity: LeftClickTargetViewModel.Opacity = param.Value * 100; break;
                    case PropertyType.LeftClickTarget_Size: LeftClickTargetViewModel.Size = param.Value; break;
                    // The cast truncates toward zero, so 3.9 gives 3 rings.
                    case PropertyType.LeftClickTarget_Numberofrings: LeftClickTargetViewModel.Rings = (int)param.Value; break;
                    case PropertyType.LeftClickTarget_Duration: LeftClickTargetViewModel.Duration = param.Value; break;
                    case PropertyType.LeftClickTarget_ShowBeforeClick: LeftClickTargetViewModel.ShouldShowBefore = before; break;
                    // Warp size, intensity and duration pass through unscaled.
                    case PropertyType.LeftClickWarp_Size: LeftClickWarpViewModel.Size = param.Value; break;
                    case PropertyType.LeftClickWarp_Intensity: LeftClickWarpViewModel.Intensity = param.Value; break;
                    case PropertyType.LeftClickWarp_Duration: LeftClickWarpViewModel.Duration = param.Value; break;
                    case PropertyType.LeftClickWarp_ShowBeforeClick: LeftClickWarpViewModel.ShouldShowBefore = before; break;
                    // Right-click keys are named differently from the left-click ones; each is
                    // matched to the right-click section of the same kind, with the same scaling
                    // as on the left.
                    case PropertyType.RightClickRingsOpacity: RightClickRingsViewModel.Opacity = param.Value * 100; break;
                    case PropertyType.RightClickRingsSize: RightClickRingsViewModel.Size = param.Value; break;
                    case PropertyType.RightClickRingsWidth: RightClickRingsViewModel.Width = param.Value; break;
                    case PropertyType.RightClickRingsDuration: RightClickRingsViewModel.Duration = param.Value; break;
                    case PropertyType.RightClickRingsShouldShowBefore: RightClickRingsViewModel.ShouldShowBefore = before; break;
                    case PropertyType.RightClickRippleSize: RightClickRippleViewModel.Size = param.Value; break;
                    case PropertyType.RightClickRippleIntensity: RightClickRippleViewModel.Intensity = param.Value; break;
                    case PropertyType.RightClickRippleDuration: RightClickRippleViewModel.Duration = param.Value; break;
                    case PropertyType.RightClickRippleShouldShowBefore: RightClickRippleViewModel.ShouldShowBefore = before; break;
                    case PropertyType.RightClickScopeOpacity: RightClickScopeViewModel.Opacity = param.Value * 100; break;
                    case PropertyType.RightClickScopeSize: RightClickScopeViewModel.Size = param.Value; break;
                    case PropertyType.RightClickScopeDuration: RightClickScopeViewModel.Duration = param.Value; break;
                    case PropertyType.RightClickScopeShouldShowBefore: RightClickScopeViewModel.ShouldShowBefore = before; break;
                    case PropertyType.RightClickSoundVolume: RightClickSoundViewModel.Volume = param.Value * 100; break;
                    // RightClickOpacity, Size, Rings, Duration and ShowBefore belong to the
                    // right-click target section, not to scope; the opacity is scaled to a percent
                    // like the others.
                    case PropertyType.RightClickOpacity: RightClickTargetViewModel.Opacity = param.Value * 100; break;
                    case PropertyType.RightClickSize: RightClickTargetViewModel.Size = param.Value; break;
                    // Truncated by the cast, like the left target's ring count.
                    case PropertyType.RightClickRings: RightClickTargetViewModel.Rings = (int)param.Value; break;
                    case PropertyType.RightClickDuration: RightClickTargetViewModel.Duration = param.Value; break;
                    case PropertyType.RightClickShowBefore: RightClickTargetViewModel.ShouldShowBefore = before; break;
                    // Right warp values pass through unscaled, as on the left.
                    case PropertyType.RightClickWarpSize: RightClickWarpViewModel.Size = param.Value; break;
                    case PropertyType.RightClickWarpIntensity: RightClickWarpViewModel.Intensity = param.Value; break;
                    case PropertyType.RightClickWarpDuration: RightClickWarpViewModel.Duration = param.Value; break;
                    case PropertyType.RightClickWarpShowBefore: RightClickWarpViewModel.ShouldShowBefore = before; break;
                }
            }
        }
    }
}
