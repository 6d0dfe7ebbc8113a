/*
 * Target that may accept a dropped transition, which is added by name at a position, with an
 * optional parent media.
 */
using InteropDependencies.Transitions;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Media;

public interface ITransitionDropTarget
{
	bool CanAcceptTransitionDrop();
	void AddTransition(string transition, TransitionPosition transitionPosition);
	IMediaViewModel? TransitionParent { get; }
}
