/*
 * Gives one timeline host, such as the main timeline or a nested group, the media, tracks and
 * timing that belong to its mixer. It turns its start time and duration, kept in time units, into
 * frames and pixels. MixerId must be set before Initialize, which takes MediaList, Tracks and
 * TrackInfoDictionary from the providers for that mixer and re-raises media collection changes as
 * MediaListChanged. A weak subscription to the pixels-per-frame provider refreshes the pixel
 * values on every zoom change. Renames go through the media manager using the owning media's id.
 */
using FeatureSwitching;
using InteropDependencies;
using NeverTranslateNS;
using Routines;
using SharedManagedTypes;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.Tracks;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    public class MediaHostViewModel : RenamableViewModel, IMediaHost
    {
        private readonly IMediaProvider _mediaProvider;
        private readonly ITrackProvider _trackProvider;
        private readonly IPixelsPerFrameProvider _pixelPerFrameProvider;
        private readonly IMediaManager _mediaManager;
        private readonly ICamtasiaFeatureManager _featureManager;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private ObjectId _mixerId;
        private string _displayName;
        private long _mediaHostStartTrim;
        private long _startTime;
        private long _duration;
        private ObservableCollection<IMediaViewModel> _mediaList = new ObservableCollection<IMediaViewModel>();
        private ObservableCollection<ITrackViewModel> _tracks = new ObservableCollection<ITrackViewModel>();
        private Dictionary<ObjectId, TrackInfo> _trackInfoDictionary = new Dictionary<ObjectId, TrackInfo>();

        #region Private Methods

        /// <summary>
        /// Rejects any null dependency up front, so later members can use the providers without
        /// null checks. The public constructor chains here before setting IsMainTimeline and
        /// DisplayName.
        /// </summary>
        private MediaHostViewModel(IMediaProvider mediaProvider,
                                    ITrackProvider trackProvider,
                                    IPixelsPerFrameProvider pixelsPerFrameProvider,
                                    IMediaManager mediaManager,
                                    ICamtasiaFeatureManager featureManager,
                                    IProjectRatesProvider projectRatesProvider)
        {
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _trackProvider = trackProvider ?? throw new ArgumentNullException(nameof(trackProvider));
            _pixelPerFrameProvider = pixelsPerFrameProvider ??
                                     throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaManager = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));
            _featureManager = featureManager ?? throw new ArgumentNullException(nameof(featureManager));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

            // WeakEventManager holds only a weak reference to this handler, so the provider's
            // event does not keep this view model alive.
            WeakEventManager<IPixelsPerFrameProvider, EventArgs>.AddHandler(_pixelPerFrameProvider, 
                                                                            nameof(IPixelsPerFrameProvider.PixelsPerFrameChanged), 
                                                                            OnPixelsPerFrameChanged);
        }

        public MediaHostViewModel(IMediaProvider mediaProvider, 
                                  ITrackProvider trackProvider,
                                  IPixelsPerFrameProvider pixelsPerFrameProvider,
                                  IMediaManager mediaManager,
                                  ICamtasiaFeatureManager featureManager,
                                  IProjectRatesProvider projectRatesProvider,
                                  bool isMainTimeline, 
                                  string displayName)
            :this(mediaProvider, trackProvider, pixelsPerFrameProvider, mediaManager, featureManager, projectRatesProvider)
        {
            IsMainTimeline = isMainTimeline;
            DisplayName = displayName;
        }
        
        
        /// <summary>
        /// Only the pixel values depend on the zoom scale. StartTime, Duration and the frame values
        /// stay the same, so they are not re-raised.
        /// </summary>
        private void OnPixelsPerFrameChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(StartPixel));
            OnPropertyChanged(nameof(DurationInPixels));
        }

        #endregion


        #region Public Properties
      

        public ObjectId ParentMixerId { get; }

        public IMediaViewModel MediaOwner { get; private set; }
    
        /// <summary>
        /// The getter throws while the id is still default, so callers that may run before the
        /// mixer exists test _mixerId directly, as Initialize and RaiseTrackInfoDictionaryChanged
        /// do. The setter allows a first assignment, or a reset back to default. For example, after
        /// setting A, setting B throws, but setting default and then B works.
        /// </summary>
        public ObjectId MixerId
        {
            get
            {
                if (_mixerId == default(ObjectId))
                {
                    throw new InvalidOperationException($"{_mixerId} has not been set. Defer calling until after Mixer has been reported as added".NeverTranslate());
                }

                return _mixerId;
            }
            
            set
            {
                if (_mixerId != default(ObjectId) && value != default(ObjectId))
                {
                    throw new InvalidOperationException($"{_mixerId} has already been set. Should only be changed after TimelineViewModel has been fully reset".NeverTranslate());
                }

                _mixerId = value;
            }
        }
        
        public ObservableCollection<IMediaViewModel> MediaList
        {
            get => _mediaList;
            
            private set => SetProperty(ref _mediaList, value);
        }
        
        /// <summary>
        /// Returns null unless an owner is set and is rev media. Otherwise it returns the first
        /// media in MediaList whose HasAnimation is true, or null when there is none.
        /// </summary>
        public IMediaViewModel InternalMediaWithAnimation
        {
            get
            {
                if(MediaOwner == null || !MediaOwner.IsRevMedia)
                {
                    return null;
                }

                return this.MediaList.FirstOrDefault(i => i.HasAnimation);
            }
        }

        /// <summary>
        /// Both the feature switch and an animated internal media are required. Either one alone
        /// gives false.
        /// </summary>
        public bool HasInternalMediaWithAnimation => InternalAnimationFeatureEnabled && InternalMediaWithAnimation != null;

        public bool InternalAnimationFeatureEnabled => _featureManager.IsFeatureEnabled(FeatureSwitchNames.InternalAnimation);

        /// <summary>
        /// Helper to allow the timeline panel to set the default height for a host.  Not a part of IMediaHost since
        /// we don't want to force all hosts to calculate average track height in the same way?
        /// </summary>
        public double AverageTrackHeight
        {
            // With no tracks the getter falls back to 78.0. Otherwise it is the plain mean, so
            // track heights 60 and 100 give 80.
            get
            {
                if (!Tracks.Any())
                {
                    return 78.0;
                }

                return Tracks.Average(x => x.Height);
            }
            // The setter sends the same height request to every track and stores nothing itself.
            // With no tracks it does nothing, and the getter keeps returning 78.0.
            set
            {
                var newTrackHeight = value;

                foreach (var t in Tracks)
                {
                    t.RequestChangeHeight(newTrackHeight);
                }
            }
        }

        public ObservableCollection<ITrackViewModel> Tracks
        {
            get => _tracks;
            
            private set
            {
                // AverageTrackHeight is computed from this collection, so it is re-raised whenever
                // the collection instance is replaced.
                if (SetProperty(ref _tracks, value))
                {
                    OnPropertyChanged(nameof(AverageTrackHeight));
                }
            }
        }
        
        public Dictionary<ObjectId, TrackInfo> TrackInfoDictionary
        {
            get => _trackInfoDictionary;
            
            private set
            {
                // Replacing the dictionary also re-raises AverageTrackHeight, alongside the
                // dictionary's own notification.
                if (SetProperty(ref _trackInfoDictionary, value))
                {
                    OnPropertyChanged(nameof(AverageTrackHeight));
                }
            }
        }
        
        public string DisplayName
        {
            get => _displayName;
            
            set
            {
                // DisplayNameChanged fires only when SetProperty reports that the value actually
                // changed, so assigning the same name raises nothing.
                if (SetProperty(ref _displayName, value))
                {
                    DisplayNameChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Re-fetches the dictionary from the track provider. While no mixer id is set it silently
        /// does nothing rather than letting the MixerId getter throw.
        /// </summary>
        public void RaiseTrackInfoDictionaryChanged()
        {
            if (_mixerId != default)
            {
                TrackInfoDictionary = _trackProvider.TrackInfoDictionary(MixerId);
            }
        }
        
        /// <summary>
        /// The owner is always stored. The provider collections are bound only when a mixer id is
        /// already set; otherwise the empty collections created with the fields stay in place.
        /// </summary>
        public void Initialize(IMediaViewModel mediaViewModelOwner)
        {
            MediaOwner = mediaViewModelOwner;
            
            if (_mixerId != default)
            {
                MediaList = _mediaProvider.MediaList(MixerId);
                // Turns every add, remove, move or reset on the provider's collection into a plain
                // MediaListChanged with EventArgs.Empty, so listeners learn nothing about which
                // items changed.
                MediaList.CollectionChanged += (o, e) => MediaListChanged?.Invoke(this, EventArgs.Empty);

                Tracks = _trackProvider.TrackList(MixerId);

                TrackInfoDictionary = _trackProvider.TrackInfoDictionary(MixerId);
            }
        }

        /// <summary>
        /// Both ends are inclusive. With StartPixel 100 and DurationInPixels 50, both 100 and 150
        /// are in range, while 99.9 and 150.5 are not.
        /// </summary>
        public bool IsInRange(double timeInPixels)
        {
            if (timeInPixels < StartPixel || timeInPixels > (StartPixel + DurationInPixels))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only forwards the request; DisplayName is not changed here. It is skipped for the main
        /// timeline or an unchanged name, and MediaOwner must have been set by Initialize, since
        /// its MediaId is dereferenced.
        /// </summary>
        public override void RequestRename(string newName)
        {
            if (CanRename && newName != DisplayName)
            {
                _mediaManager.RenameMedia(MediaOwner.MediaId, newName);
            }
        }
        #endregion

        #region Public Properties

        public bool IsMainTimeline { get; }

        public long MediaHostStartTrim
        {
            get => _mediaHostStartTrim;
            
            set
            {
                // A changed trim is copied into StartTrimOffset of every media currently in
                // MediaList. Media added to the list later are not updated by this setter.
                if (SetProperty(ref _mediaHostStartTrim, value))
                {
                    foreach (var media in MediaList)
                    {
                        media.MediaTimeDetails.StartTrimOffset = _mediaHostStartTrim;
                    }
                }
            }
        }

        public long StartTime
        {
            get => _startTime;
            
            set
            {
                // StartFrame and StartPixel are both derived from StartTime, so each change
                // re-raises them.
                if (SetProperty(ref _startTime, value))
                {
                    OnPropertyChanged(nameof(StartFrame));
                    OnPropertyChanged(nameof(StartPixel));
                }
            }
        }
        
        public long Duration
        {
            get => _duration;
            
            set
            {
                // DurationInFrames and DurationInPixels are derived from Duration and are
                // re-raised with it.
                if (SetProperty(ref _duration, value))
                {
                    OnPropertyChanged(nameof(DurationInFrames));
                    OnPropertyChanged(nameof(DurationInPixels));
                }
            }
        }
        
        #endregion


        #region Relative Properties

        /// <summary>
        /// Converts time units to a whole frame count using the project's current DurationPerFrame,
        /// so the result follows frame-rate changes on each read.
        /// </summary>
        public long StartFrame => TimeHelper.TimeUnitsToFrame(StartTime, _projectRatesProvider.DurationPerFrame);

        public long DurationInFrames => TimeHelper.TimeUnitsToFrame(Duration, _projectRatesProvider.DurationPerFrame);

        /// <summary>
        /// The provider first reduces the time to whole frames and then scales by pixels per frame,
        /// so pixel positions land on frame boundaries.
        /// </summary>
        public double StartPixel => _pixelPerFrameProvider.TimeUnitsToPixels(StartTime);

        public double DurationInPixels => _pixelPerFrameProvider.TimeUnitsToPixels(Duration);

        #endregion


        #region RenamableViewModel

        /// <summary>
        /// The main timeline can never be renamed; every other host can. RequestRename checks this.
        /// </summary>
        public override bool CanRename => !IsMainTimeline;

        #endregion

        /// <summary>
        /// Raised from the handler attached in Initialize whenever the bound media collection
        /// changes.
        /// </summary>
        public event EventHandler MediaListChanged;

        public event EventHandler DisplayNameChanged;
    }
}
