/*
 * Keeps the transcript of the single selected media as CurrentTranscript, taken from a transcript
 * cache. It clears the transcript when zero or several media are selected or the media has no
 * transcript. It flags the word nearest before the playhead with IsClosestWordToPlayhead and asks
 * the view to scroll to it after selection changes, drag ends, magnetic-track toggles, playback
 * stops, the tab showing, and playhead moves while idle. Scroll requests go through a 200 ms timer
 * whose tick dispatches only the most recently stored request. In the other direction, WordFocused
 * moves the timeline playhead to the focused word's time, rounded to a frame.
 */
using System;
using System.Linq;
using CamtasiaGeneration.Analytics;
using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.DynamicCaption;
using IDynamicCaptionGate = WPFCommonFiles.Interfaces.IDynamicCaptionGate;
using ISelectionGate = WPFCommonFiles.Interfaces.ISelectionGate;
using ITimeline = WPFCommonFiles.Interfaces.ITimeline;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Timeline;
using Prism.Commands;
using Prism.Events;
using SharedManagedTypes;
using SystemInterface.IO;
using WPFCommonFiles.DynamicCaption;
using WPFCommonFiles.Events;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles;
using WPFSharedFiles.Services;
using WPFTimeline.Playhead;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.EditingState;
using WPFCommonFiles;
using WPFCommonFiles.EventArguments;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFCamtasia.DynamicCaption
{
    /// <summary>
    /// This controller object is the brains of the Dynamic Captions GUI, which handles the selection of a media, and the loding of
    /// that media's transcript into the UI.  To ensure that the UI is bound to a single data source as much as possible, despite
    /// having multiple visible transcripts at various points which need to all update concurrently to changes in their corresponding
    /// transcript, these views all bind to the CurrentTranscript object stored here.
    /// </summary>
    public class TranscriptEditorViewModel : ViewModelBase
    {
        private readonly ITimeline _timeline;
        private readonly ISelectionGate _selectionGate;
        private readonly IDynamicCaptionGate _dynamicCaptionGate;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IEditingStateSignaller _editingStateSignaller;
        private readonly IDispatcherService _dispatcherService;
        readonly IPlayheadViewModel _playheadViewModel;
        readonly IUrlLauncherGate _urlLauncherGate;
        readonly IAnalyticsGate _analyticsGate;
        readonly IPath _path;
        readonly ITranscriptCache _transcriptCache;
        /// <summary>
        /// Created in the constructor with a 200 ms interval; it delays and coalesces scroll
        /// requests.
        /// </summary>
        private readonly ITimerWrapper _scrollIntoViewTimerWrapper;
        /// <summary>
        /// Holds only the latest scroll request; each OnRequestScrollIntoView overwrites it, so
        /// earlier requests still waiting on the timer are dropped.
        /// </summary>
        private Action _mostRecentScrollRequest;

        #region Init

        /// <summary>
        /// Every argument is required and throws on null. All event subscriptions are made here,
        /// while the event aggregator and timer factory are used only in the constructor and are
        /// not stored.
        /// </summary>
        public TranscriptEditorViewModel(ITimeline timeline,
                                   ISelectionGate selectionGate,
                                   IDynamicCaptionGate dynamicCaptionGate,
                                   IProjectRatesProvider projectRatesProvider,
                                   IEditingStateSignaller editingStateSignaller,
                                   IEventAggregator eventAggregator,
                                   IDispatcherService dispatcherService,
                                   IPlayheadViewModel playheadViewModel,
                                   IUrlLauncherGate urlLauncherGate,
                                   IAnalyticsGate analyticsGate,
                                   IPath path,
                                   ITimerWrapperFactory timerWrapperFactory,
                                   ITranscriptCache transcriptCache)
        {
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
            _selectionGate.MediaSelectionChanged += OnMediaSelectionChanged;

            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
            _playheadViewModel.PlayHeadChanged += OnPlayheadChanged;
            _playheadViewModel.PlayStateChanged += OnPlaystateChanged;

            _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
            _dynamicCaptionGate.TranscriptionFinished += OnTranscriptionFinished;

            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _editingStateSignaller.IsDynamicCaptionsTabShowingChanged += OnIsDynamicCaptionsTabShowingChanged;

            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));

            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));

            _path = path ?? throw new ArgumentNullException(nameof(path));
            if (timerWrapperFactory == null)
            {
                throw new ArgumentNullException(nameof(timerWrapperFactory));
            }
            _scrollIntoViewTimerWrapper = timerWrapperFactory.Create(TimeSpan.FromMilliseconds(200));
            // On each tick the latest stored request is posted to the dispatcher and the timer is
            // stopped, so requests arriving before one tick produce a single scroll.
            _scrollIntoViewTimerWrapper.Tick += (_, __) =>
            {
                _dispatcherService.BeginInvoke(_mostRecentScrollRequest);
                _scrollIntoViewTimerWrapper.StopTimer();
            };

            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            // The new-empty-project flag is ignored; any reset clears the transcript and its id.
            eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(isNewEmptyProject =>
            {
                ResetForNewProject();
            });

            // These events call the scroll with forceUpdate left false, so they scroll only when
            // the word under the playhead actually changed.
            eventAggregator.GetEvent<MediaDraggerEndDragEvent>().Subscribe(() =>
            {
                ScrollCurrentWordIntoView();
            });
            eventAggregator.GetEvent<MediaChangedFromMagneticTrackTogglingEvent>().Subscribe(() =>
            {
                ScrollCurrentWordIntoView();
            });

            LaunchDynamicCaptionsHelpCommand = new DelegateCommand(LaunchOnlineHelp);

            _transcriptCache = transcriptCache ?? throw new ArgumentNullException(nameof(transcriptCache));
        }
        
        #endregion
        
        #region private

        /// <summary>
        /// Reacts only when the tab becomes visible, catching up on playhead moves that
        /// OnPlayheadChanged skipped while the tab was hidden.
        /// </summary>
        private void OnIsDynamicCaptionsTabShowingChanged(object sender, EventArgs e)
        {
            if (_editingStateSignaller.IsDynamicCaptionsTabShowing)
            {
                ScrollCurrentWordIntoView(false);
            }
        }

        /// <summary>
        /// When playback stops the highlight is updated once, because OnPlayheadChanged skips every
        /// move during playback.
        /// </summary>
        private void OnPlaystateChanged(object sender, TimelinePlayStateEventArgs e)
        {
            if (!e.IsPlaying)
            {
                ScrollCurrentWordIntoView(false);
            }
        }

        /// <summary>
        /// Skips updates during playback, while the tab is hidden, or with nothing selected;
        /// OnPlaystateChanged and OnIsDynamicCaptionsTabShowingChanged cover the first two cases
        /// once they end.
        /// </summary>
        private void OnPlayheadChanged(object sender, PlayHeadEventArgs e)
        {
            if (_playheadViewModel.IsPlaying ||
                !_editingStateSignaller.IsDynamicCaptionsTabShowing ||
                !_selectionGate.IsAnyMediaSelected())
            {
                return;
            }
            ScrollCurrentWordIntoView(false);
        }

        /// <summary>
        /// Compares the found word with the currently flagged one by reference; without forceUpdate
        /// nothing happens when they match, so playhead moves within one word trigger no scroll.
        /// The old flag is cleared before the new one is set. If no word precedes the playhead, the
        /// old flag is cleared and no scroll is requested.
        /// </summary>
        private void ScrollCurrentWordIntoView(bool forceUpdate = false)
        {
            var wordsUnderPlayheadReturn = GetWordAtPlayhead();
            if (forceUpdate || wordsUnderPlayheadReturn.NewWordUnderPlayhead != wordsUnderPlayheadReturn.OldWordUnderPlayhead)
            {
                if (wordsUnderPlayheadReturn.OldWordUnderPlayhead != null)
                {
                    wordsUnderPlayheadReturn.OldWordUnderPlayhead.IsClosestWordToPlayhead = false;
                }

                if (wordsUnderPlayheadReturn.NewWordUnderPlayhead != null)
                {
                    wordsUnderPlayheadReturn.NewWordUnderPlayhead.IsClosestWordToPlayhead = true;
                    OnRequestScrollIntoView(this, new RequestScrollIndexIntoViewArgs(wordsUnderPlayheadReturn.NewWordIndex));
                }
            }
        }

        /// <summary>
        /// Result of one scan: the word to flag, its index in Words, and the word that was flagged
        /// before the scan.
        /// </summary>
        private class WordsUnderPlayheadReturn
        {
            public DynamicCaptionWordViewModel NewWordUnderPlayhead { get; set; }
            public DynamicCaptionWordViewModel OldWordUnderPlayhead { get; set; }
            public int NewWordIndex { get; set; }
        }
        /// <summary>
        /// Converts each word's keyframe time to global time and picks the last word at or before
        /// the playhead that comes before the first word lying after it. For example, words at
        /// global times 0, 10 and 20 with the playhead at 15 give index 1. The loop still visits
        /// every word so it can find the previously flagged one. If the playhead precedes all
        /// words, NewWordUnderPlayhead stays null; with no transcript, both words are null and the
        /// index is 0.
        /// </summary>
        private WordsUnderPlayheadReturn GetWordAtPlayhead()
        {
            var wordUnderPlayheadResult = new WordsUnderPlayheadReturn();
            if (_currentTranscript == null)
            {
                return new WordsUnderPlayheadReturn();
            }

            var words = _currentTranscript.Words;
            // Int32.MaxValue marks that no word was chosen, since it can never be a real index
            // into Words.
            var closestWordIndex = Int32.MaxValue;

            var playheadIsPastEndOfWords = false;
            for (var i = 0; i < words.Count; i++)
            {
                if (words[i].IsClosestWordToPlayhead)
                {
                    wordUnderPlayheadResult.OldWordUnderPlayhead = words[i];
                }
                // A negative difference means this word starts after the playhead; a difference of
                // exactly zero still counts as at the playhead.
                if (_playheadViewModel.CurrentTime - _dynamicCaptionGate.GetGlobalTimeForTranscriptionWord(words[i].KeyframeParametricTime) < 0)
                {
                    playheadIsPastEndOfWords = true;
                }
                else if (!playheadIsPastEndOfWords)
                {
                    closestWordIndex = i;
                }
            }
            if (closestWordIndex != Int32.MaxValue)
            {
                wordUnderPlayheadResult.NewWordUnderPlayhead = words[closestWordIndex];
                wordUnderPlayheadResult.NewWordIndex = closestWordIndex;
            }
            return wordUnderPlayheadResult;
        }

        /// <summary>
        /// A finished transcription re-checks the selection, so a selected media shows its
        /// transcript as soon as one exists.
        /// </summary>
        private void OnTranscriptionFinished(object sender, DynamicCaptionTranscriptionEventArgs e)
        {
            UpdateCurrentTranscript();
        }

        /// <summary>
        /// Same effect as ClearCurrentTranscript; no FileName change is raised here.
        /// </summary>
        private void ResetForNewProject()
        {
            _currentTranscriptID = ObjectId.Null;
            CurrentTranscript = null;
        }

        #endregion

        #region Properties

        private WPFCommonFiles.DynamicCaption.Transcript _currentTranscript;

        /// <summary>
        /// SetProperty returns true only when the reference changes, so HasCurrentTranscript is
        /// raised only then.
        /// </summary>
        public WPFCommonFiles.DynamicCaption.Transcript CurrentTranscript
        {
            get => _currentTranscript;
            set
            {
                if (SetProperty(ref _currentTranscript, value))
                {
                    OnPropertyChanged(nameof(HasCurrentTranscript));
                }
            }
        }
        public bool HasCurrentTranscript
        {
            get => _currentTranscript != null;
        }

        /// <summary>
        /// Resolves the path for the current id on every read; UpdateCurrentTranscript raises this
        /// name after each re-check, except when the selection count is not one.
        /// </summary>
        public string FileName
        {
            get => _path.GetFileNameWithoutExtension(_dynamicCaptionGate.GetFilePath(_currentTranscriptID));
        }

        /// <summary>
        /// The media which is currently visible in the UI.  This is not the same as the "current transcript", because we don't actually update
        /// which transcript is visible until the first time the user tries to go in and see the transcript for a given media if it is not already
        /// visible in the UI.
        /// </summary>
        private ObjectId _currentTranscriptID = ObjectId.Null;
        #endregion

        #region Functions

        /// <summary>
        /// Subscribers receive this only after the timer ticks, through the dispatcher, never
        /// directly from the code that asked for the scroll.
        /// </summary>
        public event EventHandler<RequestScrollIndexIntoViewArgs> RequestScrollIntoView;
        protected virtual void OnRequestScrollIntoView(object sender, RequestScrollIndexIntoViewArgs e)
        {
            // The closure captures sender and arguments, so the tick replays exactly the latest
            // request.
            _mostRecentScrollRequest = () => RequestScrollIntoView?.Invoke(sender, e);
            _scrollIntoViewTimerWrapper.StartTimer();
        }

        private void ClearCurrentTranscript()
        {
            _currentTranscriptID = ObjectId.Null;
            CurrentTranscript = null;
        }

        /// <summary>
        /// Requires exactly one selected media; zero or several clear the transcript and return
        /// early. Reselecting the same id does not fetch the transcript again, so the existing
        /// object and its flagged word stay in place.
        /// </summary>
        private void UpdateCurrentTranscript()
        {
            var selectedMedia = _selectionGate.GetSelectedMedia();
            if (selectedMedia.Count != 1)
            {
                ClearCurrentTranscript();
                return;
            }

            var id = selectedMedia.FirstOrDefault();
            if (_dynamicCaptionGate.MediaHasTranscript(id))
            {
                if (_currentTranscriptID != id)
                {
                    _currentTranscriptID = id;

                    CurrentTranscript = _transcriptCache.GetOrCreateTranscriptForMediaID(id);
                }
            }
            else
            {
                ClearCurrentTranscript();
            }
            OnPropertyChanged(nameof(FileName));
        }

        /// <summary>
        /// The scroll is forced here so the flagged word is brought into view even when it is the
        /// same word as before the selection change.
        /// </summary>
        private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
        {
            UpdateCurrentTranscript();
            if (_currentTranscript != null)
            {
                ScrollCurrentWordIntoView(true);
            }
        }

        /// <summary>
        /// Sets the playhead in line with the time associated with a dynamic captions word.
        /// </summary>
        public void WordFocused(DynamicCaptionWordViewModel word)
        {
            // Null words are ignored; the rounded time is sent to the timeline rather than to the
            // playhead view model.
            if (word != null)
            {
                // Convert word.KeyframeParametricTime to frames
                // Round to next frame in case this falls between two frames
                // Convert back to keyframe time.

                var wordFrame = TimeHelper.TimeUnitsToFrame(
                    _dynamicCaptionGate.GetGlobalTimeForTranscriptionWord(word.KeyframeParametricTime),
                    _projectRatesProvider.DurationPerFrame);
                if (word.KeyframeParametricTime % _projectRatesProvider.DurationPerFrame != 0)
                {
                    wordFrame++;
                }
                var roundedParametricTime = TimeHelper.FrameToTimeUnits(wordFrame, _projectRatesProvider.DurationPerFrame);

                _timeline.SetPlayheadTime(roundedParametricTime);
            }

        }
        #endregion

        /// <summary>
        /// Opens the dynamic captions help topic and records a learn-more analytics event; it runs
        /// through LaunchDynamicCaptionsHelpCommand.
        /// </summary>
        private void LaunchOnlineHelp()
        {
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.DynamicCaptions);
            _analyticsGate.Track(AnalyticsCategoryTypes.Dynamic_Captions, AnalyticsEventTypes.Dynamic_Caption_Learn_More);
        }

        public DelegateCommand LaunchDynamicCaptionsHelpCommand { get; }
    }
}
