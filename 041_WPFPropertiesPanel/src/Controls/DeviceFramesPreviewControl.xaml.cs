/*
 * Plays a looping preview clip inside a MediaElement that is created on first use and placed into
 * the PreviewVideoContainer from the XAML. When the control loads, a dispatched action builds the
 * element, hooks its end event, and plays then pauses it so the media is opened but not running.
 * The base class drives the overrides: ShowPreviewVideo starts playback, and CleanUpAndHidePreview
 * unhooks the end event, stops and rewinds. Changing the preview video name rebuilds the source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Controls;

namespace WPFPropertiesPanel.Controls
{
	public partial class DeviceFramesPreviewControl : HoverPreviewControlBase
	{
		public DeviceFramesPreviewControl() : base(0.0)
		{
			InitializeComponent();
			Loaded += OnLoaded;
		}

		/// <summary>
		/// The two parts are joined with no separator, so MediaFolder must end with one. For
		/// example, "folder\" and "clip.mp4" give "folder\clip.mp4". The result is empty if either
		/// part is empty.
		/// </summary>
		private string ControlPreviewVideoPath
		{
			get
			{
				if (!string.IsNullOrEmpty(MediaFolder) && !string.IsNullOrEmpty(ControlPreviewVideo))
				{
					return MediaFolder + ControlPreviewVideo;
				}
				return string.Empty;
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// BeginInvoke queues this work on the dispatcher, so it runs after the Loaded handler
			// has returned.
			Dispatcher.BeginInvoke(new Action(() =>
			{
				UpdateControlPreview();
				_PreviewVideo.MediaEnded += OnPreviewMediaEnded;
				_PreviewVideo.ScrubbingEnabled = true;
				_PreviewVideo.Play();
				_PreviewVideo.Pause();
			}));
		}

		protected override void ShowPreviewVideo()
		{
			_PreviewVideo.Play();
		}

		protected override void CleanUpAndHidePreview()
		{
			if (_PreviewVideo != null)
			{
				_PreviewVideo.MediaEnded -= OnPreviewMediaEnded;
				_PreviewVideo.Stop();
				_PreviewVideo.Position = TimeSpan.Zero;
			}
		}

		protected override void SetThumbnailImage()
		{
		}

		protected override void OnControlPreviewVideoPropertyChanged()
		{
			UpdateControlPreview();
		}

		private void UpdateControlPreview()
		{
			if (_PreviewVideo == null)
			{
				// Manual LoadedBehavior means playback changes only through explicit Play, Pause
				// and Stop calls.
				_PreviewVideo = new MediaElement
				{
					LoadedBehavior = MediaState.Manual,
					UnloadedBehavior = MediaState.Stop
				};
			}
			if (!string.IsNullOrEmpty(ControlPreviewVideoPath))
			{
				// The Uri(string) constructor rejects relative strings, so the combined path must
				// be absolute.
				_PreviewVideo.Source = new Uri(ControlPreviewVideoPath);
				PreviewVideoContainer.Child = _PreviewVideo;
			}
		}

		void OnPreviewMediaEnded(object sender, RoutedEventArgs e)
		{
			// With no video name set, the clip is not restarted and stays ended.
			if (string.IsNullOrEmpty(ControlPreviewVideo))
			{
				return;
			}
			if (_PreviewVideo != null)
			{
				_PreviewVideo.Stop();
				_PreviewVideo.Play();
			}
		}

		private MediaElement _PreviewVideo;
	}
}
