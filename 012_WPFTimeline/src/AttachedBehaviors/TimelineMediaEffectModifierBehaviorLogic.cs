/*
 * Holds the selection rule for one effect view model, which the constructor requires to be
 * non-null.
 */
using System;
using WPFTimeline.ViewModel.EffectViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineMediaEffectModifierBehaviorLogic
    {
        private IEffectViewModel _effectViewModel;

        public TimelineMediaEffectModifierBehaviorLogic(IEffectViewModel effectViewModel)
        {
            if (effectViewModel == null)
                throw new ArgumentNullException("effectViewModel");

            _effectViewModel = effectViewModel;
        }

        public void HandleEffectSelection(bool isMultipleSelectionKeyDown, bool isControlKeyDown)
        {
            // Ctrl on an already selected effect deselects it; any other combination selects it,
            // and the multiple-selection flag is passed either way.
            if (_effectViewModel.IsSelected && isControlKeyDown)
                _effectViewModel.SetIsSelected(false, isMultipleSelectionKeyDown);
            else
                _effectViewModel.SetIsSelected(true, isMultipleSelectionKeyDown);
        }
    }

}
