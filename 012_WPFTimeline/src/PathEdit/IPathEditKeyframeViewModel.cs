using InteropDependencies;

namespace WPFTimeline.PathEdit;

// a view model that represents both a movement animation keyframe and the data within the conduit
public interface IPathEditKeyframeViewModel
{
	// view model of the segment this keyframe is a part of
	IPathEditSegmentViewModel Segment { get; set; }

	// the actual time in frames for this keyframe on the media
	long KeyframeParametricFrame { get; set; }

	// the X location of this keyframe on the canvas
	double PointX { get; set; }

	// the Y location of this keyframe on the canvas
	double PointY { get; set; }

	// if this keyframe is part of a selected group
	bool IsSelected { get; set; }

	// the Id of the media this animation is attached to
	ObjectId ParentMediaId { get; }

	// the Id of the Move Animation
	ObjectId Id { get; }

	// selected keyframes within the whole collection begin drag with this set off
	void StartDrag();

	// horizontal movement, all selected keyframes move together
	// frameDelta is the amount of change in frames
	void Drag(long frameDelta);
	
	// selected keyframes within the whole collection end drag with this set on
	void EndDrag();

	// the time / frame of this keyframe has changed because of a keyframe within the whole selection changed time
	// but it doesn't change that all keyframes are either 1: not selected, or 2: all selected
	// if it should not be selected, deselect it
	void KeyFrameWithinSegmentChangedSelection();
}
