/*
 * Holds the timeline state of one effect on a clip: its ids, its model and category names, its
 * parametric start and duration in frames, its bypass and selection flags, and two selection-wide
 * flags (AreAllSelectedEffectsDisabled, CanAllSelectedEffectsBeCopiedOrDisabled) that each effect
 * stores for itself. Change notifications come from SetProperty in the view model base. Derived
 * properties such as EffectiveParametricStartFrame are raised by hand when their source changes.
 * Selection requests go out through the effect manager in SetIsSelected, and the IsSelected and
 * IsBypassed setters call the manager back so it can recompute the selection-wide flags.
 * MediaEffectsViewModel keeps these items and lays them out in rows.
 */
using InteropDependencies;
using WPFCommonFiles;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using IViewportInfoProvider = WPFCommonFiles.Interfaces.IViewportInfoProvider;

namespace WPFTimeline.ViewModel.EffectViewModel
{
    /// <summary>
    /// One effect placed on a media on the timeline. Its kind is read from the effect's category
    /// (EffectCategoryNames) and model name; selecting it goes through the effect manager.
    /// </summary>
    public class EffectViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, IEffectViewModel
    {
        /// <summary>
        /// Shared with the other effects of the timeline. The IsBypassed and IsSelected setters
        /// call it on every real change, so a null manager would throw on the first such change.
        /// </summary>
        private readonly IEffectManager _effectManager;

        private bool _isSelected;
        private bool _isBypassed;
        private long _parametricStartFrame;
        private long _parametricDurationInFrames;
        private bool _areAllSelectedEffectsDisabled;
        private bool _canAllSelectedEffectsBeCopiedOrDisabled;

        public EffectViewModel(
            IEffectManager effectManager,
            IViewportInfoProvider viewportInfoProvider,
            ITimelineCommandProvider timelineCommandProvider,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            IPixelsPerFrameProvider pixelsPerFrameProvider,
            IProjectRatesProvider projectRatesProvider)
        {
            _effectManager = effectManager;
            ViewportInfoProvider = viewportInfoProvider;
            TimelineCommandProvider = timelineCommandProvider;
            PropertiesPanelVisualState = propertiesPanelVisualState;
            PixelsPerFrameProvider = pixelsPerFrameProvider;
            ProjectRatesProvider = projectRatesProvider;
        }

        public IViewportInfoProvider ViewportInfoProvider { get; }
        public ITimelineCommandProvider TimelineCommandProvider { get; }
        public IPropertiesPanelVisualState PropertiesPanelVisualState { get; }
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        public IProjectRatesProvider ProjectRatesProvider { get; }

        public ObjectId ParentMediaId { get; set; }
        public ObjectId EffectId { get; set; }
        public string EffectModelName { get; set; }
        public string EffectCategoryName { get; set; }
        public string EffectDisplayName => EffectModelName;

        public long ParametricStartFrame
        {
            get => _parametricStartFrame;
            set
            {
                // EffectiveParametricStartFrame has no field of its own, so its binding is told
                // only when SetProperty reports that the start really changed. For example,
                // setting -5 and then 10 raises it twice, and it reads 0 and then 10.
                if (SetProperty(ref _parametricStartFrame, value))
                {
                    OnPropertyChanged(nameof(EffectiveParametricStartFrame));
                }
            }
        }

        public long ParametricDurationInFrames
        {
            get => _parametricDurationInFrames;
            set => SetProperty(ref _parametricDurationInFrames, value);
        }

        /// <summary>
        /// An effect cannot start before its media, so a negative start counts as none.
        /// </summary>
        public long EffectiveParametricStartFrame => ParametricStartFrame < 0 ? 0 : ParametricStartFrame;

        public bool IsBypassed
        {
            get => _isBypassed;
            set
            {
                if (SetProperty(ref _isBypassed, value))
                {
                    // Setting the same value again skips the call. Only a real flip makes the
                    // manager recompute whether all selected effects are disabled.
                    _effectManager.UpdateAreAllSelectedEffectsDisabled();
                }
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (SetProperty(ref _isSelected, value))
                {
                    // A selection change can affect both selection-wide flags, while a bypass
                    // change above only touches the disabled one.
                    _effectManager.UpdateAreAllSelectedEffectsDisabled();
                    _effectManager.UpdateCanAllSelectedEffectsBeCopiedOrDisabled();
                }
            }
        }

        /// <summary>
        /// Does not write _isSelected here. It passes the parent media id, the effect id, the model
        /// name and both flags unchanged to the manager.
        /// </summary>
        public void SetIsSelected(bool selected, bool multiple) =>
            _effectManager.SelectEffect(ParentMediaId, EffectId, EffectModelName, selected, multiple);

        /// <summary>
        /// These are exact, case-sensitive string compares, so a null or differently cased category
        /// makes every one of them false. IsClipSpeed below goes by model name, not category.
        /// </summary>
        public bool IsVisualEffect => EffectCategoryName == EffectCategoryNames.VisualEffects;
        public bool IsAudioEffect => EffectCategoryName == EffectCategoryNames.AudioEffects;
        public bool IsCursorEffect => EffectCategoryName == EffectCategoryNames.CursorEffects;
        public bool IsCursorClickEffect => EffectCategoryName == EffectCategoryNames.CursorClickEffects;
        public bool IsClipSpeed => EffectModelName == EffectNames.ClipSpeed;

        /// <summary>
        /// Clip speed, hot spot, behavior, device frame and unknown effects (no model name, as
        /// EffectCollections.UnknownEffect) are not trimmed or dragged on the timeline.
        /// </summary>
        public bool CanTrimAndDrag => EffectTrimDragHelper.CanTrimAndDragEffect(IsClipSpeed, EffectModelName == EffectNames.HotSpot,
            EffectCategoryName == EffectCategoryNames.Behaviors, EffectModelName is EffectNames.DeviceFrame or EffectNames.LegacyDeviceFrame,
            string.IsNullOrEmpty(EffectModelName));

        /// <summary>
        /// Nothing in this class sets it; the public setter receives the selection-wide result, and
        /// each effect keeps its own copy for its bindings.
        /// </summary>
        public bool AreAllSelectedEffectsDisabled
        {
            get => _areAllSelectedEffectsDisabled;
            set => SetProperty(ref _areAllSelectedEffectsDisabled, value);
        }

        public bool CanAllSelectedEffectsBeCopiedOrDisabled
        {
            get => _canAllSelectedEffectsBeCopiedOrDisabled;
            set => SetProperty(ref _canAllSelectedEffectsBeCopiedOrDisabled, value);
        }

        /// <summary>
        /// Raises notifications without changing any value, so views re-read the duration and
        /// effective start after the media's duration changed.
        /// </summary>
        public void OnMediaDurationChanged()
        {
            OnPropertyChanged(nameof(ParametricDurationInFrames));
            OnPropertyChanged(nameof(EffectiveParametricStartFrame));
        }

        /// <summary>
        /// Only raises a notification for EffectDisplayName. Nothing stored changes, and bindings
        /// on the label re-read the same name.
        /// </summary>
        public void UpdateLabelOffset() => OnPropertyChanged(nameof(EffectDisplayName));

        /// <summary>
        /// Holds nothing to release. MediaEffectsViewModel.Remove calls it right after taking the
        /// effect out of its list.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
