/*
 * Backs the dynamic captions tool panel by filling a ToolItemsViewModel with the repository's
 * items for the DynamicCaptions category. It re-syncs that list when the repository reports a
 * change in that category or when a package import finishes. A restore command asks the default
 * generator to rebuild the default items, reloads the category in the repository and re-runs
 * Initialize. The command's CanExecute reads ShouldRestore, which is raised again after a restore
 * and whenever a tool item is deleted. The class also exposes the shared transcript editor view
 * model, a transcript height kept in the editor's general config, and a favorites lookup by id.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CamtasiaGeneration.Analytics;
using Prism.Commands;
using Prism.Events;
using WPFCamtasia.Packaging;
using WPFCamtasia.ToolPanel;
using WPFCamtasia.ToolPanel.Effects;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Favorites;
using WPFCamtasia.Presets;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCamtasia.Services;
using WPFTimeline.Playhead;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.DynamicCaption;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles.Services;
using InteropDependencies.Timeline;
using InteropDependencies.DynamicCaption;

namespace WPFCamtasia.DynamicCaption
{
    public class DynamicCaptionToolPanelViewModel : ViewModelBase, IDynamicCaptionToolPanelViewModel, IFavoriteItemsFinder
    {
        public DynamicCaptionToolPanelViewModel(TranscriptEditorViewModel transcriptEditorViewModel, GetDynamicCaptionsDefaultGeneratorFunction getDynamicCaptionsDefaultGeneratorFunction, IToolItemsRepository toolItemsRepository, IPackageImporter packageImporter, IEditorConfig editorConfig)
        {
            TranscriptEditorViewModel = transcriptEditorViewModel ?? throw new ArgumentNullException(nameof(transcriptEditorViewModel));
            if (getDynamicCaptionsDefaultGeneratorFunction == null)
            {
                throw new ArgumentNullException(nameof(getDynamicCaptionsDefaultGeneratorFunction));
            }
            // Every dependency is required, and the generator delegate is null-checked before it
            // is called; it is called once here, so the panel keeps one default generator for its
            // whole lifetime.
            _dynamicCaptionsDefaultGenerator = getDynamicCaptionsDefaultGeneratorFunction();
            _toolItemsRepository = toolItemsRepository ?? throw new ArgumentNullException(nameof(toolItemsRepository));
            _packageImporter = packageImporter ?? throw new ArgumentNullException(nameof(packageImporter));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));

            // Observe ties the command's CanExecute to PropertyChanged for ShouldRestore, so
            // raising that name is what re-enables or disables the restore command.
            RestoreAllDefaultDynamicCaptionsCommand = new ActionCommand(RestoreAllDefaultDynamicCaptions, () => ShouldRestore)
                .Observe(this, nameof(ShouldRestore));

            // These three handlers keep the item list and ShouldRestore current after repository
            // changes, finished imports and item deletions.
            _toolItemsRepository.ItemsChanged += ToolItemsRepositoryItemsChanged;
            _packageImporter.ImportFinished += OnImportFinished;
            ToolItemsViewModel.ItemDeleted += OnDyanmicCaptionToolItemDeleted;
        }

        /// <summary>
        /// Raises ShouldRestore again so the restore command re-checks whether it can run once an
        /// item is removed.
        /// </summary>
        private void OnDyanmicCaptionToolItemDeleted(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(ShouldRestore));
        }

        /// <summary>
        /// Changes to other categories are ignored; for dynamic captions the list is re-synced from
        /// the repository, but unlike Initialize no ItemsLoaded is raised.
        /// </summary>
        private void ToolItemsRepositoryItemsChanged(object sender, ToolItemsChangedEventArgs e)
        {
            if (e.ToolPanelCategory != ToolPanelCategory.DynamicCaptions)
            {
                return;
            }

            var toolItemsDyanmicCaptions = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.DynamicCaptions);
            ToolItemsViewModel.SyncUp(toolItemsDyanmicCaptions);
        }

        /// <summary>
        /// Raised by Initialize only when at least one synced item is a
        /// ToolPanelEffectControlViewModel.
        /// </summary>
        public event EventHandler ItemsLoaded;

        #region Properties and Commands

        public TranscriptEditorViewModel TranscriptEditorViewModel { get; }

        public ToolItemsViewModel ToolItemsViewModel { get; } = new ToolItemsViewModel();

        /// <summary>
        /// Syncs the list with the repository's current dynamic caption items, then raises
        /// ItemsLoaded only if an effect-control item exists; with none, listeners get no event.
        /// Restore and import call this after reloading the repository, so the sync sees the
        /// reloaded items.
        /// </summary>
        public void Initialize()
        {
            var toolItems = _toolItemsRepository.GetItemsForCategory(ToolPanelCategory.DynamicCaptions);
            ToolItemsViewModel.SyncUp(toolItems);

            var toolPanelEffectControlViewModel = ToolItemsViewModel.ToolItems.OfType<ToolPanelEffectControlViewModel>();
            if (toolPanelEffectControlViewModel.Any())
            {
                ItemsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        #region RestoreCommands

        public ICommand RestoreAllDefaultDynamicCaptionsCommand { get; }
        /// <summary>
        /// Asks the generator each time it is read, so bindings and the command only see a new
        /// value after PropertyChanged is raised for this name.
        /// </summary>
        private bool ShouldRestore => _dynamicCaptionsDefaultGenerator.ShouldRestoreAll();

        /// <summary>
        /// The order matters: the defaults are generated first, then the repository reloads the
        /// category so it contains them, then Initialize syncs the list from that reload.
        /// ShouldRestore is raised last so the command reflects the new state.
        /// </summary>
        private void RestoreAllDefaultDynamicCaptions()
        {
            _dynamicCaptionsDefaultGenerator.GenerateDefault();
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.DynamicCaptions);
            Initialize();

            OnPropertyChanged(nameof(ShouldRestore));
        }
        #endregion

        #endregion

        #region IFavoriteItemsFinder implementation

        public FavoritesCategoryName Category => FavoritesCategoryName.DynamicCaptions;

        /// <summary>
        /// Delegates to the item list, so only items already synced by Initialize or a change event
        /// can be found.
        /// </summary>
        public IFavoriteable FindItem(string id)
        {
            return ToolItemsViewModel.FindItem(id);
        }

        #endregion

        /// <summary>
        /// Reloads the category before Initialize so the sync picks up any items the imported
        /// package added.
        /// </summary>
        private void OnImportFinished(object sender, ImportFinishedEventArgs e)
        {
            _toolItemsRepository.LoadToolPanelItems(ToolPanelCategory.DynamicCaptions);
            Initialize();
        }

        /// <summary>
        /// Wraps the stored number in a GridLength when read; when written only the numeric Value
        /// is kept, so the unit type of the incoming GridLength is dropped.
        /// </summary>
        public GridLength TranscriptHeight
        {
            get => new GridLength(_editorConfig.GeneralConfig.TranscriptHeight);

            set => _editorConfig.GeneralConfig.TranscriptHeight = value.Value;
        }

        private readonly IPresetableToolDefaultGenerator _dynamicCaptionsDefaultGenerator;
        private readonly IToolItemsRepository _toolItemsRepository;
        private readonly IPackageImporter _packageImporter;
        private readonly IEditorConfig _editorConfig;
    }
}
