using System;
using WPFCommonFiles;
using WPFTimeline.Playhead;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// Decides whether a media item's thumbnail fades out: while the playhead is over the span
    /// where the thumbnail and display name are drawn and the mouse is over that area.
    /// ShouldFadeThumbnailChanged is raised when that answer changes.
    /// </summary>
    public class MediaItemFadeController
    {
        private readonly IMediaItemFadeResponder _responder;
        private readonly IPlayheadViewModel _playheadViewModel;

        private bool _isPlayheadOverMedia;
        private bool _isMouseOverDisplayNameThumbnailArea;

        public MediaItemFadeController(IMediaItemFadeResponder responder, IPlayheadViewModel playheadViewModel)
        {
            _responder = responder ?? throw new ArgumentNullException(nameof(responder));
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));

            // A moved or trimmed media may now lie under (or away from) the playhead.
            _responder.MediaGlobalRangeChanged += (sender, args) => VerifyPlayheadOverMedia();
        }

        public event EventHandler<ShouldFadeMediaThumbnailEventArgs> ShouldFadeThumbnailChanged;

        public bool ShouldFadeOutThumbnail => _isPlayheadOverMedia && _isMouseOverDisplayNameThumbnailArea;

        public bool IsMouseOverDisplayNameThumbnailArea
        {
            get => _isMouseOverDisplayNameThumbnailArea;
            set => Update(() => _isMouseOverDisplayNameThumbnailArea = value);
        }

        /// <summary>
        /// Reads the playhead's time against the thumbnail and display-name span.
        /// </summary>
        public void VerifyPlayheadOverMedia()
        {
            long time = _playheadViewModel.CurrentTime;
            Update(() => _isPlayheadOverMedia =
                time >= _responder.ThumbnailAndDisplayNameGlobalStartTime &&
                time < _responder.ThumbnailAndDisplayNameGlobalEndTime);
        }

        private void Update(Action change)
        {
            bool before = ShouldFadeOutThumbnail;
            change();
            if (before != ShouldFadeOutThumbnail)
            {
                ShouldFadeThumbnailChanged?.Invoke(this, new ShouldFadeMediaThumbnailEventArgs { ShouldFadeThumbnail = ShouldFadeOutThumbnail });
            }
        }
    }
}
