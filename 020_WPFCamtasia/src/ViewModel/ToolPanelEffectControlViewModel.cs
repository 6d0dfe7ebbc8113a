/*
 * Backs one effect entry in the tool panel, with names and preview assets looked up by EffectType
 * and an optional brush. AddEffectToTimelineCommand is enabled only when a selected media item
 * accepts the effect. Running it adds the effect to the selected media and flags each media item
 * that got it. It may then show the hotspot tip, shows one timeline-level popup and switches the
 * properties view.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCamtasia.ViewModel
{

    public class ToolPanelEffectControlViewModel : ViewModelBase
    {
        private ICommand _addEffectToTimelineCommand;

        public EffectType EffectType { get; private set; }
        public SolidColorBrush BrushType { get; private set; }
        private TimelineViewModel TimelineViewModel { get; set; }
        public bool IsSeparator { get; set; }

        public string EffectName => EffectTypeHelper.EffectNameFromType(EffectType);
        public string EffectMenuName => EffectTypeHelper.EffectMenuNameFromType(EffectType);
        public string EffectPreviewVideo => EffectTypeHelper.EffectPreviewVideoFromType(EffectType);
        public string EffectPreviewThumb => EffectTypeHelper.EffectPreviewThumbFromType(EffectType);

        public ToolPanelEffectControlViewModel(EffectType effectType, TimelineViewModel timelineViewModel, SolidColorBrush brushType = null)
        {
            EffectType = effectType;
            TimelineViewModel = timelineViewModel;
            BrushType = brushType;
        }

        /// <summary>
        /// Leaves TimelineViewModel null, so IsValidMediaSelected returns false and the command
        /// stays disabled.
        /// </summary>
        public ToolPanelEffectControlViewModel()
        {
            
        }

        public bool IsValidMediaSelected()
        {
            if (TimelineViewModel == null) { return false; }

            var mediaList = TimelineViewModel.MediaProvider.SelectedMedia();

            // An empty selection is invalid. Otherwise one accepting media item is enough, as in
            // the behavior panel.
            if (mediaList.Count <= 0)
            {
                return false;
            }

            // If any media in this selection can have this effect, then we're valid.
            return mediaList.Any(media => TimelineViewModel.EffectManager.IsValidMediaForEffect(media.MediaId, EffectType));
        }
       
        /// <summary>
        /// Created once on first read and cached, with IsValidMediaSelected as its can-execute
        /// check.
        /// </summary>
        public ICommand AddEffectToTimelineCommand =>
            _addEffectToTimelineCommand ??
            (_addEffectToTimelineCommand = new RelayCommand(AddEffectToTimeline, IsValidMediaSelected)
            );

        public void AddEffectToTimeline()
        {
            foreach (var mediaId in TimelineViewModel.EffectManager.AddEffectToSelectedMedia(EffectType))
            {
                TimelineViewModel.MediaProvider.MediaFromId(mediaId).EffectBeingAdded = true;
            }

            // The hotspot tip, when it is due for this type, comes before the added-effect popup.
            if (TimelineViewModel.ShouldShowHotspotTipDialog(EffectType))
            {
                TimelineViewModel.ShowHotspotTipDialog();
            }

            // No per-media popup is shown here. A single popup comes from the timeline, called
            // with false.
            TimelineViewModel.ShowEffectAddedPopup(false);

            TimelineViewModel.PropertiesState.ChangeMediaViewOnAddingEffect(EffectType);
        }
    }
}
