/*
 * Backs one behavior entry in the tool panel. It exposes names and preview assets looked up by
 * BehaviorType, plus two commands that add the behavior to the selected timeline media. Both
 * commands are enabled only when IsValidMediaSelected finds a selected media item that accepts the
 * behavior. Each command signals the event mapped for the type through EditorInterop, with 1.0
 * from the main menu and 0.0 from the context menu. It then runs AddBehaviorToSelectedMedia, which
 * flags each media item that got the effect, shows its popup and switches the properties view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.ViewModel
{
    public class ToolPanelBehaviorControlViewModel : ViewModelBase
    {
        private ICommand _addBehaviorToTimelineFromMainMenuCommand;
        private ICommand _addBehaviorToTimelineFromContextMenuCommand;

        private TimelineViewModel TimelineViewModel { get; }
        private IEditorInterop EditorInterop { get; }
        public EffectType BehaviorType { get; }
        public BehaviorCategory Category { get; }
        public bool IsSeparator { get; set; }

        public string BehaviorMenuName => EffectTypeHelper.EffectMenuNameFromType(BehaviorType);
        public string BehaviorPreviewVideo => EffectTypeHelper.EffectPreviewVideoFromType(BehaviorType);
        public string BehaviorPreviewThumb => EffectTypeHelper.EffectPreviewThumbFromType(BehaviorType);

        // Used to Tracker Bird Dictionary mapping
        public readonly Dictionary<EffectType, TrackerbirdEventTypes> BehaviorTypeToTBEventDictionary =
            new Dictionary<EffectType, TrackerbirdEventTypes>
            {
                {EffectType.ZoomIn , TrackerbirdEventTypes.InRobotZoomInViaTheFreeAngleToolBehavior},
                {EffectType.ZoomOut , TrackerbirdEventTypes.InRobotZoomOutViaTheFreeAngleToolBehavior},
                {EffectType.PanLeft , TrackerbirdEventTypes.InRobotPanLeftViaTheFreeAngleToolBehavior},
                {EffectType.PanRight , TrackerbirdEventTypes.InRobotPanRightViaTheFreeAngleToolBehavior},
                {EffectType.TiltDown , TrackerbirdEventTypes.InRobotTiltDownViaTheFreeAngleToolBehavior},
                {EffectType.TiltUp, TrackerbirdEventTypes.InRobotTiltUpViaTheFreeAngleToolBehavior},
                {EffectType.RotateLeft , TrackerbirdEventTypes.InRobotRotateLeftViaTheFreeAngleToolBehavior},
                {EffectType.RotateRight , TrackerbirdEventTypes.InRobotRotateRightViaTheFreeAngleToolBehavior},
                {EffectType.Guide , TrackerbirdEventTypes.InRobotGuideViaTheFreeAngleToolBehavior},
                {EffectType.FreeAngle, TrackerbirdEventTypes.InRobotFreeAngleViaTheFreeAngleToolBehavior},
                {EffectType.Cursor, TrackerbirdEventTypes.InRobotCursorViaTheFreeAngleToolBehavior},
            };
             
        public ToolPanelBehaviorControlViewModel(EffectType behaviorType, BehaviorCategory category, TimelineViewModel timelineViewModel,
                                                 IEditorInterop editorInterop)
        {
            BehaviorType = behaviorType;
            TimelineViewModel = timelineViewModel;
            EditorInterop = editorInterop;
            Category = category;
        }

        /// <summary>
        /// Leaves TimelineViewModel and EditorInterop null, so IsValidMediaSelected returns false
        /// and BehaviorType keeps its default value.
        /// </summary>
        public ToolPanelBehaviorControlViewModel()
        {
            
        }

        public bool IsValidMediaSelected()
        {
            if (TimelineViewModel == null) { return false; }

            var mediaList = TimelineViewModel.MediaProvider.SelectedMedia();

            // An empty selection returns false. Otherwise one accepting media item is enough; for
            // example, a selection of two clips where only one is valid still gives true.
            if (!mediaList.Any())
            {
                return false;
            }

            // If any media in this selection can have this effect, then we're valid.
            return mediaList.Any(media => TimelineViewModel.EffectManager.IsValidMediaForEffect(media.MediaId, BehaviorType));
        }
        
        private void AddBehaviorToSelectedMedia()
        {
            // Only the ids returned by AddEffectToSelectedMedia get the flag and the popup, so
            // selected media that did not receive the effect are left as they are.
            foreach (var mediaId in TimelineViewModel.EffectManager.AddEffectToSelectedMedia(BehaviorType))
            {
                var media = TimelineViewModel.MediaProvider.MediaFromId(mediaId);
                media.EffectBeingAdded = true;
                media.ShowEffectAddedPopup(true);
            }

            // Runs once after the loop, even when no ids came back.
            TimelineViewModel.PropertiesState.ChangeMediaViewOnAddingEffect(BehaviorType);
        }
        
        private void AddBehaviorToTimelineFromMainManu()
        {
            // A type that is not among the map's eleven keys leaves trackerbirdEvent at its enum's
            // default value, and that value is still signaled.
            BehaviorTypeToTBEventDictionary.TryGetValue(BehaviorType, out var trackerbirdEvent);
            
            // The value 1.0 marks an add from the main menu. The context-menu path sends 0.0 for
            // the same event.
            EditorInterop.GetTrackerbirdGate().SignalTrackerbirdEventWithValue(trackerbirdEvent, 1.0);

            AddBehaviorToSelectedMedia();
        }
        
        private void AddBehaviorToTimelineFromContextMenu()
        {
            BehaviorTypeToTBEventDictionary.TryGetValue(BehaviorType, out var trackerbirdEvent);
            
            EditorInterop.GetTrackerbirdGate().SignalTrackerbirdEventWithValue(trackerbirdEvent, 0.0);

            AddBehaviorToSelectedMedia();
        }

        /// <summary>
        /// Each command is created once on first read. IsValidMediaSelected is its can-execute
        /// check, so the command is off without a fitting selection.
        /// </summary>
        public ICommand AddBehaviorToTimelineFromMainMenuCommand =>
            _addBehaviorToTimelineFromMainMenuCommand ??
            (_addBehaviorToTimelineFromMainMenuCommand = new RelayCommand(AddBehaviorToTimelineFromMainManu, IsValidMediaSelected)
            );

        public ICommand AddBehaviorToTimelineFromContextMenuCommand =>
            _addBehaviorToTimelineFromContextMenuCommand ??
            (_addBehaviorToTimelineFromContextMenuCommand = new RelayCommand(AddBehaviorToTimelineFromContextMenu, IsValidMediaSelected)
            );
    }
}
