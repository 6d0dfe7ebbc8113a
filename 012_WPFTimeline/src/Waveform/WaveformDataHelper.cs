using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using InteropDependencies;
using InteropDependencies.Media;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Waveform
{
    public static class WaveformDataHelper
    {
        /// <summary>
        /// Determines if a media type can have a waveform representation.
        /// </summary>
        public static bool CanHaveWaveform(IMediaViewModel media)
        {
            // Groups and media where IsRevMedia is set qualify even without an audio flag, because
            // their waveform comes from other data.
            return media != null && (media.MediaType.HasFlag(MediaTypes.Audio) || media.IsGroup || media.IsRevMedia);
        }

        /// <summary>
        /// Generates a Path Geometry for a media object containing the waveform data.
        /// </summary>
        public static Geometry GenerateWaveformPathForMedia(IMediaViewModel viewModel)
        {
            // An empty or reversed time span means there is nothing to draw.
            if (viewModel == null || !viewModel.HasAudio || ((viewModel.WaveformEndTime - viewModel.WaveformStartTime) <= 0))
            {
                return null;
            }

            if (viewModel is GroupViewModel)
            {
                return GenerateWaveformPathForGroup(viewModel);
            }

            var waveformData = viewModel.WaveformData;
            var stretch = viewModel.Stretch;
            var peaks = waveformData != null ? waveformData.GetWaveData(stretch) : null;

            if (peaks == null)
            {
                return null;
            }

            var mediaVmEditRate = viewModel.ProjectRatesProvider.EditRate;
            // The peak rate comes from the unassembled data and is kept after stitched assembly,
            // which keeps the same density.
            var peaksPerSecond = peaks.Length / waveformData.WaveDurationInSeconds;
            var parameterStartTime = viewModel.MediaTimeDetails.ParameterStartTime;
            var waveformDrawingStartTimeInSeconds = ((viewModel.WaveformStartTime / stretch) + parameterStartTime) / mediaVmEditRate;

            // For stitched media, assemble waveform from media segments
            if (viewModel.IsStitchedMedia)
            {
                peaks = AssembleStitchedWaveform(viewModel);
                // Stitched peaks are already laid out from the parameter start, so that offset is
                // left out here.
                waveformDrawingStartTimeInSeconds = (viewModel.WaveformStartTime / stretch) / mediaVmEditRate;
            }

            var waveformGeometry = BuildWaveformGeometry(waveformDrawingStartTimeInSeconds, viewModel, peaks, peaksPerSecond);

            var geometryGroup = new GeometryGroup();

            geometryGroup.Children.Add(waveformGeometry);
            // This zero-width line from 0 to 1 keeps the vertical bounds of the geometry at a
            // fixed 0..1, whatever the peak heights are.
            var offset = new LineGeometry(new Point(0, 1.0), new Point(0, 0));
            geometryGroup.Children.Add(offset);

            return geometryGroup;
        }

        private static Geometry GenerateWaveformPathForGroup(IMediaViewModel viewModel)
        {
            var sortedWaveData = AssembleGroupWaveData(viewModel);

            if (sortedWaveData == null)
            {
                return null;
            }

            // Group data already holds one value per pixel, so pixels per second serves as the
            // peak rate, and drawing starts at index 0.
            var waveformGeometry = BuildWaveformGeometry(0, viewModel, sortedWaveData, viewModel.PixelsPerFrameProvider.PixelsPerSecond);

            var geometryGroup = new GeometryGroup();

            geometryGroup.Children.Add(waveformGeometry);
            var offset = new LineGeometry(new Point(0, 1.0), new Point(0, 0));
            geometryGroup.Children.Add(offset);

            return geometryGroup;
        }

        /// <summary>
        /// Builds one value per pixel across the group's waveform span by taking the maximum of all
        /// child waveforms that overlap each pixel.
        /// </summary>
        private static double[] AssembleGroupWaveData(IMediaViewModel groupMedia)
        {
            var groupEditRate = groupMedia.ProjectRatesProvider.EditRate;
            var pixelsPerSecond = groupMedia.PixelsPerFrameProvider.PixelsPerSecond;
            // Example: a span of 50 frames at 25 fps with 100 pixels per second gives 200 pixels.
            var groupWaveformWidthInPixels = (int)Math.Ceiling((groupMedia.WaveformEndTime - groupMedia.WaveformStartTime) / groupEditRate * pixelsPerSecond);
            if (groupWaveformWidthInPixels <= 0)
            {
                return null;
            }

            var sortedWaveData = new double[groupWaveformWidthInPixels];

            // Children are ordered by start time on the track, but overlaps are merged with
            // Math.Max, so the order does not change the result.
            var waveformMedia = groupMedia.MediaHostViewModel.MediaList.Where(m => CanHaveWaveform(m)).OrderBy(m => m.MediaTimeDetails.StartTimeOnTrack);
            foreach (var mvm in waveformMedia)
            {
                var waveData = GetWaveDataForMedia(mvm);

                if (waveData == null || waveData.Length == 0)
                {
                    continue;
                }

                // The startTime of the media on the group.
                var mediaStartTimeInGroup = (double)(mvm.MediaTimeDetails.StartTimeOnTrack - groupMedia.MediaTimeDetails.ParameterStartTime) / groupMedia.Stretch;

                // Compute the start time in seconds for both leaf medias and nested groups
                // For nested groups, their WaveformStartTime is already calculated relative to their parent,
                // which equals their offset within the parent group
                double waveformStartTimeInSeconds;
                // Compute the number of peaks per second for the media
                // For nested groups, we're drawing data we've already computed, not accessing WaveformData
                var peaksPerSecond = 0.0;
                if (mvm is GroupViewModel)
                {
                    waveformStartTimeInSeconds = (double)(mediaStartTimeInGroup + mvm.WaveformStartTime - groupMedia.WaveformStartTime) / groupEditRate;
                }
                else
                {
                    waveformStartTimeInSeconds = (double)(mediaStartTimeInGroup - groupMedia.WaveformStartTime) / groupEditRate;
                    peaksPerSecond = mvm.WaveformData.GetWaveData(mvm.Stretch).Length / mvm.WaveformData.WaveDurationInSeconds;
                }
                // This converts peaks per second to peaks per frame. For nested groups it stays 0,
                // so peaksStart remains 0 and every value is used.
                var datumPerSecond = peaksPerSecond / groupEditRate;

                // Each peak is written to one pixel from this offset. A negative offset means the
                // child starts before the visible span, and those indexes are skipped below.
                var mediaBounds = (int)((waveformStartTimeInSeconds) * pixelsPerSecond);

                var peaksStart = 0;
                var peaksEnd = waveData.Length;

                if (!mvm.IsStitchedMedia && mvm.WaveformData != null)
                {
                    // For non-stitched media, only get the portion of the waveform that will be in the group
                    peaksStart = (int)(mvm.MediaTimeDetails.ParameterStartTime * datumPerSecond);
                    var mediaDuration = mvm.MediaTimeDetails.Duration / mvm.Stretch;
                    var peaksOfMedia = (int)(mediaDuration * datumPerSecond);
                    // The end is capped at the data length so a clip longer than its data cannot
                    // index past the array.
                    peaksEnd = Math.Min(peaksStart + peaksOfMedia, waveData.Length);
                }


                for (var i = 0; peaksStart + i < peaksEnd; ++i)
                {
                    var sortedWaveDataIndex = mediaBounds + i;
                    if (sortedWaveDataIndex < 0)
                    {
                        continue;
                    }

                    // the list is bigger than the canvas, so stop drawing
                    if (sortedWaveDataIndex >= sortedWaveData.Length)
                    {
                        break;
                    }

                    var value = waveData[peaksStart + i];
                    var gain = mvm.Gain;

                    // For nested groups, waveData already includes translated nested gain envelopes
                    // For leaf media, we need to apply gain from the leaf media itself
                    if (!(mvm is GroupViewModel))
                    {
                        // Time in parent's parameter space at this peak
                        var peakTimeInParentParamSpace = mvm.MediaTimeDetails.ParameterStartTime + i / datumPerSecond;
                        var audioLevelAtTime = mvm.AudioLevelValueAtTime(peakTimeInParentParamSpace);
                        // AudioLevelValueAtTime gives the animated AudioLevelEnvelope alone, so the scalar Gain is multiplied in
                        gain = audioLevelAtTime * gain;
                    }

                    // Values are capped at 1.0, the top of the drawing's 0..1 range.
                    value = Math.Min(value * gain, 1.0);
                    // Taking the maximum lets overlapping children merge, with the loudest value
                    // winning at each pixel.
                    sortedWaveData[sortedWaveDataIndex] = Math.Max(sortedWaveData[sortedWaveDataIndex], value);
                }
            }

            return sortedWaveData;
        }

        /// <summary>
        /// Gets waveform data for a media, recursively assembling groups if needed.
        /// </summary>
        /// <param name="media">The media to get wave data for.</param>
        /// <returns>Wave data array or null.</returns>
        private static double[] GetWaveDataForMedia(IMediaViewModel media)
        {
            if (media is GroupViewModel)
            {
                // Recursively assemble nested groups
                return AssembleGroupWaveData(media);
            }

            // For stitched media, assemble waveform from media segments
            if (media.IsStitchedMedia)
            {
                return AssembleStitchedWaveform(media);
            }

            // For regular media, get waveform data directly
            return media.WaveformData?.GetWaveData(media.Stretch);
        }

        /// <summary>
        /// Assembles waveform data for stitched media from its media segments.
        /// </summary>
        /// <param name="viewModel">The stitched media view model.</param>
        /// <returns>Assembled wave data array.</returns>
        public static double[] AssembleStitchedWaveform(IMediaViewModel viewModel)
        {
            // The stitched result keeps the peak density of the source data but covers the clip's
            // drawn duration. Unfilled gaps stay at 0.
            var waveformData = viewModel.WaveformData;
            if (waveformData == null)
            {
                return null;
            }

            var stretch = viewModel.Stretch;
            var originalPeaks = waveformData.GetWaveData(stretch);
            var editRate = viewModel.ProjectRatesProvider.EditRate;
            var waveformDrawingDurationInSeconds = (double)viewModel.MediaTimeDetails.Duration / editRate;
            // Stretch is applied only when positive, so a zero or negative stretch leaves the
            // duration unscaled.
            if (stretch > 0)
            {
                waveformDrawingDurationInSeconds /= stretch;
            }

            var drawingToMediaRatio = waveformDrawingDurationInSeconds / waveformData.WaveDurationInSeconds;
            // Example: 1000 peaks over 10 s with a 5 s drawing duration gives 500 slots.
            var assembledPeaks = new double[(int)(originalPeaks.Length * drawingToMediaRatio)];

            var mediaSegments = viewModel.MediaSegments
                   .Where(s => (s.MediaType & MediaTypes.Audio) != 0)
                   .OrderBy(ms => ms.ParameterRange.Start);

            var startTime = viewModel.MediaTimeDetails.ParameterStartTime;
            // Peaks per frame: 1000 peaks over 10 s at 25 fps gives 4 per frame.
            var peakToSecondRatio = originalPeaks.Length / waveformData.WaveDurationInSeconds / editRate;

            foreach (var mediaSegment in mediaSegments)
            {
                var destStartTimeIndex = (int)((mediaSegment.ParameterRange.Start - startTime) * peakToSecondRatio);
                var destEndTimeIndex = (int)((mediaSegment.ParameterRange.End - startTime) * peakToSecondRatio);
                var sourceStartTimeIndex = (int)(mediaSegment.SourceRange.Start * peakToSecondRatio);
                var sourceEndTimeIndex = (int)(mediaSegment.SourceRange.End * peakToSecondRatio);

                // The copy stops at whichever range ends first, so a destination longer than its
                // source is left short rather than padded.
                for (int j = destStartTimeIndex, k = sourceStartTimeIndex; j <= destEndTimeIndex && k <= sourceEndTimeIndex; j++, k++)
                {
                    // Indexes outside either array are skipped rather than clamped, since segments
                    // can lie partly outside the clip.
                    if (j >= 0 && j < assembledPeaks.Length && k >= 0 && k < originalPeaks.Length)
                    {
                        assembledPeaks[j] = originalPeaks[k];
                    }
                }
            }

            return assembledPeaks;
        }

        /// <summary>
        /// Builds a waveform geometry from peak data.
        /// </summary>
        private static PathGeometry BuildWaveformGeometry(double waveformDrawingStartTimeInSeconds, IMediaViewModel viewModel, double[] waveData, double peaksPerSecond)
        {
            var editRate = viewModel.ProjectRatesProvider.EditRate;
            var parameterStartTime = viewModel.MediaTimeDetails.ParameterStartTime;
            // WaveformStartTime can be negative (for clipped media), so we must include it in the calculation
            // to get the correct position where the waveform line starts
            var time = viewModel.WaveformStartTime / viewModel.Stretch + parameterStartTime;
            // This is the drawn span in seconds, and it sets the canvas width in pixels.
            var timeInSeconds = (viewModel.WaveformEndTime - viewModel.WaveformStartTime) / editRate;
            var pixelsPerSecond = viewModel.PixelsPerFrameProvider.PixelsPerSecond;
            var canvasWidth = timeInSeconds * pixelsPerSecond;

            // The first point starts at the fractional part of the width, so the points end flush
            // at the right edge of the canvas.
            var fractionalPart = canvasWidth - (long)canvasWidth;
            var linePoints = new System.Collections.Generic.List<Point>((int)Math.Ceiling(canvasWidth));

            var waveDataIndex = waveformDrawingStartTimeInSeconds * peaksPerSecond;
            // One point is drawn per pixel, until the canvas or the data runs out.
            while (fractionalPart < canvasWidth && (int)waveDataIndex < waveData.Length)
            {
                // The gain is read in parameter time, which advances by one peak's worth of frames
                // on each step.
                var combinedGain = viewModel.CombinedAudioLevelValueAtTime(time) * viewModel.CombinedGainForWaveformDrawing;
                var lineValue = (int)waveDataIndex < 0 ? 0.0 : Math.Min(waveData[(int)waveDataIndex] * combinedGain, 1.0);

                // Create line from bottom (0) to top (value) at this time position
                linePoints.Add(new Point(fractionalPart, lineValue));

                fractionalPart += 1.0;
                waveDataIndex += 1.0;
                // Step forward to next time point
                time += 1.0 / peaksPerSecond * editRate;
            }

            var figure = new PathFigure { StartPoint = new Point(0, 0) };
            if (linePoints.Count > 0)
            {
                figure.Segments.Add(new PolyLineSegment(linePoints, isStroked: false));
            }
            // Going back to the baseline at the last x closes the shape into a filled area under
            // the peaks.
            figure.Segments.Add(new LineSegment(new Point(fractionalPart, 0), isStroked: false));
            figure.IsClosed = true;

            return new PathGeometry { Figures = new PathFigureCollection { figure } };
        }

        /// <summary>
        /// Resamples peak data to a new array size using max-of-range logic.
        /// When downsampling, takes the maximum peak value within each resampled position range.
        /// </summary>
        /// <param name="sourceData">Original peak data array.</param>
        /// <param name="resampleRatio">Ratio for resampling (stretch).</param>
        /// <returns>Resampled peak data array.</returns>
        public static double[] ResamplePeaks(double[] sourceData, double resampleRatio)
        {
            // A zero or negative ratio, or one that leaves no output length, returns null instead
            // of an empty array.
            if (resampleRatio <= 0)
            {
                return null;
            }

            var newLength = (int)(sourceData.Length * resampleRatio);
            if (newLength <= 0)
            {
                return null;
            }

            var resampledData = new double[newLength];

            // When resampling down (ratio < 1), take max of peaks in each range
            // When resampling up (ratio > 1), repeat peaks
            if (resampleRatio <= 1.0)
            {
                // Downsampling: take max of peaks that map to each new index
                var i = 0.0;
                foreach (var d in sourceData)
                {
                    var dataIndex = (int)i;
                    if (dataIndex >= resampledData.Length)
                    {
                        // Accumulated floating-point error can put the last index past the end, so
                        // it is clamped to the final slot.
                        dataIndex = resampledData.Length - 1;
                    }
                    resampledData[dataIndex] = Math.Max(d, resampledData[dataIndex]);
                    i += resampleRatio;
                }
            }
            else
            {
                // Upsampling: repeat peaks
                var step = 1.0 / resampleRatio;
                for (var j = 0; j < resampledData.Length; j++)
                {
                    var sourceIndex = (int)(j * step);
                    if (sourceIndex >= sourceData.Length)
                    {
                        sourceIndex = sourceData.Length - 1;
                    }
                    resampledData[j] = sourceData[sourceIndex];
                }
            }

            return resampledData;
        }
    }
}
