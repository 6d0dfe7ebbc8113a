/*
 * Declares storage of transition view models keyed by ObjectId, with add, remove, lookup,
 * selected-transition query and a full reset.
 */
using InteropDependencies;
using System.Collections.Generic;

namespace WPFTimeline.Transitions
{
    public interface ITransitionProvider
    {
        void AddTransition(ObjectId transitionId, TransitionViewModel transition);
        void RemoveTransition(ObjectId transitonId);
        TransitionViewModel TransitionFromId(ObjectId transitionId);
        IEnumerable<TransitionViewModel> SelectedTransition();
        void ResetAll();
    }

}
