using InteropDependencies.CursorPath;

namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// The engine's path editing operations: entering and leaving edit mode for the motion path of
    /// a media or for a cursor path, dragging and selecting path points, and the line type and
    /// easing of the selected points.
    /// </summary>
    public interface IPathEditGate
    {
        void StartEditingMediaPath();

        void StopEditingMediaPath();

        int GetNumberOfSelectedMediaPathEditableMedia();

        bool IsMediaPathEffectSelected();

        bool IsAnySelectedMediaInMediaPathEditingMode();

        void StartSelectedMediaPathPointsDrag();

        /// <summary>
        /// Moves the selected media path points by <paramref name="timeDelta"/> time units from where
        /// the drag started.
        /// </summary>
        void DragSelectedMediaPathPoints(long timeDelta);

        void EndSelectedMediaPathPointsDrag();

        bool IsLastKeyframeInMediaPausePoint(ObjectId keyframeId);

        bool CanAddMediaPathSegment();

        bool CanChangeAnySelectedMediaPathKeyframeToLineType(PathLineType lineType);

        void SetMediaPathLineType(PathLineType lineType);

        void SetMediaPathPointInterpolaterType(PathInterpolaterType interpolaterType);

        void SetAutoOrient(bool autoOrient);

        /// <summary>
        /// Simplifies the recorded cursor path of the selected media before it is edited.
        /// </summary>
        void SimplifyCursorPath(CursorPathSimplificationType simplificationType);

        void StartEditingCursorPath();

        void StopEditingCursorPath();

        int GetNumberOfSelectedCursorPathEditableMedia();

        bool IsCursorPathEffectSelected();

        bool IsAnySelectedMediaInCursorPathEditingMode();

        bool DoAnySelectedMediaHaveSimplifiedCursorPath();

        /// <summary>
        /// Puts the recorded cursor path back on the selected media, dropping the edits.
        /// </summary>
        void RestoreMediaCursorPath();

        void StartSelectedCursorPathPointsDrag();

        void DragSelectedCursorPathPoints(long timeDelta);

        void EndSelectedCursorPathPointsDrag();

        bool IsLastKeyframeInCursorPausePoint(ObjectId keyframeId);

        bool CanAddCursorPathSegment();

        bool CanChangeAnySelectedCursorPathKeyframeToLineType(PathLineType lineType);

        void SetCursorPathLineType(PathLineType lineType);

        void SetCursorPathPointInterpolaterType(PathInterpolaterType interpolaterType);

        void SetSmoothCursorAcrossEditsOnSelectedMedia(bool smoothCursorAcrossEdits);

        void SetKeyframeIsSelected(ObjectId mediaId, ObjectId keyframeId, bool selected, bool multiple);
    }
}
