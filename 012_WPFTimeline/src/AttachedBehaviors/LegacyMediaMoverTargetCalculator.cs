/*
 * Finds what lies under a timeline point, given as a global frame time and a pixel offset above
 * the timeline's bottom edge. The public GetTargetInfo starts a recursive descent at the timeline
 * media host. The descent steps into expanded child groups that span the time and settles on a
 * host, a track and a local offset. The optional steps then fill in the collapsed group, the media
 * and the trim-edge drag position under that point. Each of them mutates the same
 * UnderMouseTargetInfo and reads the host and offset the descent chose. Each level converts the
 * global time into its own mixer's time through the time calculation service.
 */
using System;
using System.Linq;
using IMediaViewModel = WPFTimeline.ViewModel.ViewModelBase.IMediaViewModel;
using WPFCommonFiles.DataTypes;
using WPFTimeline.Interfaces;
using WPFTimeline.Tracks;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using DragPosition = InteropDependencies.Timeline.DragPosition;


namespace WPFTimeline.AttachedBehaviors
{
    public class LegacyMediaMoverTargetCalculator : IMediaMoverTargetCalculator
    {
        //The trim edge length is the smaller of TrimEdgeFrames and TrimEdgeMaxPortion of the media duration
        private const int TrimEdgeFrames = 15;
        private const double TrimEdgeMaxPortion = 0.3;
        protected IMediaProvider MediaProvider { get; }
        protected IMediaTimeCalculationService MediaTimeCalculationService { get; }

        public LegacyMediaMoverTargetCalculator(IMediaProvider mediaProvider, IMediaTimeCalculationService mediaTimeCalculationService)
        {
            MediaProvider = mediaProvider;
            // Only the time service is checked for null here; the media provider is stored as
            // given.
            MediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
        }

        /// <summary>
        /// Truncates 30 percent of the duration and caps it at 15 frames. A 100-frame media gives
        /// 30, capped to 15; a 20-frame media gives 6; a 3-frame media gives 0, so it never gets a
        /// left or right trim zone.
        /// </summary>
        private static int GetTrimEdgeLengthFrames(IMediaViewModel media)
        {
            int lengthBasedOnMediaPortion = (int)(media.MediaTimeDetails.Duration * TrimEdgeMaxPortion);
            if (lengthBasedOnMediaPortion < TrimEdgeFrames)
                return lengthBasedOnMediaPortion;
            else
                return TrimEdgeFrames;
        }

        public UnderMouseTargetInfo GetTargetInfo(TrackInfoRetrievalDetails retrievalDetails, IMediaViewModel mediaBeingMoved, long globalTimeOfTarget, double targetOffset, double timelineHostHeight)
        {
            // The descent starts at the timeline host with a base offset of 0, the timeline's
            // bottom edge.
            var targetInfo = GetTargetInfo(mediaBeingMoved, MediaProvider.GetTimelineMediaHost(), 0, globalTimeOfTarget, targetOffset, timelineHostHeight);

            //Give up if we didn't find a target
            if (targetInfo == null)
                return null;

            // These steps run after the descent because each reads MediaHostUnderTarget and
            // OffsetFromBottomOfMediaHost from its result. Flags can be combined, and All sets
            // every one of them.
            if (retrievalDetails.HasFlag(TrackInfoRetrievalDetails.RetrieveCollapsedGroup))
                GetCollapseGroupInfo(mediaBeingMoved, targetInfo, globalTimeOfTarget);

            if (retrievalDetails.HasFlag(TrackInfoRetrievalDetails.RetrieveMediaUnderTarget))
                GetMediaUnderTargetInfo(targetInfo, globalTimeOfTarget);

            if (retrievalDetails.HasFlag(TrackInfoRetrievalDetails.RetrieveTrimEnds))
                GetTrimEndInfo(mediaBeingMoved, targetInfo, globalTimeOfTarget);

            return targetInfo;
        }

        /// <summary>
        /// Converts a global time to the time of the given mixer
        /// </summary>
        /// <param name="MixerId"></param>
        /// <param name="globalTimeOfTarget">Global time</param>
        /// <returns>Mixer time</returns>
        private long GlobalTimeInMixerTime(ObjectId MixerId, long globalTimeOfTarget)
        {
            long mixerTimeOfTarget = MediaTimeCalculationService.GlobalTimeToMixerTime(globalTimeOfTarget, MixerId);
            return mixerTimeOfTarget;
        }

        /// <summary>
        /// A dragged group whose own host shares the current host's mixer id counts as this host.
        /// Returning null from the descent then makes the parent fall back to its own tracks, so a
        /// group cannot be targeted inside itself.
        /// </summary>
        private bool IsDraggingIntoSelf(IMediaViewModel mediaBeingMoved, IMediaHost currentMediaHost)
        {
            if (mediaBeingMoved != null
                && mediaBeingMoved is GroupViewModel
                && mediaBeingMoved.MediaHostViewModel.MixerId == currentMediaHost.MixerId)
                return true;

            return false;
        }

        /// <summary>
        /// Compares by reference. With no moved media, nothing is excluded.
        /// </summary>
        private bool IsDraggingIntoSelf(IMediaViewModel mediaBeingMoved, IMediaViewModel media)
        {
            if (mediaBeingMoved == null)
                return false;

            return ReferenceEquals(media, mediaBeingMoved);
        }

        /// <summary>
        /// Gets target info below a certain MediaHost.
        /// </summary>
        /// <param name="mediaBeingMoved">The media being moved by the user, can be null if the user is not moving anything!</param>
        /// <param name="currentMediaHost">The IMediaHost to calculate the target under</param>
        /// <param name="currentOffsetFromBottom">The offset of this IMediaHost above the bottom of the TimelineHost</param>
        /// <param name="globalTimeOfTarget">The global time of the target</param>
        /// <param name="targetOffset">The offset from the bottom of the TimelineHost to use as a target</param>
        /// <param name="timelineHostHeight">The height of the TimelineHost</param>
        /// <returns>The target info struct for this IMediaHost and descendants if any, else null</returns>
        protected virtual UnderMouseTargetInfo GetTargetInfo(IMediaViewModel mediaBeingMoved, IMediaHost currentMediaHost, double currentOffsetFromBottom, long globalTimeOfTarget, double targetOffset, double timelineHostHeight)
        {
            if (IsDraggingIntoSelf(mediaBeingMoved, currentMediaHost))
                return null;

            // Checked before any First() or Last() call on the dictionary; those calls throw on an
            // empty sequence.
            if (currentMediaHost.TrackInfoDictionary.Count == 0)
                return null;//cannot drop on an empty media host

            //Figure out if the client is dragging into this IMediaHost
            var trackDictionary = currentMediaHost.TrackInfoDictionary;
            // Offset relative to this host's bottom: a target of 100 over a host whose base is 40
            // gives 60.
            var offsetFromBottomOfMediaHost = targetOffset - currentOffsetFromBottom;
            var group = MediaProvider.MediaFromMediaHost(currentMediaHost) as GroupViewModel;

            if (group != null)
            {
                var groupLayoutInfoFromIMediaHost = group.GetLayoutInfo(trackDictionary);

                //check for out of bounds target
                if (offsetFromBottomOfMediaHost < 0 || offsetFromBottomOfMediaHost >= groupLayoutInfoFromIMediaHost.TotalHeight)
                    return null;

                //check for dragging into keyframe region
                var keyframeHeight = group.CompositeKeyframePanelHeight;
                // The strip just above the host's bottom, lower than the keyframe panel height, is
                // the keyframe region. It maps to the first track entry with -1 as its offset.
                if (offsetFromBottomOfMediaHost < keyframeHeight)
                {
                    return new UnderMouseTargetInfo
                    {
                        MediaHostUnderTarget = currentMediaHost,
                        TrackIdUnderTarget = trackDictionary.First().Key,
                        OffsetFromBottomOfMediaHost = -1,    // There is no valid OffsetFromBottom value
                    };
                }

                //Return IsAboveTracks if the client is dropping into the region above the tracks
                if (offsetFromBottomOfMediaHost >= groupLayoutInfoFromIMediaHost.TrackRegionHeightFromBottomOfContainer)
                {
                    var targetInfo = new UnderMouseTargetInfo
                    {
                        MediaHostUnderTarget = currentMediaHost
                    };
                    var topTrack = trackDictionary.Last();
                    targetInfo.IsAboveTracks = true;
                    targetInfo.TrackIdUnderTarget = topTrack.Key;
                    targetInfo.OffsetFromBottomOfMediaHost = double.MaxValue; // Dragging above tracks, send an invalid offset
                    return targetInfo;
                }
            }
            else if (currentMediaHost.IsMainTimeline) //the loop at the end of this method can only keep going for IGroupViewModel IMediaHosts
            {
                // The main timeline tests the absolute targetOffset against the host height rather
                // than a local offset. Below the bottom edge maps to the first track entry with
                // offset -1, and at or past the height maps to the last entry, above the tracks.
                if (targetOffset < 0)
                {
                    return new UnderMouseTargetInfo()
                    {
                        MediaHostUnderTarget = currentMediaHost,
                        TrackIdUnderTarget = trackDictionary.First().Key,
                        OffsetFromBottomOfMediaHost = -1    // There is no valid offset from bottom of media host
                    };
                }

                if (targetOffset >= timelineHostHeight)
                {
                    var targetInfo = new UnderMouseTargetInfo
                    {
                        MediaHostUnderTarget = currentMediaHost
                    };
                    var topTrack = trackDictionary.Last();
                    targetInfo.IsAboveTracks = true;
                    targetInfo.TrackIdUnderTarget = topTrack.Key;
                    targetInfo.OffsetFromBottomOfMediaHost = double.MaxValue; // Dragging above tracks, send an invalid offset
                    return targetInfo;
                }
            }
            else
            {
                // A host that is neither a group's host nor the main timeline is rejected with an
                // exception.
                throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unknown IMediaHost type"));
            }

            //from this point forward the track is under the mouse, so we an safely calculate and return
            var expandedGroupMedia = from groupMedia
                                         in currentMediaHost.MediaList.OfType<GroupViewModel>()
                                     where groupMedia.IsGroupExpanded
                                     select groupMedia;
            var mixerTimeOfTarget = GlobalTimeInMixerTime(currentMediaHost.MixerId, globalTimeOfTarget);
            // This time filter includes the end frame. A group starting at 100 with duration 50
            // matches mixer times 100 through 150, while the collapsed group, media and trim
            // queries stop at 149. Children are tried in ascending TrackIndex, and the first
            // non-null result wins.
            var sortedGroups = from groupMedia
                                   in expandedGroupMedia
                               where groupMedia.MediaTimeDetails.StartTime <= mixerTimeOfTarget
                                     && !(groupMedia.MediaTimeDetails.StartTime + groupMedia.MediaTimeDetails.Duration < mixerTimeOfTarget)
                               orderby groupMedia.TrackIndex
                               select groupMedia;

            // Raises the base past the group's keyframe panel so track offsets are measured above
            // it; the main timeline adds 0. Example: a group base of 40 with a 20-pixel panel
            // gives 60, and a child on a track at offset 30 gets base 90. A target of 100 is then
            // local offset 10 inside that child.
            var groupCompositeHeight = group != null ? group.CompositeKeyframePanelHeight : 0;
            currentOffsetFromBottom += groupCompositeHeight;
            offsetFromBottomOfMediaHost = targetOffset - currentOffsetFromBottom;
            foreach (var childGroup in sortedGroups)
            {
                var currentOffset = currentOffsetFromBottom + trackDictionary[childGroup.TrackId].OffsetFromBottom;
                // The global time is passed on unchanged, because each child converts it to its
                // own mixer time.
                var targetInfo = GetTargetInfo(mediaBeingMoved, childGroup.MediaHostViewModel, currentOffset, globalTimeOfTarget, targetOffset, timelineHostHeight);
                if (targetInfo != null)
                    return targetInfo;
            }

            // Reached when no expanded child group claims the point, so the nearest track of this
            // host is used.
            var trackId = TrackProvider.ClosestTrackAtOffset(offsetFromBottomOfMediaHost, trackDictionary);

            return new UnderMouseTargetInfo()
            {
                MediaHostUnderTarget = currentMediaHost,
                IsAboveTracks = TrackProvider.IsOffsetAboveTracks(offsetFromBottomOfMediaHost, trackDictionary),
                TrackIdUnderTarget = trackId,
                OffsetFromBottomOfMediaHost = offsetFromBottomOfMediaHost,
            };
        }

        private void GetTrimEndInfo(IMediaViewModel mediaBeingMoved, UnderMouseTargetInfo targetInfo, long globalTimeOfTarget)
        {
            // Reset first so that None stands when no media on the target track spans the time.
            targetInfo.DragPositionUnderTarget = DragPosition.None;

            var drawnParentHost = targetInfo.MediaHostUnderTarget;
            var mixerTimeOfTarget = GlobalTimeInMixerTime(drawnParentHost.MixerId, globalTimeOfTarget);
            // Figure out if we are dragging in the trim end regions, these override drag over
            var mediaOnSameTrack = from media
                                       in targetInfo.MediaHostUnderTarget.MediaList.OfType<IMediaViewModel>()
                                   where media.MediaTimeDetails.StartTime <= mixerTimeOfTarget
                                         && media.MediaTimeDetails.StartTime + media.MediaTimeDetails.Duration > mixerTimeOfTarget
                                         && (media.TrackId == targetInfo.TrackIdUnderTarget)
                                   select media;

            foreach (var media in mediaOnSameTrack)
            {
                if (IsDraggingIntoSelf(mediaBeingMoved, media))
                    continue;

                var trimEdgeLengthFrames = GetTrimEdgeLengthFrames(media);
                // With a start of 100, a duration of 100 and a 15-frame edge: time 110 is 10
                // frames in, giving Left; time 190 is 10 frames from the end, giving Right; time
                // 150 gives Inside.
                if (mixerTimeOfTarget - media.MediaTimeDetails.StartTime < trimEdgeLengthFrames)
                {
                    targetInfo.DragPositionUnderTarget = DragPosition.Left;
                }
                else if (media.MediaTimeDetails.StartTime + media.MediaTimeDetails.Duration - mixerTimeOfTarget < trimEdgeLengthFrames)
                {
                    targetInfo.DragPositionUnderTarget = DragPosition.Right;
                }
                else
                {
                    targetInfo.DragPositionUnderTarget = DragPosition.Inside;
                }
            }
        }

        private void GetCollapseGroupInfo(IMediaViewModel mediaBeingMoved, UnderMouseTargetInfo targetInfo, long globalTimeOfTarget)
        {
            var mixerTimeOfTarget = GlobalTimeInMixerTime(targetInfo.MediaHostUnderTarget.MixerId, globalTimeOfTarget);
            // Collapsed groups spanning the time, in ascending TrackIndex. They are matched below
            // by vertical range only, not by track id.
            var collapsedGroupmedia = from media
                                          in targetInfo.MediaHostUnderTarget.MediaList.OfType<GroupViewModel>()
                                      where media.MediaTimeDetails.StartTime <= mixerTimeOfTarget
                                            && media.MediaTimeDetails.StartTime + media.MediaTimeDetails.Duration > mixerTimeOfTarget
                                            && !media.IsGroupExpanded
                                      orderby media.TrackIndex
                                      select media;

            // Both are cleared first, so the non-null check below only sees a hit made in this
            // loop.
            targetInfo.CollapsedGroupUnderTarget = null;
            targetInfo.CollapsedGroupWithDropZoneUnderTarget = null;

            var trackDictionary = targetInfo.MediaHostUnderTarget.TrackInfoDictionary;
            foreach (var collapsedGroup in collapsedGroupmedia)
            {
                // The dragged group itself is skipped, so it cannot be its own drop target.
                if (IsDraggingIntoSelf(mediaBeingMoved, collapsedGroup.MediaHostViewModel))
                    continue;

                var offsetFromBottomOfTrack = trackDictionary[collapsedGroup.TrackId].OffsetFromBottom;
                var offsetFromBottomOfGroup = offsetFromBottomOfTrack + collapsedGroup.TotalHeight;
                var offsetFromBottomOfMediaHost = targetInfo.OffsetFromBottomOfMediaHost;
                // Vertical hit within the track offset up to the group's height: a track at 30
                // with a TotalHeight of 60 matches offsets from 30 up to below 90.
                if (offsetFromBottomOfMediaHost >= offsetFromBottomOfTrack
                    && offsetFromBottomOfMediaHost < offsetFromBottomOfGroup)
                {
                    targetInfo.CollapsedGroupUnderTarget = collapsedGroup;
                }

                if (targetInfo.CollapsedGroupUnderTarget != null)
                {
                    //Check if the client is hovering over the drop zone
                    var localOffsetFromBottom = targetInfo.OffsetFromBottomOfMediaHost - offsetFromBottomOfTrack;
                    // The drop zone rectangle's Y is measured down from the group's top, so it is
                    // turned into offsets from the bottom. A TotalHeight of 60 with Y 10 and
                    // height 20 gives a zone from 30 up to below 50, which a local offset of 40
                    // hits.
                    var dropZoneTopAsOffsetFromBottom = collapsedGroup.TotalHeight - collapsedGroup.CollapsedGroupDropZoneRect.Y;
                    var dropZoneBottomAsOffsetFromBottom = dropZoneTopAsOffsetFromBottom - collapsedGroup.CollapsedGroupDropZoneRect.Height;
                    if (localOffsetFromBottom < dropZoneTopAsOffsetFromBottom
                        && localOffsetFromBottom >= dropZoneBottomAsOffsetFromBottom)
                    {
                        targetInfo.CollapsedGroupWithDropZoneUnderTarget = collapsedGroup;
                    }
                    // The first collapsed group hit in TrackIndex order wins, whether or not its
                    // drop zone was hit.
                    break;
                }
            }
        }

        /// <summary>
        /// Updates UnderMouseTargetInfo.MediaUnderTarget
        /// </summary>
        private void GetMediaUnderTargetInfo(UnderMouseTargetInfo targetInfo, long globalTimeOfTarget)
        {
            var mixerTimeOfTarget = GlobalTimeInMixerTime(targetInfo.MediaHostUnderTarget.MixerId, globalTimeOfTarget);
            // Takes media of every track in the host that spans the time, end exclusive, in
            // ascending TrackIndex.
            var media_under = from media in targetInfo.MediaHostUnderTarget.MediaList
                              where media.MediaTimeDetails.StartTime <= mixerTimeOfTarget
                                    && media.MediaTimeDetails.StartTime + media.MediaTimeDetails.Duration > mixerTimeOfTarget
                              orderby media.TrackIndex
                              select media;
            // Cleared so that null stands when nothing matches.
            targetInfo.MediaUnderTarget = null;

            var trackDictionary = targetInfo.MediaHostUnderTarget.TrackInfoDictionary;

            foreach (var media in media_under)
            {
                var offsetFromBottomOfTrack = trackDictionary[media.TrackId].OffsetFromBottom;
                var offsetFromBottomOfMedia = offsetFromBottomOfTrack + media.TotalHeight;
                // The first media whose vertical range holds the offset wins: a track at 30 with
                // media TotalHeight 40 matches offsets from 30 up to below 70.
                if (targetInfo.OffsetFromBottomOfMediaHost >= offsetFromBottomOfTrack
                    && targetInfo.OffsetFromBottomOfMediaHost < offsetFromBottomOfMedia)
                {
                    targetInfo.MediaUnderTarget = media;
                    return;
                }
            }
        }
    }
}
