namespace WPFTimeline.PathEdit;

// An object that is a track can be dragged
public interface IPathEditMovableObject
{
	/// <summary>
	/// Call StartDrag, then Drag with frame deltas, then EndDrag.
	/// </summary>
	void StartDrag();
	void Drag(long frameDelta);
	void EndDrag();
	/// <summary>
	/// The frame that move deltas are measured from.
	/// </summary>
	long GetReferenceFrameForMove();
}
