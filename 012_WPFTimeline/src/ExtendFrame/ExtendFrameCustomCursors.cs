/*
 * Exposes a left and a right edge-extend cursor as static properties. Each is loaded once, from a
 * named cursor file, through CustomCursorLoader, with a fallback cursor argument.
 */
using System.Windows.Input;
using NeverTranslateNS;
using WPFTimeline.CustomCursor;

namespace WPFTimeline.ExtendFrame
{
    public static class ExtendFrameCustomCursors
    {
        public static Cursor ExtendFrameLeftCursor { get; } = CustomCursorLoader
            .LoadCursor((NeverTranslateClass.NeverTranslate("extend_frame_left.cur")), FallbackCursor);

        public static Cursor ExtendFrameRightCursor { get; } = CustomCursorLoader
            .LoadCursor((NeverTranslateClass.NeverTranslate("extend_frame_right.cur")), FallbackCursor);

        private static Cursor FallbackCursor { get; } = Cursors.SizeWE;
    }
}
