/*
 * Decides which choices to offer when timeline media is replaced, and carries out the chosen
 * replacement. ShowReplaceOptions only raises ShowReplaceMediaOptionsRequested with flags derived
 * from the items, leaving the choice to a subscriber. ReplaceWithOption then forwards the replaced
 * item's id, the replacement ids and the chosen option to the timeline.
 */
using System;
using System.Linq;
using InteropDependencies;
using ReplaceMediaOptions = InteropDependencies.ReplaceMediaOptions;
using InteropDependencies.Media;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Media;

public class MediaReplacer : IMediaReplacer
{
    private readonly ITimeline _timelineGate;
    private const string _tscshadervidExt = ".tscshadervid";
    
    public event EventHandler<ReplaceMediaOptionsEventArgs> ShowReplaceMediaOptionsRequested;

    public MediaReplacer(ITimeline timelineGate)
    {
        _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
    }

    public void ShowReplaceOptions(IMediaViewModel mediaToReplace, System.Collections.Generic.IEnumerable<IMediaViewModel> replacementMedia)
    {
        var durations = replacementMedia.Select(media => media.MediaTimeDetails.Duration);
        // An empty replacementMedia makes this true, because All on an empty sequence returns
        // true, and that turns off both trim and extend.
        bool allTps = replacementMedia.All(m =>
            m.MediaType == MediaTypes.TSCPS || m.MediaType == MediaTypes.SimpleMediaGroup ||
            m.FileName.EndsWith(_tscshadervidExt));
        bool allIndexable = !allTps &&
                            replacementMedia.All(m => m.MediaType != MediaTypes.Image && m.MediaType != MediaTypes.Callout);
        bool containsTransition = replacementMedia.Any(m => m.MediaType == MediaTypes.TransitionMedia);

        // Example: with a replaced duration of 100 and replacement video durations of 100 and 80,
        // trim is on because 80 differs, and extend is off because no duration exceeds 100.
        bool enableTrim = !allTps && allIndexable && !containsTransition && durations.Any(duration => duration != mediaToReplace.MediaTimeDetails.Duration);
        bool enableExtend = !allTps && !containsTransition && durations.Any(duration => duration > mediaToReplace.MediaTimeDetails.Duration);

        ReplaceMediaOptionsEventArgs replaceMediaOptionsEventArgs = new(enableTrim, enableExtend, allTps);
           
        ShowReplaceMediaOptionsRequested?.Invoke(this, replaceMediaOptionsEventArgs);
    }

    public void ReplaceWithOption(IMediaViewModel mediaToReplace, System.Collections.Generic.IEnumerable<IMediaViewModel> replacementMedia, ReplaceMediaOptions replaceMediaOption)
    {
        if(replacementMedia.Any())
        {
            // Ids are ordered by TrackIndex. The query is deferred, so the sort runs only when the
            // timeline enumerates it.
            var mediaIds = replacementMedia.OrderBy(media => media.TrackIndex).Select(media => media.MediaId);
            _timelineGate.ReplaceMediaOnTimeline(mediaToReplace.MediaId, mediaIds, replaceMediaOption);
        }
    }
}
