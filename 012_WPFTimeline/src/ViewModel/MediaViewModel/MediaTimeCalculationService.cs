using System;
using System.Linq;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.KeyframeViewModel;
using InteropDependencies;
using SharedManagedTypes;

namespace WPFTimeline.ViewModel.MediaViewModel
{
    /// <summary>
    /// Service for calculating media timing, position, and trim values.
    /// </summary>
    public class MediaTimeCalculationService : IMediaTimeCalculationService
    {
        private readonly IMediaProvider _mediaProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;

        public MediaTimeCalculationService(IMediaProvider mediaProvider, IProjectRatesProvider projectRatesProvider)
        {
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

        }

        /// <summary>
        /// Recurses up through nested hosts, adding each level's parented start time, until it
        /// reaches the main timeline host. A missing host or owner at any level yields 0.
        /// </summary>
        public long GlobalStartTimeOfMedia(IMediaViewModel media, bool visibleStart = false)
        {
            ObjectId rootMixerId = media.ParentMixerId;
            IMediaHost rootMediaHost = _mediaProvider.MediaHostWithMixerId(rootMixerId);

            if (rootMediaHost == null) {
                return (0);
            }

            if (rootMediaHost == _mediaProvider.GetTimelineMediaHost()) {
                return media.MediaTimeDetails.StartTimeWithOffset;
            }
            else {
                IMediaViewModel rootMediaViewModel = rootMediaHost.MediaOwner;
                if (rootMediaViewModel == null) {
                    return (0);
                }
                long returnedStartTime = GlobalStartTimeOfMedia(rootMediaViewModel, visibleStart);

                //Apply rootMedia's parented start time
                if (visibleStart) {
                    // A visible start with a zero or negative start offset keeps the parent's
                    // visible start and does not add this clip's parented start time.
                    if (media.MediaTimeDetails.StartTimeWithOffset > 0) {
                        // This is the distance between the parent's raw start and its visible
                        // start. Adding it cancels the visible adjustment from the recursive call,
                        // so only clips starting after zero are moved to their raw position.
                        long offsetFromMediaStart = GlobalStartTimeOfMedia(rootMediaViewModel) - returnedStartTime;

                        returnedStartTime += offsetFromMediaStart;
                        returnedStartTime += media.ParentedStartTime;
                    }


                }
                else {
                    returnedStartTime += media.ParentedStartTime;
                }

                return (returnedStartTime);
            }

        }


        public long GlobalStartFrameOfMedia(IMediaViewModel media, bool visibleStart = false)
        {
            // Converts the start time to frames at the project's duration per frame.
            return (TimeHelper.TimeUnitsToFrame(GlobalStartTimeOfMedia(media, visibleStart), _projectRatesProvider.DurationPerFrame));
        }

        public long GlobalTimeToMixerTime(long globalTime, ObjectId mixerId)
        {
            IMediaHost mediaHost = _mediaProvider.MediaHostWithMixerId(mixerId);
            if (mediaHost == _mediaProvider.GetTimelineMediaHost()) {
                return (globalTime);
            }

            // Throws if no host has this mixer id, because mediaHost is null and is not the
            // timeline host.
            IMediaViewModel mediaVM = mediaHost.MediaOwner;
            if (mediaVM == null) {
                return (0);
            }

            // Moves a global time into mixer time: subtract where the owning clip starts and add
            // the host's start trim. For example, global 5000 with owner start 2000 and trim 300
            // gives 3300.
            long mixerTime = globalTime - GlobalStartTimeOfMedia(mediaVM) + mediaHost.MediaHostStartTrim;
            return (mixerTime);
        }

        public long GlobalTimeToParentNoTrimParametricTime(long globalTime, ObjectId mixerId)
        {
            IMediaHost mediaHost = _mediaProvider.MediaHostWithMixerId(mixerId);
            if (mediaHost == _mediaProvider.GetTimelineMediaHost()) {
                return (globalTime);
            }

            IMediaViewModel mediaVM = mediaHost.MediaOwner;
            if (mediaVM == null) {
                return (0);
            }

            // Same as GlobalTimeToMixerTime, but the trim is scaled by the owner's stretch. With
            // trim 300 and stretch 2 it adds 600.
            long mixerTime = globalTime - GlobalStartTimeOfMedia(mediaVM) + (long)(mediaHost.MediaHostStartTrim * mediaVM.Stretch);
            return (mixerTime);
        }

        /// <summary>
        /// Should not be used to determine play in MediaShell.  Too specific to design consideration of Timeline.
        /// </summary>
        /// <param name="trackId"></param>
        /// <param name="relativeTime"></param>
        /// <returns></returns>
        public IMediaViewModel MediaAtTime(ObjectId trackId, long relativeTime)
        {
            var mediaList = _mediaProvider.MediaListOnTrack(trackId);
            IMediaViewModel mediaAtTime = null;

            foreach (IMediaViewModel tempMediaVM in mediaList) {
                long startTime = tempMediaVM.MediaTimeDetails.StartTimeOnTrack;
                long endTime = startTime + tempMediaVM.MediaTimeDetails.Duration;
                // The interval is half-open, so a time equal to one clip's end matches the next
                // clip that starts there.
                if (relativeTime >= startTime && relativeTime < endTime) {
                    mediaAtTime = tempMediaVM;
                    break;
                }
            }
            return (mediaAtTime);
        }

        /// <summary>
        /// Returns Visible Start Time but limited by parent media, then adjusted down by tracked media.
        /// If this seems unexpected, remember that visible start time is TimelineRelative on Tracked Media.
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        public long VisibleStartTimeOfMedia(IMediaViewModel media)
        {
            ObjectId rootMixerId = media.ParentMixerId;
            // -1 marks media with no parent mixer; such media start visible at 0.
            if (rootMixerId == -1) {
                return (0);
            }

            IMediaHost rootMediaHost = _mediaProvider.MediaHostWithMixerId(rootMixerId);

            if (rootMediaHost == null) {
                return (0);
            }

            if (rootMediaHost == _mediaProvider.GetTimelineMediaHost()) {
                return (0);
            }
            else {
                IMediaViewModel parentMediaVM = rootMediaHost.MediaOwner;
                if (parentMediaVM != null) {
                    //If MediaOffset causes tracked media to start visibly before displayed
                    //we need to only show negative offset of media.
                    double track_VisibleStart_Limit = parentMediaVM.MediaTimeDetails.VisibleStartTime / parentMediaVM.Stretch;



                    //if the MediaStartTimeWithOffset (and offsets from tracked media) is negative
                    if (media.MediaTimeDetails.StartTimeWithOffset < 0) {
                        return ((long)(track_VisibleStart_Limit + media.MediaTimeDetails.StartTimeWithOffset));//should be enough to show
                                                                                                               //negative offset.
                    }

                        //If we have a trimmed offset into media (offset into media positive, but smaller than the parent's visible start),
                        //the media still starts where its parent becomes visible.
                    else if (media.MediaTimeDetails.StartTimeWithOffset < Math.Abs((long)track_VisibleStart_Limit)) {
                        // The result is negative: how far the clip's start lies before its
                        // parent's visible start. For example, limit 1000 and start offset 400
                        // gives -600.
                        return (0 - (Math.Abs((long)track_VisibleStart_Limit) -
                                     media.MediaTimeDetails.StartTimeWithOffset));//similarly should be enough to show no tracked
                                                                                              //media.
                    }
                    else {
                        return (0);
                    }
                }
                else {
                    return (0);
                }
            }
        }

        /// <summary>
        /// Returns raw milliseconds from TVEndTime relationship to MediaEndTime.
        /// Does not factor in speed.
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        public long VisibleEndOffsetOfMedia(IMediaViewModel media)
        {
            ObjectId rootMixerId = media.ParentMixerId;
            if (rootMixerId == -1) {
                return (0);
            }

            IMediaHost rootMediaHost = _mediaProvider.MediaHostWithMixerId(rootMixerId);

            if (rootMediaHost == null) {
                return (0);
            }

            if (rootMediaHost == _mediaProvider.GetTimelineMediaHost()) {
                return (0);
            }

            IMediaViewModel parentMediaVM = rootMediaHost.MediaOwner;
            if (parentMediaVM != null) {

                // Only the overhang past the direct parent's visible end is returned; grandparents
                // are not considered.
                if (media.MediaTimeDetails.EndTime > parentMediaVM.InternalVisibleEndTime) {
                    return (media.MediaTimeDetails.EndTime - parentMediaVM.InternalVisibleEndTime);
                }

                //Only consider direct parent
                else {
                    return (0);
                }


            }
            else {
                return (0);
            }
        }

        /// <summary>
        /// Returns Raw NoStretch Visible Duration of Media.
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        public long VisibleDurationOfMedia(IMediaViewModel media)
        {
            // The start term is zero or negative, so it shortens the duration. For example,
            // duration 5000, start -600 and end offset 400 gives 4000.
            return (VisibleStartTimeOfMedia(media) + media.MediaTimeDetails.Duration - VisibleEndOffsetOfMedia(media));
        }
    }
}
