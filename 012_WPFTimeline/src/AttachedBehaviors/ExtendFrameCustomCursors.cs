/*
 * Provides the left and right extend-frame cursors as shared static values, each loaded once by
 * CustomCursorLoader from its cursor file when the class is first used.
 */
using System.Windows.Input;
using WPFTimeline.CustomCursor;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFTimeline.AttachedBehaviors
{
    public static class ExtendFrameCustomCursors
    {
        public static Cursor ExtendFrameLeftCursor { get; } = CustomCursorLoader.LoadCursor(NeverTranslate("extend_frame_left.cur"), FallbackCursor);
        public static Cursor ExtendFrameRightCursor { get; } = CustomCursorLoader.LoadCursor(NeverTranslate("extend_frame_right.cur"), FallbackCursor);

        private static Cursor FallbackCursor { get; } = System.Windows.Input.Cursors.SizeWE;
    }
}
