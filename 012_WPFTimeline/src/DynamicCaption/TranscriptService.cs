/*
 * Serves transcript data to the timeline. It reads transcripts from the cache, builds the short
 * text shown when words are not drawn one by one, decides from the zoom level whether detailed
 * words are shown, and inserts words at a clicked position. It also pushes word selection changes
 * into the cached word objects and tells the matching media view model when its transcript
 * changes. Both event subscriptions are made in the constructor; the selection gate is used only
 * for that and is not kept.
 */
using System;
using System.Linq;
using InteropDependencies;
using InteropDependencies.DynamicCaption;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registry;
using InteropDependencies.Timeline;
using NeverTranslateNS;
using SharedManagedTypes;
using WPFCommonFiles.DynamicCaption;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.DynamicCaption;

public class TranscriptService : ITranscriptService
{
    private const float _pixelsPerFrameDetailedViewThreshold = 1.5f; // Arbitrarily decided; this is the ppf at which we start to have a difference from summary view

    /// <summary>
    /// This is to keep this from trying to show absurdly long combined words in the generic view.
    /// </summary>
    private const int _maxTranscriptWordsForGenericView = 10;
    private readonly ITranscriptCache _transcriptCache;
    private readonly IDynamicCaptionGate _dynamicCaptionGate;
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IMediaProvider _mediaProvider;

    public TranscriptService(ITranscriptCache transcriptCache, ISelectionGate selectionGate, IDynamicCaptionGate dynamicCaptionGate,
        IPixelsPerFrameProvider pixelsPerFrameProvider, IMediaProvider mediaProvider)
    {
        _transcriptCache = transcriptCache ?? throw new ArgumentNullException(nameof(transcriptCache));
        _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        if (selectionGate == null)
        {
            throw new ArgumentNullException(nameof(selectionGate));
        }
        selectionGate.TranscriptWordSelectionChanged += OnTranscriptWordSelectionChanged;
        _transcriptCache.TranscriptChanged += OnTranscriptChanged;
    }

    private void OnTranscriptChanged(object? sender, TranscriptChangedEventArgs e)
    {
        // A media id with no matching media is ignored through the null-conditional call.
        _mediaProvider.MediaFromId(e.MediaId)?.TranscriptChanged();
    }

    private void OnTranscriptWordSelectionChanged(object? sender, TranscriptWordSelectionChangedEventArgs e)
    {
        // Set selected to true on any selected transcript words
        foreach (var transcriptWordSelection in e.SelectedTranscriptWords)
        {
            // Because this uses get-or-create, a media without a transcript gets an empty one
            // created here. A word id that is not found is skipped.
            var selectedWord = _transcriptCache.GetOrCreateTranscriptForMediaID(transcriptWordSelection.MediaId).Words.FirstOrDefault(w => w.Id == transcriptWordSelection.TranscriptWordId);
            if (selectedWord != null)
            {
                selectedWord.IsSelected = true;
            }
        }

        // Unset selected from any deselected transcript words
        foreach (var transcriptWordSelection in e.DeselectedTranscriptWords)
        {
            // Deselection runs after selection, so a word listed in both ends up not selected.
            var deselectedWord = _transcriptCache.GetOrCreateTranscriptForMediaID(transcriptWordSelection.MediaId).Words.FirstOrDefault(w => w.Id == transcriptWordSelection.TranscriptWordId);
            if (deselectedWord != null)
            {
                deselectedWord.IsSelected = false;
            }
        }
    }

    public Transcript GetTranscriptForMediaID(ObjectId mediaId) => _transcriptCache.GetOrCreateTranscriptForMediaID(mediaId);

    public bool IsDetailedWordDisplayActive()
    {
        // The comparison is strict, so at exactly 1.5 pixels per frame the summary view is still
        // used.
        return _pixelsPerFrameProvider.PixelsPerFrame > _pixelsPerFrameDetailedViewThreshold;
    }

    /// <summary>
    /// This goes through the get-or-create lookup, so asking the question can add an empty
    /// transcript to the cache.
    /// </summary>
    public bool HasTranscriptWithWords(ObjectId mediaId) => GetTranscriptForMediaID(mediaId).Words.Any();

    public string GenericWordDisplay(ObjectId mediaId)
    {
        var transcript = GetTranscriptForMediaID(mediaId);
        string summaryTranscriptText = string.Empty;
        int wordsOutput = 0;
        for (int i = 0; i < transcript.Words.Count; ++i)
        {
            // The limit check runs at the top of each pass. With 12 real words, the first 10 are
            // written, and the 11th pass adds the ellipsis and stops. With exactly 10 words and
            // nothing after them, no ellipsis appears; any further entry, even a gap token,
            // triggers it.
            if (wordsOutput == _maxTranscriptWordsForGenericView)
            {
                summaryTranscriptText += Resources.IDS_Ellipses + " ".NeverTranslate();
                break;
            }

            var word = transcript.Words[i];
            // Gap tokens and blank words are skipped and do not count toward the limit.
            if (!word.IsGapToken && !string.IsNullOrWhiteSpace(word.Text))
            {
                summaryTranscriptText += word.Text + " ".NeverTranslate();
                ++wordsOutput;
            }
        }

        // The flag text is appended in every case, even when no words were written.
        summaryTranscriptText += Resources.IDS_GenericWordFlagText;

        return summaryTranscriptText;
    }

    /// <summary>
    /// Converts a media-relative pixel offset to frames, then to time units using the project's
    /// duration per frame. The conversion always runs, but the word is added only when the media
    /// has a transcript.
    /// </summary>
    public void AddWordToMedia(double horizontalPosition, IMediaViewModel mediaViewModel)
    {
        // Unconvert horizontal offset to parametric frame
        long relative = _pixelsPerFrameProvider.PixelsToFrames(horizontalPosition);

        // Convert to time units
        long relativeTime = TimeHelper.FrameToTimeUnits(relative, mediaViewModel.ProjectRatesProvider.DurationPerFrame);

        // Add the new word
        if (mediaViewModel.HasTranscript)
        {
            _dynamicCaptionGate.AddWordToMedia(relativeTime, mediaViewModel.MediaId);
        }
    }
}
