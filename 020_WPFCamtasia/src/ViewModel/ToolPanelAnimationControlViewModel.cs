/*
 * Backs one animation entry in the tool panel. It exposes display text and preview assets for a
 * canned animation type, plus a command that applies that animation to the timeline. The command's
 * can-execute check, IsValidMediaSelected, reads the current media selection from the media
 * provider and the gates from the editor interop, so the entry's availability follows the
 * selection each time WPF asks. Running the command either applies smart focus directly, or adds
 * the animation at the playhead under performance tracking and then reports it to the analytics
 * tracker.
 */
using InteropDependencies.Animations;
using InteropDependencies.Timeline;
using System;
using System.Linq;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Performance;
using WPFTimeline.Interfaces;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Animation thumbnail ViewModel used by the tool panel.
    /// </summary>
    public class ToolPanelAnimationControlViewModel : ViewModelBase, IFavoriteable
    {
        private readonly IMediaProvider _mediaProvider = null;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker = null;

        private WPFCommonFiles.Interfaces.IEditorInterop EditorInterop { get; }
        public CannedAnimationType CannedAnimationType { get; }
        public IFavoriteItemViewModel FavoriteViewModel { get; }
        /// <summary>
        /// Separator entries show no text, but the two preview paths below are looked up from the
        /// animation type whatever IsSeparator holds.
        /// </summary>
        public string AnimationMenuName => IsSeparator ? string.Empty : CannedAnimationTypeHelper.MenuNameFromAnimationType(CannedAnimationType);
        public string AnimationName => IsSeparator ? string.Empty : CannedAnimationTypeHelper.NameFromAnimationType(CannedAnimationType);
        public string AnimationPreviewVideo => CannedAnimationTypeHelper.PreviewVideoFromAnimationType(CannedAnimationType);
        public string AnimationPreviewThumb => CannedAnimationTypeHelper.PreviewThumbFromAnimationType(CannedAnimationType);

        public bool IsSeparator { get; set; }

        private string _AnimationMenuShortcutText;
        public string AnimationMenuShortcutText
        {
            get { return _AnimationMenuShortcutText; }
            set { SetProperty(ref _AnimationMenuShortcutText, value, () => AnimationMenuShortcutText); }
        }

        public ToolPanelAnimationControlViewModel(
            CannedAnimationType animationType,
            WPFCommonFiles.Interfaces.IEditorInterop editorInterop,
            IFavoriteItemViewModel favoriteItemViewModel,
            IEditingAnalyticsEventTracker editingAnalyticsEventTracker,
            IMediaProvider mediaProvider)
        {
            CannedAnimationType = animationType;
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            EditorInterop = editorInterop;
            FavoriteViewModel = favoriteItemViewModel;
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTracker));
        }

        /// <summary>
        /// Checks rules in order and returns at the first that decides. The selection needs at
        /// least one media that is not internal rev, and a track gate must exist. Smart focus then
        /// depends only on the timeline gate; any other type needs at least one selected media that
        /// the track gate accepts. Example: with an empty selection Any returns false, so the
        /// method returns false before either gate is queried.
        /// </summary>
        private bool IsValidMediaSelected()
        {
            var selectedMedia = _mediaProvider.SelectedMedia();
            // Disable the context menu for a single media if it is not internal rev
            if (!selectedMedia.Any(m => !m.IsInternalRevMedia)) return false;
            // disable if track is gated
            if (EditorInterop.GetTrackGate() == null) return false;
            //disable for smart focus if timeline is not gated
            if (CannedAnimationType == CannedAnimationType.SmartFocus) return EditorInterop.GetTimelineGate().CanApplySmartFocus();
            
            //disable if selected media is not valid for animation(for example group is selected)
            return selectedMedia.Any(media => EditorInterop.GetTrackGate().IsValidMediaForAddAnimation(media.MediaId));
        }

        #region Animation Commands

        private System.Windows.Input.ICommand _addAnimationToTimelineCommand;
        /// <summary>
        /// Adds an animation to the timeline
        /// </summary>
        public System.Windows.Input.ICommand AddAnimationToTimelineCommand => _addAnimationToTimelineCommand ?? (_addAnimationToTimelineCommand = new RelayCommand(AddAnimationToTimeline, IsValidMediaSelected));

        private void AddAnimationToTimeline()
        {
            var api = EditorInterop.GetTimelineGate();
            // Smart focus goes through its own timeline call and returns early, so it is neither
            // performance-tracked nor reported to the analytics tracker.
            if (CannedAnimationType == CannedAnimationType.SmartFocus)
            {
                api.ApplySmartFocus();
                return;
            }
            void action() => api.AddAnimationAtPlayhead(CannedAnimationType);
            // The add runs inside the tracker with the animation type's name attached, and
            // analytics are recorded only after the action returns.
            PerformanceTracker.Track(NeverTranslateNS.NeverTranslateClass.NeverTranslate("AddAnimationToTimeline"), action, CannedAnimationType.ToString());
            _editingAnalyticsEventTrackerTracker.AddedAnimation(CannedAnimationType);
        }
        #endregion
    }
}
