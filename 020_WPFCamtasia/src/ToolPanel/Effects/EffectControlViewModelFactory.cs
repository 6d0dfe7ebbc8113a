/*
 * Builds the tool panel's effect entries for each category by scanning effect folders on disk.
 * Each public Create method passes a default-effects folder and a user-effects folder, both from
 * the program info gate, plus a favorites category and a tool panel category, to the combining
 * CreateEffects. That method lists default entries first and user entries after. The per-folder
 * CreateEffects reads each subfolder's effect file through the editor interop, drops unsupported
 * entries and user entries that cannot be presets, and hands the rest to CreateAnEffect.
 * CreateAnEffect joins each entry to the shared services held in fields, a new favorites item, a
 * presetable-effect model and category-specific control actions.
 */
using System;
using System.Collections.Generic;
using SystemInterface.IO;
using InteropDependencies;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using WPFCamtasia.Presets;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Tools;
using SharedManagedTypes.Logging;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using WPFTimeline.Interfaces;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

namespace WPFCamtasia.ToolPanel.Effects
{
    /// <summary>
    /// Every field is set once in the constructor and no scan result is kept, so each Create call
    /// rescans the folders and returns new view model instances.
    /// </summary>
    public class EffectControlViewModelFactory : IEffectControlViewModelFactory
    {
        private readonly IEffectManager _effectManager;
        private readonly IFavoritesIdGenerator _favoritesIdGenerator;
        private readonly IFavoritesModifier _favoritesModifier;
        private readonly IEditorInterop _editorInterop;
        private readonly IDirectory _directory;
        private readonly IEffectPathProvider _effectPathProvider;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly IDragState _dragState;
        private readonly IDragDataSerializer _dragDataSerializer;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IPropertiesPanelViewChanger _propertiesPanelViewChanger;
        private readonly IPropertiesPanelVisualState _propertiesPanelVisualState;
        private readonly IErrorLogger _errorLogger;
        private readonly IPreviewManager _previewManager;
        private readonly IMediaProvider _mediaProvider;
        private readonly ITimelineViewModel _timelineViewModel;
        private readonly IPlayheadViewModel _playheadViewModel;
        private readonly IPreviewProjectPathProvider _previewProjectPathProvider;

        /// <summary>
        /// A null for any of the eighteen dependencies throws an ArgumentNullException naming that
        /// parameter, so the Create methods can use the fields without checking them again.
        /// </summary>
        public EffectControlViewModelFactory(IEffectManager effectManager,
            IFavoritesIdGenerator favoritesIdGenerator,
            IFavoritesModifier favoritesModifier,
            IEditorInterop editorInterop,
            IDragState dragState,
            IDirectory directory,
            IEffectPathProvider effectPathProvider,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IProgramInfoGate programInfoGate,
            IPropertiesPanelViewChanger propertiesPanelViewChanger,
            IPropertiesPanelVisualState propertiesPanelVisualState,
            IErrorLogger errorLogger,
            IPreviewManager previewManager,
            IMediaProvider mediaProvider,
            ITimelineViewModel timelineViewModel,
            IDragDataSerializer dragDataSerializer,
            IPlayheadViewModel playheadViewModel,
            IPreviewProjectPathProvider previewProjectPathProvider)
        {
            _effectManager = effectManager ?? throw new ArgumentNullException("effectManager");
            _favoritesIdGenerator = favoritesIdGenerator ?? throw new ArgumentNullException("favoritesIdGenerator");
            _favoritesModifier = favoritesModifier ?? throw new ArgumentNullException("favoritesModifier");
            _editorInterop = editorInterop ?? throw new ArgumentNullException("editorInterop");
            _dragState = dragState ?? throw new ArgumentNullException("dragState");
            _directory = directory ?? throw new ArgumentNullException("directory");
            _effectPathProvider = effectPathProvider ?? throw new ArgumentNullException("effectPathProvider");
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException("editingAnalyticsEventTrackerTracker");
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException("programInfoGate");
            _propertiesPanelViewChanger = propertiesPanelViewChanger ?? throw new ArgumentNullException("propertiesPanelViewChanger");
            _propertiesPanelVisualState = propertiesPanelVisualState ?? throw new ArgumentNullException("propertiesPanelVisualState");
            _errorLogger = errorLogger ?? throw new ArgumentNullException("errorLogger");
            _previewManager = previewManager ?? throw new ArgumentNullException("previewManager");
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException("mediaProvider");
            _timelineViewModel = timelineViewModel ?? throw new ArgumentNullException("timelineViewModel");
            _dragDataSerializer = dragDataSerializer ?? throw new ArgumentNullException("dragDataSerializer");
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException("playheadViewModel");
            _previewProjectPathProvider = previewProjectPathProvider ?? throw new ArgumentNullException("previewProjectPathProvider");
        }

        public IList<ToolPanelEffectControlViewModel> CreateVisualEffects()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultVisualEffects(),
                _programInfoGate.GetFolderForUserVisualEffects(),
                FavoritesCategoryName.VisualEffects,
                ToolPanelCategory.VisualEffects);
        }

        public IList<ToolPanelEffectControlViewModel> CreateAudioEffects()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultAudioEffects(),
                _programInfoGate.GetFolderForUserAudioEffects(),
                FavoritesCategoryName.AudioEffects,
                ToolPanelCategory.AudioEffects);
        }

        public IList<ToolPanelEffectControlViewModel> CreateCursorEffects()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultCursorEffects(),
                _programInfoGate.GetFolderForUserCursorEffects(),
                FavoritesCategoryName.CursorEffects,
                ToolPanelCategory.CursorEffects);
        }

        /// <summary>
        /// Left-click and right-click cursor effects read their own folders and keep their own tool
        /// panel category, but they share the CursorEffects favorites category with
        /// CreateCursorEffects.
        /// </summary>
        public IList<ToolPanelEffectControlViewModel> CreateLeftClickCursorEffects()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultLeftClickCursorEffects(),
                _programInfoGate.GetFolderForUserLeftClickCursorEffects(),
                FavoritesCategoryName.CursorEffects,
                ToolPanelCategory.LeftClickCursorEffects);
        }

        public IList<ToolPanelEffectControlViewModel> CreateRightClickCursorEffects()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultRightClickCursorEffects(),
                _programInfoGate.GetFolderForUserRightClickCursorEffects(),
                FavoritesCategoryName.CursorEffects,
                ToolPanelCategory.RightClickCursorEffects);
        }

        public IList<ToolPanelEffectControlViewModel> CreateBehaviors()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultBehaviorEffects(),
                _programInfoGate.GetFolderForUserBehaviorEffects(),
                FavoritesCategoryName.Behaviors,
                ToolPanelCategory.Behaviors);
        }

        /// <summary>
        /// Dynamic captions go through the same scan, but their category value makes the per-folder
        /// CreateEffects and CreateAnEffect choose the caption-specific file reader and control
        /// actions.
        /// </summary>
        public IList<ToolPanelEffectControlViewModel> CreateDynamicCaptions()
        {
            return CreateEffects(
                _programInfoGate.GetFolderForDefaultDynamicCaptions(),
                _programInfoGate.GetFolderForUserDynamicCaptions(),
                FavoritesCategoryName.DynamicCaptions,
                ToolPanelCategory.DynamicCaptions);
        }

        /// <summary>
        /// Joins the two folder scans, default effects before user-created ones, without removing
        /// duplicates; if neither folder exists the list is empty. For example, two default
        /// subfolders and one presetable user subfolder give three entries in that order.
        /// </summary>
        private IList<ToolPanelEffectControlViewModel> CreateEffects(string defaultEffectsRootFolderPath, 
            string userEffectsRootFolderPath,
            FavoritesCategoryName favoritesCategory,
            ToolPanelCategory toolPanelCategory)
        {
            var result = new List<ToolPanelEffectControlViewModel>();
            // Passing false marks these as shipped defaults, so they skip the presetable filter in
            // the per-folder scan.
            foreach (var controlViewModel in CreateEffects(defaultEffectsRootFolderPath, favoritesCategory, toolPanelCategory, false))
            {
                result.Add(controlViewModel);
            }

            foreach (var controlViewModel in CreateEffects(userEffectsRootFolderPath, favoritesCategory, toolPanelCategory, true))
            {
                result.Add(controlViewModel);
            }

            return result;
        }

        /// <summary>
        /// Turns each immediate subfolder of the root into at most one entry, in the order the
        /// directory abstraction returns them. A missing root folder is not an error and yields an
        /// empty list.
        /// </summary>
        private List<ToolPanelEffectControlViewModel> CreateEffects(string effectsRootFolderPath, 
            FavoritesCategoryName favoritesCategory,
            ToolPanelCategory toolPanelCategory, 
            bool isUserCreated)
        {
            var result = new List<ToolPanelEffectControlViewModel>();
            if (_directory.Exists(effectsRootFolderPath))
            {
                foreach (var effectDir in _directory.GetDirectories(effectsRootFolderPath))
                {
                    // Each subfolder stands for one effect; the path provider maps the folder to
                    // the effect file inside it.
                    var effectFilePath = _effectPathProvider.GetEffectFilePath(effectDir);

                    EffectData effectData;
                    // Dynamic captions use a separate interop reader; every other category reads a
                    // regular effect file.
                    if (toolPanelCategory == ToolPanelCategory.DynamicCaptions)
                    {
                        effectData = _editorInterop.GetEffectDataFromDynamicCaptionFilePath(effectFilePath);
                    }
                    else
                    {
                        effectData = _editorInterop.GetEffectDataFromEffectFilePath(effectFilePath);
                    }
                    // User-created folders are kept only when their effect can be a preset;
                    // default folders bypass this check.
                    if (isUserCreated && !effectData.IsPresetable)
                        continue;
                    // Unsupported effects are dropped from both folders, so a subfolder that fails
                    // either check leaves no entry.
                    if (!effectData.IsSupported)
                        continue;

                    // The LUT flag comes from the effect definition's model name and is passed
                    // into CreateAnEffect, where it feeds the favorites id generator.
                    bool isLutFilter = effectData.EffectDef.ModelName == "LutEffect";
                    // Folder scans never ask for scrolling into view; only outside callers of
                    // CreateAnEffect can pass true.
                    result.Add(CreateAnEffect(effectData,
                        favoritesCategory,
                        toolPanelCategory,
                        isUserCreated,
                        isLutFilter,
                        false));
                }
            }

            return result;
        }

        /// <summary>
        /// Public so that a single effect can be turned into an entry outside the folder scans, for
        /// instance with shouldScrollIntoView set to true. Each call creates its own favorites and
        /// preset view models, but every entry shares the factory's service instances.
        /// </summary>
        public ToolPanelEffectControlViewModel CreateAnEffect(EffectData effectData,
            FavoritesCategoryName favoritesCategory, 
            ToolPanelCategory toolPanelCategory, 
            bool isUserCreated,
            bool isLutFilter,
            bool shouldScrollIntoView)
        {
            // The favorites id is derived from the effect data, whether the effect is user-created
            // and the LUT flag.
            var favoritesId = _favoritesIdGenerator.CreateEffectFavoriteId(effectData, isUserCreated, isLutFilter);
            var favoritableViewModel = new FavoriteItemViewModel(favoritesCategory, _favoritesModifier, favoritesId, _editingAnalyticsEventTrackerTracker);
            // The file path is passed as a delegate, so the preset view model reads
            // effectData.FilePath at the time it calls it instead of receiving a string taken now.
            var presetableEffectViewModel = new PresetableEffectViewModel(_directory, _effectPathProvider,
                () => { return effectData.FilePath; }, isUserCreated, shouldScrollIntoView);

            // Dynamic captions get actions built on the editor interop and the playhead; every
            // other category gets actions built on the media provider, effect manager and editor
            // interop.
            IEffectControlActions effectControlActions = toolPanelCategory == ToolPanelCategory.DynamicCaptions ?
                CreateDynamicCaptionControlActions() : CreateEffectControlActions();

            // The thumbnail loader gate is fetched from the editor interop on each call, and the
            // same interop is also passed in directly.
            return new ToolPanelEffectControlViewModel(effectData,
                toolPanelCategory,
                 _timelineViewModel,
                favoritableViewModel,
                presetableEffectViewModel,
                _editorInterop, _editorInterop.GetThumbnailLoaderGate(),
                _propertiesPanelViewChanger,
                _propertiesPanelVisualState,
                _errorLogger,
                _previewManager,
                effectControlActions, _previewProjectPathProvider);
        }

        /// <summary>
        /// A new actions object is made for each entry; entries share only the services passed into
        /// it.
        /// </summary>
        private IEffectControlActions CreateEffectControlActions()
        {
            return new EffectControlActions(_mediaProvider, _effectManager, _editorInterop);
        }

        private IEffectControlActions CreateDynamicCaptionControlActions()
        {
            return new DynamicCaptionControlActions(_editorInterop, _playheadViewModel);
        }
    }
}
