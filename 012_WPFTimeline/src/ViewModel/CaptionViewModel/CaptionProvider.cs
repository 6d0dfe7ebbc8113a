/*
 * Keeps captions grouped by the id of the media that owns them and answers lookups by media,
 * caption id and time. AddCaption, AddCaptions and RemoveCaption raise CaptionsAddedOrRemoved
 * unless suppressed, while ResetAll clears silently. Time queries walk the root host's tracks,
 * recursing into groups, and choose the last visible media that has captions. They then find the
 * caption covering that time within that media. A caption's duration is the gap to the next
 * caption's start frame, or to the parent media's end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using InteropDependencies;
using SharedManagedTypes;

namespace WPFTimeline.ViewModel.CaptionViewModel;

public class CaptionProvider : ICaptionProvider
{
    private readonly IMediaProvider _mediaProvider;
    private readonly IMediaTimeCalculationService _mediaTimeCalculationService;
    private readonly IProjectRatesProvider _projectRatesProvider;

    public CaptionProvider(IMediaProvider mediaProvider, IMediaTimeCalculationService mediaTimeCalculationService, IProjectRatesProvider projectRatesProvider)
    {
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        _mediaProvider = mediaProvider;
        _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
        CaptionDictionary = new Dictionary<ObjectId, ObservableCollection<CaptionViewModel>>();
    }

    /// <summary>
    /// Keys are created only in AddCaption, which fills them at once, and RemoveCaption drops a key
    /// when it empties, so an empty dictionary means there are no captions.
    /// </summary>
    private Dictionary<ObjectId, ObservableCollection<CaptionViewModel>> CaptionDictionary { get; set; }

    public bool HasVisibleCaptionsOnTimeline => CaptionDictionary.Any(key => key.Value.Any(captionVM => !captionVM.ParentCaptionMedia.IsInvisible &&
                                                                                                        captionVM.ParentCaptionMedia.MediaTimeDetails.VisibleDuration > 0L));

    public void ResetAll()
    {
        CaptionDictionary.Clear();
    }

    public void AddCaption(CaptionViewModel captionVM, bool suppressEvent = false)
    {
        // The key is ParentCaptionMedia.MediaId, so the parent media must be set before the
        // caption is added.
        if (!CaptionDictionary.ContainsKey(captionVM.ParentCaptionMedia.MediaId))
        {
            CaptionDictionary.Add(captionVM.ParentCaptionMedia.MediaId, new ObservableCollection<CaptionViewModel>());
        }

        CaptionDictionary[captionVM.ParentCaptionMedia.MediaId].Add(captionVM);

        if (!suppressEvent)
        {
            OnCaptionsAddedOrRemoved(new KeyframeCollectionChangedEventArgs
            {
                MediaId = captionVM.ParentCaptionMedia.MediaId,
                AffectedKeyframes = new List<ObjectId> { captionVM.CaptionId }
            });
        }
    }

    public void AddCaptions(List<CaptionViewModel> captionList)
    {
        // Holds the last caption's media id, which is the only id the batch event reports; an
        // empty list still raises the event, with id 0.
        ObjectId id = 0;
        foreach (var caption in captionList)
        {
            AddCaption(caption, true);
            id = caption.ParentCaptionMedia.MediaId;
        }

        OnCaptionsAddedOrRemoved(new KeyframeCollectionChangedEventArgs
        {
             MediaId = id,
             AffectedKeyframes = captionList.Select(caption => caption.CaptionId)
        });
    }

    public void RemoveCaption(ObjectId mediaId, ObjectId captionId, bool suppressEvent = false)
    {
        // The indexer throws KeyNotFoundException for a media without captions; an unknown
        // captionId yields null, nothing is removed, and the event still fires.
        var captionVM = CaptionDictionary[mediaId].FirstOrDefault(x => x.CaptionId == captionId);
        CaptionDictionary[mediaId].Remove(captionVM);
        if (!CaptionDictionary[mediaId].Any())
        {
            CaptionDictionary.Remove(mediaId);
        }

        if (!suppressEvent)
        {
            OnCaptionsAddedOrRemoved(new KeyframeCollectionChangedEventArgs
            {
                MediaId = mediaId,
                AffectedKeyframes = new List<ObjectId> { captionId }
            });
        }
    }

    public ObservableCollection<CaptionViewModel> CaptionList(ObjectId mediaId)
    {
        // The empty collection returned for an unknown media is not stored, so adding to it
        // registers nothing.
        if (!CaptionDictionary.ContainsKey(mediaId))
        {
            return new ObservableCollection<CaptionViewModel>();
        }

        return CaptionDictionary[mediaId];
    }

    public virtual CaptionViewModel CaptionFromId(ObjectId mediaId, ObjectId captionId)
    {
        // Throws KeyNotFoundException for a media without captions; returns null when no caption
        // has captionId.
        return CaptionDictionary[mediaId].FirstOrDefault(x => x.CaptionId == captionId);
    }

    public CaptionViewModel CaptionAtTime(MediaViewModelBase media, long globalTime)
    {
        // Uses the media's own CaptionList, sorted so that each caption's span ends where the next
        // one starts.
        List<CaptionViewModel> orderedCaptions = media.CaptionList.OrderBy(caption => caption.StartTime).ToList();
        long tickOffset = _mediaTimeCalculationService.GlobalStartTimeOfMedia(media, false);
        long mediaTime = globalTime - tickOffset;
        for (int i = 0; i < orderedCaptions.Count; i++)
        {
            if (orderedCaptions[i].StartTime <= mediaTime)
            {
                // Example: captions start at 0, 100 and 250 in a media with Duration 400 that
                // starts globally at 1000. Global 1120 gives 120; caption 0 fails because 120 is
                // not below 100, and caption 100 matches because 120 < 250. Global 1400 gives 400,
                // which only the last caption accepts, because its end at Duration is inclusive. A
                // time before the first start returns null.
                long nextCaptionTick = i + 1 < orderedCaptions.Count ? orderedCaptions[i + 1].StartTime : media.MediaTimeDetails.Duration;
                if (mediaTime < nextCaptionTick ||
                    (i == orderedCaptions.Count - 1 && mediaTime <= nextCaptionTick))
                {
                    return orderedCaptions[i];
                }
            }
        }

        return null;
    }

    private IEnumerable<IMediaViewModel> MediaAtTimeOrderedByTrackIndexRelativeToRoot(long time)
    {
        IMediaHost root = _mediaProvider.GetTimelineMediaHost();
        if (root == null || !root.Tracks.Any())
        {
            // Returning null rather than an empty sequence signals that there is no root host or
            // no tracks.
            return null;
        }

        return MediaAtTimeOrderedByTrackIndexRelativeToRoot(root.Tracks.OrderBy(x => x.TrackIndex), time);
    }

    private IEnumerable<IMediaViewModel> MediaAtTimeOrderedByTrackIndexRelativeToRoot(IEnumerable<ITrackViewModel> trackList, long time)
    {
        List<IMediaViewModel> mediaList = new List<IMediaViewModel>();
        foreach (ITrackViewModel track in trackList)
        {
            // Each track converts the global time into its parent mixer's time; the recursion
            // passes on the global time, so nested tracks convert from it too.
            long localTime = _mediaTimeCalculationService.GlobalTimeToMixerTime(time, track.ParentMixerId);

            IMediaViewModel media = _mediaTimeCalculationService.MediaAtTime(track.TrackId, localTime);
            if (media != null)
            {
                mediaList.Add(media);

                // A group's own media comes before what its inner tracks hold, giving a
                // depth-first order sorted by TrackIndex at each level.
                if (media is GroupViewModel group && group.MediaHostViewModel.Tracks.Any())
                {
                    mediaList.AddRange(MediaAtTimeOrderedByTrackIndexRelativeToRoot(group.MediaHostViewModel.Tracks.OrderBy(x => x.TrackIndex), time));
                }
            }
        }

        return mediaList;
    }

    public CaptionViewModel TopMostCaptionAtTime(long time)
    {
        // No captions on timeline so no need to search
        if (CaptionDictionary.Count == 0)
        {
            return null;
        }

        IEnumerable<IMediaViewModel> mediaAtTime = MediaAtTimeOrderedByTrackIndexRelativeToRoot(time);
        if (mediaAtTime == null)
        {
            return null;
        }

        // The last match in that depth-first order wins; it needs a dictionary entry, HasCaptions
        // and visibility.
        IMediaViewModel selectedMedia = mediaAtTime.LastOrDefault(media => CaptionDictionary.ContainsKey(media.MediaId) &&
                                                                  media.HasCaptions &&
                                                                  !media.IsInvisible);
        if (selectedMedia == null)
        {
            return null;
        }

        return CaptionAtTime(selectedMedia as MediaViewModel.MediaViewModel, time);
    }

    public long CaptionDuration(CaptionViewModel captionVM)
    {
        CaptionViewModel nextCaption = CaptionList(captionVM.ParentCaptionMedia.MediaId).Where(caption =>  caption.StartFrame > captionVM.StartFrame)
                                             .OrderBy(caption => caption.StartFrame)
                                             .FirstOrDefault();

        // Negative start frames count from 0.
        long startFrame = captionVM.StartFrame > 0 ? captionVM.StartFrame : 0;

        MediaViewModel.MediaViewModel parentMedia = captionVM.ParentCaptionMedia;
        // The next start frame is converted to time units before it is compared with the duration.
        if (nextCaption == null || TimeHelper.FrameToTimeUnits(nextCaption.StartFrame, _projectRatesProvider.DurationPerFrame) > parentMedia.MediaTimeDetails.Duration)
        {
            // With no next caption, or a next caption starting past the media's end, the caption
            // runs to Duration.
            return parentMedia.MediaTimeDetails.Duration - TimeHelper.FrameToTimeUnits(startFrame, _projectRatesProvider.DurationPerFrame);
        }

        // Otherwise the frame gap is converted once; start frames 30 and 75 give
        // FrameToTimeUnits(45).
        return TimeHelper.FrameToTimeUnits(nextCaption.StartFrame - startFrame, _projectRatesProvider.DurationPerFrame);
    }

    public event EventHandler<KeyframeCollectionChangedEventArgs> CaptionsAddedOrRemoved;

    protected virtual void OnCaptionsAddedOrRemoved(KeyframeCollectionChangedEventArgs e)
    {
        CaptionsAddedOrRemoved?.Invoke(this, e);
    }
}
