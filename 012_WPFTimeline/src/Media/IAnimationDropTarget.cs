/*
 * A media that can take a dropped animation: it reports drag validity and acceptance, gives its id
 * and time details, finds a zoom by id, and completes the drop.
 */
using InteropDependencies;
using WPFTimeline.ViewModel.KeyframeViewModel;

namespace WPFTimeline.Media;

public interface IAnimationDropTarget
{
	bool IsValidAnimationDrag { get; }

	bool CanAcceptAnimationDrop();
	
	IMediaTimeDetails MediaTimeDetails { get; }
	
	ObjectId MediaId { get; }
	
	IKeyFrameViewModel? ZoomWithId(ObjectId zoomId);

	void FinishAnimationDrop();
}
