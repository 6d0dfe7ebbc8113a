/*
 * Adapts an IMediaViewModel to IMediaMetadata by forwarding each member to it when called, with
 * nothing cached. Identifiers and selection come from the view model itself. The four time values
 * are read from its MediaTimeDetails on every access, so they follow later changes there.
 */
using InteropDependencies;
using System;
using System.Windows;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.ViewModelBase
{
	public class MediaMetadataDelegator : IMediaMetadata
	{
		private readonly IMediaViewModel _mediaViewModel;

		public MediaMetadataDelegator(IMediaViewModel mediaViewModel)
		{
			_mediaViewModel = mediaViewModel ?? throw new ArgumentNullException(nameof(mediaViewModel));
		}

		public ObjectId MediaId => _mediaViewModel.MediaId;

		public ObjectId TrackId => _mediaViewModel.TrackId;

		public long Duration => _mediaViewModel.MediaTimeDetails.Duration;

		public long GlobalStartTime => _mediaViewModel.MediaTimeDetails.GlobalStartTime;

		public long VisibleStartTime => _mediaViewModel.MediaTimeDetails.VisibleStartTime;

		public long VisibleEndOffset => _mediaViewModel.MediaTimeDetails.VisibleEndOffset;

		public bool IsMediaEndInVisibleRange()
		{
			return _mediaViewModel.IsMediaEndInVisibleRange();
		}

		public bool IsSelected => _mediaViewModel.IsSelected;

		/// <summary>
		/// Passes both flags unchanged to the view model, which applies the selection.
		/// </summary>
		public void SetIsSelected(bool isSelected, bool multiSelect)
		{
			_mediaViewModel.SetIsSelected(isSelected, multiSelect);
		}
	}
}
