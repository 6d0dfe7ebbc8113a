/*
 * Timeline-wide counterpart of the media ghost parameter logic, taking no media argument.
 */
namespace WPFTimeline.Parameters;

// IGhostParameterModifier for modifying GhostParameterModel state.
public interface ITimelineGhostParameterLogic
{
	void SetGhostParameterState(double horizontalPosition);
	void ResetGhostParameterState();
	void AddParameter(double horizontalPosition);
}
