/*
 * Converts media times between nested hosts, from the root timeline down through hosts such as
 * groups, by walking each media's chain of parent mixer ids through the media provider. On the way
 * up, start offsets are summed level by level. A parent time becomes a child time by subtracting
 * the child's start within the parent and adding the child's start trim. Lookups that fail, or
 * that reach the top timeline without finding the target host, give 0.
 */
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline
{
    public class TimeConverter
    {
        public TimeConverter(IMediaProvider mediaProvider)
        {
            MediaProvider = mediaProvider;
        }

        public IMediaProvider MediaProvider { get; private set; }

        public IMediaListHost RootMediaListHost
        {
            get { return MediaProvider.RootMediaListHost; }
        }

        /// <summary>
        /// Recurses upward: the media's own host is found by mixer id, and if it is the target host
        /// the media's start is returned directly; otherwise the host is first resolved against the
        /// target and the media's parented start is added. Example: a group starting at 500 in the
        /// root, holding a clip with parented start 100, gives 500 + 100 = 600.
        /// </summary>
        public long StartTimeOfMediaToParentHostParameterTime(MediaViewModelBase media, IMediaListHost parentHost, bool visibleStart = false)
        {
            // Find global start time of the media
            // If the media is inside a (for example) group which is inside the composition, then we need to take into account the group's start time as well
            ObjectId currentHostMixerId = media.ParentMixerId;
            IMediaListHost currentHost = MediaProvider.MediaListHostWithMixerId(currentHostMixerId);
            if (currentHost == null)
            {
                // A zero here cannot be told apart from a media that really starts at 0.
                return 0;
            }
            else if (currentHost == parentHost)
            {
                return media.StartTimeNoOffset;
            }
            else if (currentHost is ViewModel.TimelineViewModel.TimelineViewModel)
            {
                // If we've hit the top-level timeline, and didn't find the parent host, there must be something wrong in the UI
                return 0;
            }

            // Only hosts that are themselves timeline media carry a start time to recurse on; any
            // other host type yields 0.
            MediaHostOnTimelineViewModel currentHostOnTimeline = currentHost as MediaHostOnTimelineViewModel;
            if (currentHostOnTimeline == null)
            {
                return 0;
            }

            long timeOfHost;
            timeOfHost = StartTimeOfMediaToParentHostParameterTime(currentHostOnTimeline, parentHost, visibleStart);

            // For the visible start, the parented start counts only when the media's unoffset
            // start is positive, and a stitched parent also adds its own visible start time.
            if (visibleStart)
            {
                if (media.StartTimeNoOffset > 0)
                {
                    timeOfHost += media.ParentedStartTime;
                }
                if (media.ParentMedia is StitchedMediaViewModel)
                {
                    timeOfHost += media.ParentMedia.VisibleStartTime;
                }
            }
            else
            {
                timeOfHost += media.ParentedStartTime;
            }
            return timeOfHost;
        }

        public long GlobalStartTimeOfMedia(MediaViewModelBase media, bool visibleStart = false)
        {
            return StartTimeOfMediaToParentHostParameterTime(media, RootMediaListHost, visibleStart);
        }

        /// <summary>
        /// Resolves both ids through the media provider; an id with no host gives a null host and
        /// so a result of 0.
        /// </summary>
        public long ParentHostParameterTimeToChildHostParameterTime(long parentHostParameterTime, ObjectId parentHostMixerId, ObjectId childHostMixerId)
        {
            IMediaListHost parentHost = MediaProvider.MediaListHostWithMixerId(parentHostMixerId);
            IMediaListHost childHost = MediaProvider.MediaListHostWithMixerId(childHostMixerId);
            return ParentHostParameterTimeToChildHostParameterTime(parentHostParameterTime, parentHost, childHost);
        }

        public long ParentHostParameterTimeToChildHostParameterTime(long parentHostParameterTime, IMediaListHost parentHost, IMediaListHost childHost)
        {
            if (parentHost == null || childHost == null)
            {
                return 0;
            }
            else if (parentHost == childHost)
            {
                return parentHostParameterTime;
            }
            else if (childHost is ViewModel.TimelineViewModel.TimelineViewModel)
            {
                // If we've hit the top-level timeline, and didn't find the parent host, there must be something wrong in the UI.
                return 0;
            }

            // This is a direct cast, so a host of any other type throws InvalidCastException here.
            MediaHostOnTimelineViewModel childHostOnTimeline = (MediaHostOnTimelineViewModel)childHost;
            if (childHostOnTimeline == null)
            {
                return 0;
            }

            long childHostStartTimeInParentHost = StartTimeOfMediaToParentHostParameterTime(childHostOnTimeline, parentHost);
            // Example: parent time 1000, child host starting at 600 in the parent, start trim 50:
            // 1000 - 600 + 50 = 450.
            return parentHostParameterTime - childHostStartTimeInParentHost + childHostOnTimeline.MediaHostStartTrim;
        }

        public long GlobalTimeToHostParameterTime(long globalTime, ObjectId hostMixerId)
        {
            // Global time is root-host time, so this converts from the root down to the given
            // host.
            return ParentHostParameterTimeToChildHostParameterTime(globalTime, RootMediaListHost.MixerId, hostMixerId);
        }
    }
}
