/*
 * Shows placeholder ghost transitions on the timeline while a named transition is dragged onto
 * media, then puts the media back as it was. StartTransitionDragToTimeline stores the name.
 * UpdateTransitionDragToTimeline rebuilds the ghosts whenever the target media or insert position
 * changes, and otherwise asks the timeline to reposition them. EndTransitionDragToTimeline removes
 * them. Each ghost is a TransitionViewModel registered in the transition provider under a negative
 * id and placed in its media's left or right transition slot. Before any slot is overwritten, the
 * media's original transitions are saved in _mediaTransitionBeforeDragging, and removal reads them
 * back. The timeline's DraggingToTimelineTransitionChanged event either reconnects, sizes and
 * reveals each ghost or removes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Media;
using WPFCommonFiles;
using InteropDependencies.Timeline;
using InteropDependencies.Transitions;
using SharedManagedTypes;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IDragState = WPFCommonFiles.Drags.IDragState;

namespace WPFTimeline.Transitions
{
    public class GhostTransitionManager : IGhostTransitionManager
    {
        readonly ITimeline _timeline;
        readonly IMediaProvider _mediaProvider;
        readonly IMediaTimeCalculationService _mediaTimeCalculationService;
        readonly ITransitionProvider _transitionProvider;
        readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        readonly IMediaManager _mediaManager;
        readonly IProjectRatesProvider _projectRatesProvider;
        readonly IDragState _dragState;
        readonly ITimelineCommandProvider _timelineCommandProvider;
        readonly ISnaplineManager _snaplineManager;

        /// <summary>
        /// Media under the cursor for the current drag. It is null between drags, which forces the
        /// next update to rebuild the ghosts.
        /// </summary>
        IMediaViewModel _primaryMediaVM;

        /// <summary>
        /// Name from StartTransitionDragToTimeline, used as the DisplayName of each ghost created
        /// afterwards.
        /// </summary>
        string _transitionName;
        /// <summary>
        /// Insert position the current ghosts were built for; a different position on the next
        /// update rebuilds them.
        /// </summary>
        TransitionPosition _insertPos;

        /// <summary>
        /// Ghosts currently created, in creation order. Both collections are created lazily on the
        /// first AddGhostTransition.
        /// </summary>
        List<ITransitionViewModel> _fakeTransitionViewModels;
        /// <summary>
        /// Per media id, the left and right transitions the media had before any ghost touched it.
        /// Entries are added, never replaced, so restoring never brings back a ghost.
        /// </summary>
        Dictionary<ObjectId, Tuple<ITransitionViewModel, ITransitionViewModel>>
            _mediaTransitionBeforeDragging;

        public GhostTransitionManager(ITimeline timeline,
            IMediaProvider mediaProvider,
            IMediaTimeCalculationService mediaTimeCalculationService,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IMediaManager mediaManager,
            ITransitionProvider transitionProvider,
            IProjectRatesProvider projectRatesProvider,
            IDragState dragState,
            ITimelineCommandProvider timelineCommandProvider,
            ISnaplineManager snaplineManager)
        {
            _timeline                    = timeline ?? throw new ArgumentNullException(nameof(timeline));
            _mediaProvider               = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
            _pixelsPerFrameProvider      = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _mediaManager                = mediaManager ?? throw new ArgumentNullException(nameof(mediaManager));
            _transitionProvider          = transitionProvider ?? throw new ArgumentNullException(nameof(transitionProvider));
            _projectRatesProvider        = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _dragState                   = dragState ?? throw new ArgumentNullException(nameof(dragState));
            _timelineCommandProvider     = timelineCommandProvider ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
            _snaplineManager             = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager));

            // The timeline reports each ghost's placement through this event, handled by
            // TimelineDraggingToTimelineTransitionChanged.
            _timeline.DraggingToTimelineTransitionChanged += TimelineDraggingToTimelineTransitionChanged;
        }

        public void StartTransitionDragToTimeline(string transitionName)
        {
            _transitionName = transitionName;
        }

        void AddGhostTransition(TransitionPosition insertPos)
        {
            // Earlier ghosts must go first. Ids restart at -1 below, and both the provider's
            // AddTransition and the snapshot dictionary use Add, which throws on a repeated key.
            // Removal also restores the media slots the old ghosts occupied.
            RemoveGhostTransition();  

            if (_fakeTransitionViewModels == null)
            {
                _fakeTransitionViewModels = new List<ITransitionViewModel>();
            }

            if (_mediaTransitionBeforeDragging == null)
            {
                _mediaTransitionBeforeDragging = new Dictionary<ObjectId, Tuple<ITransitionViewModel, ITransitionViewModel>>();
            }

            // Ghost ids count down from -1 through addFakeTransition, so each ghost of this pass
            // gets its own negative id. With two selected media and AtBeginningEnd, the first
            // media gets -1 and -2, the second -3 and -4.
            int transitionId = -1;
            if (_primaryMediaVM.IsSelected)
            {
                // If the dragging media on timeline is selected, we have to show same ghost transitions on all selected media.

                foreach (var item in _mediaProvider.SelectedMedia())
                {
                    // Sound media get no ghost and no snapshot; the unselected path below makes no
                    // such check.
                    if (item.MediaType != MediaTypes.SOUND)
                    {
                        // The snapshot is taken before addFakeTransition overwrites the media's
                        // transition slot, so removal can restore it.
                        _mediaTransitionBeforeDragging.Add(item.MediaId, Tuple.Create<ITransitionViewModel, ITransitionViewModel>(item.LeftTransition, item.RightTransition));

                        addFakeTransition(item, ref transitionId, insertPos);
                    }
                }
            }
            else
            {
                _mediaTransitionBeforeDragging.Add(_primaryMediaVM.MediaId, Tuple.Create<ITransitionViewModel, ITransitionViewModel>(_primaryMediaVM.LeftTransition, _primaryMediaVM.RightTransition));

                addFakeTransition(_primaryMediaVM, ref transitionId, insertPos);
            }
        }

        /// <summary>
        /// AtBeginning yields one ghost on the media's left side, AtEnd one on its right, and
        /// AtBeginningEnd both, left first. Any other position creates nothing.
        /// </summary>
        void addFakeTransition(IMediaViewModel mediaVM, ref int fakeId, TransitionPosition insertPos)
        {
            switch (insertPos)
            {
                case TransitionPosition.AtBeginning:
                {
                    createFakeTransitionViewModel(mediaVM, ref fakeId, true);
                    break;
                }
                case TransitionPosition.AtEnd:
                {
                    createFakeTransitionViewModel(mediaVM, ref fakeId, false);
                    break;
                }
                case TransitionPosition.AtBeginningEnd:
                {
                    createFakeTransitionViewModel(mediaVM, ref fakeId, true);
                    createFakeTransitionViewModel(mediaVM, ref fakeId, false);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a hidden ghost view model, wires it to one side of the media and registers it.
        /// The post-decrement passes the current id to the provider and leaves the next id for the
        /// following ghost.
        /// </summary>
        ITransitionViewModel createFakeTransitionViewModel(IMediaViewModel mediaVM, ref int fakeId, bool atStart)
        {
            var transitionVM = new TransitionViewModel(_pixelsPerFrameProvider, _dragState, _timelineCommandProvider, _mediaProvider, _mediaTimeCalculationService, _snaplineManager, _mediaManager, _projectRatesProvider)
            {
                TransitionId  = (ObjectId)fakeId,
                TransitionType = TransitionType.Ghost,
                DisplayName    = _transitionName,
                ShowOnTimeline = false,
            };

            // A start ghost has the media on its right and nothing on its left, and becomes the
            // media's LeftTransition; the end case mirrors this. The RightConnectedMediaId setter
            // already points the media's slot at the ghost when the provider finds the media, and
            // the explicit assignment sets it regardless.
            if (atStart)
            {
                transitionVM.LeftConnectedMediaId = 0;
                transitionVM.RightConnectedMediaId = mediaVM.MediaId;
                mediaVM.LeftTransition = transitionVM;
            }
            else
            {
                transitionVM.RightConnectedMediaId = 0;
                transitionVM.LeftConnectedMediaId = mediaVM.MediaId;
                mediaVM.RightTransition = transitionVM;
            }

            _fakeTransitionViewModels.Add(transitionVM);
            _transitionProvider.AddTransition((ObjectId)fakeId--, transitionVM);

            return transitionVM;
        }

        /// <summary>
        /// Clearing _primaryMediaVM makes the next UpdateTransitionDragToTimeline rebuild from
        /// scratch instead of repositioning removed ghosts.
        /// </summary>
        public void EndTransitionDragToTimeline()
        {
            RemoveGhostTransition();

            _primaryMediaVM = null;
        }

        /// <summary>
        /// Unregisters every ghost and restores the media it touched. It does nothing before the
        /// first AddGhostTransition.
        /// </summary>
        void RemoveGhostTransition()
        {
            if (_fakeTransitionViewModels == null)
            {
                return;
            }

            foreach (var item in _fakeTransitionViewModels)
            {
                _transitionProvider.RemoveTransition(item.TransitionId); 
                
                removeFakeTransitionFromMedia(item);
            }
            _fakeTransitionViewModels.Clear();

            // The snapshot is cleared only after the loop, because removeFakeTransitionFromMedia
            // reads it for every ghost.
            _mediaTransitionBeforeDragging.Clear();
        }

        /// <summary>
        /// Unregisters one ghost and restores its media but leaves it in _fakeTransitionViewModels,
        /// so a full removal visits it again. The provider ignores the repeated removal of a
        /// missing id.
        /// </summary>
        void RemoveGhostTransition(ObjectId transitionId)
        {
            var fakeTransitionVm = _fakeTransitionViewModels.FirstOrDefault(item => item.TransitionId == transitionId);
            if (fakeTransitionVm == null)
            {
                return;
            }

            _transitionProvider.RemoveTransition(fakeTransitionVm.TransitionId);

            removeFakeTransitionFromMedia(fakeTransitionVm);
        }

        /// <summary>
        /// Restores both slots of each media the ghost connects to, not just the side the ghost
        /// sits on. With AtBeginningEnd, removing either ghost of a media restores both of its
        /// sides, and removing the other ghost writes the same values again.
        /// </summary>
        void removeFakeTransitionFromMedia(ITransitionViewModel fakeTransitionVm)
        {
            IMediaViewModel mediaVM = _mediaProvider.MediaFromId(fakeTransitionVm.LeftConnectedMediaId);
            if (mediaVM != null)
            {
                mediaVM.LeftTransition  = _mediaTransitionBeforeDragging[mediaVM.MediaId].Item1;
                mediaVM.RightTransition = _mediaTransitionBeforeDragging[mediaVM.MediaId].Item2;
            }

            mediaVM = _mediaProvider.MediaFromId(fakeTransitionVm.RightConnectedMediaId);
            if (mediaVM != null)
            {
                mediaVM.LeftTransition  = _mediaTransitionBeforeDragging[mediaVM.MediaId].Item1;
                mediaVM.RightTransition = _mediaTransitionBeforeDragging[mediaVM.MediaId].Item2;
            }
        }

        /// <summary>
        /// Handles the timeline's verdict for one ghost. An illegal spot removes it; a legal one
        /// reconnects it to the reported neighbours, sizes it and shows it. Ids not among the
        /// current ghosts are ignored on both paths.
        /// </summary>
        void TimelineDraggingToTimelineTransitionChanged(object sender, DraggingToTimelineTransitionChangedEventArgs e)
        {
            if (!e.IsLegal)
            {
                RemoveGhostTransition(e.TransitionId);
                return;
            }

            ITransitionViewModel fakeTransitionVm = _fakeTransitionViewModels.FirstOrDefault(transitionVm => transitionVm.TransitionId == e.TransitionId);
            if (fakeTransitionVm == null)
            {
                return;
            }

            // Newly reached neighbours are snapshotted before the connected ids change below,
            // because those setters overwrite the neighbour's transition slot. ContainsKey keeps
            // the first, pre-drag snapshot.
            if (e.LeftMediaId != 0 && !_mediaTransitionBeforeDragging.ContainsKey(e.LeftMediaId))
            {
                IMediaViewModel mediaVM = _mediaProvider.MediaFromId(e.LeftMediaId);
                _mediaTransitionBeforeDragging.Add(mediaVM.MediaId, Tuple.Create<ITransitionViewModel, ITransitionViewModel>(mediaVM.LeftTransition, mediaVM.RightTransition));
            }

            if (e.RightMediaId != 0 && !_mediaTransitionBeforeDragging.ContainsKey(e.RightMediaId))
            {
                IMediaViewModel mediaVM = _mediaProvider.MediaFromId(e.RightMediaId);
                _mediaTransitionBeforeDragging.Add(mediaVM.MediaId, Tuple.Create<ITransitionViewModel, ITransitionViewModel>(mediaVM.LeftTransition, mediaVM.RightTransition));
            }

            fakeTransitionVm.LeftConnectedMediaId  = e.LeftMediaId;
            fakeTransitionVm.RightConnectedMediaId = e.RightMediaId;
            fakeTransitionVm.SetStartTimeAndDuration(e.StartTime, e.Duration);
            fakeTransitionVm.IsReplacingAnotherTransition = e.IsReplacingAnotherTransition;

            // Ghosts are created hidden and appear only once the timeline has reported a legal
            // position.
            fakeTransitionVm.ShowOnTimeline = true;
        }

        /// <summary>
        /// Returns true after a rebuild; otherwise it returns whether the timeline moved any ghost.
        /// A rebuild happens on the first call after a drag starts or ends, or when the media or
        /// the insert position differs from the last call.
        /// </summary>
        public bool UpdateTransitionDragToTimeline(IMediaViewModel primaryMediaVM, TransitionPosition insertPos)
        {
            if (_primaryMediaVM == null || _primaryMediaVM.MediaId != primaryMediaVM.MediaId || _insertPos != insertPos)
            {
                // Both fields must be set before AddGhostTransition, which reads _primaryMediaVM.
                _primaryMediaVM = primaryMediaVM;
                _insertPos      = insertPos;

                AddGhostTransition(insertPos);

                // Return true in order to start dragging process at Timeline.
                return true;
            }

            switch (insertPos)
            {
                case TransitionPosition.AtBeginning:
                    return UpdateTransitionDragToTimelineAtPrimaryMedia(true);
                case TransitionPosition.AtEnd:
                    return UpdateTransitionDragToTimelineAtPrimaryMedia(false);                
                case TransitionPosition.AtBeginningEnd:
                    
                    // Both passes run before they are combined, so the end pass still runs when
                    // the start pass returned true.
                    bool updatedStart = UpdateTransitionDragToTimelineAtPrimaryMedia(true);
                    bool updatedEnd   = UpdateTransitionDragToTimelineAtPrimaryMedia(false);

                    return updatedStart || updatedEnd;
                default:
                    Debug.Assert(false, @"This is something we are not dealing with yet");
                    return false;
            }
        }

        /// <summary>
        /// Asks the timeline to update each ghost against the media on the requested side: the
        /// ghost's right neighbour for a start insert, its left neighbour for an end insert. Ghosts
        /// with no media on that side, such as an end ghost whose right id is still 0, are skipped.
        /// </summary>
        public bool UpdateTransitionDragToTimelineAtPrimaryMedia(bool insertAtBeginning)
        {
            bool updated = false;

            foreach (var fakeTransitionVm in _fakeTransitionViewModels)
            {
                ObjectId mediaId = insertAtBeginning ? fakeTransitionVm.RightConnectedMediaId : fakeTransitionVm.LeftConnectedMediaId;
                if (mediaId != 0)
                {
                    // |= does not short-circuit, so every ghost is offered to the timeline even
                    // after one has reported an update.
                    updated |= _timeline.UpdateTransitionDragToTimeline(mediaId, fakeTransitionVm.TransitionId, insertAtBeginning);
                }
            }

            return updated;
        }
    }
}
