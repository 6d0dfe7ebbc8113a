using InteropDependencies;
using InteropDependencies.Timeline;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Interfaces;
// interface to handle how ripple insert works. This allows for testing without invoking normal ripple insert handling

public interface IRippleInsertResolver
{
	/// <summary>
	/// Uses the media under the drag and the drag position to update where trim-edge ripple drops
	/// may land.
	/// </summary>
	void UpdateTrimEdgeDropZones(IMediaViewModel mediaUnderTarget, DragPosition dragPositionUnderTarget, IMediaProvider mediaProvider);
	/// <summary>
	/// Clears drop zones set by UpdateTrimEdgeDropZones; call it when the drag ends.
	/// </summary>
	void Reset();
}
