/*
 * Decides when a media item that is dragged over another media item should replace it on drop.
 * During a drag, UpdateReplaceMediaDropZones receives the current under-mouse info. A new target
 * qualifies when it accepts replacement, is editable and not selected, the drag is in the Shift
 * position, and the selected media share one distinct start time. A qualifying target is then
 * marked as a replace drop zone and a 0.67 s timer starts; when it ticks, the target is flagged to
 * replace on drop. A position that fails any of these checks resets the flags. FinishReplaceMedia
 * performs the replacement only if that flag was set, then resets.
 */
using System;
using System.Linq;
using InteropDependencies.Timeline;
using WPFSharedFiles;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
	public class ReplaceMediaResolver : IReplaceMediaResolver
	{
		private readonly ITimerWrapper _timerWrapper;
		private readonly IMediaProvider _mediaProvider;
		private IMediaViewModel _lastMediaUnderMouse;
		/// <summary>
		/// The hover time over a qualifying target before replace-on-drop is armed.
		/// </summary>
		private readonly TimeSpan _replaceMediaInterval = TimeSpan.FromSeconds(0.67);

		public ReplaceMediaResolver(ITimerWrapperFactory timerWrapperFactory, IMediaProvider mediaProvider)
		{
			_mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
			if (timerWrapperFactory == null)
			{
				throw new ArgumentNullException(nameof(timerWrapperFactory));
			}
			_timerWrapper = timerWrapperFactory.Create(_replaceMediaInterval);
			_timerWrapper.Tick += _replaceMediaTimer_Tick;
		}

		private void _replaceMediaTimer_Tick(object sender, EventArgs e)
		{
			if (_lastMediaUnderMouse != null)
			{
				// Stopping the timer makes the tick arm the target only once per hover.
				_timerWrapper.StopTimer();
				_lastMediaUnderMouse.WillReplaceOnDrop = true;
			}
		}

		public void UpdateReplaceMediaDropZones(UnderMouseTargetInfo underMouseInfoCache)
		{
			var mediaChanged = _lastMediaUnderMouse != underMouseInfoCache.MediaUnderTarget;
			var canAcceptReplacementMediaDrop = underMouseInfoCache.MediaUnderTarget != null && underMouseInfoCache.MediaUnderTarget.CanAcceptReplacementMediaDrop;
			var dragShiftKeyPressed = underMouseInfoCache.MediaUnderTarget != null && underMouseInfoCache.DragPositionUnderTarget == DragPosition.Shift;
			var mediaIsEditable = underMouseInfoCache.MediaUnderTarget != null && !underMouseInfoCache.MediaUnderTarget.IsNotEditable;
			// Counts distinct StartTimeWithOffset values among the selected media, so two selected
			// items with the same start count as one and pass.
			var onlyOneOriginalSelectedMediaToReplace = _mediaProvider.SelectedMedia().Select(x => x.MediaTimeDetails.StartTimeWithOffset).Distinct().Count() == 1;
			var mediaUnderMouseSpan = underMouseInfoCache.MediaUnderTarget != null && underMouseInfoCache.MediaUnderTarget.IsSelected;
			// Any failing check resets the state, whether or not the target changed.
			var dropMediaAreaOverMediaSpan = underMouseInfoCache.MediaUnderTarget == null || !canAcceptReplacementMediaDrop || !dragShiftKeyPressed || !mediaIsEditable || mediaUnderMouseSpan;
			if (dropMediaAreaOverMediaSpan)
			{
				Reset();
			}

			else if (canAcceptReplacementMediaDrop && (mediaChanged && dragShiftKeyPressed && onlyOneOriginalSelectedMediaToReplace))
			{
				// The previous target's flags are cleared before switching. When the same
				// qualifying target is still under the mouse, neither branch runs and its timer
				// keeps going.
				Reset();
				_lastMediaUnderMouse = underMouseInfoCache.MediaUnderTarget;
				_lastMediaUnderMouse.HasMediaDragOverReplaceDropZone = onlyOneOriginalSelectedMediaToReplace;
				_timerWrapper.StartTimer();
			}
		}

		private void Reset()
		{
			_timerWrapper.StopTimer();
			if (_lastMediaUnderMouse != null)
			{
				_lastMediaUnderMouse.WillReplaceOnDrop = false;
				_lastMediaUnderMouse.HasMediaDragOverReplaceDropZone = false;
				_lastMediaUnderMouse = null;
			}
		}

		public void FinishReplaceMedia()
		{
			if (_lastMediaUnderMouse != null && _lastMediaUnderMouse.WillReplaceOnDrop)
			{
				_lastMediaUnderMouse.ReplaceMediaWithMedia();
			}
			// Reset runs after every finish, so the next drag starts without a target or a running
			// timer.
			Reset();
		}

	}
}
