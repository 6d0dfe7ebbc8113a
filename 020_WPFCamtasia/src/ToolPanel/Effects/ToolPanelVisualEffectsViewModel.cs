/*
 * Keeps the visual effects tool panel in step with the tool items repository by splitting its
 * VisualEffects category into two lists: items whose EffectModelName is "LutEffect" go to the
 * filter list and all others go to the effect list. The lists are re-synced when the repository
 * reports a VisualEffects change, when a package import finishes, and when defaults are restored.
 * The last two reload the repository and then call Initialize. Initialize raises ItemsLoaded only
 * when either list holds effect items. Each sync also announces AnimationEffects, which re-queries
 * the repository for "MediaPath" items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WPFCamtasia.Packaging;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles;
using WPFCommonFiles.Favorites;
using WPFCamtasia.Presets;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ToolPanel.Effects
{
    public class ToolPanelVisualEffectsViewModel : ViewModelBase, IToolPanelVisualEffectsViewModel,
        IFavoriteItemsFinder
    {
        public event EventHandler ItemsLoaded;

        public ToolItemsViewModel EffectToolItemsViewModel { get; } = new ToolItemsViewModel();

        public ToolItemsViewModel FilterToolItemsViewModel { get; } = new ToolItemsViewModel();

        private readonly IPresetableToolDefaultGenerator _visualEffectsDefaultGenerator;
        private readonly IToolItemsRepository _toolItemsRepository;
        private readonly IPackageImporter _packageImporter;


        /// <summary>
        /// The generator function is called once here, and the instance it returns is kept for this
        /// view model's lifetime.
        /// </summary>
        public ToolPanelVisualEffectsViewModel(GetVisualEffectsDefaultGeneratorFunction
            getVisualEffectsDefaultGeneratorFunction,
            IToolItemsRepository toolItemsRepository, IPackageImporter packageImporter)
        {
            if (getVisualEffectsDefaultGeneratorFunction == null)
            {
                throw new ArgumentNullException("getVisualEffectsDefaultGeneratorFunction");
            }
            _visualEffectsDefaultGenerator = getVisualEffectsDefaultGeneratorFunction();
            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException("toolItemsRepository");
            _packageImporter = packageImporter ?? throw new ArgumentNullException("packageImporter");

            // CanExecute follows ShouldRestore, and Observe re-checks it whenever "ShouldRestore"
            // is raised. That is why deletion and restore both raise that name.
            RestoreAllDefaultVisualEffectsCommand = new ActionCommand(RestoreAllDefaultVisualEffects, () => ShouldRestore)
                .Observe(this, "ShouldRestore");

            _toolItemsRepository.ItemsChanged += ToolItemsRepositoryItemsChanged;
            _packageImporter.ImportFinished += OnImportFinished;
            EffectToolItemsViewModel.ItemDeleted += OnVisualEffectsToolItemDeleted;
        }

        private void OnVisualEffectsToolItemDeleted(object sender, EventArgs e)
        {
            //If the user deletes an effect, we might need to be able to restore them.

            OnPropertyChanged("ShouldRestore");
        }

        /// <summary>
        /// This and FilterOnlyEffect are exact complements for the same name, so each item lands in
        /// exactly one list. The comparison is ordinal and case-sensitive.
        /// </summary>
        private IEnumerable<ToolPanelEffectControlViewModel> FilterOutEffect(
            IEnumerable<ToolPanelEffectControlViewModel> items, string effectModelName)
        {
            return items.Where(item => item.EffectModelName != effectModelName);
        }

        private IEnumerable<ToolPanelEffectControlViewModel> FilterOnlyEffect(
            IEnumerable<ToolPanelEffectControlViewModel> items, string effectModelName)
        {
            return items.Where(item => item.EffectModelName == effectModelName);
        }

        private void ToolItemsRepositoryItemsChanged(object sender, ToolItemsChangedEventArgs e)
        {
            // Changes to other categories leave both lists untouched.
            if (e.ToolPanelCategory != ToolPanelCategory.VisualEffects)
            {
                return;
            }

            var allVisualEffects = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.VisualEffects);
            var visualEffects = FilterOutEffect(allVisualEffects, "LutEffect").ToList();
            var filterEffects = FilterOnlyEffect(allVisualEffects, "LutEffect").ToList();

            EffectToolItemsViewModel.SyncUp(visualEffects);
            FilterToolItemsViewModel.SyncUp(filterEffects);

            // AnimationEffects builds a new collection on every read, so raising this makes
            // bindings fetch fresh "MediaPath" items.
            OnPropertyChanged("AnimationEffects");
        }

        public void Initialize()
        {
            var allVisualEffects = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.VisualEffects);
            var visualEffects = FilterOutEffect(allVisualEffects, "LutEffect").ToList();
            var filterEffects = FilterOnlyEffect(allVisualEffects, "LutEffect").ToList();

            EffectToolItemsViewModel.SyncUp(visualEffects);
            FilterToolItemsViewModel.SyncUp(filterEffects);

            // ToolItems may hold other kinds of entries; only effect view models count toward
            // ItemsLoaded.
            var haveItemsInEither =
                EffectToolItemsViewModel.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any() ||
                FilterToolItemsViewModel.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any();

            if (haveItemsInEither)
            {
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
            }

            OnPropertyChanged("AnimationEffects");
        }

        public ICommand RestoreAllDefaultVisualEffectsCommand { get; }

        private bool ShouldRestore => _visualEffectsDefaultGenerator.ShouldRestoreAll();

        /// <summary>
        /// Order matters: defaults are generated first, then the repository reloads them, and only
        /// then does Initialize sync the lists. ShouldRestore is raised last so the command
        /// disables once nothing is left to restore.
        /// </summary>
        private void RestoreAllDefaultVisualEffects()
        {
            _visualEffectsDefaultGenerator.GenerateDefault();
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.VisualEffects);

            Initialize();
            OnPropertyChanged("ShouldRestore");
        }

        /// <summary>
        /// With items named "MediaPath", "LutEffect" and "Blur", only the "MediaPath" item is
        /// returned. That same item also sits in the effect list.
        /// </summary>
        public ObservableCollection<ToolPanelEffectControlViewModel> AnimationEffects =>
            _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.VisualEffects)
                .Where(ve => ve.EffectModelName == "MediaPath").ToObservableCollection();

        // ReSharper disable once MemberCanBeMadeStatic.Global
        public FavoritesCategoryName Category => FavoritesCategoryName.VisualEffects;

        public IFavoriteable FindItem(string id)
        {
            // The effect list is searched before the filter list, so if the id is in both, the
            // effect list's item wins. Null is returned when neither list has it.
            foreach (var viewModel in new[] {EffectToolItemsViewModel, FilterToolItemsViewModel})
            {
                var found = viewModel.FindItem(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// The reload must happen before Initialize so the imported items are in the repository
        /// when the lists sync.
        /// </summary>
        private void OnImportFinished(object sender, ImportFinishedEventArgs e)
        {
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.VisualEffects);

            Initialize();
        }
    }
}
