using InteropDependencies;
using System;
using System.Collections.Generic;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.MediaDuration
{
    /// <summary>
    /// Event args to be used for a media duration change requests
    /// </summary>
    public class ChangeDurationForMediaEventArgs
    {
        /// <summary>
        /// The sequence is stored as given, without copying, so a lazy enumerable is evaluated each
        /// time a subscriber enumerates it.
        /// </summary>
        public ChangeDurationForMediaEventArgs(IEnumerable<DurationChangeInfo> durationChangeInfos)
        {
            DurationChangeInfos = durationChangeInfos;
        }

        public IEnumerable<DurationChangeInfo> DurationChangeInfos { get; }
    }

    /// <summary>
    /// Contains the information needed to change the duration for a specific <cref see="InteropDependencies.IParametric"/>
    /// </summary>
    public class DurationChangeInfo
    {
        public IMediaViewModel Media { get; set; }
        /// <summary>
        /// The new range for the media's parametric time, in the same long time units used for the
        /// clip's other times.
        /// </summary>
        public Range<long> ParametricRange { get; set; }
    }
}
