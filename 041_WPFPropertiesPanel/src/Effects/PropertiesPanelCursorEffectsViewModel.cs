using System;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.CursorEffects;
using WPFPropertiesPanel.CursorSmoothing;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Holds the cursor effect sections and refreshes them from each engine UpdateUI: their
    /// revertable flags and, with an effect selection, their bypass states.
    /// </summary>
    public class PropertiesPanelCursorEffectsViewModel : IPropertiesPanelCursorEffectsViewModel
    {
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

        public void UpdateUI(UpdateUIEventArgs e)
        {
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
            CursorSmoothingViewModel.UpdateCursorSmoothingRevertableProperties(revertableProperties);

            // As for the panel's other effects, bypass states keep their contents without an
            // effect selection.
            if (e.EffectSelectionArgs != null)
            {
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
        }
    }
}
