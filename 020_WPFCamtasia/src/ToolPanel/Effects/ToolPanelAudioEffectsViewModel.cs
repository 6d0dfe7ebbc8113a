/*
 * Drives the audio effects section of the tool panel and keeps its displayed items in step with
 * the shared tool items repository. Items reach the display through Initialize, or through the
 * repository's ItemsChanged event filtered to audio effects; a finished package import reloads the
 * category and then calls Initialize. The restore command regenerates the default audio effects
 * and runs only while the default generator reports that a restore is needed. For that reason
 * deletions and restores raise a change for ShouldRestore.
 */
using System;
using System.Collections.Generic;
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
    public class ToolPanelAudioEffectsViewModel : ViewModelBase, IToolPanelAudioEffectsViewModel, IFavoriteItemsFinder
    {
        private readonly IPresetableToolDefaultGenerator _audioEffectsDefaultGenerator;
        private readonly IToolItemsRepository _toolItemsRepository;
        private readonly IPackageImporter _packageImporter;
        public event EventHandler ItemsLoaded;

        public ToolItemsViewModel ToolItemsViewModel { get; } = new ToolItemsViewModel();

        /// <summary>
        /// The generator function is called before the other two arguments are null-checked, so it
        /// has already run when a null repository or importer makes the constructor throw.
        /// </summary>
        public ToolPanelAudioEffectsViewModel(GetAudioEffectsDefaultGeneratorFunction getAudioEffectsDefaultGeneratorFunction,
                                              IToolItemsRepository toolItemsRepository,
                                              IPackageImporter packageImporter)
        {
            if (getAudioEffectsDefaultGeneratorFunction == null)
                throw new ArgumentNullException("getAudioEffectsDefaultGeneratorFunction");

            _audioEffectsDefaultGenerator = getAudioEffectsDefaultGeneratorFunction();
            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException("toolItemsRepository");
            _packageImporter = packageImporter ?? throw new ArgumentNullException("packageImporter");

            // The command can execute only while ShouldRestore is true, and it is registered
            // against that property name, which is why the handlers below raise ShouldRestore
            // after changes.
            RestoreAllDefaultAudioEffectsCommand = new ActionCommand(RestoreAllDefaultAudioEffects, delegate { return ShouldRestore; })
                                                            .Observe(this, "ShouldRestore");

            _toolItemsRepository.ItemsChanged += ToolItemsRepositoryItemsChanged;
            _packageImporter.ImportFinished += OnPackageImportFinished;
            ToolItemsViewModel.ItemDeleted += OnAudioEffectsToolItemDeleted;
        }
        /// <summary>
        /// Deleting an item can make a restore possible, so the command state is refreshed.
        /// </summary>
        private void OnAudioEffectsToolItemDeleted(object sender, EventArgs e)
        {
            OnPropertyChanged("ShouldRestore");
        }

        /// <summary>
        /// The repository serves every category, so events for any other category are ignored.
        /// </summary>
        private void ToolItemsRepositoryItemsChanged(object sender, ToolItemsChangedEventArgs e)
        {
            if (e.ToolPanelCategory != ToolPanelCategory.AudioEffects)
                return;

            IList<ToolPanelEffectControlViewModel> allEffectControlViewModels = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.AudioEffects);

            ToolItemsViewModel.SyncUp(allEffectControlViewModels);
        }

        /// <summary>
        /// ItemsLoaded is raised only when at least one effect entry is present after the sync, so
        /// an empty category raises nothing.
        /// </summary>
        public void Initialize()
        {
            IList<ToolPanelEffectControlViewModel> allEffectControlViewModels = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.AudioEffects);

            ToolItemsViewModel.SyncUp(allEffectControlViewModels);
            if (ToolItemsViewModel.ToolItems.OfType<ToolPanelEffectControlViewModel>().Any())
            {
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public ICommand RestoreAllDefaultAudioEffectsCommand { get; }

        /// <summary>
        /// Not cached: each read asks the generator again.
        /// </summary>
        private bool ShouldRestore
        {
            get { return _audioEffectsDefaultGenerator.ShouldRestoreAll(); }
        }

        /// <summary>
        /// Defaults are written first, then the repository reloads the category, and only then is
        /// the display synced and the command state refreshed.
        /// </summary>
        private void RestoreAllDefaultAudioEffects()
        {
            _audioEffectsDefaultGenerator.GenerateDefault();
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.AudioEffects);
            Initialize();
            OnPropertyChanged("ShouldRestore");
        }

        public FavoritesCategoryName Category => FavoritesCategoryName.AudioEffects;

        public IFavoriteable FindItem(string id)
        {
            return ToolItemsViewModel.FindItem(id);
        }

        /// <summary>
        /// An import can add audio effects, so the category is reloaded in the repository before
        /// the display is synced again.
        /// </summary>
        private void OnPackageImportFinished(object sender, ImportFinishedEventArgs e)
        {
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.AudioEffects);
            Initialize();
        }
    }
}
