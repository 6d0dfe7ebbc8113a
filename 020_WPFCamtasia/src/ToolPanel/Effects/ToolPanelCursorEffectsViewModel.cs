/*
 * Keeps three lists of tool-panel items (cursor effects, left-click effects and right-click
 * effects) in step with a shared repository, and offers commands that restore one list, or all
 * three, to defaults. A list is refilled by asking the repository for its category and syncing the
 * matching ToolItemsViewModel. Refills happen on Initialize, on repository change events, after a
 * package import and after a restore. Each restore command is enabled by its category's default
 * generator, and deletions and restores raise property changes so that enabled state is rechecked.
 * Creating a cursor or click preset selects the matching tab, and favorites lookup searches the
 * three lists in a fixed order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using WPFCamtasia.Packaging;
using WPFCommonFiles;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.Helpers;
using WPFCamtasia.Presets;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia.ToolPanel.Effects
{
    public class ToolPanelCursorEffectsViewModel : ViewModelBase, IToolPanelCursorEffectsViewModel, IFavoriteItemsFinder
    {
        /// <summary>
        /// Raised only when, after a load, at least one list holds a
        /// ToolPanelEffectControlViewModel, so a load that yields no effect items stays silent.
        /// </summary>
        public event EventHandler ItemsLoaded;

        /// <summary>
        /// One generator per category: it reports whether a restore is available and writes that
        /// category's defaults.
        /// </summary>
        private readonly IPresetableToolDefaultGenerator _cursorEffectsDefaultGenerator;
        private readonly IPresetableToolDefaultGenerator _leftClickCursorEffectsDefaultGenerator;
        private readonly IPresetableToolDefaultGenerator _rightClickCursorEffectsDefaultGenerator;
        private readonly IToolItemsRepository _toolItemsRepository;
        private readonly IPackageImporter _packageImporter;

        /// <summary>
        /// Each list is created once and never replaced, so bindings and the ItemDeleted handlers
        /// attached in the constructor stay valid; contents change only through SyncUp.
        /// </summary>
        public ToolItemsViewModel CursorEffects { get; } = new ToolItemsViewModel();
        public ToolItemsViewModel LeftClickCursorEffects { get; } = new ToolItemsViewModel();
        public ToolItemsViewModel RightClickCursorEffects { get; } = new ToolItemsViewModel();

        /// <summary>
        /// Factory delegates are passed in, and each is invoked right after its null check, so a
        /// null delegate throws before any later argument is looked at.
        /// </summary>
        public ToolPanelCursorEffectsViewModel(
            GetCursorEffectsDefaultGeneratorFunction getCursorEffectsDefaultGeneratorFunction,
            GetLeftClickCursorEffectsDefaultGeneratorFunction getLeftClickCursorEffectsDefaultGeneratorFunction,
            GetRightClickCursorEffectsDefaultGeneratorFunction getRightClickCursorEffectsDefaultGeneratorFunction,
            IToolItemsRepository toolItemsRepository,
            IPackageImporter packageImporter)
        {
            if (getCursorEffectsDefaultGeneratorFunction == null)
                throw new ArgumentNullException("getCursorEffectsDefaultGeneratorFunction");
            _cursorEffectsDefaultGenerator = getCursorEffectsDefaultGeneratorFunction();

            if (getLeftClickCursorEffectsDefaultGeneratorFunction == null)
                throw new ArgumentNullException("getLeftClickCursorEffectsDefaultGeneratorFunction");
            _leftClickCursorEffectsDefaultGenerator = getLeftClickCursorEffectsDefaultGeneratorFunction();

            if (getRightClickCursorEffectsDefaultGeneratorFunction == null)
                throw new ArgumentNullException("getRightClickCursorEffectsDefaultGeneratorFunction");
            _rightClickCursorEffectsDefaultGenerator = getRightClickCursorEffectsDefaultGeneratorFunction();

            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException("toolItemsRepository");
            _packageImporter = packageImporter ?? throw new ArgumentNullException("packageImporter");

            // Each command's enabled state comes from the matching Should... property, and Observe
            // is given that property's name as a string, which is why the OnPropertyChanged calls
            // below repeat exactly these strings.
            RestoreAllDefaultCursorAndClickEffectsCommand =
                new ActionCommand(RestoreAllDefaultCursorAndClickEffects, () => ShouldRestoreCursorAndClickEffects)
                    .Observe(this, "ShouldRestoreCursorAndClickEffects");

            RestoreAllDefaultCursorEffectsCommand =
                new ActionCommand(RestoreAllDefaultCursorEffects, () => ShouldRestoreCursorEffects)
                    .Observe(this, "ShouldRestoreCursorEffects");

            RestoreAllDefaultLeftClickCursorEffectsCommand =
                new ActionCommand(RestoreAllDefaultLeftClickCursorEffects, () => ShouldRestoreLeftClickCursorEffects)
                    .Observe(this, "ShouldRestoreLeftClickCursorEffects");

            RestoreAllDefaultRightClickCursorEffectsCommand =
                new ActionCommand(RestoreAllDefaultRightClickCursorEffects, () => ShouldRestoreRightClickCursorEffects)
                    .Observe(this, "ShouldRestoreRightClickCursorEffects");

            // The three lists stay empty until Initialize runs or one of these events arrives.
            _toolItemsRepository.ItemsChanged += ToolItemsRepositoryItemsChanged;
            _toolItemsRepository.PresetCreated += ToolItemsRepositoryPresetCreated;
            _packageImporter.ImportFinished += OnImportFinished;

            CursorEffects.ItemDeleted += OnCursorEffectsToolItemDeleted;
            LeftClickCursorEffects.ItemDeleted += OnLeftClickCursorEffectsToolItemDeleted;
            RightClickCursorEffects.ItemDeleted += OnRightClickCursorEffectToolItemDeleted;
        }

        /// <summary>
        /// Deleting an item can change whether its category differs from its defaults, so both that
        /// category's flag and the combined flag are raised again.
        /// </summary>
        private void OnCursorEffectsToolItemDeleted(object sender, EventArgs e)
        {
            OnPropertyChanged("ShouldRestoreCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        private void OnLeftClickCursorEffectsToolItemDeleted(object sender, EventArgs e)
        {
            OnPropertyChanged("ShouldRestoreLeftClickCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        private void OnRightClickCursorEffectToolItemDeleted(object sender, EventArgs e)
        {
            OnPropertyChanged("ShouldRestoreRightClickCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        /// <summary>
        /// Only the three cursor-related categories are handled and changes in other categories are
        /// ignored; unlike Initialize, this refresh does not raise ItemsLoaded.
        /// </summary>
        private void ToolItemsRepositoryItemsChanged(object sender, ToolItemsChangedEventArgs e)
        {
            switch (e.ToolPanelCategory)
            {
                case ToolPanelCategory.CursorEffects:
                    SetupCursorEffects();
                    break;
                case ToolPanelCategory.LeftClickCursorEffects:
                    SetupLeftClickCursorEffects();
                    break;
                case ToolPanelCategory.RightClickCursorEffects:
                    SetupRightClickCursorEffects();
                    break;
            }
        }

        /// <summary>
        /// Presets in any other category are ignored; for example, a new preset in
        /// "categoryClickEffects" whose model name is a left-click effect selects the LeftClick
        /// tab.
        /// </summary>
        private void ToolItemsRepositoryPresetCreated(object sender, ToolPresetCreatedEventArgs e)
        {
            var category = e.EffectDef.Category;
            if (category != "categoryCursorEffects" && category != "categoryClickEffects")
            {
                return;
            }

            ShowCursorTab(
                EffectModelNameToCursorTab(e.EffectDef.Category, e.EffectDef.ModelName));
        }

        /// <summary>
        /// Cursor category maps to Cursor, and click category maps to LeftClick or RightClick by
        /// model name; the left-click test runs first, and an unmatched click effect or any other
        /// category throws ArgumentException.
        /// </summary>
        private static CursorTab EffectModelNameToCursorTab(string effectCategoryName, string effectModelName)
        {
            if (effectCategoryName == "categoryClickEffects")
            {
                if (EffectHelper.IsLeftCursorClickEffect(effectModelName))
                {
                    return CursorTab.LeftClick;
                }

                if (EffectHelper.IsRightCursorClickEffect(effectModelName))
                {
                    return CursorTab.RightClick;
                }

                throw new ArgumentException(NeverTranslate("Passed in a unknown click effect"));
            }
            if (effectCategoryName == "categoryCursorEffects")
            {
                return CursorTab.Cursor;
            }

            throw new ArgumentException(NeverTranslate("Passed in a non-cursor effect to a method assuming cursor effects"));
        }

        /// <summary>
        /// All three lists are synced before ItemsLoaded is checked, so the check sees the final
        /// contents and the event fires at most once.
        /// </summary>
        public void Initialize()
        {
            SetupCursorEffects();
            SetupLeftClickCursorEffects();
            SetupRightClickCursorEffects();

            RaiseItemsLoadedEvent();
        }

        /// <summary>
        /// Single-category refresh used after restoring just that category; ItemsLoaded still looks
        /// at all three lists.
        /// </summary>
        private void InitializeCursorEffects()
        {
            SetupCursorEffects();

            RaiseItemsLoadedEvent();
        }

        private void InitializeLeftClickCursorEffects()
        {
            SetupLeftClickCursorEffects();

            RaiseItemsLoadedEvent();
        }

        private void InitializeRightClickCursorEffects()
        {
            SetupRightClickCursorEffects();

            RaiseItemsLoadedEvent();
        }

        private void SetupCursorEffects()
        {
            var cursorEffects = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.CursorEffects);
            CursorEffects.SyncUp(cursorEffects);
        }

        private void SetupLeftClickCursorEffects()
        {
            var leftClickCursorEffects = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.LeftClickCursorEffects);
            LeftClickCursorEffects.SyncUp(leftClickCursorEffects);
        }

        private void SetupRightClickCursorEffects()
        {
            var rightClickCursorEffects = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.RightClickCursorEffects);
            RightClickCursorEffects.SyncUp(rightClickCursorEffects);
        }

        /// <summary>
        /// For example, if every list is empty or holds only other item types, no event is raised.
        /// </summary>
        private void RaiseItemsLoadedEvent()
        {
            if (CursorEffects.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any()
                || LeftClickCursorEffects.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any()
                || RightClickCursorEffects.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any())
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }

        public ICommand RestoreAllDefaultCursorAndClickEffectsCommand { get; }

        /// <summary>
        /// True when any of the three generators reports something to restore, which enables the
        /// restore-all command.
        /// </summary>
        private bool ShouldRestoreCursorAndClickEffects => ShouldRestoreCursorEffects || ShouldRestoreLeftClickCursorEffects || ShouldRestoreRightClickCursorEffects;

        /// <summary>
        /// Order matters: defaults are regenerated first, then the repository reloads each
        /// category, then the lists are re-synced, so GetItemsForCategory returns the regenerated
        /// items rather than stale ones.
        /// </summary>
        private void RestoreAllDefaultCursorAndClickEffects()
        {
            _cursorEffectsDefaultGenerator.GenerateDefault();
            _leftClickCursorEffectsDefaultGenerator.GenerateDefault();
            _rightClickCursorEffectsDefaultGenerator.GenerateDefault();

            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.CursorEffects);
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.LeftClickCursorEffects);
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.RightClickCursorEffects);

            Initialize();

            // Raised explicitly because the generators' state has changed and nothing else tells
            // the bound commands to recheck.
            OnPropertyChanged("ShouldRestoreCursorEffects");
            OnPropertyChanged("ShouldRestoreLeftClickCursorEffects");
            OnPropertyChanged("ShouldRestoreRightClickCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        public ICommand RestoreAllDefaultCursorEffectsCommand { get; }

        private bool ShouldRestoreCursorEffects => _cursorEffectsDefaultGenerator.ShouldRestoreAll();

        /// <summary>
        /// Same regenerate, reload and re-sync sequence as the restore-all path, limited to one
        /// category; only that category's flag and the combined flag are raised.
        /// </summary>
        private void RestoreAllDefaultCursorEffects()
        {
            _cursorEffectsDefaultGenerator.GenerateDefault();

            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.CursorEffects);

            InitializeCursorEffects();

            OnPropertyChanged("ShouldRestoreCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        public ICommand RestoreAllDefaultLeftClickCursorEffectsCommand { get; }

        private bool ShouldRestoreLeftClickCursorEffects => _leftClickCursorEffectsDefaultGenerator.ShouldRestoreAll();

        /// <summary>
        /// Left-click counterpart of the single-category restore.
        /// </summary>
        private void RestoreAllDefaultLeftClickCursorEffects()
        {
            _leftClickCursorEffectsDefaultGenerator.GenerateDefault();

            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.LeftClickCursorEffects);

            InitializeLeftClickCursorEffects();

            OnPropertyChanged("ShouldRestoreLeftClickCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        public ICommand RestoreAllDefaultRightClickCursorEffectsCommand { get; }

        private bool ShouldRestoreRightClickCursorEffects => _rightClickCursorEffectsDefaultGenerator.ShouldRestoreAll();

        /// <summary>
        /// Right-click counterpart of the single-category restore.
        /// </summary>
        private void RestoreAllDefaultRightClickCursorEffects()
        {
            _rightClickCursorEffectsDefaultGenerator.GenerateDefault();

            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.RightClickCursorEffects);

            InitializeRightClickCursorEffects();

            OnPropertyChanged("ShouldRestoreRightClickCursorEffects");
            OnPropertyChanged("ShouldRestoreCursorAndClickEffects");
        }

        /// <summary>
        /// Selected tab kept as an int for binding; ShowCursorTab stores the CursorTab value cast
        /// to int.
        /// </summary>
        private int _currentCursorTab;

        public int CurrentCursorTab
        {
            get { return _currentCursorTab; }
            set { SetProperty(ref _currentCursorTab, value, "CurrentCursorTab"); }
        }

        public void ShowCursorTab(CursorTab tab)
        {
            CurrentCursorTab = (int)tab;
        }

        /// <summary>
        /// Returns the first match, searching cursor, then left-click, then right-click items, or
        /// null when none of the lists has the id.
        /// </summary>
        public IFavoriteable FindItem(string id)
        {
            return CursorEffects.FindItem(id)
                ?? LeftClickCursorEffects.FindItem(id)
                ?? RightClickCursorEffects.FindItem(id);
        }

        public FavoritesCategoryName Category => FavoritesCategoryName.CursorEffects;
        /// <summary>
        /// After an import, all three categories are reloaded and re-synced like a full restore,
        /// but defaults are not regenerated and the restore flags are not raised.
        /// </summary>
        private void OnImportFinished(object sender, ImportFinishedEventArgs e)
        {
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.CursorEffects);
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.LeftClickCursorEffects);
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.RightClickCursorEffects);

            Initialize();
        }
    }
}
