/*
 * Carries a sequence of per-channel measurement values as EventArgs, so it can be passed with a
 * .NET event; the constructor rejects a null sequence with ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.EventArguments
{
    public class AudioPlaybackMeasurementsCalculatedEventArgs : EventArgs
    {
        public AudioPlaybackMeasurementsCalculatedEventArgs(IEnumerable<AudioPlaybackMeasurementValues> audioPlaybackMeasurements)
        {
            AudioPlaybackMeasurements = audioPlaybackMeasurements ?? throw new ArgumentNullException(nameof(audioPlaybackMeasurements));
        }

        /// <summary>
        /// Returns the reference the constructor stored; an empty sequence is accepted.
        /// </summary>
        public IEnumerable<AudioPlaybackMeasurementValues> AudioPlaybackMeasurements
        {
            get;
        }
    }
}
