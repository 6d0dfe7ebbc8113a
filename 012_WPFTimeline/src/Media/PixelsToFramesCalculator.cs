using System;

namespace WPFTimeline.Media
{
    public static class PixelsToFramesCalculator
    {
        /// <summary>
        /// Converts the pixels to frames with the usage of an offset (such as the frame of the start point of the main ui coordinates in relation to the full ui coordinates)
        /// </summary>
        public static long PixelsToFramesWithOffset(this double pixels, double pixelsPerFrame, long frameOffset)
        {
            return frameOffset + PixelsToFrames(pixels, pixelsPerFrame);
        }

        /// <summary>
        /// Convert.ToInt64 rounds half to even rather than truncating. For example, 25 pixels at 10
        /// pixels per frame is 2.5, which gives frame 2, while 35 pixels gives 4. A pixelsPerFrame
        /// of zero produces infinity or NaN, and Convert.ToInt64 throws OverflowException for
        /// those.
        /// </summary>
        public static long PixelsToFrames(double pixels, double pixelsPerFrame)
        {
            return Convert.ToInt64(pixels / pixelsPerFrame); // converts a floating point value to a long value
        }
    }
}
