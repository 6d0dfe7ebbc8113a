/*
 * Drives the behaviors section of the tool panel in the same way as the audio effects panel, with
 * every repository call and event filter using the Behaviors category. The displayed list is
 * synced from the tool items repository on Initialize and on repository changes for behaviors, and
 * it is reloaded after a package import finishes. The restore command regenerates the default
 * behaviors and is enabled only while the default generator says a restore is needed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using WPFCamtasia.Packaging;
using WPFCommonFiles;
using WPFCommonFiles.Favorites;
using WPFCamtasia.Presets;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ToolPanel.Effects
{
    public class ToolPanelBehaviorsViewModel : ViewModelBase, IToolPanelBehaviorsViewModel, IFavoriteItemsFinder
    {
        private readonly IPresetableToolDefaultGenerator _behaviorsDefaultGenerator;
        private readonly IToolItemsRepository _toolItemsRepository;
        private readonly IPackageImporter _packageImporter;

        public event EventHandler ItemsLoaded;
        public ToolItemsViewModel ToolItemsViewModel { get; } = new ToolItemsViewModel(); 

        /// <summary>
        /// A null function throws before anything else; otherwise the function is called at once,
        /// and only then are the repository and importer checked.
        /// </summary>
        public ToolPanelBehaviorsViewModel(GetBehaviorEffectsDefaultGeneratorFunction getBehaviorEffectsDefaultGeneratorFunction,
                                           IToolItemsRepository toolItemsRepository,
                                           IPackageImporter packageImporter)
        {
            if (getBehaviorEffectsDefaultGeneratorFunction == null)
                throw new ArgumentNullException("getBehaviorEffectsDefaultGeneratorFunction");

            _behaviorsDefaultGenerator = getBehaviorEffectsDefaultGeneratorFunction();
            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException("toolItemsRepository");
            _packageImporter = packageImporter ?? throw new ArgumentNullException("packageImporter");

            // The command can execute only while ShouldRestore is true; it is tied to that
            // property name, so raising ShouldRestore makes it check again.
            RestoreAllDefaultBehaviorsCommand = new ActionCommand(RestoreAllDefaultBehaviors, delegate { return ShouldRestore; })
                .Observe(this, "ShouldRestore");

            _toolItemsRepository.ItemsChanged += ToolItemsRepositoryItemsChanged;
            _packageImporter.ImportFinished += OnImportFinished;
            ToolItemsViewModel.ItemDeleted += OnBehaviorsToolItemDeleted;
        }
        
        /// <summary>
        /// A removed behavior may make a restore available, so the command state is re-queried.
        /// </summary>
        private void OnBehaviorsToolItemDeleted(object sender, EventArgs e)
        {
            OnPropertyChanged("ShouldRestore");
        }

        /// <summary>
        /// Changes to other categories in the shared repository are ignored.
        /// </summary>
        private void ToolItemsRepositoryItemsChanged(object sender, ToolItemsChangedEventArgs e)
        {
            if (e.ToolPanelCategory != ToolPanelCategory.Behaviors)
                return;

            var allEffectControlViewModels = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.Behaviors);

            ToolItemsViewModel.SyncUp(allEffectControlViewModels);
        }

        /// <summary>
        /// Syncs the display from the repository; ItemsLoaded fires only if at least one effect
        /// entry results, so an empty list raises no event.
        /// </summary>
        public void Initialize()
        {
            var allEffectControlViewModels = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.Behaviors);

            ToolItemsViewModel.SyncUp(allEffectControlViewModels);
            if (ToolItemsViewModel.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any())
            {
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public ICommand RestoreAllDefaultBehaviorsCommand { get; }
        
        private bool ShouldRestore
        {
            get { return _behaviorsDefaultGenerator.ShouldRestoreAll(); }
        }

        /// <summary>
        /// The default generator runs before the reload so that the repository picks up the
        /// regenerated files, and the property change comes last so the command reflects the final
        /// state.
        /// </summary>
        private void RestoreAllDefaultBehaviors()
        {
            _behaviorsDefaultGenerator.GenerateDefault();
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.Behaviors);
            Initialize();
            OnPropertyChanged("ShouldRestore");
        }

        public FavoritesCategoryName Category => FavoritesCategoryName.Behaviors;

        public IFavoriteable FindItem(string id)
        {
            return ToolItemsViewModel.FindItem(id);
        }

        /// <summary>
        /// A finished import may add behaviors, so the category is reloaded before Initialize
        /// resyncs the display.
        /// </summary>
        private void OnImportFinished(object sender, ImportFinishedEventArgs e)
        {
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.Behaviors);
            Initialize();
        }
    }
}
