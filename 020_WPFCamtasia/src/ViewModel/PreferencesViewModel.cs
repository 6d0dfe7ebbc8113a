/*
 * Builds one child view model per Preferences tab from the injected services and sets the dialog's
 * header, OK and Cancel texts. It also serves the dialog-wide actions: folder browsing, clearing
 * proxy videos and resetting the application. A successful reset reloads the managed config, then
 * the editor's config, then each tab's settings, so the tabs show the restored values. The
 * dialog's Unloaded handler casts its view model to this type and calls Dispose, which releases
 * the shortcuts tab's view model.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

using EditionConstantsCS;

using FeatureSwitching;

using InteropDependencies;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Proxy;

using Prism.Events;

using Routines;

using SystemInterface.IO;

using SystemWrapper.IO;

using WPFCamtasia.Preferenes;
using WPFCamtasia.Shortcuts;
using WPFCamtasia.UI;

using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.LoudnessNormalization;
using WPFCommonFiles.Shortcuts;

using WPFCommonViewModel.Command;

using WPFElementsRes.Properties;

using WPFSharedFiles.Dialogs;
using WPFSharedFiles.DeploymentTool;
using WPFSharedFiles.Registry;

using Theming.Colors;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCamtasia.ViewModel
{
	/// <summary>
	/// This is the ViewModel for the Preferences dialog
	/// It contains the ViewModels of the tabs
	/// Each Tab is handled as its own ViewModel
	/// </summary>
	internal class PreferencesViewModel : ReusableDialogViewModel, IPreferencesDialog, IDisposable
	{
		private readonly IEditorInterop _editorInterop;

		private readonly IEditorConfig _managedConfig;

		private readonly IEventAggregator _eventAggregator;

		private readonly CamtasiaResetter _camtasiaResetter;

		public PreferencesViewModel(IEditorInterop editorInterop,
			IUrlLauncherGate urlLauncherGate,
			IShortcutProvider shortcutProvider,
			IShortcutBroker shortcutBroker,
			IEditorConfig managedConfig,
			IThemeColorPaletteFactory themeColorPaletteFactory,
			IExportedAnalyticsEventTracker exportedAnalyticsEventTracker,
			IPreferencesAutoNormalizationModifierViewModel preferencesAutoNormalizationModifierViewModel,
			IEventAggregator eventAggregtor,
			IReusableDialogWrapper reusableDialogWrapper,
			IRegistryOperator registryOperator,
			IDeploymentSwitchProvider deploymentSwitchProvider,
			ICamtasiaFeatureManager featureManager,
			IEditionConstantsWrapper editionConstantsWrapper)
		{
			_editorInterop = editorInterop;
			_managedConfig = managedConfig;
			// Only the event aggregator is null-checked here. The other dependencies are stored or
			// passed on as given, and editorInterop is used at once to build the Program tab.
			_eventAggregator = eventAggregtor ?? throw new ArgumentNullException(nameof(eventAggregtor));

			base.HeaderText = Resources.IDS_Preferences_Header;

			base.PrimaryButtonText = Resources.IDS_OK;
			base.SecondaryButtonText = Resources.IDS_Cancel;

			// create the various tabs' ViewModels
			ProgramVM = new PreferencesProgramViewModel(urlLauncherGate, editorInterop.GetAnalyticsGate(), editorInterop, managedConfig, deploymentSwitchProvider);
			TimingVM = new PreferencesTimingViewModel(editorInterop);
			PartnersVM = new PreferencesPartnersViewModel(this, editorInterop);
			// The shortcuts tab gets its own new file and dialog wrappers. It is the only tab view
			// model that Dispose releases.
			CustomizableShortcutsVM = new PreferencesCustomizableShortcutsViewModel(
				shortcutProvider,
				shortcutBroker,
				DefaultShortcutProvider.Instance,
				new SaveFileDialogWrapper(),
				new ReusableDialogWrapper(),
				new OpenFileDialogWrapper(),
				exportedAnalyticsEventTracker);
			ProjectVM = new PreferencesProjectViewModel(editorInterop, themeColorPaletteFactory, preferencesAutoNormalizationModifierViewModel);
			AdvancedVM = new PreferencesAdvancedViewModel(this, editorInterop, managedConfig, new PathWrap(), new ReusableDialogWrapper(), deploymentSwitchProvider, featureManager, editionConstantsWrapper);
			// The resetter gets the injected dialog wrapper and registry operator. The tab view
			// models above are given new ReusableDialogWrapper instances instead.
			_camtasiaResetter = new CamtasiaResetter(editorInterop, managedConfig, reusableDialogWrapper, registryOperator);
		}

		/// <summary>
		/// Trust this call, the list of possible parents are all Window based and thus have a Win32 handle
		/// </summary>
		public string OpenBrowseForFolder(Window parent, string initialFolder)
		{
			// A null parent sends a zero handle to the editor's folder picker, so no owner window
			// is given.
			IntPtr parentHandle = parent != null ? new System.Windows.Interop.WindowInteropHelper(parent).Handle : new IntPtr(0);
			string browseFolder = _editorInterop.OpenBrowseForFolder(parentHandle, initialFolder);
			// A null, empty or whitespace-only result, for example when no folder was chosen, is
			// returned to callers as an empty string.
			if (String.IsNullOrWhiteSpace(browseFolder))
			{
				return String.Empty;
			}

			string sanitizedFolderPath = browseFolder;
			// Callers always get a path with a trailing separator. For example, C:\Videos becomes
			// C:\Videos\, and C:\Videos\ is returned unchanged.
			if (!sanitizedFolderPath.EndsWith($"{Path.DirectorySeparatorChar}"))
				sanitizedFolderPath += Path.DirectorySeparatorChar;
			return sanitizedFolderPath;
		}

		/// <summary>
		/// Gets the Program tab's VM
		/// </summary>
		public PreferencesProgramViewModel ProgramVM { get; private set; }

		/// <summary>
		/// Gets the Timing settings VM
		/// </summary>
		public PreferencesTimingViewModel TimingVM { get; private set; }

		/// <summary>
		/// Gets the Partners tab's VM
		/// </summary>
		public PreferencesPartnersViewModel PartnersVM { get; private set; }

		/// <summary>
		/// Gets the Shortcuts tab's VM
		/// </summary>
		public PreferencesCustomizableShortcutsViewModel CustomizableShortcutsVM { get; private set; }

		/// <summary>
		/// Gets the Project tab's VM
		/// </summary>
		public PreferencesProjectViewModel ProjectVM { get; private set; }

		/// <summary>
		/// Gets the Advanced/Troubleshooting tab's VM
		/// </summary>
		public PreferencesAdvancedViewModel AdvancedVM { get; private set; }

		private ICommand _clearProxyVideosCommand;
		
		public ICommand ClearProxyVideosCommand
		{
			// The command is created on first access and cached, so every binding shares one
			// RelayCommand instance.
			get { return _clearProxyVideosCommand ?? (_clearProxyVideosCommand = new RelayCommand(ClearProxyVideos)); }
		}

		private void ClearProxyVideos()
		{
			string clearProxyVideosWarning = String.Format(Resources.IDS_Preferences_Advanced_Delete_ProxyVideos_Warning, "Camtasia");
			MessageBoxContent content = new MessageBoxContent(
				"ObsaDex Camtasia",
				clearProxyVideosWarning,
				Resources.IDS_Cancel_No_Accelerator,
				Resources.IDS_Delete,
				MessageBoxContentImage.QUESTION,
				null,
				null
				);
			// The proxy files are stopped and deleted only when ShowModal returns false. A true
			// result leaves them untouched and publishes no event.
			if (!ReusableDialog.ShowModal(content, false))
			{
				IProxySourceGate proxySourceGate = _editorInterop.GetProxySourceGate();
				// Pending proxy files are stopped before the delete call, so deletion runs only
				// after that work has been halted.
				proxySourceGate.StopAllPendingProxyFiles();
				proxySourceGate.DeleteAllProxyFiles();
				// The event is published after both gate calls return, so subscribers react once
				// the deletion has run.
				_eventAggregator.GetEvent<ProxyVideosClearedEvent>().Publish();
			}
		}
		
		/// <summary>
		/// Gets the text for the ResetCamtasia button.
		/// Includes the app name in the resulting text.
		/// </summary>
		public string ResetCamtasiaHeader
		{
			get { return String.Format(Resources.IDS_Preferences_Advanced_Reset_Camtasia_Header, "Camtasia"); }
		}
		
		private ICommand _resetCamtasiaCommand;
		
		/// <summary>
		/// Gets the command for the ResetCamtasiaCommand button
		/// </summary>
		public ICommand ResetCamtasiaCommand
		{
			get
			{
				// The can-execute delegate always returns true, so the reset button is never
				// disabled by this command.
				return _resetCamtasiaCommand ?? (_resetCamtasiaCommand = new RelayCommand(
					ResetCamtasia,
					() => true));
			}
		}
		
		private void ResetCamtasia()
		{
			// Nothing is reloaded when the resetter returns false, so the tabs keep showing their
			// current values.
			if (_camtasiaResetter.ResetCamtasia())
			{
				// The managed config is reloaded first, then the editor's own config, and only
				// then do the tabs re-read their values from these sources.
				_managedConfig.Load();
				_editorInterop.LoadConfig();
				ReloadTabViewModel();
			}
		}

		/// <summary>
		/// Re-reads settings for the Program, Timing, Partners, Project and Advanced tabs. The
		/// shortcuts tab is not reloaded here.
		/// </summary>
		private void ReloadTabViewModel()
		{
			//Program
			ProgramVM.LoadProgramSettings();
			//Timing
			TimingVM.LoadTimingSettings();
			//Partner
			PartnersVM.LoadPartnersSettings();
			//Project
			ProjectVM.SetCanvasDefaultDimension();
			// The auto-normalization setting lives in a nested view model of the Project tab, so
			// it has to be reloaded separately from the canvas dimensions.
			ProjectVM.AutoNormalizationModifierViewModel.LoadShouldApplyNormalization();
			//Troubleshooting/Advance
			AdvancedVM.LoadAdvancedSettings();
		}

		public void Dispose()
		{
			Dispose(true);
			// This follows the standard dispose pattern: once managed resources are released, the
			// runtime is told not to finalize this object.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The shortcuts view model is the only child released. It is disposed only when
				// called through Dispose(true).
				CustomizableShortcutsVM.Dispose();
			}
		}
	}
}
