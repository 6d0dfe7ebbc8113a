using InteropDependencies;

namespace WPFTimeline.PathEdit;

// a keyframe that can be clicked, dragged and resides within the segment view model
public interface IPathEditClickableObject
{
	// if the keyframe is selected in the mixer
	bool IsSelected { get; }
	/// <summary>
	/// The keyframe's frame on the timeline, not its frame within the media.
	/// </summary>
	long GlobalKeyframeFrame { get; }

	// may select a keyframe or a segment
	void SetIsSelected(bool selected, bool multiple);
}
