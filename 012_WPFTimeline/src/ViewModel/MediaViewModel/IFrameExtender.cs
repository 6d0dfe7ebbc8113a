/*
 * Declares an extend-frame operation bracketed by start and end calls, with edge extension at a
 * drag position, a ripple-mode flag and matching feasibility checks, optionally for a given media
 * id.
 */
using InteropDependencies.Timeline;
using InteropDependencies;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    public interface IFrameExtender
    {
        void StartExtendFrame();
        void EndExtendFrame(bool successful);
        void EdgeExtendFrame(DragPosition dragPosition, bool isRippleMode);
        bool CanEdgeExtendFrame(DragPosition dragPosition, bool isRippleMode);
        bool CanEdgeExtendFrame(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode);
    }
}
