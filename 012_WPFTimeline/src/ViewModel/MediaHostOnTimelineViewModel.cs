/*
 * Base class for timeline media that host other media, such as groups: each instance is both a
 * media item and an IMediaListHost keyed by its own mixer id. Construction generates the id and
 * registers a media list and a track list for it with the media and track providers. Tracks and
 * TrackInfoDictionary are read back from the track provider by that id on every access. Changes to
 * the media list refresh the clip count, and a new start trim is pushed to the children. Visible
 * start and end updates cascade to the children through the media provider, and changing the mixer
 * id re-keys both providers before the new id is stored.
 */
using WPFCommonFiles.ProjectEditRate;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.Markers;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFCommonFiles.Transitions;
using WPFTimeline.Transitions;
using WPFTimeline.Quizzes;
using WPFTimeline.Media;
using WPFCommonFiles.Drags;
using WPFTimeline.Commands;
using WPFTimeline.ViewModel.TrackViewModel;
using System.Collections.Specialized;
using WPFTimeline.Effects;
using WPFTimeline.Ungrouping;
using WPFCommonFiles.Mediators;
using System.Windows;
using WPFTimeline.Thumbnail;
using WPFTimeline.DataTypes;
using WPFTimeline.ViewModel.PlaceholderMedia;
using WPFTimeline.Composition;
using WPFCommonFiles.EditAllAnimations;
using WPFTimeline.Effects.Behaviors;
using WPFTimeline.Views;
using WPFCommonFiles;
using WPFCommonFiles.UtilityClasses;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.Utils;
using WPFTimeline.ViewModel.CaptionViewModel;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Authorization;
using WPFTimeline.DataTypes.Events;
using Task = System.Threading.Tasks.Task;
using IAssetLibraryGate = InteropDependencies.AssetLibrary.IAssetLibraryGate;
using IDragState = WPFCommonFiles.Drags.IDragState;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;
using IPlayheadInfoProvider = WPFTimeline.Playhead.IPlayheadInfoProvider;

namespace WPFTimeline.ViewModel
{
    public abstract class MediaHostOnTimelineViewModel : MediaViewModelBase, IMediaListHost
    {
        /// <summary>
        /// Stored as a double, though it is always set from the list's integer count.
        /// </summary>
        private double _clipCount;
        /// <summary>
        /// Mirrored into each child's StartTrimOffset; TimeConverter adds it when converting
        /// parent-host time into this host's time.
        /// </summary>
        private long _mediaHostStartTrim;
        private ObjectId _mixerId;
        private ObservableCollection<IMediaViewModel> _mediaList;

        protected MediaHostOnTimelineViewModel(
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IProjectPropertiesProvider projectPropertiesProvider,
            IViewportInfoProvider viewportInfoProvider,
            IThumbnailUpdater thumbnailProvider,
            IEditingStateSignaller editingStateSignaller,
            IEditingStateModifier editingStateModifier,
            IDragState dragState,
            ITimelineCommandProvider timelineCommandProvider,
            IPlayheadInfoProvider playheadInfoProvider,
            IKeyframeModifier keyframeModifier,
            IMediaDragger mediaDragger,
            IMediaProvider mediaProvider,
            TrackProvider trackProvider,
            ITrackModifier trackModifier,
            IMarkerManager markerManager,
            ISnaplineManager snaplineManager,
            IQuizManager quizManager,
            WPFCommonFiles.ProjectEditRate.IProjectEditRateProvider projectEditRateProvider,
            ITransitionManager transitionManager,
            IGhostTransitionManager ghostTransitionManager,
            IMediaReplacer mediaReplacer,
            IWaveformProvider waveformProvider,
            ICaptionProvider captionProvider,
            CaptionManager captionManager,
            PlaceholderMediaViewModel placeholderMediaViewModel,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IEditAllAnimationsViewModel editAllAnimationsViewModel,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            IEffectManager effectManager,
            ILibraryAssetsMediator libraryAssetsMediator,
            IAssetLibraryGate assetLibraryGate
            )
            : base(pixelsPerFrameProvider, projectPropertiesProvider, viewportInfoProvider, thumbnailProvider, editingStateSignaller, editingStateModifier, dragState, timelineCommandProvider, playheadInfoProvider, keyframeModifier, mediaDragger, mediaProvider, trackProvider, markerManager, snaplineManager, quizManager, projectEditRateProvider, transitionManager, ghostTransitionManager, mediaReplacer, waveformProvider, captionProvider, captionManager, placeholderMediaViewModel, editingAnalyticsEventTrackerTracker, editAllAnimationsViewModel, propertiesPanelVisualState, effectManager, libraryAssetsMediator, assetLibraryGate)
        {
            // The field is assigned directly rather than through MixerId, whose setter would try
            // to re-key lists that are not yet registered in the providers. The id must exist
            // before the two provider calls below use it.
            _mixerId = (ObjectId)IdGenerator.Next();
            TrackModifier = trackModifier;

            // MediaList may come back null, and then no change handler is attached. Dispose
            // unhooks only when a list is present.
            MediaList = MediaProvider.InitializeNewMediaList(MixerId);
            if(MediaList != null)
                MediaList.CollectionChanged += HandleMediaListChanged;

            // Registered under the same id as the media list; Tracks and TrackInfoDictionary
            // depend on this call having run.
            TrackProvider.InitializeNewTrackList(MixerId);
        }

        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal unhooks the handler; the base class is disposed afterwards in
            // either case.
            if(disposing && MediaList != null)
                MediaList.CollectionChanged -= HandleMediaListChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Any kind of change recounts the whole list rather than applying the delta. Groups also
        /// refresh their audio points here, since their contents changed.
        /// </summary>
        private void HandleMediaListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ClipCount = MediaList.Count;

            GroupViewModel group = this as GroupViewModel;
            if (group != null)
            {
                group.UpdateHasAudioPoints();
            }
        }

        public ITrackModifier TrackModifier { get; private set; }

        public double ClipCount
        {
            get { return _clipCount; }
            set
            {
                // ClipCountFormatted depends on ClipCount, so its change is raised only when
                // SetProperty reports that the count actually changed.
                if (SetProperty(ref _clipCount, value, nameof(ClipCount)))
                {
                    OnPropertyChanged(nameof(ClipCountFormatted));
                }
            }
        }

        public string ClipCountFormatted
        {
            get
            {
                // Exactly 1 selects the singular string; every other count, including 0, goes
                // through the plural format with the number inserted.
                if (ClipCount == 1.0) // Assumes that ClipCount here is the number of top level clips on the host
                {
                    return WPFElementsRes.Properties.Resources.IDS_Group_Clip_Count_Single;
                }
                else
                {
                    return string.Format(WPFElementsRes.Properties.Resources.IDS_Group_Clip_Count_Plural, ClipCount.ToString());
                }
            }
        }

        /// <summary>
        /// MediaHostStartTrim is (when expanding the media host view) likely to be the same as the host's pixelViewportStart.
        /// Media hosted on group that is started before timeline position 0 has incorrect synced positions
        /// </summary>
        public long MediaHostStartTrim
        {
            get { return _mediaHostStartTrim; }
            set
            {
                // Returning early on an equal value avoids rewriting every child's offset.
                if (_mediaHostStartTrim == value)
                {
                    return;
                }
                _mediaHostStartTrim = value;

                // Only the items in the list at the time of the set receive the value.
                foreach (IMediaViewModel mediaViewModel in MediaList)
                {
                    mediaViewModel.StartTrimOffset = _mediaHostStartTrim;
                }
            }
        }

        public override void UpdateVisibleStartTime(bool forceUpdate)
        {
            // The host updates itself first and then asks the media provider to update its
            // children's offsets; the end offset below follows the same order.
            base.UpdateVisibleStartTime(forceUpdate);
            MediaProvider.UpdateVisibleStartTimePixelOffsetOfChildren(this);
        }

        public override void UpdateVisibleEndOffset(bool forceUpdate)
        {
            base.UpdateVisibleEndOffset(forceUpdate);
            MediaProvider.UpdateVisibleEndPixelOffsetOfChildren(this);
        }

        public ObjectId MixerId
        {
            get
            {
                return _mixerId;
            }
            set
            {
                if(_mixerId == value)
                {
                    return;
                }
                // The providers are re-keyed while _mixerId still holds the old id, so their
                // entries move from old to new before the getter starts returning the new one.
                MediaProvider.ChangeMixerIdOfMediaListHost(_mixerId, value);
                TrackProvider.ChangeMixerIdOfMediaListHost(_mixerId, value);
                _mixerId = value;

                // Inform the UI
                OnPropertyChanged(nameof(MixerId));
                // MediaList and Tracks are raised as well so that bindings reached through the id
                // re-read them; Tracks in particular is looked up by MixerId.
                OnPropertyChanged(nameof(MediaList));
                OnPropertyChanged(nameof(Tracks));
            }
        }

        public ObservableCollection<IMediaViewModel> MediaList
        {
            get { return _mediaList; }
            set
            {
                SetProperty(ref _mediaList, value, nameof(MediaList));
            }
        }

        /// <summary>
        /// Not cached: each get asks the track provider for the list stored under the current
        /// MixerId.
        /// </summary>
        public ObservableCollection<TrackViewModel.TrackViewModel> Tracks
        {
            get
            {
                return TrackProvider.TrackList(MixerId);
            }
        }

        public Dictionary<ObjectId, TrackProvider.TrackInfo> TrackInfoDictionary
        {
            get
            {
                return TrackProvider.TrackInfoDictionary(MixerId);
            }
        }

        /// <summary>
        /// A Dictionary raises no change notifications of its own, so code that edits the track
        /// info calls this to make bindings re-read the property.
        /// </summary>
        public void RaiseTrackInfoDictionaryChanged()
        {
            OnPropertyChanged(nameof(TrackInfoDictionary));
        }
    }
}
