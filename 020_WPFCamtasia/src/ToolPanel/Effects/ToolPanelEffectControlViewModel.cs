/*
 * Exposes one effect file to the tool panel, together with its favorite and preset models, its
 * preview sources and a renaming property. Renaming and adding go through the injected
 * IEffectControlActions, and the item itself only keeps its local state and notifies others. When
 * the command runs, the actions add the effect first. After that the properties panel is opened on
 * the effect if it has an EffectDef, and finally the timeline shows its added popup. The display
 * name is copied from EffectData once, and from then on it changes only through the setter.
 */
using System;
using System.Windows.Input;
using InteropDependencies.Effects;
using SharedManagedTypes.Logging;
using WPFCamtasia.Presets;
using WPFCommonFiles;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Tools;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using IPreviewManager = ObsaDex.Luma.CSRenderLib.Interfaces.IPreviewManager;

namespace WPFCamtasia.ToolPanel.Effects
{
    /// <summary>
    /// One tool panel item for an effect, behavior, cursor effect or dynamic caption read from an
    /// effect file. What adding it to the timeline means is left to the actions it is given; after
    /// an add the properties panel shows the effect and the timeline tells the user it was added.
    /// </summary>
    public class ToolPanelEffectControlViewModel : ViewModelBase, IFavoriteable
    {
        private readonly ITimelineViewModel _timelineViewModel;
        private readonly IPropertiesPanelViewChanger _propertiesPanelViewChanger;
        private readonly IPropertiesPanelVisualState _propertiesPanelVisualState;
        private readonly IPreviewProjectPathProvider _previewProjectPathProvider;
        private readonly IEffectControlActions _effectControlActions;
        private ICommand _addEffectToTimelineCommand;
        /// <summary>
        /// Starts as EffectData.DisplayName; the setter updates only this copy, not EffectData.
        /// </summary>
        private string _effectDisplayName;

        public ToolPanelEffectControlViewModel(EffectData effectData,
            ToolPanelCategory toolPanelCategory,
            ITimelineViewModel timelineViewModel,
            IFavoriteItemViewModel favoriteViewModel,
            IPresetableItemViewModel presetableItemViewModel,
            IEditorInterop editorInterop,
            IThumbnailLoaderGate thumbnailLoaderGate,
            IPropertiesPanelViewChanger propertiesPanelViewChanger,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            IErrorLogger errorLogger,
            IPreviewManager previewManager,
            IEffectControlActions effectControlActions,
            IPreviewProjectPathProvider previewProjectPathProvider)
        {
            EffectData = effectData ?? throw new ArgumentNullException(nameof(effectData));
            ToolPanelCategory = toolPanelCategory;
            _timelineViewModel = timelineViewModel ?? throw new ArgumentNullException(nameof(timelineViewModel));
            FavoriteViewModel = favoriteViewModel ?? throw new ArgumentNullException(nameof(favoriteViewModel));
            PresetableItemViewModel = presetableItemViewModel ?? throw new ArgumentNullException(nameof(presetableItemViewModel));
            EditorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            // ThumbnailLoaderGate and PreviewManager are the only dependencies stored without a
            // null check, so either may be null.
            ThumbnailLoaderGate = thumbnailLoaderGate;
            _propertiesPanelViewChanger = propertiesPanelViewChanger ?? throw new ArgumentNullException(nameof(propertiesPanelViewChanger));
            _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new ArgumentNullException(nameof(propertiesPanelVisualState));
            PreviewManager = previewManager;
            _effectControlActions = effectControlActions ?? throw new ArgumentNullException(nameof(effectControlActions));
            _previewProjectPathProvider = previewProjectPathProvider ?? throw new ArgumentNullException(nameof(previewProjectPathProvider));
            _effectDisplayName = effectData.DisplayName;
        }

        /// <summary>
        /// Raised only after a rename that changed the name, with the item's category so that list
        /// can react.
        /// </summary>
        public event EventHandler<ToolItemRenamedEventArgs> ToolItemRenamed;

        public EffectData EffectData { get; }
        public EffectDef EffectDef => EffectData.EffectDef;
        /// <summary>
        /// Null when the effect has no EffectDef, and the actions then receive a null model name.
        /// </summary>
        public string EffectModelName => EffectData.EffectDef?.ModelName;
        public string FilePath => EffectData.FilePath;
        public ToolPanelCategory ToolPanelCategory { get; }
        public IFavoriteItemViewModel FavoriteViewModel { get; }
        public IPresetableItemViewModel PresetableItemViewModel { get; }
        public string MenuAddEffectResource => _effectControlActions.MenuAddEffectResource;

        /// <summary>
        /// The hover preview renders the effect through these, over its generated preview project.
        /// </summary>
        public IEditorInterop EditorInterop { get; }
        public IThumbnailLoaderGate ThumbnailLoaderGate { get; }
        public IPreviewManager PreviewManager { get; }
        /// <summary>
        /// Null without an EffectDef; otherwise the effect's category and model name choose the
        /// generated preview project.
        /// </summary>
        public string PreviewProjectPath => EffectDef == null ? null : _previewProjectPathProvider.GetGeneratedPreviewBaseProjectPath(EffectDef.Category, EffectModelName);

        /// <summary>
        /// A new name is written to the effect file through the actions, then the item's category
        /// is told so its list can be sorted again.
        /// </summary>
        public string EffectDisplayName
        {
            get => _effectDisplayName;
            set
            {
                // Setting the same name is a no-op, with no file write, notification or event.
                if (value == _effectDisplayName)
                {
                    return;
                }
                // The file is written first; if this throws, the local name, the notification and
                // the event are all skipped.
                _effectControlActions.ChangeEffectDisplayName(FilePath, value);
                _effectDisplayName = value;
                OnPropertyChanged();
                ToolItemRenamed?.Invoke(this, new ToolItemRenamedEventArgs { ToolPanelCategory = ToolPanelCategory });
            }
        }

        /// <summary>
        /// Created once on first read; CanExecute asks the actions again each time, using the
        /// current model name.
        /// </summary>
        public ICommand AddEffectToTimelineCommand => _addEffectToTimelineCommand ??=
            new RelayCommand(AddEffectToTimeline, () => _effectControlActions.CanAddEffectToTimeline(EffectModelName));

        private void AddEffectToTimeline()
        {
            _effectControlActions.AddEffectToTimeline(EffectModelName, FilePath);
            // Effects without an EffectDef are still added, but the properties panel is left as it
            // was.
            if (EffectDef != null)
            {
                // The panel is opened before its view is switched to this effect.
                _propertiesPanelVisualState.IsPanelOpen = true;
                _propertiesPanelViewChanger.ChangeMediaViewForEffect(EffectDef.Category, EffectModelName);
            }
            // Passes true only for items in the Behaviors category, so the popup can differ for
            // them.
            _timelineViewModel.ShowEffectAddedPopup(ToolPanelCategory == ToolPanelCategory.Behaviors);
        }
    }
}
