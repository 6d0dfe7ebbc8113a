using InteropDependencies;

namespace WPFTimeline.PathEdit;

// path edit components in charge of editing the keyframes within a selected segment
// interface to help separate the different responsibilities in PathEditSegmentCoordinator
public interface IPathEditSegmentEditor
{
	// start the drag of the selected keyframes.
	void StartSelectedKeyframesDrag();

	// drag the selected keyframes of the movement animation by some amount of time
	void DragSelectedKeyframes(long timeDelta);

	// end the drag of the selected keyframes
	void EndSelectedKeyframesDrag();

	// is the keyframe with the given Id the last Keyframe in a pause point (last and previous keyframes all id the same X Y data)
	bool IsLastKeyframeInPausePoint(ObjectId id);
	
	/// <summary>
	/// Reports whether a new path segment can be added at the current state.
	/// </summary>
	bool CanAddPathEditSegment();
}
