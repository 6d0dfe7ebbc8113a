/*
 * Passes keyframe drag calls and pause-point queries on to the media-path operations of the path
 * edit gate. MediaPathKeyframeModifier gives one of these to each media keyframe view model it
 * builds. Each call is forwarded unchanged, and results are returned as the gate gives them.
 */
using System;
using InteropDependencies;
using InteropDependencies.PathEdit;

namespace WPFTimeline.PathEdit;

public class MediaPathSegmentEditor: IPathEditSegmentEditor
{
    public MediaPathSegmentEditor(IPathEditGate pathEditGate)
    {
        _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
    }

    public void StartSelectedKeyframesDrag()
    {
        _pathEditGate.StartSelectedMediaPathPointsDrag();
    }

    public void DragSelectedKeyframes(long timeDelta)
    {
        _pathEditGate.DragSelectedMediaPathPoints(timeDelta);
    }

    public void EndSelectedKeyframesDrag()
    {
        _pathEditGate.EndSelectedMediaPathPointsDrag();
    }

    public bool IsLastKeyframeInPausePoint(ObjectId id)
    {
        return _pathEditGate.IsLastKeyframeInMediaPausePoint(id);
    }

    public bool CanAddPathEditSegment()
    {
        return _pathEditGate.CanAddMediaPathSegment();
    }
    
    private readonly IPathEditGate _pathEditGate;
}
