using InteropDependencies;
using InteropDependencies.Animations;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.Interfaces;

/// <summary>
/// Adds, drags, selects and drops keyframes and animations on media. Each Start call opens a drag
/// that the matching End call closes, with the drag calls coming between them.
/// </summary>
public interface IKeyframeModifier
{
	// used when adding a new double keyframe
	void AddDoubleKeyframeToMedia(ObjectId mediaId, AnimationType keyframeType, long time);

	// used when starting to drag a double keyframe
	void StartKeyframeDrag(
		ObjectId mediaId,
		ObjectId keyframeId,
		AnimationType keyframeType,
		bool draggingSelectionLine = false);

	// used when dragging a keyframe in any manner
	void KeyframeDrag(
		ObjectId mediaId,
		ObjectId keyframeId,
		AnimationType keyframeType,
		long newTime);

	// used when dragging a double keyframe in any manner
	void DoubleKeyframeDrag(
		ObjectId mediaId,
		ObjectId keyframeId,
		AnimationType keyframeType,
		double newTime,
		double newValue,
		bool draggingSelectionLine);

	// used when starting to drag a keyframe duration
	void StartDurationDrag(
		ObjectId mediaId,
		ObjectId keyframeId,
		AnimationType keyframeType,
		bool isRightKeyframe);

	// used when dragging a keyframe duration in any manner
	void DurationDrag(
		ObjectId mediaId,
		ObjectId keyframeId,
		AnimationType keyframeType,
		double newTime,
		bool isRightKeyframe);
		
// used when ending the dragging of double keyframe
	void EndKeyframeDrag(
		AnimationType keyframeType);

	/// <summary>
	/// Closes a duration drag opened by StartDurationDrag for the same media, keyframe and
	/// animation type.
	/// </summary>
	void EndDurationDrag(
		ObjectId mediaId,
		ObjectId keyframeId,
		AnimationType keyframeType);

	// used when starting to drag a keyframe pair
	void StartDoubleKeyframeRangeDrag(
		ObjectId mediaId,
		AnimationType keyframeType,
		bool draggingAudioSelectionLine);

	// used when moving a double keyframe range pair
	void DoubleKeyframeRangeDrag(
		ObjectId mediaId,
		AnimationType keyframeType,
		ObjectId leftId,
		ObjectId rightId,
		double delta,
		bool draggingAudioSelectionLine);

	// used when ending the dragging of double keyframe range
	void EndDoubleKeyframeRangeDrag(
		bool continueDrag);

	// used when an animation is dragged onto this media
	void AddAnimationDragDropToMedia(ObjectId mediaId, CannedAnimationType animationType, long globalTime);

	// the visual animation is being dragged and is within this media
	void AnimationDrag(ObjectId mediaId, long newGlobaltime);

	// the dragged visual animation was dropped onto the media
	void AnimationDrop();

	// remove animation drops from all media
	void RemoveAllAnimationDragDrops();

	// return true if the mediaId is valid for an Animation Drop
	bool IsValidMediaForAddAnimation(ObjectId mediaId);

	// return true if the mediaId is valid for an Cursor Effect Drop
	bool IsValidMediaForCursorEffect(ObjectId mediaId);

	// return the Id of visual Animation at the current time
	ObjectId GetActiveAnimation(ObjectId mediaId, long globalTime);

	// return Primary Animation Id
	ObjectId GetPrimaryAnimationId();

	// selection from the keyframe to this one
	void SetKeyframeIsSelected(ObjectId mediaId, ObjectId keyframeId, AnimationType keyframeType, bool selected, bool multiple);

	// clear the selected keyframe tracker
	void ClearSelectedKeyframes();

	// tell all selected keyframes the new interpolater
	void SetInterpolater(InterpolaterType newInterpolater);

	/// <summary>
	/// The audio level keyframe in the current drag, if any.
	/// </summary>
	AudioLevelKeyframeViewModel AudioKeyframeBeingDragged { get; }

	/// <summary>
	/// Reports whether the media is locked, so callers can refuse keyframe edits on it.
	/// </summary>
	bool IsMediaLocked(ObjectId mediaID);

	/// <summary>
	/// Declared here so holders of only the interface can release the modifier.
	/// </summary>
	void Dispose();
}
