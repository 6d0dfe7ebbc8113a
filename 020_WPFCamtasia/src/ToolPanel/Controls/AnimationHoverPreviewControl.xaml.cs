/*
 * Plays a looping default preview video in PreviewVideoContainer and shows the default thumbnail,
 * by overriding preview hooks of its base class. ShowPreviewVideo builds a manually driven
 * MediaElement and keeps it in _PreviewVideo. CleanUpAndHidePreview detaches that element and
 * releases it, and the MediaEnded handler restarts playback so the clip loops. Each cleanup
 * releases only the element created by the most recent show.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class AnimationHoverPreviewControl
    {
        #region Properties

        /// <summary>
        /// Built by plain concatenation, so MediaFolder must already end with a separator: "media/"
        /// plus "clip.mp4" gives "media/clip.mp4". Returns empty when either part is missing, and
        /// the show step treats that as having no video.
        /// </summary>
        private string DefaultVideoFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(MediaFolder) || string.IsNullOrEmpty(DefaultVideoFileName))
                {
                    return string.Empty;
                }
                return MediaFolder + DefaultVideoFileName;
            }
        }

        /// <summary>
        /// Follows the same rule as the video path, but for the thumbnail file name.
        /// </summary>
        protected override string DefaultThumbnailFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(MediaFolder) || string.IsNullOrEmpty(DefaultThumbnailFileName))
                {
                    return string.Empty;
                }
                return MediaFolder + DefaultThumbnailFileName;
            }
        }

        #endregion

        #region Fields

        private MediaElement? _PreviewVideo;

        #endregion

        #region Class life

        public AnimationHoverPreviewControl() : base(500)
        {
            InitializeComponent();
        }

        #endregion

        #region private and protected methods

        protected override void ShowPreviewVideo()
        {
            // With Manual, the element plays only when Play is called; with Stop, it halts when it
            // leaves the visual tree.
            _PreviewVideo = new MediaElement
            {
                LoadedBehavior = MediaState.Manual,
                UnloadedBehavior = MediaState.Stop,
            };
            _PreviewVideo.MediaEnded += OnPreviewMediaEnded;

            // With no video path the element is still created and Play is called, but it has no
            // Source and is never added to the container, so nothing is shown.
            if (!string.IsNullOrEmpty(DefaultVideoFilePath))
            {
                _PreviewVideo.Source = new Uri(DefaultVideoFilePath);
                PreviewVideoContainer.Child = _PreviewVideo;
            }
            _PreviewVideo.Play();
        }

        protected override void CleanUpAndHidePreview()
        {
            // Removing the element from the container first takes it out of the visual tree before
            // it is stopped and closed.
            PreviewVideoContainer.Child = null;

            if (_PreviewVideo != null)
            {
                // Unhooks the loop handler, stops the media and closes it to release it, then
                // clears the reference so the next show starts fresh.
                _PreviewVideo.MediaEnded -= OnPreviewMediaEnded;
                _PreviewVideo.Stop();
                _PreviewVideo.Close();
                _PreviewVideo = null;
            }
        }

        protected override void SetThumbnailImage()
        {
            PreviewThumbnail.Source = DefaultThumbnail;
        }

        /// <summary>
        /// Loops the clip: Stop rewinds to the start and Play resumes. It does nothing when no
        /// default video name is set.
        /// </summary>
        private void OnPreviewMediaEnded(object? sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(DefaultVideoFileName))
            {
                return;
            }

            if (_PreviewVideo != null)
            {
                _PreviewVideo.Stop();
                _PreviewVideo.Play();
            }
        }

        #endregion
    }
}
