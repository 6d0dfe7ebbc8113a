/*
 * Keeps raw waveform peaks sampled 100 times per second and returns a copy resampled to the
 * current zoom. The copy is cached and rebuilt only when the stretch or the provider's pixels per
 * second changes.
 */
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Waveform;

namespace WPFTimeline.DataTypes
{
    public class WaveformData : IWaveformData
    {
        // 100 sample per sec = 10 ms sample rate
        public static int WAVEFORM_POINTS_PER_SECOND => 100;

        public IPixelsPerFrameProvider PixelsPerFrameProvider
        {
            get; private set;
        }

        public double WaveDurationInSeconds
        {
            get; private set;
        }

        private double[] _rawWaveData;      // raw waveform data that we pulled from the server.
        private double[] _resampledWaveData;

        private double _resampledStretch = 1;
        /// <summary>
        /// The cache starts empty, so the first call always resamples whatever these initial values
        /// are.
        /// </summary>
        private double _resampledPixelsPerSecond = -1;
        
        public WaveformData(IPixelsPerFrameProvider pixelsPerFrameProvider, double[] rawWaveformData, double waveformDurationInSeconds)
        {
            _rawWaveData = rawWaveformData;
            PixelsPerFrameProvider = pixelsPerFrameProvider;
            WaveDurationInSeconds = waveformDurationInSeconds;
        }

        public double[] GetWaveData(double stretch)
        {
            if (null == _rawWaveData)
            {
                // Without raw data there is nothing to resample, so the caller gets null and the
                // cache stays empty.
                return null;
            }

            if (_resampledWaveData == null || stretch != _resampledStretch || PixelsPerFrameProvider.PixelsPerSecond != _resampledPixelsPerSecond)
            {
                double resampledWaveformPointsPerSecond = WAVEFORM_POINTS_PER_SECOND;

                if (stretch > 0)
                {
                    // A stretch of 2 halves the rate to 50 points per second; a stretch of 0 or
                    // less leaves it at 100.
                    resampledWaveformPointsPerSecond /= stretch;
                }

                // Resample the waveform data to display it at the correct scale
                double resampleFactor = PixelsPerFrameProvider.PixelsPerSecond / resampledWaveformPointsPerSecond;
                // At 200 pixels per second and stretch 2 the factor is 200 / 50 = 4, resampling
                // the raw peaks with a factor of 4.
                _resampledWaveData = WaveformDataHelper.ResamplePeaks(_rawWaveData, resampleFactor);

                _resampledStretch = stretch;
                _resampledPixelsPerSecond = PixelsPerFrameProvider.PixelsPerSecond;
            }

            return _resampledWaveData;
        }
    }
}
