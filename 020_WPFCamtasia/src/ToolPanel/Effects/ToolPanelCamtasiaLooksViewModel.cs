/*
 * Keeps a ToolItemsViewModel filled with the VisualEffects items whose EffectModelName is
 * "LutEffect", taken from a shared tool items repository. Initialize and each repository change to
 * that category re-read the category, filter it and sync the result into the container, and
 * Initialize also raises ItemsLoaded when items remain. A restore command regenerates the
 * defaults, reloads the category and re-runs Initialize. Favorites lookups by id go to the same
 * container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCamtasia.Presets;
using WPFCommonFiles.Favorites;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ToolPanel.Effects
{
    public class ToolPanelCamtasiaLooksViewModel : 
        ViewModelBase,
        IToolPanelCamtasiaLooksViewModel
{
        public ToolItemsViewModel ToolItemsViewModel { get; } =
            new ToolItemsViewModel();

        public event EventHandler ItemsLoaded;

        private readonly IPresetableToolDefaultGenerator _visualEffectsDefaultGenerator;
        private readonly IToolItemsRepository _toolItemsRepository;
        public ToolPanelCamtasiaLooksViewModel(
            GetVisualEffectsDefaultGeneratorFunction getVisualEffectsDefaultGeneratorFunction,
            IToolItemsRepository toolItemsRepository)
        {
            if (getVisualEffectsDefaultGeneratorFunction == null)
            {
                throw new ArgumentNullException(nameof(getVisualEffectsDefaultGeneratorFunction));
            }
            // The factory is invoked once, here, so one generator instance serves the view model
            // for its whole lifetime.
            _visualEffectsDefaultGenerator = getVisualEffectsDefaultGeneratorFunction.Invoke();
            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException(nameof(toolItemsRepository));

            // Subscribing in the constructor means repository changes are picked up even before
            // Initialize runs.
            _toolItemsRepository.ItemsChanged += ToolItemsRepositoryItemsChanged;
        }

        private IEnumerable<ToolPanelEffectControlViewModel> FilterOnlyEffect(
            IEnumerable<ToolPanelEffectControlViewModel> items, string effectModelName)
        {
            return items.Where(item => item.EffectModelName == effectModelName);
        }

        private void ToolItemsRepositoryItemsChanged(object sender, ToolItemsChangedEventArgs e)
        {
            if (e.ToolPanelCategory != ToolPanelCategory.VisualEffects)
            {
                return;
            }

            var source = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.VisualEffects);
            // ToList runs the lazy filter before SyncUp, so the repository items are read at this
            // point.
            var results = FilterOnlyEffect(source, "LutEffect").ToList();
            ToolItemsViewModel.SyncUp(results);
        }

        public void Initialize()
        {
            var source = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.VisualEffects);
            var results = FilterOnlyEffect(source, "LutEffect").ToList();

            // Add tool panel item to our ui container
            ToolItemsViewModel.SyncUp(results);

            // ItemsLoaded fires only when at least one effect item ended up in the container; an
            // empty result raises nothing.
            if (ToolItemsViewModel.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any())
            {
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
        
        public ICommand RestoreAllDefaultVisualEffectsCommand
        {
            // The command is created on first access and then cached; its CanExecute asks the
            // generator whether a restore is needed.
            get { return _restoreAllDefaultVisualEffectsCommand ?? (_restoreAllDefaultVisualEffectsCommand = new RelayCommand(RestoreAllDefaultVisualEffects, ShouldRestore)); }

        }
        private bool ShouldRestore()
        {
            return _visualEffectsDefaultGenerator.ShouldRestoreAll();
        }

        private void RestoreAllDefaultVisualEffects()
        {
            _visualEffectsDefaultGenerator.GenerateDefault();
            // The order matters: defaults are generated first, then the category is reloaded so
            // the repository holds them, and only then does Initialize rebuild the container and
            // possibly raise ItemsLoaded.
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.VisualEffects);
            this.Initialize();
        }
        private ICommand _restoreAllDefaultVisualEffectsCommand;

        public FavoritesCategoryName Category => FavoritesCategoryName.VisualEffect;

        public IFavoriteable FindItem(string id)
        {
            return ToolItemsViewModel.FindItem(id);
        }
    }
}
