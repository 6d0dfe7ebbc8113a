/*
 * Chooses the cursor shown over a media clip's edge. It returns the left or right extend-frame
 * cursor when the injected IExtendFrameRule says this clip, side and Shift state should extend,
 * and otherwise the cursor passed in.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFTimeline.Extensibility;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineMediaBoundaryCursorChanger : ITimelineMediaBoundaryCursorChanger
    {
        private readonly IExtendFrameRule _shouldExtendMedia;

        public TimelineMediaBoundaryCursorChanger(IExtendFrameRule shouldExtendMedia)
        {
            _shouldExtendMedia = shouldExtendMedia ?? throw new ArgumentNullException(nameof(shouldExtendMedia));
        }

        public Cursor Change(Cursor defaultCursor, ObjectId mediaId, DragPosition dragPosition, bool isShiftDown)
        {
            var specializedCursor = GetSpecializedCursor(dragPosition);
            return _shouldExtendMedia.ShouldExtend(mediaId, dragPosition, isShiftDown) ? specializedCursor : defaultCursor;
        }

        private Cursor GetSpecializedCursor(DragPosition dragPosition)
        {
            // Any position other than Left gets the right-hand cursor.
            return dragPosition == DragPosition.Left
                ? ExtendFrameCustomCursors.ExtendFrameLeftCursor
                : ExtendFrameCustomCursors.ExtendFrameRightCursor;
        }
    }
}
