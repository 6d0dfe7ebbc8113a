/*
 * Passes keyframe drag calls and pause-point queries on to the cursor-path operations of the path
 * edit gate, so code that holds an IPathEditSegmentEditor can work on cursor paths. A drag is
 * split into start, drag and end calls, and each is forwarded unchanged.
 */
using System;
using InteropDependencies;
using InteropDependencies.PathEdit;

namespace WPFTimeline.PathEdit;

public class CursorPathSegmentEditor: IPathEditSegmentEditor
{
    public CursorPathSegmentEditor(IPathEditGate pathEditGate)
    {
        _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
    }

    public void StartSelectedKeyframesDrag()
    {
        _pathEditGate.StartSelectedCursorPathPointsDrag();
    }

    public void DragSelectedKeyframes(long timeDelta)
    {
        _pathEditGate.DragSelectedCursorPathPoints(timeDelta);
    }

    public void EndSelectedKeyframesDrag()
    {
        _pathEditGate.EndSelectedCursorPathPointsDrag();
    }

    public bool IsLastKeyframeInPausePoint(ObjectId id)
    {
        return _pathEditGate.IsLastKeyframeInCursorPausePoint(id);
    }

    public bool CanAddPathEditSegment()
    {
        return _pathEditGate.CanAddCursorPathSegment();
    }

    private readonly IPathEditGate _pathEditGate;
}
