/*
 * Adapts a track gate to the frame-extension interface, forwarding start, end and capability
 * checks unchanged. Only the edge extension adds logic of its own.
 */
using System;
using InteropDependencies.Timeline;

namespace WPFTimeline.ViewModel.MediaViewModel;

public class FrameExtender : IFrameExtender
{
    private readonly WPFCommonFiles.Interfaces.ITrack _track;

    public FrameExtender(WPFCommonFiles.Interfaces.ITrack track)
    {
        _track = track ?? throw new ArgumentNullException(nameof(track));
    }

    public void StartExtendFrame()
    {
        _track.StartExtendFrame();
    }
    
    public void EndExtendFrame(bool successful)
    {
        _track.EndExtendFrame(successful);
    }

    public void EdgeExtendFrame(DragPosition dragPosition, bool isRippleMode)
    {
        // Only left or right drags extend, and only after the track confirms the extension is
        // allowed; any other drag position, or a refused check, does nothing.
        if (dragPosition == DragPosition.RIGHT || dragPosition == DragPosition.LEFT)
        {
            if (_track.CanEdgeExtendFrame(dragPosition, isRippleMode))
            {
                _track.EdgeExtendFrame(dragPosition, isRippleMode);
            }
        }
    }
    
    public bool CanEdgeExtendFrame(DragPosition dragPosition, bool isRippleMode)
    {
        return _track.CanEdgeExtendFrame(dragPosition, isRippleMode);
    }

    public bool CanEdgeExtendFrame(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode)
    {
        return _track.CanEdgeExtendFrame(mediaId, dragPosition, isRippleMode);
    }
}
