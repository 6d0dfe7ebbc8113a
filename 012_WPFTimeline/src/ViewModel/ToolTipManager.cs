/*
 * Opens a media item's smart focus tooltip when the track reports that smart focus was
 * auto-applied to it, and closes it after ten seconds. The track event resolves the media by id
 * through the media provider and starts the timer. The timer tick closes the tooltip and stops the
 * timer, and CleanUp detaches from the track event.
 */
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles;
using InteropDependencies.Timeline.Tracks;
using System;
using System.Windows.Threading;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel
{
    public class ToolTipManager : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        private readonly ITrack _track;        
        private readonly IMediaProvider _mediaProvider;
        private DispatcherTimer _timer;
        private IMediaViewModel _mediaWithTip;

        public ToolTipManager(ITrack track, IMediaProvider mediaProvider) 
        {
            _track = track;
            _mediaProvider = mediaProvider;

            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromSeconds(10);
            _timer.Tick += timer_Ticked;

            _track.AutoAppliedSmartFocusToMedia += AutoAppliedSmartFocusToMediaHandler;
        }

        public void CleanUp()
        {
            _track.AutoAppliedSmartFocusToMedia -= AutoAppliedSmartFocusToMediaHandler;
        }

        private IMediaViewModel MediaWithId(ObjectId mediaId)
        {
            return _mediaProvider.MediaFromId(mediaId);
        }

        private void AutoAppliedSmartFocusToMediaHandler(object sender, TimelineMediaEventArgs args)
        {
            // Only MediaViewModel instances get the tooltip. An unknown id, or a media item of
            // another type, is ignored and the timer is not started.
            var media = MediaWithId(args.MediaId) as MediaViewModel.MediaViewModel;

            if (media is null) return;

            _mediaWithTip = media;
            _mediaWithTip.IsSmartFocusToolTipOpen = true;
            _timer.Start();
        }

        private void timer_Ticked(object sender, EventArgs e)
        {
            if (_mediaWithTip != null)
            {
                _mediaWithTip.IsSmartFocusToolTipOpen = false;
                _mediaWithTip = null;
            }
            // Stopping here makes the timer one-shot, so each auto-apply gives a single ten-second
            // countdown rather than a repeating tick.
            _timer.Stop();
        }
    }
}
