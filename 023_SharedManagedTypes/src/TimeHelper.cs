using System;

namespace SharedManagedTypes
{
    /// <summary>
    /// Converts between the engine's time units and frames or seconds. A frame lasts
    /// durationPerFrame time units and a second editRate time units.
    /// </summary>
    public static class TimeHelper
    {
        public static long FrameToTimeUnits(this long frame, long durationPerFrame)
        {
            return checked(frame * durationPerFrame);
        }

        public static long TimeUnitsToFrame(this long time, long durationPerFrame)
        {
            return time / durationPerFrame;
        }

        public static double ConvertFromTimeUnitsToSeconds(long time, long editRate, int decimals)
        {
            return Math.Round((double)time / editRate, decimals);
        }

        public static long ConvertFromSecondsToTimeUnits(double seconds, long editRate)
        {
            return (long)Math.Round(seconds * editRate);
        }
    }
}
