using System;
using System.Collections.Generic;
using InteropDependencies;

namespace WPFTimeline.PathEdit;

// Components that deal with the meat of path mode. Creating the segments from the keyframes.
// Adding and Dragging the segments. Updating the conduit.
public interface IPathEditSegmentCoordinator
{
	/// <summary>
	/// Raised when segments are rebuilt after keyframes are added, removed or reset.
	/// </summary>
	event EventHandler? SegmentsRebuilt;

	// Add the keyframes to the collection and expand the path segment if applicable.
	void AddKeyframes(IEnumerable<IPathEditKeyframeViewModel> addedKeyframeVMs);

	// Remove the keyframes from the collection and contract the path segment if applicable.
	void RemoveKeyframes(IEnumerable<IPathEditKeyframeViewModel> removedKeyframeVMs);

	// return if this coordinator has a pathEditKeyframVM with the given id
	IPathEditKeyframeViewModel? KeyframeWithId(ObjectId keyframeId);

	// can a path point be added at this point on the conduit.
	bool CanAddPathPoint(long parametricFrame);

	// can an entire path segment be added at this point on the conduit.
	// the logic for this is different because the path segment consists of multiple keyframes
	bool CanAddPathSegment(long parametricFrame);

	// path segments
	IEnumerable<IPathEditSegmentViewModel> GetSegments();

	// keyframe view models
	IEnumerable<IPathEditKeyframeViewModel> GetKeyframes();

	// Reset the segment coordinator. Clear all keyframes and segments that have been added to the coordinator.
	void ResetAll();
}
