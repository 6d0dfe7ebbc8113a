/*
 * Keeps the callout view models shown in an annotation tool panel, grouped by category, with a
 * separate copy of the ShapeWithText, ArrowAndLine and Shape callouts for every theme. Initialize
 * first loads the default callout files from the default folder and the user preset files from the
 * user folder. It then builds the per-theme copies and maps each category in _allVisibleCallouts
 * to either the unthemed collection or the selected theme's collection. A style combo box index
 * sets each visible callout's ShouldShow flag. Events from the theme picker, the theme provider,
 * the preset mediator, the editor interop and the event aggregator rebuild parts of this state.
 * Deleted items are unfavorited and removed from every collection, and favorites lookups by id
 * search all collections.
 */
namespace WPFCamtasia.ToolPanel.Annotations
{
    using InteropDependencies;
    using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
    using InteropDependencies.ApplicationInfo;
    using InteropDependencies.Annotations;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Input;
    using Theming;
    using Theming.Model;
    using Theming.Model.JsonConversion;
    using Theming.PickerControl;
    using WPFCommonFiles;
    using WPFCommonFiles.Analytics;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Annotations;
    using WPFCommonFiles.Events;
    using WPFCommonFiles.Favorites;
    using WPFCamtasia.Presets;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFElementsRes.Properties;
    using SystemInterface.IO;
    using WPFTimeline.Interfaces;
    using WPFTimeline.ViewModel.TimelineViewModel;
    using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;
    using CalloutType = InteropDependencies.Annotations.CalloutType;
    using Common = NeverTranslateNS.NeverTranslateClass;

    /// <summary>
    /// Serves the annotation panel through IAnnotationManager and answers favorites lookups through
    /// IFavoriteItemsFinder, whose FindItem and Category members are near the end of the class.
    /// </summary>
    public class AnnotationManagerViewModel: ViewModelBase, IAnnotationManager, IFavoriteItemsFinder
    {
        /// <summary>
        /// Every dependency is required and a null one throws ArgumentNullException. The event
        /// aggregator and the defaults factory are used only here, so they are not stored.
        /// Collections are not loaded until Initialize runs.
        /// </summary>
        public AnnotationManagerViewModel(
            IEditorInterop editorInterop,
            IProgramInfoGate programInfoGate,
            IFavoritesModifier favoritesModifier,             
            IMediaProvider mediaProvider,             
            IFavoritesIdGenerator favoritesIdGenerator,
            SetLastUsedCalloutFunction setLastUsedCalloutFunc,             
            IToolPanelThemePickerViewModel themePickerViewModel,
            IThemeProvider themeProvider,
            IThemeSerializer themeSerializer,
            IThemeFactory themeFactory,
            IFile fileWrapper,
            IDirectory directory,
            IPresetableToolDefaultGeneratorsFactory defaultGeneratorsFactory,
            IPresetMediator presetMediator,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IEventAggregator eventAggregator,
            ITimelineTabContainerViewModel timelineTabContainerViewModel)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _favoritesModifier = favoritesModifier ?? throw new ArgumentNullException(nameof(favoritesModifier));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _favoritesIdGenerator = favoritesIdGenerator ?? throw new ArgumentNullException(nameof(favoritesIdGenerator));
            _setLastUsedCalloutFunc = setLastUsedCalloutFunc ?? throw new ArgumentNullException(nameof(setLastUsedCalloutFunc));
            _themeFactory = themeFactory ?? throw new ArgumentNullException(nameof(themeFactory));
            ThemePickerViewModel = themePickerViewModel ?? throw new ArgumentNullException(nameof(themePickerViewModel));
            _fileWrapper = fileWrapper ?? throw new ArgumentNullException(nameof(fileWrapper));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _presetMediator = presetMediator ?? throw new ArgumentNullException(nameof(presetMediator));
            _editingAnalyticsEventTrackerTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }

            if (defaultGeneratorsFactory == null)
            {
                throw new ArgumentNullException(nameof(defaultGeneratorsFactory));
            }

            // The generator is created once and answers both restore commands' CanExecute checks
            // and performs the restores.
            _defaultGenerator = defaultGeneratorsFactory.CreateAnnotationsDefaultGenerator();

            // Observe ties CanExecute to property-changed notifications for ShouldRestoreAll. This
            // is why the restore methods and OnItemDeleted raise OnPropertyChanged for that
            // private property: without it the command's enabled state would go stale.
            RestoreAllDefaultCalloutsCommand = 
                new ActionCommand(RestoreAllDefaultCallouts, () => ShouldRestoreAll).Observe(this, nameof(ShouldRestoreAll));

            // Subscribed at construction, unlike the theme and preset-created handlers, which wait
            // for Initialize.
            _presetMediator.UserPresetsChanged += _presetMediator_UserPresetsChanged;

            // Fires ResetToDefaultProjectState, which re-reads the project's callout style and
            // reselects the default callout.
            eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(ResetToDefaultProjectState);
        }

        public event EventHandler ItemsLoaded;

        public IToolPanelThemePickerViewModel ThemePickerViewModel { get; }

        /// <summary>
        /// Order matters. LoadAllCallouts fills the category dictionaries that every later step
        /// indexes. Selecting Basic moves the index from 0 (All) to 3, so the setter already
        /// refreshes picker and visibility. The explicit UpdateCalloutVisibility covers repeat
        /// calls where the index does not change and the setter does nothing.
        /// </summary>
        public void Initialize()
        {
            LoadAllCallouts();
            SetCurrentSelectionToStyle(CalloutStyle.Basic);
            UpdateCalloutVisibility();
            InitializeDefaultCallout();

            // The handlers are attached only after the collections exist, and ItemsLoaded is
            // raised last so listeners see the loaded items.
            ThemePickerViewModel.SelectedThemeHasChanged += ThemePickerViewModel_SelectedThemeHasChanged;
            _themeProvider.ThemeListUpdated += _themeProvider_ThemeListUpdated;
            _editorInterop.AnnotationPresetCreated += AnnotationPresetCreatedHandler;
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Searches whatever collection is currently visible for ShapeWithText, which may be a
        /// themed copy. It takes the first item whose path contains the file name. If that file was
        /// skipped because it was missing on disk, the last-used callout is left unchanged.
        /// </summary>
        public void InitializeDefaultCallout()
        {
            ICalloutViewModel defaultCallout =
                ShapeWithTextCallouts.FirstOrDefault(vm => vm.FilePath.Contains(Common.NeverTranslate("31-basic-speech-bubble.json")));
            if (defaultCallout != null)
            {
                _setLastUsedCalloutFunc(defaultCallout.FilePath, defaultCallout.Type);
            }
        }

        /// <summary>
        /// Maps a style to its position in RemixCalloutStyles; for example Basic gives index 3. A
        /// style that is not in the list leaves the selection unchanged.
        /// </summary>
        public void SetCurrentSelectionToStyle(CalloutStyle style)
        {
            CalloutStyleComboBoxItem remixCalloutStyle = RemixCalloutStyles.FirstOrDefault(x => x.Style == style);
            if (remixCalloutStyle != null)
            {
                CurrentCalloutStyleIdx = RemixCalloutStyles.IndexOf(remixCalloutStyle);
            }
        }

        public ICommand RestoreAllDefaultCalloutsCommand { get; }
        /// <summary>
        /// Evaluated each time CanExecute is queried, so it reflects the generator's current answer
        /// rather than a cached value.
        /// </summary>
        private bool ShouldRestoreAll => _defaultGenerator.ShouldRestoreAll();

        /// <summary>
        /// The generator rewrites the default files, then every collection is rebuilt from disk.
        /// The restore command's state is re-evaluated afterwards.
        /// </summary>
        private void RestoreAllDefaultCallouts()
        {
            _defaultGenerator.GenerateDefault();
            LoadViewAfterRestore();
            OnPropertyChanged(nameof(ShouldRestoreAll));
        }

        /// <summary>
        /// Created on first access and then reused; CanExecute is asked separately for each
        /// category passed as the command parameter.
        /// </summary>
        public ICommand RestoreAnnotationCategoryCommand =>
            _restoreAnnotationCategoryCommand ?? (_restoreAnnotationCategoryCommand =
                 new RelayCommand<CalloutCategory>(RestoreAnnotationCategory, ShouldRestoreAnnotationCategory));

        private bool ShouldRestoreAnnotationCategory(CalloutCategory category)
        {
            return _defaultGenerator.ShouldRestoreCalloutCategory(category);
        }

        private void RestoreAnnotationCategory(CalloutCategory category)
        {
            _defaultGenerator.GenerateCalloutCategory(category);
            LoadViewAfterRestore();
            OnPropertyChanged(nameof(ShouldRestoreAll));
        }

        /// <summary>
        /// LoadAllCallouts points the remix categories back at the unthemed collections, so the
        /// selected theme has to be reapplied afterwards. This requires
        /// ThemePickerViewModel.SelectedItem to be non-null.
        /// </summary>
        private void LoadViewAfterRestore()
        {
            LoadAllCallouts();
            UpdateVisibleRemixCallouts(ThemePickerViewModel.SelectedItem.Theme);
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only themes listed in UpdatedThemeIDs, or not yet in a dictionary, get rebuilt
        /// collections; themes no longer returned by the provider are dropped. The visible mapping
        /// is then refreshed, because it may still point at a replaced or removed collection.
        /// </summary>
        private void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            GenerateThemedCallouts(CalloutCategory.ShapeWithText, WPFCommonFiles.Annotations.AnnotationCollections.ShapesWithText,
                _themedShapeWithTextDictionary, e.UpdatedThemeIDs);

            GenerateThemedCallouts(CalloutCategory.ArrowAndLine, WPFCommonFiles.Annotations.AnnotationCollections.ArrowsAndLines,
                _themedArrowAndLinesDictionary, e.UpdatedThemeIDs);

            GenerateThemedCallouts(CalloutCategory.Shape, WPFCommonFiles.Annotations.AnnotationCollections.Shapes,
                _themedShapesDictionary, e.UpdatedThemeIDs);

            UpdateVisibleRemixCallouts(ThemePickerViewModel.SelectedItem.Theme);
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void ThemePickerViewModel_SelectedThemeHasChanged(object sender, SelectedThemeEventArgs e)
        {
            UpdateVisibleRemixCallouts(e.Theme);
        }

        /// <summary>
        /// Reads the "calloutStyle" project metadata and converts it to a style. If the result is
        /// not in the combo list, the current selection stays.
        /// </summary>
        private void ResetToDefaultProjectState(bool isNewEmptyProject)
        {
            SetCurrentSelectionToStyle(CalloutStyleConverter.StringToCalloutStyle(_editorInterop.ReadProjectMetaData("calloutStyle")));
            InitializeDefaultCallout();
        }

        /// <summary>
        /// Only presetable types are accepted; any other type throws NotSupportedException. Passing
        /// true for scrolling switches the panel to the callout's tab and, for remix types, sets
        /// the style filter to User.
        /// </summary>
        private void AnnotationPresetCreatedHandler(object sender, AnnotationPresetCreatedEventArgs args)
        {
            if (!CalloutPresetHelper.IsPresetableType(args.Type))
            {
                throw new NotSupportedException(Common.NeverTranslate($"CalloutType {args.Type} is not supported for presetting."));
            }

            LoadUserCallout(args.Type, args.AnnotationPath, true);
        }

        /// <summary>
        /// Non-themed callouts load first, so user callouts are added to the fresh default
        /// collections before the themed copies are built.
        /// </summary>
        private void LoadAllCallouts()
        {
            LoadAllNonThemedCallouts();
            GenerateAllThemedCallouts();
        }

        /// <summary>
        /// The old view models are unsubscribed before their collections are replaced, so they stop
        /// raising OnItemDeleted. Each category then gets a new collection instance, which is why
        /// change notifications are raised for the three properties.
        /// </summary>
        private void LoadAllNonThemedCallouts()
        {
            UnsubscribeNonThemedCallouts();
            _defaultRemixCallouts[CalloutCategory.ArrowAndLine] = LoadDefaultCallouts(CalloutCategory.ArrowAndLine, WPFCommonFiles.Annotations.AnnotationCollections.ArrowsAndLines);
            _defaultRemixCallouts[CalloutCategory.Shape] = LoadDefaultCallouts(CalloutCategory.Shape, WPFCommonFiles.Annotations.AnnotationCollections.Shapes);
            _defaultRemixCallouts[CalloutCategory.ShapeWithText] = LoadDefaultCallouts(CalloutCategory.ShapeWithText, WPFCommonFiles.Annotations.AnnotationCollections.ShapesWithText);
            SketchMotionCallouts = LoadDefaultCallouts(CalloutCategory.SketchMotion, WPFCommonFiles.Annotations.AnnotationCollections.SketchMotionCallouts);
            BlurAndHighlightCallouts = LoadDefaultCallouts(CalloutCategory.BlurAndHighlight, WPFCommonFiles.Annotations.AnnotationCollections.BlurAndHighlightCallouts);
            KeystrokeCallouts = LoadDefaultCallouts(CalloutCategory.Keystrokes, WPFCommonFiles.Annotations.AnnotationCollections.KeystrokeCallouts);

            // User callouts are added into the collections that were just loaded; each load also
            // recomputes visibility.
            RefreshUserCallouts();
            OnPropertyChanged("SketchMotionCallouts");
            OnPropertyChanged("BlurAndHighlightCallouts");
            OnPropertyChanged("KeystrokeCallouts");

            // The visible map is reset to the unthemed collections here. A selected theme is
            // reapplied only by a later UpdateVisibleRemixCallouts.
            _allVisibleCallouts[CalloutCategory.ArrowAndLine] = _defaultRemixCallouts[CalloutCategory.ArrowAndLine];
            _allVisibleCallouts[CalloutCategory.Shape] = _defaultRemixCallouts[CalloutCategory.Shape];
            _allVisibleCallouts[CalloutCategory.ShapeWithText] = _defaultRemixCallouts[CalloutCategory.ShapeWithText];
            _allVisibleCallouts[CalloutCategory.SketchMotion] = SketchMotionCallouts;
            _allVisibleCallouts[CalloutCategory.BlurAndHighlight] = BlurAndHighlightCallouts;
            _allVisibleCallouts[CalloutCategory.Keystrokes] = KeystrokeCallouts;
        }

        /// <summary>
        /// The local named emptyIds holds every current theme id. Passing all of them as updated
        /// forces a rebuild of every theme's collections in all three categories.
        /// </summary>
        private void GenerateAllThemedCallouts()
        {
            IEnumerable<Guid> emptyIds = _themeProvider.GetAll().Select(theme => theme.Id);
            GenerateThemedCallouts(CalloutCategory.ShapeWithText, WPFCommonFiles.Annotations.AnnotationCollections.ShapesWithText, _themedShapeWithTextDictionary, emptyIds);
            GenerateThemedCallouts(CalloutCategory.ArrowAndLine, WPFCommonFiles.Annotations.AnnotationCollections.ArrowsAndLines, _themedArrowAndLinesDictionary, emptyIds);
            GenerateThemedCallouts(CalloutCategory.Shape, WPFCommonFiles.Annotations.AnnotationCollections.Shapes, _themedShapesDictionary, emptyIds);
        }

        /// <summary>
        /// Builds one unthemed view model per listed file that exists in the default folder;
        /// missing files are skipped without error. The favorite id and the thumbnail lookup name
        /// both come from the file name alone, and the thumbnail is generated after the item is
        /// added.
        /// </summary>
        private ObservableCollection<ICalloutViewModel> LoadDefaultCallouts(CalloutCategory calloutCategory,
            IEnumerable<AnnotationData> calloutDatas)
        {
            var callouts = new ObservableCollection<ICalloutViewModel>();
            var defaultDataFolder = _programInfoGate.GetFolderForDefaultCallouts();

            foreach (var calloutData in calloutDatas)
            {
                var filePath = Path.Combine(defaultDataFolder, calloutData.FileName);
                if (_fileWrapper.Exists(filePath))
                {
                    var calloutFavoriteId = _favoritesIdGenerator.CreateCalloutFavoriteId(calloutData.FileName);
                    var calloutViewModel = CreateCalloutViewModel(
                        calloutCategory, calloutData, 
                        _themeFactory.CreateEmptyTheme(), 
                        filePath, 
                        calloutFavoriteId,
                        calloutData.FileName,
                        isUserCreated: false,
                        shouldScrollIntoView: false);
                    callouts.Add(calloutViewModel);

                    calloutViewModel.GenerateThumbnail();
                }
            }

            return callouts;
        }

        /// <summary>
        /// Only user callouts are reloaded; default and themed collections are untouched.
        /// </summary>
        private void _presetMediator_UserPresetsChanged(object sender, EventArgs e)
        {
            RefreshUserCallouts();
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes all user-created items, then re-reads the whole user folder. Files whose type is
        /// not presetable are ignored, and items loaded this way are not scrolled into view.
        /// </summary>
        private void RefreshUserCallouts()
        {
            ClearUserCallouts();

            var fileFullPaths = _directory.GetFiles(_programInfoGate.GetFolderForUserCallouts());

            foreach (var fileFullPath in fileFullPaths)
            {
                var calloutType = _editorInterop.GetAnnotationTypeFromPath(fileFullPath);
                if (CalloutPresetHelper.IsPresetableType(calloutType))
                {
                    LoadUserCallout(calloutType, fileFullPath, false);
                }
            }
        }

        /// <summary>
        /// Only the non-themed collections are cleared, because LoadUserCallout adds user callouts
        /// only to those collections.
        /// </summary>
        private void ClearUserCallouts()
        {
            RemoveUserCalloutsFromCollection(_defaultRemixCallouts[CalloutCategory.ArrowAndLine]);
            RemoveUserCalloutsFromCollection(_defaultRemixCallouts[CalloutCategory.Shape]);
            RemoveUserCalloutsFromCollection(_defaultRemixCallouts[CalloutCategory.ShapeWithText]);
            RemoveUserCalloutsFromCollection(KeystrokeCallouts);
            RemoveUserCalloutsFromCollection(BlurAndHighlightCallouts);
            RemoveUserCalloutsFromCollection(SketchMotionCallouts);
        }

        private void RemoveUserCalloutsFromCollection(ObservableCollection<ICalloutViewModel> collection)
        {
            // ToList takes a snapshot first, because removing items from an ObservableCollection
            // while enumerating it throws InvalidOperationException.
            foreach (var upvm in collection.Where(c => c.PresetableViewModel.IsUserCreated).ToList())
            {
                collection.Remove(upvm);
            }
        }

        /// <summary>
        /// Builds a user-created view model for a preset file and appends it to the collection for
        /// its category.
        /// </summary>
        private void LoadUserCallout(CalloutType type, string fullPath, bool shouldScrollIntoView)
        {
            CalloutCategory category = CalloutPresetHelper.CalloutTypeToCategory(type);

            // Set only for a newly created preset: the panel switches to the matching tab, and for
            // remix types the filter switches to User. Switching to User also clears the theme and
            // hides the theme picker.
            if (shouldScrollIntoView)
            {
                ShowAnnotationTab(AnnotationTabConverter.CalloutTypeToAnnotationTab(category));
                if (CalloutPresetHelper.IsRemix(type))
                {
                    SetCurrentSelectionToStyle(CalloutStyle.User);
                }
            }

            // The callout data is built from the style for the category, the definition type for
            // the callout type and the bare file name. The favorite id is derived from that file
            // name.
            CalloutStyle calloutStyle = CalloutPresetHelper.CalloutCategoryToCalloutStyle(category);
            var calloutDefType = CalloutPresetHelper.CalloutTypeToCalloutDefType(type);
            var fileName = Path.GetFileName(fullPath);
            var favoriteId = _favoritesIdGenerator.CreateCalloutFavoriteId(fileName);
            AnnotationData calloutData = new AnnotationData(calloutStyle, calloutDefType, fileName);
            var calloutViewModel = CreateCalloutViewModel(category, calloutData, _themeFactory.CreateEmptyTheme(), fullPath, favoriteId, fileName, 
                isUserCreated: true,
                shouldScrollIntoView: shouldScrollIntoView);

            // Throws NotSupportedException for categories that the switch below does not map.
            var collectionForCategory = GetCalloutCollectionFromCategory(category);

            collectionForCategory.Add(calloutViewModel);

            calloutViewModel.GenerateThumbnail();

            // Recomputed so that the new item's ShouldShow matches the current style filter.
            UpdateCalloutVisibility();
        }

        /// <summary>
        /// Maps preset categories onto the stored collections. Keystrokes and KeyboardMouse share
        /// KeystrokeCallouts; BlurAndHighlight and BlurHighlight share BlurAndHighlightCallouts;
        /// the three remix categories use their unthemed collections.
        /// </summary>
        private ObservableCollection<ICalloutViewModel> GetCalloutCollectionFromCategory(CalloutCategory category)
        {
            switch (category)
            {
                case CalloutCategory.Keystrokes:
                case CalloutCategory.KeyboardMouse:
                    return KeystrokeCallouts;
                case CalloutCategory.Shape:
                case CalloutCategory.ArrowAndLine:
                case CalloutCategory.ShapeWithText:
                    return _defaultRemixCallouts[category];
                // The preset categories of the callouts (CalloutPresetHelper) are those of the callouts tab.
                case CalloutCategory.Callout:
                case CalloutCategory.CalloutWith:
                case CalloutCategory.CalloutWithout:
                    return _defaultRemixCallouts[CalloutCategory.ShapeWithText];
                case CalloutCategory.BlurAndHighlight:
                case CalloutCategory.BlurHighlight:
                    return BlurAndHighlightCallouts;
                case CalloutCategory.SketchMotion:
                    return SketchMotionCallouts;
                default:
                    throw new NotSupportedException(Common.NeverTranslate($"CalloutCategory {category} is not supported for presetting."));
            }
        }

        /// <summary>
        /// Falls back to the unthemed collections when no theme is given or the theme has no entry.
        /// Only the arrow-and-line dictionary is checked, so the other two are indexed directly and
        /// must hold the same theme id. Visibility is recomputed afterwards because the newly
        /// visible collections may carry stale ShouldShow flags.
        /// </summary>
        private void UpdateVisibleRemixCallouts(ITheme theme)
        {
            if (theme == null || !_themedArrowAndLinesDictionary.ContainsKey(theme.Id))
            {
                _allVisibleCallouts[CalloutCategory.ShapeWithText] = _defaultRemixCallouts[CalloutCategory.ShapeWithText];
                _allVisibleCallouts[CalloutCategory.ArrowAndLine] = _defaultRemixCallouts[CalloutCategory.ArrowAndLine];
                _allVisibleCallouts[CalloutCategory.Shape] = _defaultRemixCallouts[CalloutCategory.Shape];
            }
            else
            {
                _allVisibleCallouts[CalloutCategory.ShapeWithText] = _themedShapeWithTextDictionary[theme.Id];
                _allVisibleCallouts[CalloutCategory.ArrowAndLine] = _themedArrowAndLinesDictionary[theme.Id];
                _allVisibleCallouts[CalloutCategory.Shape] = _themedShapesDictionary[theme.Id];
            }

            OnPropertyChanged(nameof(ShapeWithTextCallouts));
            OnPropertyChanged(nameof(ShapeCallouts));
            OnPropertyChanged(nameof(ArrowAndLineCallouts));
            UpdateCalloutVisibility();
        }

        /// <summary>
        /// Brings one category's theme dictionary in line with the provider. For example, with keys
        /// {A,B}, provider themes {B,C} and updated ids {B}, A is unsubscribed, unfavorited and
        /// removed, B is rebuilt and C is created.
        /// </summary>
        private void GenerateThemedCallouts(CalloutCategory calloutCategory, IEnumerable<AnnotationData> calloutDatas,
            Dictionary<Guid, ObservableCollection<ICalloutViewModel>> currentDictionary, IEnumerable<Guid> updatedThemeIDs)
        {
            // This is a deferred query, so each Contains call below enumerates the provider's
            // themes again.
            var allThemeIDs = _themeProvider.GetAll().Select(t => t.Id);
            // ToList materializes the removed ids, so the dictionary can be modified later without
            // breaking this enumeration.
            var removedThemeIDs = currentDictionary.Keys.Where(k => !allThemeIDs.Contains(k)).ToList();

            UnsubscribeThemedCallouts(currentDictionary, removedThemeIDs);

            UpdateDeletedThemes(currentDictionary, removedThemeIDs);

            CreateThemedViewModels(currentDictionary, updatedThemeIDs, calloutDatas, calloutCategory);
        }

        /// <summary>
        /// Walks every entry but unsubscribes only the collections whose theme was removed.
        /// </summary>
        private void UnsubscribeThemedCallouts(Dictionary<Guid, ObservableCollection<ICalloutViewModel>> currentDictionary, IEnumerable<Guid> removedThemeIDs)
        {
            foreach (var kvp in currentDictionary)
            {
                var key = kvp.Key;
                if (removedThemeIDs.Contains(key))
                {
                    UnsubscribeCalloutViewModels(kvp.Value);
                }
            }
        }

        private void UnsubscribeNonThemedCallouts()
        {
            foreach (var collection in _defaultRemixCallouts.Values)
            {
                UnsubscribeCalloutViewModels(collection);
            }

            UnsubscribeCalloutViewModels(SketchMotionCallouts);
            UnsubscribeCalloutViewModels(BlurAndHighlightCallouts);
            UnsubscribeCalloutViewModels(KeystrokeCallouts);
        }

        private void UnsubscribeCalloutViewModels(ObservableCollection<ICalloutViewModel> collection)
        {
            foreach (var calloutViewModel in collection)
            {
                calloutViewModel.PresetableViewModel.PresetableItemDeleted -= OnItemDeleted;
                calloutViewModel.Unsubscribe();
            }
        }

        /// <summary>
        /// Each favorited item is unfavorited through its command, which lets callbacks drop it
        /// from the favorites collection. The theme's entry is removed only after its items have
        /// been enumerated.
        /// </summary>
        private void UpdateDeletedThemes(Dictionary<Guid, ObservableCollection<ICalloutViewModel>> dictionary, IEnumerable<Guid> removedThemeIDs)
        {
            foreach (var id in removedThemeIDs)
            {
                foreach (var calloutViewModel in dictionary[id])
                {
                    if (calloutViewModel.FavoriteViewModel.IsFavorited)
                    {
                        // Remove it from the favorites and allow callbacks to remove it from the favorite Callout collection
                        calloutViewModel.FavoriteViewModel.IsFavoritedCommand.Execute(false);
                    }
                }
                dictionary.Remove(id);
            }
        }

        /// <summary>
        /// Creates a collection for each provider theme that has no entry yet or is listed as
        /// updated. A rebuilt collection replaces the existing one, and other themes keep their
        /// current collections.
        /// </summary>
        private void CreateThemedViewModels(Dictionary<Guid, ObservableCollection<ICalloutViewModel>> dictionary, IEnumerable<Guid> updatedThemeIDs,
            IEnumerable<AnnotationData> calloutDatas, CalloutCategory calloutCategory)
        {
            foreach (var theme in _themeProvider.GetAll())
            {
                if (!dictionary.ContainsKey(theme.Id) || updatedThemeIDs.Contains(theme.Id))
                {
                    var callouts = new ObservableCollection<ICalloutViewModel>();
                    var defaultDataFolder = _programInfoGate.GetFolderForDefaultCallouts();

                    foreach (var calloutData in calloutDatas)
                    {
                        var filePath = Path.Combine(defaultDataFolder, calloutData.FileName);
                        if (_fileWrapper.Exists(filePath))
                        {
                            // Both the favorite id and the thumbnail lookup name include the theme
                            // id. For the same file they therefore differ from the unthemed copy's
                            // values and from every other theme's values.
                            var calloutFavoriteId = _favoritesIdGenerator.CreateCalloutFavoriteId(calloutData.FileName, theme.Id.ToString());
                            var thumbnailLookupName = calloutData.FileName + theme.Id.ToString();

                            var calloutViewModel = CreateCalloutViewModel(
                                calloutCategory, 
                                calloutData, 
                                theme, 
                                filePath, 
                                calloutFavoriteId, 
                                thumbnailLookupName,
                                isUserCreated: false,
                                shouldScrollIntoView: false);
                            callouts.Add(calloutViewModel);

                            // The thumbnail is generated with the serialized theme, so it reflects
                            // that theme's look rather than the file's defaults.
                            calloutViewModel.GenerateThumbnail(_themeSerializer.SerializeTheme(theme));
                        }
                    }

                    dictionary[theme.Id] = callouts;
                }
            }
        }

        /// <summary>
        /// Creates a callout view model and subscribes its presetable part to OnItemDeleted. That
        /// subscription is removed again in UnsubscribeCalloutViewModels and
        /// FindAndRemoveCalloutViewModels. The presetable part receives the file path through a
        /// closure capturing filePath.
        /// </summary>
        private CalloutViewModel CreateCalloutViewModel(CalloutCategory calloutCategory, AnnotationData data, ITheme theme, string filePath, string id,
            string calloutRequestSource, bool isUserCreated, bool shouldScrollIntoView)
        {
            var favoriteViewModel = new FavoriteItemViewModel(FavoritesCategoryName.Callouts, _favoritesModifier, id,
                _editingAnalyticsEventTrackerTracker);

            Func<string> pathFunc = () => { return filePath; };
            var presetableViewModel = new PresetableAnnotationViewModel(_fileWrapper, pathFunc, isUserCreated, shouldScrollIntoView);

            presetableViewModel.PresetableItemDeleted += OnItemDeleted;

            return new CalloutViewModel(
                calloutCategory, 
                data.Style, 
                data.Type, 
                filePath, 
                _editorInterop.GetThumbnailLoaderGate(), 
                favoriteViewModel, 
                presetableViewModel, 
                _mediaProvider, 
                calloutRequestSource, 
                theme, 
                _editorInterop.GetTimelineGate(),
                _editingAnalyticsEventTrackerTracker, 
                _timelineTabContainerViewModel);
        }

        /// <summary>
        /// The restore state is refreshed first, because a deleted default file can make restoring
        /// available.
        /// </summary>
        private void OnItemDeleted(object sender, PresetableItemDeletedEventArgs e)
        {
            OnPropertyChanged(nameof(ShouldRestoreAll));
            FindAndRemoveCalloutViewModels(e.FilePath);
        }

        /// <summary>
        /// Searches every default and themed collection. In each one only the first item whose path
        /// equals filePath is removed, using ordinal, case-sensitive string comparison. Each
        /// removed item is unfavorited, detached from OnItemDeleted and unsubscribed before
        /// removal.
        /// </summary>
        private void FindAndRemoveCalloutViewModels(string filePath)
        {
            foreach (var calloutCollection in GetAllCalloutCollections())
            {
                var calloutViewModel = calloutCollection.FirstOrDefault(vm => vm.FilePath.Equals(filePath));

                if (calloutViewModel != null)
                {
                    if (calloutViewModel.FavoriteViewModel.IsFavorited)
                    {
                        // Remove it from the favorites and allow callbacks to remove it from the favorite Callout collection
                        calloutViewModel.FavoriteViewModel.IsFavoritedCommand.Execute(false);
                    }

                    calloutViewModel.PresetableViewModel.PresetableItemDeleted -= OnItemDeleted;
                    calloutViewModel.Unsubscribe();
                    calloutCollection.Remove(calloutViewModel);
                }
            }
        }

        /// <summary>
        /// The current tab index.
        /// </summary>
        public int CurrentAnnotationTabIndex
        {
            get => _currentAnnotationTabIndex;
            // Set by ShowAnnotationTab with the enum value of the tab, so tab order in the view
            // must match the enum.
            set => SetProperty(ref _currentAnnotationTabIndex, value);
        }

        /// <summary>
        /// These three return whichever collection _allVisibleCallouts currently maps. Before
        /// Initialize the map is empty, and reading them throws KeyNotFoundException.
        /// </summary>
        public ObservableCollection<ICalloutViewModel> ShapeWithTextCallouts =>
            _allVisibleCallouts[CalloutCategory.ShapeWithText];

        public ObservableCollection<ICalloutViewModel> ArrowAndLineCallouts =>
            _allVisibleCallouts[CalloutCategory.ArrowAndLine];

        public ObservableCollection<ICalloutViewModel> ShapeCallouts =>
            _allVisibleCallouts[CalloutCategory.Shape];

        /// <summary>
        /// Starts as an empty collection, so the first UnsubscribeNonThemedCallouts has something
        /// to enumerate; LoadAllNonThemedCallouts replaces it.
        /// </summary>
        public ObservableCollection<ICalloutViewModel> SketchMotionCallouts { get; private set; } =
            new ObservableCollection<ICalloutViewModel>();

        public ObservableCollection<ICalloutViewModel> BlurAndHighlightCallouts { get; private set; } =
            new ObservableCollection<ICalloutViewModel>();

        public ObservableCollection<ICalloutViewModel> KeystrokeCallouts { get; private set; } =
            new ObservableCollection<ICalloutViewModel>();

        /// <summary>
        /// Callout Style Combobox Item Selected
        /// </summary>
        public CalloutStyleComboBoxItem CurrentCalloutStyleItem => RemixCalloutStyles.ElementAt(CurrentCalloutStyleIdx);

        /// <summary>
        /// Current index of the selected callout style in the Remix callout combobox
        /// </summary>
        public int CurrentCalloutStyleIdx
        {
            get => _currentCalloutStyleIdx;
            set
            {
                // The picker and the visibility are refreshed only when the index actually
                // changes; setting the same index does nothing.
                if (SetProperty(ref _currentCalloutStyleIdx, value))
                {
                    UpdateThemePickerVisibility();
                    UpdateCalloutVisibility();
                }
            }
        }

        /// <summary>
        /// The User style clears the theme and hides the picker, because user callouts exist only
        /// unthemed. Any other style shows the picker.
        /// </summary>
        private void UpdateThemePickerVisibility()
        {
            bool isUserCalloutStyle = CurrentCalloutStyleItem.Style == CalloutStyle.User;
            if (isUserCalloutStyle)
            {
                ThemePickerViewModel.SetThemeToNone();
            }
            ThemePickerViewModel.ShouldShowThemePicker = !isUserCalloutStyle;
        }

        /// <summary>
        /// List order defines the indices: All 0, separator 1, Abstract 2, Basic 3, Bold 4,
        /// Industrial 5, User 6.
        /// </summary>
        private List<CalloutStyleComboBoxItem> CreateRemixCalloutStyles()
        {
            return new List<CalloutStyleComboBoxItem>
            {
                new CalloutStyleComboBoxItem{Style = CalloutStyle.All, StringVal = Resources.IDS_Style_All},
                new CalloutStyleComboBoxItem{IsSeparator = true},
                new CalloutStyleComboBoxItem{Style = CalloutStyle.Abstract, StringVal = Resources.IDS_Style_Abstract},
                new CalloutStyleComboBoxItem{Style = CalloutStyle.Basic, StringVal = Resources.IDS_Style_Basic},
                new CalloutStyleComboBoxItem{Style = CalloutStyle.Bold, StringVal = Resources.IDS_Style_Bold},
                new CalloutStyleComboBoxItem{Style = CalloutStyle.Industrial, StringVal = Resources.IDS_Style_Industrial},
                new CalloutStyleComboBoxItem{Style = CalloutStyle.User, StringVal = Resources.IDS_Style_User},
            };
        }

        /// <summary>
        /// Built once on first access; the index-based lookups depend on the list staying the same.
        /// </summary>
        public List<CalloutStyleComboBoxItem> RemixCalloutStyles => _remixCalloutStyles ?? (_remixCalloutStyles = CreateRemixCalloutStyles());

        /// <summary>
        /// An item shows when its style equals the filter, when its own style is All, or when the
        /// filter is All. For example, with Bold selected, Bold and All items show and Basic items
        /// are hidden. Only the currently visible collections are updated.
        /// </summary>
        private void UpdateCalloutVisibility()
        {
            foreach (var visibleCalloutCollection in _allVisibleCallouts.Values)
            {
                foreach (var calloutVm in visibleCalloutCollection)
                {
                    calloutVm.ShouldShow = calloutVm.Style == CurrentCalloutStyleItem.Style
                                           || calloutVm.Style == CalloutStyle.All
                                           || CurrentCalloutStyleItem.Style == CalloutStyle.All;
                }
            }
        }

        public void ShowAnnotationTab(AnnotationTab tab)
        {
            CurrentAnnotationTabIndex = (int) tab;
        }

        /// <summary>
        /// Flattens every visible collection regardless of each item's ShouldShow flag.
        /// </summary>
        public List<ICalloutViewModel> GetAllVisibleCallouts()
        {
            var visibleCallouts = new List<ICalloutViewModel>();

            foreach (var collection in _allVisibleCallouts.Values)
            {
                visibleCallouts.AddRange(collection);
            }

            return visibleCallouts;
        }

        /// <summary>
        /// Returns the unthemed remix collections plus the three other category collections.
        /// </summary>
        private List<ObservableCollection<ICalloutViewModel>> GetAllDefaultCallouts()
        {
            var calloutCollections = new List<ObservableCollection<ICalloutViewModel>>();
            _defaultRemixCallouts.Values.ToList().ForEach(collection => calloutCollections.Add(collection));
            calloutCollections.Add(SketchMotionCallouts);
            calloutCollections.Add(BlurAndHighlightCallouts);
            calloutCollections.Add(KeystrokeCallouts);
            return calloutCollections;
        }

        /// <summary>
        /// Returns every theme's collection across all three themed dictionaries.
        /// </summary>
        private List<ObservableCollection<ICalloutViewModel>> GetAllThemedCallouts()
        {
            var calloutsCollection = new List<ObservableCollection<ICalloutViewModel>>();

            var themedCalloutCollections =
                new List<Dictionary<Guid, ObservableCollection<ICalloutViewModel>>>
                    {
                        _themedShapeWithTextDictionary,
                        _themedArrowAndLinesDictionary,
                        _themedShapesDictionary,
                    };

            foreach (var themedCalloutCollection in themedCalloutCollections)
            {
                foreach (var collection in themedCalloutCollection.Values)
                {
                    calloutsCollection.Add(collection);
                }
            }

            return calloutsCollection;
        }

        /// <summary>
        /// Default collections come first, so searches over this list check unthemed items before
        /// themed ones.
        /// </summary>
        private List<ObservableCollection<ICalloutViewModel>> GetAllCalloutCollections()
        {
            var result = new List<ObservableCollection<ICalloutViewModel>>();

            result.AddRange(GetAllDefaultCallouts());
            result.AddRange(GetAllThemedCallouts());

            return result;
        }

        /// <summary>
        /// Returns the first item whose favorite id matches, or null when no collection has one.
        /// </summary>
        public IFavoriteable FindItem(string id)
        {
            foreach (var calloutCollection in GetAllCalloutCollections())
            {
                var calloutViewModel = calloutCollection.FirstOrDefault(c => c.FavoriteViewModel.Id == id);
                if (calloutViewModel != null)
                {
                    return calloutViewModel;
                }
            }

            return null;
        }

        public FavoritesCategoryName Category => FavoritesCategoryName.Callouts;

        /// <summary>
        /// Unthemed remix collections keyed by category; they also hold user callouts.
        /// </summary>
        private Dictionary<CalloutCategory, ObservableCollection<ICalloutViewModel>> _defaultRemixCallouts =
            new Dictionary<CalloutCategory, ObservableCollection<ICalloutViewModel>>();

        /// <summary>
        /// Maps each category to the collection the view shows. The remix entries are swapped
        /// between unthemed and themed collections; the other entries always point at the plain
        /// category collections.
        /// </summary>
        private readonly Dictionary<CalloutCategory, ObservableCollection<ICalloutViewModel>> _allVisibleCallouts =
            new Dictionary<CalloutCategory, ObservableCollection<ICalloutViewModel>>();

        /// <summary>
        /// Per-theme ShapeWithText collections keyed by theme id; these hold only default files and
        /// never user callouts.
        /// </summary>
        private Dictionary<Guid, ObservableCollection<ICalloutViewModel>> _themedShapeWithTextDictionary =
            new Dictionary<Guid, ObservableCollection<ICalloutViewModel>>();

        private Dictionary<Guid, ObservableCollection<ICalloutViewModel>> _themedArrowAndLinesDictionary =
            new Dictionary<Guid, ObservableCollection<ICalloutViewModel>>();

        private Dictionary<Guid, ObservableCollection<ICalloutViewModel>> _themedShapesDictionary =
            new Dictionary<Guid, ObservableCollection<ICalloutViewModel>>();

        private List<CalloutStyleComboBoxItem> _remixCalloutStyles;

        private readonly WPFCommonFiles.Interfaces.IEditorInterop _editorInterop;
        private readonly InteropDependencies.ApplicationInfo.IProgramInfoGate _programInfoGate;
        private readonly WPFCommonFiles.Favorites.IFavoritesModifier _favoritesModifier;
        private readonly WPFCommonFiles.SetLastUsedCalloutFunction _setLastUsedCalloutFunc;
        private readonly WPFCommonFiles.Favorites.IFavoritesIdGenerator _favoritesIdGenerator;
        private readonly IMediaProvider _mediaProvider;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeSerializer _themeSerializer;
        private readonly IThemeFactory _themeFactory;
        private readonly IFile _fileWrapper;
        private readonly IDirectory _directory;
        private readonly IAnnotationsDefaultGenerator _defaultGenerator;
        private readonly IPresetMediator _presetMediator;
        private readonly IEditingAnalyticsEventTracker _editingAnalyticsEventTrackerTracker;
        private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;

        private ICommand _restoreAnnotationCategoryCommand;
        private int _currentAnnotationTabIndex;
        private int _currentCalloutStyleIdx;
    }
}
