using System;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TrackViewModel;
using SharedManagedTypes;

namespace WPFTimeline.AttachedBehaviors
{
	/// <summary>
	/// This class calculate the target of a drag operation
	/// </summary>
	public class MediaMoverTargetCalculator : IMediaMoverTargetCalculator
	{
		/*
		 * A media will have certain properties at creation/initialization:
		 *	1. a specific start time on a track
		 *	2. a specific duration
		 *	3. a track
		 * 
		 * The goal of a drag is to fit the media at the target location.
		 * 
		 * The target information is calculated as follow:
		 * 1. Obtain the target that determines the drag execution. This is based
		 * on the mouse position at the end of the move.
		 * 2. calculate the parameters from the target:
		 * 	a. TrackTarget: determine a media host and a track id where to fit the media.
		 * 	b. MediaTarget: determine the left or right edge of the media.
		 * 
		 * Here we don't take into account the effect of snapping.
		 */
		#region Private Members
		private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
		/// <summary>
		/// The rate supplies the duration of one frame, which turns trim-edge frame counts into
		/// time units.
		/// </summary>
		private readonly IProjectRatesProvider _projectRatesProvider;
		/// <summary>
		/// Trim zones cover 15 frames at most, and never more than 30% of the clip. For example, a
		/// 30-frame clip gets a 9-frame zone, while a 100-frame clip gets 15 frames.
		/// </summary>
		private const long TrimEdgeFrames = 15;
		private const double TrimEdgeMaxPortion = 0.3;
		#endregion
		
		#region Constructor
		public MediaMoverTargetCalculator(IMediaTimeCalculationService mediaTimeCalculationService,
			IProjectRatesProvider projectRatesProvider)
		{
			_mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
			_projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
		}
		#endregion

		/// <summary>
		/// The target time is converted to the host mixer's time before any clip comparison,
		/// because clip start times are compared in that time.
		/// </summary>
		public UnderMouseTargetInfo GetTargetInfo(UnderMouseTargetInfoRetrievalDetails retrievalDetails, IMediaHost activeMediaHost,
			long globalTimeOfTarget, double targetOffset)
		{
			UnderMouseTargetInfo targetInfo = new UnderMouseTargetInfo();
			targetInfo.MediaHostUnderTarget = activeMediaHost;

			long mixerTimeOfTarget = GlobalTimeInMixerTime(targetInfo.MediaHostUnderTarget.MixerId, globalTimeOfTarget);

			// The track must be resolved first, since the position lookup filters clips by
			// TrackIdUnderTarget.
			GetTrackTargetInfo(targetInfo, targetOffset);

			if (retrievalDetails.HasFlag(UnderMouseTargetInfoRetrievalDetails.RetrieveMediaUnderTarget))
				GetMediaUnderTargetInfo(targetInfo, mixerTimeOfTarget);
			
			if (retrievalDetails.HasFlag(UnderMouseTargetInfoRetrievalDetails.RetrieveMediaPosition))
				GetMediaPositionInfo(targetInfo, mixerTimeOfTarget);

			return targetInfo;
		}

		private static long GetTrimEdgeLengthFrames(IMediaViewModel media)
		{
			// The cast to long truncates toward zero, so very short clips get a zone of zero and
			// can never resolve to Left or Right.
			long trimEdgeFramesMaxLength = checked((long) (media.MediaTimeDetails.DurationInFrames * TrimEdgeMaxPortion));
			return trimEdgeFramesMaxLength >= TrimEdgeFrames ? TrimEdgeFrames : trimEdgeFramesMaxLength;
		}
		
		private void GetTrackTargetInfo(UnderMouseTargetInfo targetInfo, double targetOffset)
		{
			var trackInfoDictionary = targetInfo.MediaHostUnderTarget.TrackInfoDictionary;
			targetInfo.IsAboveTracks = TrackProvider.IsOffsetAboveTracks(targetOffset, trackInfoDictionary);
			var closestTrackInfo = TrackProvider.ClosestTrackAtOffset(targetOffset, trackInfoDictionary);
			targetInfo.TrackIdUnderTarget = closestTrackInfo;
			targetInfo.OffsetFromBottomOfMediaHost = targetOffset;
		}

		private long GlobalTimeInMixerTime(ObjectId MixerId, long globalTimeOfTarget)
		{
			return _mediaTimeCalculationService.GlobalTimeToMixerTime(globalTimeOfTarget, MixerId);
		}

		private void GetMediaPositionInfo(UnderMouseTargetInfo targetInfo, long mixerTimeOfTarget)
		{
			targetInfo.DragPositionUnderTarget = DragPosition.None;
			// Clips cover a half-open span: the start is inside, the end is not. When several
			// clips on the track match, the last one wins, and with none the result stays None.
			foreach (var media in targetInfo.MediaHostUnderTarget.MediaList
				.OfType<IMediaViewModel>()
				.Where(media => media.MediaTimeDetails.StartTimeOnTrack <= mixerTimeOfTarget
				&& checked(media.MediaTimeDetails.StartTimeOnTrack + media.MediaTimeDetails.Duration) > mixerTimeOfTarget
				&& media.TrackId == targetInfo.TrackIdUnderTarget))
			{
				var trimEdgeDuration = TimeHelper.FrameToTimeUnits(GetTrimEdgeLengthFrames(media), _projectRatesProvider.DurationPerFrame);
				checked
				{
					// The left zone is tested first, so when the two zones overlap a point near
					// both edges resolves to Left.
					if (mixerTimeOfTarget - media.MediaTimeDetails.StartTimeOnTrack < trimEdgeDuration)
					{
						// We are near left edge
						targetInfo.DragPositionUnderTarget = DragPosition.Left;
					}
					else if (media.MediaTimeDetails.StartTimeOnTrack + media.MediaTimeDetails.Duration - mixerTimeOfTarget < trimEdgeDuration)
					{
						// We are near right edge
						targetInfo.DragPositionUnderTarget = DragPosition.Right;
					}
					else
					{
						targetInfo.DragPositionUnderTarget = DragPosition.Middle;
					}
				}
			}
		}

		private void GetMediaUnderTargetInfo(UnderMouseTargetInfo targetInfo, long mixerTimeOfTarget)
		{
			// Clips are taken in TrackIndex order, and the first whose vertical band contains the
			// offset wins. This is a band test and is not limited to TrackIdUnderTarget.
			var mediaCollection = (from media in targetInfo.MediaHostUnderTarget.MediaList
				where
					media.MediaTimeDetails.StartTimeOnTrack <= mixerTimeOfTarget &&
					checked(media.MediaTimeDetails.StartTimeOnTrack + media.MediaTimeDetails.Duration) > mixerTimeOfTarget
				orderby media.TrackIndex
				select media).ToList();
			targetInfo.MediaUnderTarget = null;
			var trackInfoCollection = targetInfo.MediaHostUnderTarget.TrackInfoDictionary;
			foreach (var media in mediaCollection)
			{
				// The indexer throws when a clip's TrackId has no entry in the dictionary.
				var mediaTrackInfo = trackInfoCollection[media.TrackId];
				// The band runs from the track's bottom offset up to that offset plus the clip's
				// total height, including the lower bound and excluding the upper one.
				var trackInfoBottomY = mediaTrackInfo.OffsetFromBottom + media.TotalHeight;
				// determine whether this media falls directly under the target offset
				if (targetInfo.OffsetFromBottomOfMediaHost >= mediaTrackInfo.OffsetFromBottom &&
					targetInfo.OffsetFromBottomOfMediaHost < trackInfoBottomY)
				{
					targetInfo.MediaUnderTarget = media;
					break;
				}
			}
		}
	}
}
