/*
 * Start, delta and end hooks for a ripple drag of the playhead.
 */
namespace WPFTimeline.Playhead;
public interface IPlayheadRippleDragHandler
{
	void PlayheadRippleDragStart();
	void PlayheadRippleDragDelta();
	void PlayheadRippleDragEnd();
}
