using System;

namespace WPFCommonFiles.ProjectEditRate
{
    public class FrameRateChangedEventArgs : EventArgs
    {
        public int OldFrameRate { get; set; }
        public int NewFrameRate { get; set; }

        /// <summary>
        /// Maps a frame index to the new rate by scaling time, e.g. frame 45 at 30 fps becomes 90
        /// at 60 fps, and 45 at 60 fps becomes 22.
        /// </summary>
        public int ConvertOldFrameToNewFrame(int oldFrame)
        {
            // OldFrameRate must be nonzero; zero yields an infinite or NaN value, which the
            // conversion rejects.
            return TypeConversionRoundDownUnlessVeryClose<int>(oldFrame / (double)OldFrameRate * NewFrameRate);
        }

        public long ConvertOldFrameToNewFrame(long oldFrame)
        {
            return TypeConversionRoundDownUnlessVeryClose<long>(oldFrame / (double)OldFrameRate * NewFrameRate);
        }

        private T TypeConversionRoundDownUnlessVeryClose<T>(double value)
        {
            //For floating point error when projecting 60fps projects to other frame rates
            //floor(0.999999999) == 0  vs.  floor(0.999999999 + 0.0000001) == 1 and this matters when groups don't cross frame boundaries.
            const double Epsilon = 0.0000001;
            // Adding the epsilon before flooring keeps values just under a whole number from
            // dropping a frame.
            return (T)Convert.ChangeType(Math.Floor(value + Epsilon), typeof(T));
        }
    }
}
