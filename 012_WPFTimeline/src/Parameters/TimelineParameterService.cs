/*
 * Computes snapping and visibility for parameter markers. Snapping first pulls a global frame to
 * the nearest eligible parameter within a window of 10 pixels, converted to frames at the current
 * zoom. It then pulls the result to the playhead if playhead snapping is on in the native config
 * and the playhead is inside the same window. Visibility counts timeline parameters and parameters
 * on the active media host's owner as visible. Other media parameters are visible only when their
 * frame lies inside their media's span; ShowParameter combines that with membership in the view's
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Registry;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Parameters
{
    public class TimelineParameterService : ITimelineParameterService
    {
        /// <summary>
        /// Snap reach in screen pixels. GetSnapFrameDistance turns it into frames, so the reach is
        /// the same on screen at every zoom level.
        /// </summary>
        private const double SnapPixelDistance = 10;

        private readonly IEditorInterop _editorInterop;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IMediaProvider _mediaProvider;
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;

        public TimelineParameterService(
            IEditorInterop editorInterop, 
            IPlayheadViewModel playheadViewModel, 
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IMediaProvider mediaProvider,
            ITimelineTabContainerViewModel timelineTabContainerViewModel
            )
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException("editorInterop");
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException("playheadViewModel");
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException("pixelsPerFrameProvider");
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException("mediaProvider");
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException("timelineTabContainerViewModel");
        }

        public long GetFrameOfClosestParameterInSnapRange(
            long globalFrame,
            IEnumerable<ParameterViewModel> parameters,
            IEnumerable<ObjectId> unsnappableParameterIds
            )
        {
            // With PixelsPerFrame 2.5 the window is 10 / 2.5 = 4 frames on either side;
            // Convert.ToInt64 rounds to the nearest whole number, so 10 / 3 gives 3.
            long frameSnapDistance = GetSnapFrameDistance();

            // -1 means no candidate has been found yet; in that case the method returns the
            // unsnapped frame.
            long closestParameterFrame = -1;

            foreach (ParameterViewModel parameter in parameters)
            {
                // The exclusion list is matched against each parameter's MediaId.
                if (unsnappableParameterIds.Contains(parameter.MediaId))
                {
                    continue;
                }

                // Media parameters are skipped when their media is not found or is invisible; the
                // != false comparison treats a null lookup like an invisible media.
                if (!parameter.IsTimelineParameter && _mediaProvider.MediaFromId(parameter.MediaId)?.IsInvisible != false)
                {
                    continue;
                }

                // The window is inclusive: with globalFrame 100 and distance 4, frames 96 through
                // 104 qualify.
                if (parameter.GlobalFrame >= globalFrame - frameSnapDistance &&
                    parameter.GlobalFrame <= globalFrame + frameSnapDistance)
                {
                    var frameDiff = Math.Abs(globalFrame - parameter.GlobalFrame);
                    var frameToSnapToDiff = Math.Abs(globalFrame - closestParameterFrame);

                    // The first candidate is taken outright, and later ones replace it only when
                    // strictly closer, so on a tie the earlier parameter wins. At 100, for
                    // example, a parameter at 97 is taken first, then one at 102 replaces it
                    // because 2 < 3.
                    if (closestParameterFrame == -1)
                    {
                        closestParameterFrame = parameter.GlobalFrame;
                    }
                    else if (frameDiff < frameToSnapToDiff)
                    {
                        closestParameterFrame = parameter.GlobalFrame;
                    }
                }
            }

            return closestParameterFrame != -1 ? closestParameterFrame : globalFrame;
        }

        public long GetAdjustedFrameAfterSnappingToPlayhead(long globalFrame)
        {
            long frameSnapDistance = GetSnapFrameDistance();

            // With playhead snapping turned off, the frame passes through unchanged.
            if (!_editorInterop.GetNativeConfigBoolValue(NativeConfigType.SnapToPlayhead))
            {
                return globalFrame;
            }

            // Inclusive window of the same width as parameter snapping, centred on the given
            // frame.
            if (_playheadViewModel.CurrentFrame >= globalFrame - frameSnapDistance &&
                _playheadViewModel.CurrentFrame <= globalFrame + frameSnapDistance)
            {
                return _playheadViewModel.CurrentFrame;
            }

            return globalFrame;
        }

        public long GetSnappedParameterFrame(
            long globalFrame, 
            IEnumerable<ParameterViewModel> parameters, 
            List<ObjectId> unsnappableParameterIds
            )
        {
            long closestParameterFrame = GetFrameOfClosestParameterInSnapRange(
                globalFrame,
                parameters,
                unsnappableParameterIds
                );

            // Playhead snapping is applied to the parameter-snapped frame, so the playhead wins
            // whenever it lies within the window around that result.
            return GetAdjustedFrameAfterSnappingToPlayhead(closestParameterFrame);
        }

        public void ShowParameter(ICollectionView parameters, ParameterViewModel parameterViewModel)
        {
            // Computed first because the draw flag below reads it.
            parameterViewModel.IsInVisibleRange = IsParameterInVisibleRange(parameterViewModel);
            // A marker is drawn only if it is in the visible range and is contained in the view's
            // collection.
            parameterViewModel.ShouldDrawParameter = parameters.Contains(parameterViewModel) && parameterViewModel.IsInVisibleRange;
        }

        private long GetSnapFrameDistance()
        {
            // Pixels divided by pixels per frame gives frames: 10 px at 0.5 px per frame is a
            // 20-frame window.
            return Convert.ToInt64(SnapPixelDistance / _pixelsPerFrameProvider.PixelsPerFrame);
        }

        private bool IsParameterInVisibleRange(ParameterViewModel parameter)
        {
            if (parameter.IsTimelineParameter)
            {
                // Timeline parameters are not clipped by any media span.
                return true;
            }

            var mediaViewModel = _mediaProvider.MediaFromId(parameter.MediaId);

            if (mediaViewModel == null)
            {
                // A parameter whose media cannot be found counts as out of range.
                return false;
            }

            if (mediaViewModel == _timelineTabContainerViewModel.ActiveMediaHost.MediaOwner)
            {
                // Parameters on the media that owns the active media host are always visible,
                // whatever their frame.
                return true;
            }

            // Converts the media-local frame to global. With start 200, end 500 and
            // ParametricFrame 350, the global frame is 550, past the end, so the marker is not
            // visible. In effect ParametricFrame must lie between 0 and end minus start.
            long parameterGlobalFrame = parameter.ParametricFrame + mediaViewModel.MediaTimeDetails.GlobalStartFrame;

            return mediaViewModel.MediaTimeDetails.GlobalStartFrame <= parameterGlobalFrame 
                   && parameterGlobalFrame <= mediaViewModel.MediaTimeDetails.GlobalEndFrame;
        }
    }
}
