/*
 * Builds the list of share destinations and routes each user choice to the local exporter dialog,
 * the batch exporter or an output plugin. Initialize fills Accessories with the exporter entry
 * first, followed by at most two output plugins matched by fixed ids and allowed by deployment
 * switches. Entry points that look up the exporter entry fail until Initialize has run. Every
 * entry point records origin, destination or selection data on the shared origin info and project
 * provider, then calls OnActivateAccessory. That method ends the current tool, pauses the editor,
 * checks that production may proceed and dispatches on the accessory type.
 * ExportSelectionToLocalFile and ExportWithCommandLine set provider state only for one activation
 * and reset it afterwards.
 */
using InteropDependencies.Analytics;
using InteropDependencies.DeploymentTool;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonFiles.Batch;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Services;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using IDeploymentSwitchGate = InteropDependencies.DeploymentTool.IDeploymentSwitchGate;

namespace WPFCommonFiles.Production
{
    public class ShareManager : BindableBase, IDisposable
    {
        ///////////////////////////////////////////////
        // Private fields
        ///////////////////////////////////////////////
        private readonly WPFCommonFiles.Interfaces.IEditorInterop _editorInterop;
        private readonly IReusableDialogFactory _dialogFactory;
        private readonly IOutputAccessoryFactory _accessoryFactory;
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IDeploymentSwitchGate _deploymentSwitchGate;
        private readonly IProductionService _productionService;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IProductionProjectProvider _productionProjectProvider;
        private readonly IProductionOriginInfo _productionOriginInfo;
        private readonly IBatchExporterService _batchExporterService;
        private readonly IBitmapService _bitmapService;

        ///////////////////////////////////////////////
        // Propties
        ///////////////////////////////////////////////
        public bool CanShowBatchExport
        {
            // Recomputed on every read from the provider's current ProjectFrom, so it follows any
            // change that ExportWithCommandLine or other code makes to the source.
            get
            {
                // Cannot show Batch when in the install wizard
                return (_productionProjectProvider.ProjectFrom != ProductionProjectFrom.FromBridge);
            }
        }

        ///////////////////////////////////////////////
        // Commands
        ///////////////////////////////////////////////
        public ICommand ActivateExportButtonAccessoryCommand { get; }
        public ICommand ActivateMainMenuAccessoryCommand { get; }
        public ICommand ExportToLocalFileCommand { get; }
        public ICommand ShowBatchExporterCommand { get; }

        ///////////////////////////////////////////////
        // Collection Properties
        ///////////////////////////////////////////////
        public ObservableCollection<ExportItem> Accessories { get; } = new ObservableCollection<ExportItem>();

        ///////////////////////////////////////////////
        // Construction
        ///////////////////////////////////////////////
        public ShareManager(
            WPFCommonFiles.Interfaces.IEditorInterop editorInterop,
            IReusableDialogFactory dialogFactory,
            IOutputAccessoryFactory accessoryFactory,
            IToolSwitcher toolSwitcher,
            IDeploymentSwitchGate deploymentSwitchGate,
            IProductionService productionService,
            IReusableDialogWrapper reusableDialogWrapper,
            IProductionProjectProvider ProductionProjectProvider,
            IBatchExporterService batchExporterService,
            IBitmapService bitmapService,
            IProductionOriginInfo productionOriginInfo)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
            _dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
            _accessoryFactory = accessoryFactory ?? throw new ArgumentNullException(nameof(accessoryFactory));
            _deploymentSwitchGate = deploymentSwitchGate ?? throw new ArgumentNullException(nameof(deploymentSwitchGate));
            _productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));
            _batchExporterService = batchExporterService ?? throw new ArgumentNullException(nameof(batchExporterService));
            _bitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));
            _productionOriginInfo = productionOriginInfo ?? throw new ArgumentNullException(nameof(productionOriginInfo));

            // Create commands
            ActivateExportButtonAccessoryCommand = new DelegateCommand<AccessoryViewModel>(OnActivateExportButtonAccessory, unused => true);
            ActivateMainMenuAccessoryCommand = new DelegateCommand<AccessoryViewModel>(OnActivateMainMenuAccessory, unused => true);
            ExportToLocalFileCommand = new DelegateCommand(ExportToLocalFile);
            ShowBatchExporterCommand = new DelegateCommand(OnShowBatchExporter);
        }

        ////////////////////////////////
        // IDisposable implementation
        ///////////////////////////////
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Must run before ExportToLocalFile, ExportSelectionToLocalFile or ExportWithCommandLine,
        /// because those look up the exporter accessory that only LoadShareDestinations adds.
        /// </summary>
        public void Initialize()
        {
            LoadShareDestinations();
        }

        private AccessoryViewModel GetExporterViewModel()
        {
            // First throws InvalidOperationException when Accessories holds no Exporter item, for
            // example before Initialize has run.
            return Accessories.OfType<AccessoryViewModel>().First(i => i.AccessoryType == AccessoryType.Exporter);
        }

        ///////////////////////////////////////////////
        // Private helpers
        ///////////////////////////////////////////////
        private void LoadShareDestinations()
        {
            // Clearing first lets Initialize be called again without duplicating entries, and
            // keeps the exporter as the first item.
            Accessories.Clear();

            // pluginViewModels is a lazy iterator. Each FirstOrDefault below enumerates the output
            // modules again and creates view models through the factory up to the first match.
            var pluginViewModels = LoadPluginDestinations();

            var exporterViewModel = _accessoryFactory.CreateExporterAccessory();
            Accessories.Add(exporterViewModel);

            // Only the two ids looked up here are added to Accessories, the screencast entry
            // before the YouTube entry. Any other allowed output plugin is enumerated but not
            // shown.
            var screencastViewModel = pluginViewModels.FirstOrDefault(vm => vm.PluginId == "{672CDBDB-0270-4eb9-83EC-216377522D21}");
            if (screencastViewModel != null)
            {
                // The description resource is a format string whose placeholder is filled with a
                // fixed name.
                screencastViewModel.Description = string.Format(Resources.IDS_Menu_Screencast_Description, "Camtasia");
                Accessories.Add(screencastViewModel);
            }

            var youtubeViewModel = pluginViewModels.FirstOrDefault(vm => vm.PluginId == "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}");
            if (youtubeViewModel != null)
            {
                Accessories.Add(youtubeViewModel);
            }
        }

        private IEnumerable<AccessoryViewModel> LoadPluginDestinations()
        {
            // Filtering happens before any view model is built, so plugins rejected by
            // IsPluginAllowed never reach the factory and cannot be found below.
            var outputPlugins = FeatureProvider.Instance.GetModules<ObsaDexOutput>()
                .Where(tso => IsPluginAllowed(tso));

            foreach (var plugin in outputPlugins)
            {
                var viewModel = _accessoryFactory.CreatePluginAccessory(plugin.Name, plugin.PluginIcon.ToBitmap());
                // PluginId is copied onto the view model so that LoadShareDestinations and
                // OnActivateAccessory can match it back to its output module.
                viewModel.PluginId = plugin.PluginId;
                yield return viewModel;
            }
        }

        private bool IsPluginAllowed(ObsaDexOutput outputPlugin)
        {
            // Only the two known ids are gated by deployment switches. Every other plugin is
            // allowed.
            switch (outputPlugin.PluginId)
            {
                case "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}":
                    return _deploymentSwitchGate.IsYouTubeAllowed();
                case "{672CDBDB-0270-4eb9-83EC-216377522D21}":
                    return _deploymentSwitchGate.IsScreencastAllowed();
                default:
                    return true;
            }
        }

        private void ExportToLocalFile()
        {
            var accessory = GetExporterViewModel();
            OnActivateAccessory(accessory);
        }

        private void ShowExporterDialog()
        {
            // Set this up so that we can re-open the Export dialog if Export is cancelled
            ExporterDialogViewModel? exporterDialogViewModelState = null;

            // Each pass creates a fresh dialog. The previous pass's view model is kept only as the
            // source for InitializeSavedState.
            ExporterDialogViewModel exporterDialogViewModel;
            do
            {
                var exporterDialog = _dialogFactory.Create<ExporterDialog>();
                exporterDialogViewModel = exporterDialog.ViewModel as ExporterDialogViewModel;

                // Initialize with the state of the last time we showed the dialog, if any at all
                if (exporterDialogViewModelState != null)
                {
                    exporterDialogViewModel.InitializeSavedState(exporterDialogViewModelState);
                }

                // Add special ExportSelection values to the dialog
                if (_productionProjectProvider.SelectionRange != null)
                {
                    // SelectionRange is non-null only while ExportSelectionToLocalFile is
                    // activating, which switches the header to the selection text.
                    exporterDialogViewModel.HeaderText = Resources.IDS_Export_Dialog_Header_ExportSelection;
                }

                _reusableDialogWrapper.ShowModal(exporterDialog, _productionProjectProvider.ProductionParentWindow(), false);

                // The loop exits on the first pass whose view model does not request a reopen.
                // Saved state is updated only on passes that do.
                if (exporterDialogViewModel.ReopenAfterProductionProgressCancel)
                {
                    exporterDialogViewModelState = exporterDialogViewModel;
                }
            } while (exporterDialogViewModel.ReopenAfterProductionProgressCancel);
        }

        private void OnShowBatchExporter()
        {
            // The batch accessory is created on demand instead of being taken from Accessories, so
            // this command works even before Initialize.
            var accessory = _accessoryFactory.CreateBatchAccessory();
            OnActivateAccessory(accessory);
        }

        private void OnActivateMainMenuAccessory(AccessoryViewModel accessoryMenuItem)
        {
            // Set the ExportOrigin and IsProducingSelection values pertaining to the Main Menu
            _productionOriginInfo.ExportOrigin = ExportOrigin.Menu_Exports_ShareLocalFile;
            _productionOriginInfo.IsProducingSelection = false;
            OnActivateAccessory(accessoryMenuItem);
        }

        private void OnActivateExportButtonAccessory(AccessoryViewModel accessoryMenuItem)
        {
            // Set the ExportOrigin and IsProducingSelection values pertaining to the Export Button
            _productionOriginInfo.ExportOrigin = ExportOrigin.Publish_Export_ExportToLocalFile;
            _productionOriginInfo.IsProducingSelection = false;
            OnActivateAccessory(accessoryMenuItem);
        }

        /// <summary>
        /// This is an async void method, so it runs synchronously up to the first incomplete await,
        /// and only the Plugin branch has one. Callers regain control before a plugin share
        /// finishes, but only after the exporter or batch dialog call has returned.
        /// </summary>
        private async void OnActivateAccessory(AccessoryViewModel accessoryMenuItem)
        {
            ///////////////////////////////////////////////
            // Set up the tool switcher
            ///////////////////////////////////////////////
            _toolSwitcher.EndCurrentTool();
            _editorInterop.Pause();

            if (accessoryMenuItem == null)
            {
                /*
                 * Needed for backwards compatibility.
                 *
                 * If no menu item is provided, this file will no-op, with the effect of keeping the app
                 * open with our wpf dialog as the main dialog window.
                 */
                return;
            }
            var accessoryTypeValue = accessoryMenuItem.AccessoryType;
            var pluginIdValue = accessoryMenuItem.PluginId;

            // Batch activation skips VerifyCanProduceProject, but every type still passes the
            // trial watermark check below. Either refusal returns before any Destination is set.
            if (accessoryTypeValue != AccessoryType.Batch && !_productionProjectProvider.VerifyCanProduceProject())
            {
                return;
            }

            if (_productionService.ShouldAllowProduction() == TrialWatermarkDlgResult.CancelProduction)
            {
                return;
            }

            switch (accessoryTypeValue)
            {
                case AccessoryType.Plugin:
                    {
                        // First throws if no loaded output module has the stored PluginId.
                        var plugin = FeatureProvider.Instance.GetModules<ObsaDexOutput>().First((op) => op.PluginId == pluginIdValue);

                        // The id that LoadShareDestinations uses for the screencast entry is
                        // recorded as a cloud destination. Every other plugin is a third-party
                        // destination.
                        _productionOriginInfo.Destination = plugin.PluginId == "{672CDBDB-0270-4eb9-83EC-216377522D21}"
                            ? Destination.Cloud
                            : Destination.ThirdPartyPlugIn;
                        await _productionService.ShareToPluginAsync(plugin);

                        break;
                    }
                case AccessoryType.Exporter:
                    {
                        _productionOriginInfo.Destination = Destination.LocalFile;
                        ShowExporterDialog();
                        break;
                    }
                case AccessoryType.Batch:
                    {
                        _productionOriginInfo.Destination = Destination.LocalFile;
                        // Overwrites any ExportOrigin set by the calling command with
                        // ExportOrigin.Batch.
                        _productionOriginInfo.ExportOrigin = ExportOrigin.Batch;
                        _batchExporterService.ShowBatchDialog();
                        break;
                    }
            }
        }

        public void ExportSelectionToLocalFile(long selectionStartFrame, long selectionEndFrame, ExportOrigin exportOrigin)
        {
            var accessory = GetExporterViewModel();
            // Set up the Selection info
            _productionProjectProvider.SelectionRange = new(selectionStartFrame, selectionEndFrame - selectionStartFrame);
            _productionOriginInfo.IsProducingSelection = true;
            _productionOriginInfo.ExportOrigin = exportOrigin;
            _productionOriginInfo.Destination = Destination.LocalFile;
            OnActivateAccessory(accessory);
            // release back to null
            _productionProjectProvider.SelectionRange = null;
        }

        /// <summary>
        /// Marks the project as coming from the command line with the given media path for one
        /// activation. Afterwards it resets the source to FromEditor and clears the path, whatever
        /// their values were before the call.
        /// </summary>
        public void ExportWithCommandLine(string fileName)
        {
            _productionProjectProvider.ProjectFrom = ProductionProjectFrom.FromCommandLine;
            _productionProjectProvider.MediaFilePath = fileName;
            _productionOriginInfo.Destination = Destination.LocalFile;
            _productionOriginInfo.IsProducingSelection = false;
            var accessory = GetExporterViewModel();
            OnActivateAccessory(accessory);
            _productionProjectProvider.MediaFilePath = null;
            _productionProjectProvider.ProjectFrom = ProductionProjectFrom.FromEditor;
        }
    }
}
