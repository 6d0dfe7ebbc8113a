/*
 * Shared playhead and selection state: the playhead and selection-end frames, a drag flag for each
 * part, a collapsed flag, and a read-only pixels-per-frame value.
 */
namespace WPFTimeline.Playhead;

public interface ISelectionPlayheadModifier
{
	long PlayheadFrame { get; set; }
	long SelectionStartFrame { get; set; }
	long SelectionEndFrame { get; set; }
	bool IsCollapsedPlayhead { get; set; }
	bool IsDraggingPlayhead { get; set; }
	bool IsDraggingSelectionStart { get; set; }
	bool IsDraggingSelectionEnd { get; set; }
	double PixelsPerFrame { get; }
}
