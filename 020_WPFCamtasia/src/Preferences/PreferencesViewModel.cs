/*
 * Coordinates the preferences dialog. It builds one view model for each tab, and when the dialog
 * is confirmed it copies each tab's choices into the native configuration or the managed editor
 * configuration. A reset rewrites the stored configuration, reloads both configurations and asks
 * the tabs to read their values again. Clearing proxy videos asks for confirmation, stops and
 * deletes the files, and then announces the change through the event aggregator. Dispose releases
 * the customizable shortcuts view model.
 */
namespace WPFCamtasia.Preferences
{
	using System;
	using System.ComponentModel;
	using System.Windows.Input;
	using WPFCommonViewModel.Command;
	using InteropDependencies;
	using InteropDependencies.ExternalWebAccess;
	using Preferenes;
	using WPFElementsRes.Properties;
	using InteropDependencies.Proxy;
	using WPFCommonViewModel.ViewModel;
	using WPFCommonFiles.CustomControls;
	using WPFCommonFiles.DataTypes;
	using WPFCommonFiles.Dialogs;
	using WPFCommonFiles.Interfaces;
	using WPFCommonFiles.Controls;
	using WPFCommonFiles.Shortcuts;
	using WPFCommonFiles.Updater;
	using WPFCommonFiles.Analytics;
	using WPFCommonFiles.LoudnessNormalization;
	using WPFCommonFiles.Wrappers;
	using WPFSharedFiles.Dialogs;
	using Prism.Events;
	using WPFCommonFiles.Events;
	using WPFSharedFiles.Registry;
	using WPFSharedFiles.DeploymentTool;
	using EditionConstantsCS;
	using WPFCommonFiles.AgenticWorkflow;
	using FeatureSwitching;
	using InteropDependencies.CursorElevation;
	using Shortcuts = WPFCamtasia.Shortcuts;
	using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
	using IPreferencesDialog = WPFCamtasia.ViewModel.IPreferencesDialog;
	using PreferencesAdvancedViewModel = WPFCamtasia.ViewModel.PreferencesAdvancedViewModel;
	using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

	/// <inheritdoc cref="ReusableDialogViewModel" />
	internal class PreferencesViewModel : ReusableDialogViewModel, IPreferencesDialog, IDisposable
	{
		/// <summary>
		/// Kept for OpenBrowseForFolder, so the advanced tab can pick a folder through this dialog.
		/// </summary>
		private readonly ISelectDirectoryNativeDialogWrapper _selectDirectoryNativeDialogWrapper;
		private readonly IEditorInterop _editorInterop;
		private readonly IEditorConfig _managedConfig;
		private readonly IEventAggregator _eventAggregator;
		/// <summary>
		/// Performs the reset; ResetCamtasia reloads configuration only when this reports success.
		/// </summary>
		private readonly CamtasiaResetter _camtasiaResetter;
		private readonly ICursorElevationGate _cursorElevationGate;

		public PreferencesViewModel(
			IEditorInterop editorInterop,
			IUrlLauncherGate urlLauncherGate,
			IShortcutProvider shortcutProvider,
			Shortcuts.IShortcutBroker shortcutBroker,
			IEditorConfig managedConfig,
			Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
			IExportedAnalyticsEventTracker exportedAnalyticsEventTracker,
			IPreferencesAutoNormalizationModifierViewModel preferencesAutoNormalizationModifierViewModel,
			IEventAggregator eventAggregtor,
			IReusableDialogWrapper reusableDialogWrapper,
			IRegistryOperator registryOperator,
			ISelectDirectoryNativeDialogWrapper selectDirectoryNativeDialogWrapper,
			IDeploymentSwitchProvider deploymentSwitchProvider,
			IEditionConstantsWrapper editionConstantsWrapper,
			ICursorElevationGate cursorElevationGate,
			IUpdaterAnalyticsTracker updaterAnalyticsTracker,
			IAgenticAIWorkflowAnalyticsTracker agenticAIWorkflowAnalyticsTracker,
			ICamtasiaFeatureManager featureManager,
			IAgenticAIWorkflowAccessValidator agenticAIWorkflowAccessValidator)
		{
			// Four dependencies are checked here; selectDirectoryNativeDialogWrapper is checked a
			// few lines later, before any tab view model is built.
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
			_cursorElevationGate = cursorElevationGate ?? throw new ArgumentNullException(nameof(cursorElevationGate));
			_managedConfig = managedConfig ?? throw new ArgumentNullException(nameof(managedConfig));
			_eventAggregator = eventAggregtor ?? throw new ArgumentNullException(nameof(eventAggregtor));

			HeaderText = Resources.IDS_Preferences_Header;
			PrimaryButtonText = Resources.IDS_OK;
			SecondaryButtonText = Resources.IDS_Cancel;
            
			if (selectDirectoryNativeDialogWrapper == null)
				throw new ArgumentNullException(nameof(selectDirectoryNativeDialogWrapper));

			ProgramVM = new PreferencesProgramViewModel(
				urlLauncherGate,
				editorInterop.GetAnalyticsGate(),
				editorInterop,
				managedConfig,
				deploymentSwitchProvider);

			// Reads every timing value from the native configuration while it is being
			// constructed.
			TimingVM = new PreferencesTimingViewModel(
				editorInterop);

			PartnersVM = new PreferencesPartnersViewModel(
				editorInterop,
				selectDirectoryNativeDialogWrapper);

			// The shortcuts tab gets new dialog wrappers and the shared default shortcut provider.
			// It is the only tab view model this class disposes.
			CustomizableShortcutsVM = new PreferencesCustomizableShortcutsViewModel(
				shortcutProvider,
				shortcutBroker,
				Shortcuts.DefaultShortcutProvider.Instance,
				new SaveFileDialogWrapper(),
				new ReusableDialogWrapper(),
				new OpenFileDialogWrapper(),
				exportedAnalyticsEventTracker);

			// The project tab reads its canvas, frame rate, cursor and normalization values inside
			// this constructor call.
			ProjectVM = new PreferencesProjectViewModel(
				editorInterop,
				themeColorPaletteFactory,
				preferencesAutoNormalizationModifierViewModel,
				_cursorElevationGate);
            
			_selectDirectoryNativeDialogWrapper = selectDirectoryNativeDialogWrapper;
			// The advanced tab receives this instance, which gives it access to
			// OpenBrowseForFolder.
			AdvancedVM = new PreferencesAdvancedViewModel(
				this,
				editorInterop,
				managedConfig,
				new SystemWrapper.IO.PathWrap(),
				new ReusableDialogWrapper(),
				deploymentSwitchProvider,
				featureManager,
				editionConstantsWrapper);

			_camtasiaResetter = new CamtasiaResetter(
				_editorInterop,
				_managedConfig,
				reusableDialogWrapper,
				registryOperator);
		}
        
		/// <summary>
		/// The Advanced tab browses for its temp folder through this, owned by the given window.
		/// </summary>
		public string OpenBrowseForFolder(System.Windows.Window parentWindow, string initialFolder) =>
			_selectDirectoryNativeDialogWrapper.OpenBrowseForFolder(initialFolder, parentWindow);

		public PreferencesProgramViewModel ProgramVM { get; private set; }
		public PreferencesTimingViewModel TimingVM { get; private set; }
		public PreferencesPartnersViewModel PartnersVM { get; private set; }
		public PreferencesCustomizableShortcutsViewModel CustomizableShortcutsVM { get; private set; }
		public PreferencesProjectViewModel ProjectVM { get; private set; }
		public PreferencesAdvancedViewModel AdvancedVM { get; private set; }

		private ICommand _clearProxyVideosCommand;

		/// <summary>
		/// Created on first access and then reused.
		/// </summary>
		public ICommand ClearProxyVideosCommand => _clearProxyVideosCommand ?? (_clearProxyVideosCommand =
			                                           new RelayCommand(ClearProxyVideos));

		#region Proxy files

		/// <summary>
		/// Nothing is touched if the warning dialog is cancelled.
		/// </summary>
		private void ClearProxyVideos()
		{
			string message = string.Format(Resources.IDS_Preferences_Advanced_Delete_ProxyVideos_Warning, "Camtasia");
			ReusableDialogContent content = new MessageBoxContent(
				"Camtasia Editor",
				message,
				Resources.IDS_Cancel_No_Accelerator,
				Resources.IDS_Delete,
				MessageBoxContentImage.Warning,
				null,
				null);

			bool cancelled = ReusableDialog.ShowModal(content, false);

			if (cancelled)
				return;

			// Pending proxy work is stopped before every proxy file is deleted.
			// ProxyVideosClearedEvent is published only after both calls return.
			IProxySourceGate proxyGate = _editorInterop.GetProxySourceGate();
			proxyGate.StopAllPendingProxyFiles();
			proxyGate.DeleteAllProxyFiles();
			
			_eventAggregator.GetEvent<ProxyVideosClearedEvent>().Publish();
		}
		public string ResetCamtasiaHeader => string.Format(
			Resources.IDS_Preferences_Advanced_Reset_Camtasia_Header,
			"Camtasia Editor");

		private ICommand _resetCamtasiaCommand;

		public ICommand ResetCamtasiaCommand => _resetCamtasiaCommand ??
			(_resetCamtasiaCommand = new RelayCommand(ResetCamtasia, () => true));
		#endregion

		#region Reset Camtasia
		/// <summary>
		/// When the resetter reports success, the managed configuration is reloaded first, then the
		/// native one, and then the tabs read their values again. A false result changes nothing in
		/// the dialog.
		/// </summary>
		private void ResetCamtasia()
		{
			if (_camtasiaResetter.ResetCamtasia())
			{
				_managedConfig.Load();
				_editorInterop.LoadConfig();
				ReloadTabViewModel();
			}
		}

		/// <summary>
		/// The project tab re-reads only its canvas dimension and its normalization setting here.
		/// Its frame rate, cursor scales and cursor elevation keep the values read in its
		/// constructor, and the shortcuts tab is not reloaded.
		/// </summary>
		private void ReloadTabViewModel()
		{
			ProgramVM.LoadProgramSettings();
			TimingVM.LoadTimingSettings();
			PartnersVM.LoadPartnersSettings();
			ProjectVM.SetCanvasDefaultDimension();
			ProjectVM.AutoNormalizationModifierViewModel.LoadShouldApplyNormalization();
			AdvancedVM.LoadAdvancedSettings();
		}
		#endregion

		#region Saving the choices
		/// <summary>
		/// Called by whoever shows the dialog when it is confirmed: each tab's choices are written back
		/// where its Load...Settings reads them (the engine's configuration and the editor configuration).
		/// The timing and shortcut pages commit their own edits. The frame rate conversion preference,
		/// which the project rates gate holds with no setter, is left as it is.
		/// </summary>
		public void SaveChoices()
		{
			// The timing and shortcut tabs write their own values first. The other tabs are read
			// as snapshots and written key by key below.
			TimingVM.CommitTimingSettings();
			CustomizableShortcutsVM.CommitShortcuts();
			// Program choices go partly to native keys and partly to the managed general
			// configuration, which takes the waveform mirroring and theme index.
			var program = ProgramVM.ProgramChoicesFromUI();
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefMasterTransitionFullOverlapEnabled, program.TransitionFullOverlap);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefSmartFocusSmartZoomAutoApply, program.AutoApplySmartFocus);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefSmartFocusSmoothCursorAutoApply, program.AutoApplySmoothCursor);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefSmartFocusEnableAutoStitch, program.EnableAutoStitch);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefUsageSendData, program.SendUsageData);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.PrefCanvasOutputSize, (int)program.CanvasControlSize);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefProjectRecoveryEnabled, program.ProjectRecoveryEnabled);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.PrefProjectRecoveryDurationSeconds, program.ProjectRecoveryDuration);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.PrefAnimationInterpolatorType, (int)program.InterpolaterType);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.PrefStartingTabOption, (int)program.ToolMode);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefTimelineShowCursorIndicators, program.ShowTimelineCursorIndicators);
			_managedConfig.GeneralConfig.DrawDoubleSidedWaveforms = program.MirrorWaveform;
			_managedConfig.GeneralConfig.ApplicationThemeIndex = program.ApplicationThemeIndex;

			var partners = PartnersVM.PartnersChoicesFromUI();
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.PrefPowerPointPromptAfterRecording, partners.PowerPointPromptAfterRecording);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.PrefPowerPointImportNotesChoice, (int)partners.PowerPointSlideNotesImportChoice);
			_editorInterop.SetNativeConfigStringValue(NativeConfigType.PrefMobileSharingConnectionName, partners.MobileSharingConnectionName);
			_editorInterop.SetNativeConfigStringValue(NativeConfigType.PrefMobileSharingTempDirectory, partners.MobileSharingTempDirectory);

			// Writes back the same native keys that SetCanvasDefaultDimension and the project
			// constructor read, so the next time the dialog opens it selects the saved option.
			var canvas = ProjectVM.CanvasChoicesFromUI();
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultCanvasEnum, (int)canvas.CanvasDefaultDimension);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultCanvasWidth, canvas.CanvasWidth);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultCanvasHeight, canvas.CanvasHeight);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultProjectRate, (int)canvas.DefaultFrameRate);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultCursorSize, canvas.DefaultCursorScalePercentage);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultScreenCaptureSize, canvas.DefaultStepCaptureCursorScalePercentage);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.DefaultCursorElevation, canvas.CursorElevation);

			// Updater, tooltip and logging settings go to the managed configuration, while the
			// temp path, GPU, proxy and caching settings go to native keys.
			var advanced = AdvancedVM.AdvancedChoicesFromUI();
			_managedConfig.UpdaterConfig.EnableAutomaticUpdateCheck = advanced.EnableAutomaticUpdateCheck;
			_managedConfig.GeneralConfig.ShowAdvancedToolTips = advanced.ShowAdvancedToolTips;
			_managedConfig.GeneralConfig.LoggingLevel = advanced.LoggingLevel;
			_editorInterop.SetNativeConfigStringValue(NativeConfigType.TempDataStorePath, advanced.TempDataStoreDirectory);
			_editorInterop.SetNativeConfigStringValue(NativeConfigType.PreferredGPUName, advanced.GPUName);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.ShouldAutoDeleteProxyFiles, advanced.ShouldAutoDeleteProxyFiles);
			_editorInterop.SetNativeConfigIntValue(NativeConfigType.MaxProxyCacheSize, advanced.MaxProxyCacheSize);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.ShouldAutoProxyFiles, advanced.ShouldAutoProxyFiles);
			_editorInterop.SetNativeConfigBoolValue(NativeConfigType.TimelineCachingEnabled, advanced.TimelineCachingEnabled);
			// All tips on or off sets both the engine's tips and the editor's one-off tips; a mixed
			// choice leaves them as they are.
			if (advanced.ShowAllTips is bool showAllTips)
			{
				// For example, true writes int.MaxValue and false writes 0.
				_editorInterop.SetNativeConfigIntValue(NativeConfigType.TipsEnabled, showAllTips ? int.MaxValue : 0);
				var general = _managedConfig.GeneralConfig;
				// The chained assignment gives all four one-off tip flags the same value.
				general.ShowTemplateSaveTip = general.ShowSyncCaptionsTip = general.ShowHotspotTip = general.ShowEditAllAnimationsTip = showAllTips;
			}
		}
		#endregion

		#region IDisposable
		/// <remarks> Used by managed code. </remarks>
		public void Dispose()
		{
			// If this function is being called, it should have come from user code (as opposed to 
			// being called by the garbage collector), so set the 'disposing' flag to true.
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the shortcuts view model is released, and only on the disposing path.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				CustomizableShortcutsVM.Dispose();
			}
		}
		#endregion
	}
}
