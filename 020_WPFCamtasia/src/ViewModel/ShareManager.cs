/*
 * Builds the list of share destinations and carries out the one the user activates. Initialize
 * fills Accessories from the accessory factory, filtered by deployment switches, editor
 * availability and the loaded output plugin modules. ActivateAccessoryCommand ends the current
 * tool and runs the production checks. It then dispatches on the entry's AccessoryType to an
 * editor interop call, the exporter dialog, or a plugin share looked up again by PluginId.
 * ExportToLocalFileCommand reaches the exporter dialog directly through the same
 * unsupported-feature warning.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.DeploymentTool;
using Prism.Commands;
using Prism.Mvvm;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCamtasia.Share;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using ObsaDex.ExtensibilityFramework.Composition;
using IDeploymentSwitchGate = InteropDependencies.DeploymentTool.IDeploymentSwitchGate;

namespace WPFCamtasia.ViewModel
{
	public class ShareManager : BindableBase, IDisposable
	{
		/// <summary>
		/// These are the only plugin ids that IsPluginAllowed gates by deployment switch; string ==
		/// compares them exactly and case-sensitively against each plugin's PluginId.
		/// </summary>
		private const string KnowmiaPluginId = "{24995CE4-2A89-4EB3-BD50-E4D0C2872A0E}";
		private const string VideoReviewPluginId = "{63894BA1-4A49-4A92-A19F-9C28E6A3C6A4}";
		private const string PanoptoPluginId = "{9FA6B1C0-16F5-47C1-874A-442C7066C4B2}";
		private const string YouTubePluginId = "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";

		private readonly IEditorInterop _editorInterop;
		private readonly IReusableDialogFactory _dialogFactory;
		private readonly IOutputAccessoryFactory _accessoryFactory;
		private readonly IToolSwitcher _toolSwitcher;
		private readonly IDeploymentSwitchGate _deploymentSwitchGate;
		private readonly IProductionService _productionService;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;

		/// <summary>
		/// Any null dependency throws here. ActivateAccessoryCommand's can-execute always returns
		/// true, so its handler must cope with a null parameter itself.
		/// </summary>
		public ShareManager(IEditorInterop editorInterop,
			IReusableDialogFactory dialogFactory,
			IOutputAccessoryFactory accessoryFactory,
			IToolSwitcher toolSwitcher,
			IDeploymentSwitchGate deploymentSwitchGate,
			IProductionService productionService,
			IReusableDialogWrapper reusableDialogWrapper)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
			_toolSwitcher = toolSwitcher ?? throw new ArgumentNullException(nameof(toolSwitcher));
			_dialogFactory = dialogFactory ?? throw new ArgumentNullException(nameof(dialogFactory));
			_accessoryFactory = accessoryFactory ?? throw new ArgumentNullException(nameof(accessoryFactory));
			_deploymentSwitchGate = deploymentSwitchGate ?? throw new ArgumentNullException(nameof(deploymentSwitchGate));
			_productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			ActivateAccessoryCommand = new DelegateCommand<AccessoryViewModel>(OnActivateAccessory, _ => true);
			ExportToLocalFileCommand = new DelegateCommand(ExportToLocalFile);
			Accessories = new ObservableCollection<AccessoryViewModel>();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{

		}

		/// <summary>
		/// Accessories stays empty until this runs; calling it again rebuilds the list instead of
		/// appending, because loading clears first.
		/// </summary>
		public void Initialize()
		{
			LoadShareDestinations();
		}

		public ICommand ActivateAccessoryCommand { get; }
		public ICommand ExportToLocalFileCommand { get; }

		public ObservableCollection<AccessoryViewModel> Accessories { get; }

		/// <summary>
		/// Entries are added in a fixed order: exporter, legacy local file, screencast, allowed
		/// plugins, Vimeo, Google Drive. Example: with screencast and Google Drive allowed, Vimeo
		/// unavailable and two qualifying plugins, the result holds six entries in that order.
		/// </summary>
		private void LoadShareDestinations()
		{
			Accessories.Clear();
			Accessories.Add(_accessoryFactory.CreateExporterAccessory());
			Accessories.Add(_accessoryFactory.CreateLocalAccessory());
			if (_deploymentSwitchGate.IsScreencastAllowed())
			{
				Accessories.Add(_accessoryFactory.CreateScreencastAccessory());
			}
			LoadPluginDestinations();

			if (_editorInterop.IsVimeoAvailable())
			{
				Accessories.Add(_accessoryFactory.CreateVimeoAccessory());
			}
			if (_deploymentSwitchGate.IsGoogleDriveAllowed())
			{
				Accessories.Add(_accessoryFactory.CreateGoogleDriveAccessory());
			}
		}

		private void LoadPluginDestinations()
		{
			// A plugin is listed only if it is allowed and reports SupportsExternalProduceSync;
			// modules with any other threading mode are skipped.
			foreach (var outputPlugin in FeatureProvider.Instance.GetModules<ObsaDexOutput>().
				Where((tso) => IsPluginAllowed(tso) && tso.ThreadingMode == OutputThreadingMode.SupportsExternalProduceSync))
			{
				var accessory = _accessoryFactory.CreatePluginAccessory(outputPlugin.Name, outputPlugin.PluginId);
				// The factory leaves PluginId unset, and OnActivateAccessory needs it to find the
				// module again.
				accessory.PluginId = outputPlugin.PluginId;
				Accessories.Add(accessory);
			}
		}

		private bool IsPluginAllowed(ObsaDexOutput outputPlugin)
		{
			if (outputPlugin.PluginId == KnowmiaPluginId)
			{
				return _deploymentSwitchGate.IsKnowmiaAllowed();
			}
			if (outputPlugin.PluginId == VideoReviewPluginId)
			{
				return _deploymentSwitchGate.IsVideoReviewAllowed();
			}
			if (outputPlugin.PluginId == PanoptoPluginId)
			{
				return _deploymentSwitchGate.IsPanoptoAllowed();
			}
			if (outputPlugin.PluginId == YouTubePluginId)
			{
				return _deploymentSwitchGate.IsYouTubeAllowed();
			}
			return true;
		}

		/// <summary>
		/// Each pass creates a fresh dialog. When the closed dialog sets RequestReopen, its view
		/// model is passed to InitializeSavedState on the next one. The loop ends at the first
		/// close without that request; reopen, reopen, close gives three dialogs, each seeded from
		/// the one before.
		/// </summary>
		private void ShowExporterDialog()
		{
			ExporterDialogViewModel savedState = null;
			ExporterDialog exporterDialog;
			do
			{
				exporterDialog = _dialogFactory.Create<ExporterDialog>();
				if (savedState != null)
				{
					((ExporterDialogViewModel)exporterDialog.ViewModel).InitializeSavedState(savedState);
				}

				_reusableDialogWrapper.ShowReusableDialog(exporterDialog);
				if (exporterDialog.RequestReopen)
				{
					savedState = (ExporterDialogViewModel)exporterDialog.ViewModel;
				}
			} while (exporterDialog.RequestReopen);
		}

		private async void OnActivateAccessory(AccessoryViewModel accessoryMenuItem)
		{
			// The current tool is ended before the null check, so even a null parameter ends it.
			_toolSwitcher.EndCurrentTool();
			if (accessoryMenuItem == null)
			{
				return;
			}

			var queueType = accessoryMenuItem.AccessoryType;
			var pluginId = accessoryMenuItem.PluginId;
			// If either check fails, activation stops without producing anything.
			if (!_productionService.VerifyCanProduceCurrentProject())
			{
				return;
			}
			if (_productionService.ShouldAllowProduction() == TrialWatermarkDlgResult.Cancel)
			{
				return;
			}

			switch (queueType)
			{
				case DataTypes.AccessoryType.GoogleDrive:
					_editorInterop.ShareToGoogleDrive();
					break;
				case DataTypes.AccessoryType.Screencast:
					_editorInterop.ShareToScreenCast();
					break;
				case DataTypes.AccessoryType.Vimeo:
					_editorInterop.ShareToVimeo();
					break;
				case DataTypes.AccessoryType.Exporter:
					ExportToLocalFile();
					break;
				case DataTypes.AccessoryType.Plugin:
					// First throws InvalidOperationException if no loaded module has the stored
					// PluginId.
					var plugin = FeatureProvider.Instance.GetModules<ObsaDexOutput>().First(op => op.PluginId == pluginId);
					await _productionService.ShareToPluginAsync(plugin);
					break;
				default:
					// File and Relay land here, so the legacy local-file entry produces the
					// timeline video.
					_editorInterop.ProduceTimelineVideo();
					break;
			}
		}

		/// <summary>
		/// Shared by ExportToLocalFileCommand and the Exporter accessory; the dialog opens only
		/// when the local-file warning returns true.
		/// </summary>
		private void ExportToLocalFile()
		{
			var shouldExport = _productionService.WarnUserForUnsupportedFeatures(ExportRoute.LocalFile);

			if (shouldExport)
			{
				ShowExporterDialog();
			}
		}
	}
}
