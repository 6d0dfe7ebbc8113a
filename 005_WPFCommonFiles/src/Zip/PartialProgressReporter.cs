/*
 * Maps step counts onto a sub-range of an overall progress value, from StartNum to EndNum.
 */
using System;
namespace SharedManagedTypes.Zip
{
    public class PartialProgressReporter : IPartialProgressReporter
    {
        public IProgress<double> Progress { get; }
        public int StartNum { get; }
        public int EndNum { get; }
        private double _increment;
        public PartialProgressReporter(IProgress<double> progress, int start, int end)
        {
            // An end of zero or a start above the end is rejected; a start equal to the end passes
            // here but leaves the increment at zero, so Report later throws.
            if (end == 0 || start > end)
            {
                throw new ArgumentException("Entered invalid progress interval.");
            }
            Progress = progress ?? throw new ArgumentNullException("Progress should not be null.");
            StartNum = start;
            EndNum = end;
        }
        public void SetIncrement(int numberOfSteps)
        {
            // E.g. start 50, end 100 and 10 steps give 5, so Report(3) sends 65.
            _increment = (double)(EndNum - StartNum) / (double)numberOfSteps;
        }
        public void Report(int multiplier)
        {
            if (_increment == 0)
            {
                throw new ArgumentException("Invalid increment. Did you forget to set it?");
            }
            Progress.Report(StartNum + (multiplier * _increment));
        }
    }
}
