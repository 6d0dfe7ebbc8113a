/*
 * Handles the ghost parameter on one media: sets its state from a horizontal position, resets it,
 * or adds a parameter at a horizontal position.
 */
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Parameters;
// IGhostParameterModifier for modifying GhostParameterModel state.
public interface IMediaGhostParameterLogic
{
	void SetGhostParameterState(double horizontalPosition, IMediaViewModel mediaViewModel);
	void ResetGhostParameterState(IMediaViewModel mediaViewModel);
	void AddParameter(double horizontalPosition, IMediaViewModel mediaViewModel);
}
