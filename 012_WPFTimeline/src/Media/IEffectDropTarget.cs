/*
 * Media target for effect drops: drag validity, id, time details, and finishing the drop with an
 * optional effect model name.
 */
using InteropDependencies;

namespace WPFTimeline.Media;

public interface IEffectDropTarget
{
	bool IsValidEffectDrag { get; }
	
	IMediaTimeDetails MediaTimeDetails { get; }
	
	ObjectId MediaId { get; }

	void FinishEffectDrop(string? effectModelName);
}
