/*
 * Computes popup positions relative to a media element on the timeline, scaled by the display DPI.
 * The effect popup is centred horizontally over the part of the media that is both uncapped and
 * inside the viewport, and it is raised by any media height above the viewport plus a small
 * margin. The duration popup is centred at its start frame's offset from the viewport start and
 * sits near the track. Frame arithmetic uses checked, so an overflow of long throws
 * OverflowException.
 */
using System;
using System.Windows;
using WPFCommonControls.Views;
using WPFTimeline.TimelineUI;

namespace WPFTimeline.Helpers
{
    public static class PopupPlacementCalculator
    {
        public static Point CalcEffectPopupPlacement(Size popupSize, DpiScale dpiScale,
            double trackPixelOffsetFromBottom,
            double timelineViewportBottomOffset,
            double timelineViewportExtentHeight,
            long timelineViewportStartFrame,
            long timelineViewportEndFrame,
            double timelinePixelsPerFrame,
            double mediaHeight,
            double mediaKeyframePanelExpanderHeight,
            long mediaStartTime,
            long mediaCappedVisibleStartTime,
            long mediaStitchedCappedVisibleDuration,
            long mediaDuration)
        {
            var timelineViewportVerticalOffset = timelineViewportBottomOffset - timelineViewportExtentHeight + trackPixelOffsetFromBottom;
            // Clamped at 0, so media that is fully below that offset adds no extra lift.
            var mediaHeightAboveViewport = Math.Max(0, mediaHeight - mediaKeyframePanelExpanderHeight - timelineViewportVerticalOffset);

            var popupVerticalOffsetFromBottomOfMedia = mediaHeightAboveViewport + 4 * dpiScale.DpiScaleY;

            // Capped durations are the frames cut off at each end of the media; the
            // out-of-viewport durations are the visible frames scrolled past each viewport edge.
            var mediaCappedVisibleEndTime = checked(mediaCappedVisibleStartTime + mediaStitchedCappedVisibleDuration);
            var mediaLeftCappedDuration = checked(mediaCappedVisibleStartTime - mediaStartTime);
            var mediaRightCappedDuration = checked(mediaStartTime + mediaDuration - mediaCappedVisibleEndTime);

            var mediaLeftOutOfViewportDuration = Math.Max(0, checked(timelineViewportStartFrame - mediaCappedVisibleStartTime));
            var mediaRightOutOfViewportDuration = Math.Max(0, checked(mediaCappedVisibleEndTime - timelineViewportEndFrame));

            // Both values are frame offsets from the media start that bound the part actually on
            // screen.
            var visibleMediaTimeLeft = checked(mediaLeftCappedDuration + mediaLeftOutOfViewportDuration);
            var visibleMediaTimeRight = checked(mediaDuration - mediaRightCappedDuration - mediaRightOutOfViewportDuration);

            // Example: the media starts at 100, lasts 50 and is not capped, and the viewport
            // covers 120 to 200. Left = 0 + 20 and right = 50 - 0 - 0, so the midpoint is 20 +
            // 30/2 = 35 frames. At 2 pixels per frame and DPI scale 1 this gives 35 * 2 - 5 = 65.
            // The halving is long division, which truncates odd spans.
            var popupHorizontalOffsetFromCenterOfMedia = (checked(visibleMediaTimeLeft + (visibleMediaTimeRight - visibleMediaTimeLeft) / 2) * timelinePixelsPerFrame - 5) * dpiScale.DpiScaleX;

            // Subtracting half the width centres the popup on the offset; the negative Y places it
            // above the reference point by its own height plus the lift.
            return new Point(
                popupHorizontalOffsetFromCenterOfMedia - popupSize.Width / 2,
                -popupSize.Height - popupVerticalOffsetFromBottomOfMedia);
        }

        public static Point CalcDurationPopupPlacement(Size popupSize, DpiScale dpiScale,
            long popupGlobalStartFrame,
            long timelineViewportStartFrame,
            double timelineViewportBottomOffset,
            double timelineViewportTopOffset,
            double timelineViewportExtentHeight,
            double timelinePixelsPerFrame,
            double trackPixelOffsetFromBottom,
            double mediaKeyframePanelHeight)
        {
            // Frames between the viewport start and the popup's start frame, turned into pixels
            // below.
            var popupVisibleStartTimeOffset = checked(popupGlobalStartFrame - timelineViewportStartFrame);
            var timelineViewportHeight = timelineViewportBottomOffset - timelineViewportTopOffset;
            var timelineViewportVerticalOffset = timelineViewportExtentHeight > timelineViewportHeight // inside a scrollviewer that can scroll vertically (i.e. there is a vertical scrollbar to account for)
                ? timelineViewportExtentHeight - timelineViewportHeight - timelineViewportTopOffset
                : timelineViewportTopOffset;

            var popupHorizontalOffset = (popupVisibleStartTimeOffset * timelinePixelsPerFrame - 5) * dpiScale.DpiScaleX;
            var popupVerticalOffset = (timelineViewportHeight - (trackPixelOffsetFromBottom - timelineViewportVerticalOffset) - mediaKeyframePanelHeight - 2) * dpiScale.DpiScaleY;

            return new Point(
                -popupSize.Width / 2 + popupHorizontalOffset,
                -popupSize.Height + popupVerticalOffset);
        }
    }
}
