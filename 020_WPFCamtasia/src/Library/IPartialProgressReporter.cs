using System;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Reports progress for a part of a larger operation
    /// </summary>
    public interface IPartialProgressReporter
    {
        /// <summary>
        /// Start and End bound the slice of overall progress this part reports into.
        /// </summary>
        int Start { get; }

        int End { get; }

        IProgress<double> Progress { get; }

        void Report(int multiplier);

        void SetIncrement(int numberOfSteps);
    }
}
