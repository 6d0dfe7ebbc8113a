/*
 * Keeps one Transcript per media ID and keeps its word view models in step with the word changes
 * the track reports. The constructor subscribes to the track's DynamicCaptionWordsUpdated event.
 * Each update fetches or creates the media's transcript and updates matching view models in place
 * when all changed words share one Id. It then adds view models for the remaining added words,
 * removes those for the remaining removed words, sorts by keyframe time and raises
 * TranscriptChanged. The lock guards only the dictionary, and the Words collections are changed
 * outside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using InteropDependencies;
using InteropDependencies.DynamicCaption;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Timeline.Tracks;
using WPFCommonControls;
using WPFCommonFiles.Collections;
using Prism.Events;

namespace WPFCommonFiles.DynamicCaption;

public class TranscriptCache : ITranscriptCache
{
    public event EventHandler<TranscriptChangedEventArgs>? TranscriptChanged;

    private readonly object _dataLock = new();
    /// <summary>
    /// Map from media ID to its transcript; each read or write of it happens under _dataLock.
    /// </summary>
    private Dictionary<ObjectId, Transcript> _transcriptCache { get; set; } = [];
    private readonly ITrack _trackGate;
    private readonly ITranscriptFactory _transcriptFactory;
    private readonly IEventAggregator _eventAggregator;

    public TranscriptCache(ITrack trackGate, ITranscriptFactory transcriptFactory, IEventAggregator eventAggregator)
    {
        _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
        _transcriptFactory = transcriptFactory ?? throw new ArgumentNullException(nameof(transcriptFactory));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

        _trackGate.DynamicCaptionWordsUpdated += OnDynamicCaptionWordsUpdated;
    }

    /// <summary>
    /// Clears every cached transcript and then publishes TranscriptCacheClearedEvent outside the
    /// lock. Transcripts handed out earlier are no longer found by later updates, which create
    /// fresh ones.
    /// </summary>
    public void Reset()
    {
        lock (_dataLock)
        {
            _transcriptCache.Clear();
        }
        _eventAggregator.GetEvent<TranscriptCacheClearedEvent>().Publish();
    }

    /// <summary>
    /// Creates the transcript through the factory on the first request for an ID, so later calls
    /// get the same instance until Reset.
    /// </summary>
    public Transcript GetOrCreateTranscriptForMediaID(ObjectId mediaId)
    {
        lock (_dataLock)
        {
            if (!_transcriptCache.ContainsKey(mediaId))
            {
                var transcript = _transcriptFactory.CreateTranscript(mediaId);
                _transcriptCache.Add(mediaId, transcript);
            }
            return _transcriptCache[mediaId];
        }
    }

    /// <summary>
    /// True only when both lists are non-empty and every word in them has the same Id as the first
    /// added word; this is the case handled as an in-place update.
    /// </summary>
    private bool ShouldUpdateExistingWords(List<DynamicCaptionWord> addedWords, List<DynamicCaptionWord> removedWords)
    {
        if (!addedWords.Any() || !removedWords.Any())
        {
            return false;
        }

        var words = addedWords.Concat(removedWords);
        return words.All(w => w.Id == words.First().Id);
    }

    /// <summary>
    /// Picks the added word an existing view model should take. Moving left, it takes the nearest
    /// added word before the view model's keyframe time; moving right, the nearest one after it;
    /// with no direction, the first added word. It returns null when none qualifies, e.g. moving
    /// left from 0.2 with added words at 0.3 and 0.5.
    /// </summary>
    private DynamicCaptionWord? FindCandidate(DynamicCaptionWordViewModel existingWordVM, List<DynamicCaptionWord> addedWords, Direction dragDirection)
    {
        if (dragDirection == Direction.Left)
        {
            return addedWords.Where(w => w.ParametricTime < existingWordVM.KeyframeParametricTime).OrderByDescending(w => w.ParametricTime).FirstOrDefault();
        }
        else if (dragDirection == Direction.Right)
        {
            return addedWords.Where(w => w.ParametricTime > existingWordVM.KeyframeParametricTime).OrderBy(w => w.ParametricTime).FirstOrDefault();
        }
        else
        {
            return addedWords.FirstOrDefault();
        }
    }

    private void OnDynamicCaptionWordsUpdated(object? sender, DynamicCaptionWordsUpdatedEventArgs e)
    {
        var addedWords = e.AddedDynamicCaptionWords;
        var removedWords = e.RemovedDynamicCaptionWords;

        var transcript = GetOrCreateTranscriptForMediaID(e.MediaId);

        if (ShouldUpdateExistingWords(e.AddedDynamicCaptionWords, e.RemovedDynamicCaptionWords))
        {
            // The direction comes from comparing the ParameterTime of the first added word with
            // that of the first removed word; equal times leave NoDirection.
            var dragDirection = Direction.NoDirection;

            if (e.AddedDynamicCaptionWords.First().ParameterTime > e.RemovedDynamicCaptionWords.First().ParameterTime)
            {
                dragDirection = Direction.Right;
            }
            else if (e.AddedDynamicCaptionWords.First().ParameterTime < e.RemovedDynamicCaptionWords.First().ParameterTime)
            {
                dragDirection = Direction.Left;
            }

            var id = e.RemovedDynamicCaptionWords.First().Id;
            var viewModelsToUpdate = transcript.Words.Where(i => i.Id == id).ToList();

            for (int i = 0; i < viewModelsToUpdate.Count; i++)
            {
                var existingWord = viewModelsToUpdate[i];
                var candidate = FindCandidate(existingWord, addedWords, dragDirection);
                if ((candidate is not null))
                {
                    // Dropping the removed word at this view model's current time means the
                    // removal loop below won't look for it. Removing the candidate from addedWords
                    // keeps it from also becoming a new view model. Example: a word with Id 7
                    // moved right, removed at 0.5 and added at 0.6, updates the view model to 0.6
                    // and leaves both lists empty.
                    removedWords.RemoveAll(w => w.ParametricTime == existingWord.KeyframeParametricTime);

                    existingWord.UpdateFromModel(candidate.Text, candidate.ParametricTime, candidate.ParametricTime, candidate.IsGapToken);
                    addedWords.Remove(candidate);
                }
            }
        }

        // Every word still in addedWords gets a new view model from the factory, appended at the
        // end, and the sort below puts it in place.
        foreach (var word in addedWords)
        {
            transcript.Words.Add(_transcriptFactory.CreateWordViewModel(e.MediaId, word));
        }

        foreach (var word in removedWords)
        {
            // A removed word must match a view model on both Id and keyframe time, and only the
            // first such view model is removed; a word with no match is ignored.
            var viewModel = transcript.Words.FirstOrDefault(w => w.Id == word.Id && w.KeyframeParametricTime == word.ParametricTime);
            if (viewModel is not null)
            {
                transcript.Words.Remove(viewModel);
            }
        }
        try

        {
            // If sorting throws ArgumentOutOfRangeException, the handler returns without raising
            // TranscriptChanged, even though words may already have been added, updated or
            // removed.
            transcript.Words.Sort(w => w.KeyframeParametricTime, ListSortDirection.Ascending);
        }

        catch (ArgumentOutOfRangeException)

        {
            return;

        }

        // Raised once per update that gets this far, carrying only the media ID.
        TranscriptChanged?.Invoke(this, new TranscriptChangedEventArgs(e.MediaId));
    }
}
