/*
 * Queues ids of image, rev and sound media whose thumbnails need reloading and asks the timeline
 * to load them. The queue is held while a trim is in progress. When the media manager reports that
 * trimming has ended, the queue is flushed. Each loaded thumbnail comes back through the
 * timeline's ThumbnailLoaded event, is frozen, and is assigned to the media view model the
 * provider finds for that id.
 */
using InteropDependencies.Media;
using WPFCommonFiles.Interfaces;
using System;
using System.Collections.Generic;
using InteropDependencies;
using SharedManagedTypes;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TimelineViewModel;
using InteropDependencies.Timeline;
using WPFTimeline.Interfaces;
using InteropDependencies.Thumbnail;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    public class ThumbnailUpdater : IThumbnailUpdater
    {
        private readonly IMediaManager _mediaManager;
        private readonly ITimeline _timeline;
        private readonly IMediaProvider _mediaProvider;

        public ThumbnailUpdater(IMediaManager mediaManager, ITimeline timeline, IMediaProvider mediaProvider)
        {
            _mediaManager = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));

            _mediaManager.TrimStateChanged += trimStateChanged;

            _timeline.ThumbnailLoaded += ThumbnailLoadedHandler;
        }

        private void trimStateChanged(object sender, TrimmingEventArgs e)
        {
            // Runs on both trim start and trim end. At start the flush returns early; at end every
            // id queued during the trim is loaded.
            _isTrimming = e.IsTrimming;
            updateAllThumbnails();
        }

        private bool _isTrimming = false;

        /// <summary>
        /// A set, so repeated requests for one media during a trim collapse into a single load,
        /// issued in id order.
        /// </summary>
        private SortedSet<ObjectId> _mediasToUpdate = new SortedSet<ObjectId>();

        private void updateAllThumbnails()
        {
            if(_isTrimming)
            {
                return;
            }


            foreach (var mediaToUpdate in _mediasToUpdate)
            {
                _timeline.LoadThumbnailForMedia(mediaToUpdate, "TimelineViewModel_MediaThumbnail");
            }

            // Cleared after the loop rather than during it, because a SortedSet cannot be modified
            // while it is being enumerated.
            _mediasToUpdate.Clear();
        }

        public void UpdateThumbnail(MediaViewModelBase mediaViewModelBase)
        {
            if (mediaViewModelBase == null)
                return;

            // Bitwise test: a result of zero means the media has none of the image, rev or sound
            // flags, so no thumbnail is requested.
            if((mediaViewModelBase.MediaType & (MediaTypes.Image | MediaTypes.Rev | MediaTypes.Sound)) == 0)
                return;

            _mediasToUpdate.Add(mediaViewModelBase.MediaId);

            updateAllThumbnails();
        }

        private void ThumbnailLoadedHandler(object sender, ThumbnailLoadedEventArgs args)
        {
            var media = _mediaProvider.MediaFromId(args.Id);

            // Ids with no matching media view model, or results without a thumbnail, are ignored.
            if (media == null)
                return;

            if(args.Thumbnail == null)
                return;

            // Freezing the WPF Freezable makes it read-only, so it can be used on a thread other
            // than the one that created it.
            args.Thumbnail.Freeze();

            media.Thumbnail = args.Thumbnail;
        }
    }
}
