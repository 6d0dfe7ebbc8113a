using System.Collections.ObjectModel;

namespace WPFTimeline.PathEdit;

// A path segment represents keyframes that do not share the same X and Y data as their neighbors.
public interface IPathEditSegmentViewModel
{
	// First Keyframe in the path segment. This segment begins after and includes this keyframe
	IPathEditKeyframeViewModel FirstKeyframe { get; set; }

	// Last Keyframe in the path segment. This segment ends at and includes this keyframe
	IPathEditKeyframeViewModel LastKeyframe { get; set; }

	// All the keyframes contained in this path segment and their x and y coordinates. This is how the conduit is updated.
	ObservableCollection<IPathEditKeyframeViewModel> PathKeyframes { get; }

	// a selected path is one where all keyframes are selected
	bool IsSelected { get; }

	// a keyframe that belongs to this segment was moved. It may be within bounds or it may be outside of the bounds.
	void KeyframeWithinSegmentMoved();

	// a keyframe that belongs to this segment changed its selection. Resolve the segment selection if applicable.
	void KeyframeWithinSegmentChangedSelection();
}
