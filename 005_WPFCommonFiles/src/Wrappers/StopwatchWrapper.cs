using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// Exclude because this legacy code is not going to be touched at this time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StopwatchWrapper : IStopwatch
    {
        private readonly Stopwatch _stopwatch;

        /// <summary>
        /// The caller owns the Stopwatch; Reset also stops it, so Start must follow to time again.
        /// </summary>
        public StopwatchWrapper(Stopwatch stopwatch)
        {
            _stopwatch = stopwatch ?? throw new ArgumentNullException(nameof(stopwatch));
        }

        public long ElapsedMilliseconds => _stopwatch.ElapsedMilliseconds;

        public void Start()
        {
            _stopwatch.Start();
        }

        public void Reset()
        {
            _stopwatch.Reset();
        }
    }
}
