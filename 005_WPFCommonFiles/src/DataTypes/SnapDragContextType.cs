/*
 * Kinds of drag that snapping applies to: moving media, markers, quizzes, animations or the
 * playhead, and trimming media, transitions or animations. Values are implicit from zero, so each
 * member's position is its value.
 */
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.DataTypes
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum SnapDragContextType
    {
        // Do not reorder, other teams are reliant upon these values
        DragSelectedMedia,
        TrimMediaStartEdge,
        TrimMediaEndEdge,
        TrimTransitionStart,
        TrimTransitionEnd,
        DragPlayhead,
        DragPlayheadStart,
        DragPlayheadEnd,
        DragPlayheadForRangeSelection,
        DragMarker,
        DragQuiz,
        DragAnimation,
        DragCannedAnimation,
        TrimAnimation
    }
}
