using System;
using System.Collections.Generic;
using System.Linq;
using Camtasia.IoC;
using EditionConstantsCS;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using Prism.Events;
using SystemWrapper.IO;
using WPFCamtasia.Extensibility.Contexts;
using WPFCamtasia.Project;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Updater;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using WPFCommonFiles.Zip;
using WPFPropertiesPanel.DeviceFrames;
using SharedManagedTypes.Logging;
using WPFSharedFiles.DeploymentTool;
using WPFSharedFiles.Reflection;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.Playhead;
using WPFTimeline.Quizzes;
using WPFTimeline.Transitions;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library.CloudTeamLibrary;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Transitions;
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;

namespace WPFCamtasia.Initialization
{
    /// <summary>
    /// The editor's composition root. The engine that hosts the editor hands in its gates; each is
    /// registered for the interfaces it implements, then the classes of the editor's assemblies, and
    /// the resolving function goes to the providers that create the classes they find by type.
    /// </summary>
    public static class EditorComposition
    {
        public static ComponentContainer CreateContainer(IEnumerable<object> engineGates)
        {
            var container = new ComponentContainer();
            foreach (var gate in engineGates)
            {
                // A function the engine hands in serves its own delegate type.
                foreach (var contract in gate is Delegate ? new[] { gate.GetType() } : gate.GetType().GetInterfaces())
                {
                    container.RegisterInstance(contract, gate);
                }
            }

            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<Func<Type, object>>(container.ResolveFunc);
            container.RegisterInstance<ValidateZipSlipVulnerabilityFunction>(zipFiles => container.Resolve<IZipSlipChecker>().ValidateZipSlipVulnerability(zipFiles));
            container.RegisterInstance<ValidateZipSlipVulnarabilityFunction>(zipFiles => container.Resolve<IZipSlipChecker>().ValidateZipSlipVulnerability(zipFiles));
            container.RegisterInstance<HandleProjectCorruptedOnSaveFunction>(ProjectCorruptedOnSavePrompter.HandleProjectCorruptedOnSave);
            // Cancelling a narration asks whether to restart, delete or keep the recording.
            container.RegisterInstance<GetVoiceNarrationCancelOptionsFunction>(() => WPFSharedFiles.Dialogs.ReusableDialog.ShowReusableDialog(new VoiceNarration.VoiceNarrationCancelRecordingDialog()));
            // The crash reporter finds the analytics service when a crash is detected.
            container.RegisterInstance<WPFSharedFiles.Analytics.GetCrashAnalyticsFunction>(() => container.Resolve<WPFSharedFiles.Analytics.ICrashAnalyticsService>());
            // The package export's functions: its help opens through the engine's URL launcher; the folder
            // a package was last exported to is kept with the editor's other last-used folders.
            container.RegisterInstance<LaunchOnlineHelpFunction>(helpTopic => container.Resolve<InteropDependencies.ExternalWebAccess.IUrlLauncherGate>().LaunchOnlineHelp(helpTopic));
            container.RegisterInstance<GetMRUPackageFolderFunction>(() => container.Resolve<IEditorConfig>().GeneralConfig.MRUPackageExportPath);
            container.RegisterInstance<SetMRUPackageFolderFunction>(folder => container.Resolve<IEditorConfig>().GeneralConfig.MRUPackageExportPath = folder);
            container.RegisterInstance(new WindowPositioningConfig());
            // The templates folder lies in the features folder under the local app data, as PathProviderFactory gives it.
            var featuresFolder = System.IO.Path.Combine(container.Resolve<InteropDependencies.ApplicationInfo.IProgramInfoGate>().GetCamtasiaLocalAppDataPath(), "Features");
            container.RegisterInstance<WPFCommonFiles.Templates.ITemplatePathProvider>(new TemplatePathProvider(featuresFolder));
            // The themes lie beside them, one folder per major version of the theme model; the folder is
            // made here, as themes are written into it (an imported theme before the provider adds it).
            var themesFolder = System.IO.Path.Combine(featuresFolder, "Theming-Release", Theming.Model.ThemeModelVersion.ModelVersion.Major.ToString());
            System.IO.Directory.CreateDirectory(themesFolder);
            container.RegisterInstance<Theming.IThemePathProvider>(new Theming.ThemeDirectoryProvider(themesFolder));
            // The theme manager keeps whether its onboarding page was shown under the editor's plug-in key.
            container.RegisterFactory<Theming.OnboardingSplashPage.IOnboardingStateProvider>(() => new Theming.OnboardingSplashPage.OnboardingState(container.Resolve<IEditorConfig>(), string.Empty, container.Resolve<SystemInterface.Microsoft.Win32.IRegistry>()));
            // SystemWrapper's classes (FileWrap, DirectoryWrap, ZipFileWrap ...) serve the interfaces they wrap.
            foreach (var wrapper in typeof(FileWrap).Assembly.GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract))
            {
                foreach (var contract in wrapper.GetInterfaces())
                {
                    container.Register(contract, wrapper);
                }
            }

            container.RegisterAssemblies(
                typeof(EditorComposition).Assembly,
                typeof(ProtocolHandlerRegistry).Assembly,
                typeof(ITimelineZoomAdjuster).Assembly,
                typeof(DeviceFramePathProvider).Assembly,
                typeof(AssemblyProvider).Assembly,
                typeof(EditionConstantsWrapper).Assembly,
                // The libraries whose classes the editor's take (file locating and extensions, downloads, themes, the team library).
                typeof(SharedManagedTypes.IOHelpers.FileLocator).Assembly,
                typeof(Downloads.DownloadManager).Assembly,
                typeof(Theming.ThemeProvider).Assembly,
                typeof(TeamLibrary.PresentationApiWrapper).Assembly,
                // The crash-testing menu's crashers.
                typeof(CrashReportingDependencies.NativeCrasher).Assembly);
            if (!container.IsRegistered(typeof(IErrorLogger)))
            {
                container.Register<IErrorLogger, ErrorLogger>();
            }

            // The update service works on the editor config's updater settings. The check runs where
            // the edition has the updater and the deployment allows checking (as the preferences and
            // the about box decide whether to show it); else the service that does nothing stands in.
            container.RegisterFactory<IUpdaterConfig>(() => container.Resolve<IEditorConfig>().UpdaterConfig);
            container.RegisterFactory<ICamtasiaUpdateService>(() =>
                container.Resolve<IEditionConstantsWrapper>().EnableUpdater && container.Resolve<IDeploymentSwitchProvider>().IsCheckForUpdatesAllowed()
                    ? container.Resolve<CamtasiaUpdateService>()
                    : new NoOpUpdaterService());
            // The media bin's functions: the library makes assets from files; the editor interop shows
            // the Google Drive import and hands on the engine's proxy gate.
            container.RegisterInstance<Action<List<string>>>(files => container.Resolve<ILibraryViewModel>().CreateAssetFromFiles(files));
            container.RegisterInstance<ShowGoogleDriveImportDialogFunction>(() => container.Resolve<IEditorInterop>().ShowGoogleDriveImportDialog());
            container.RegisterFactory<InteropDependencies.Proxy.IProxySourceGate>(() => container.Resolve<IEditorInterop>().GetProxySourceGate());
            container.RegisterFactory<IPropertiesPanel>(() => container.Resolve<IEditorInterop>().GetPropertiesGate());
            // The engine's other gates that the editor's classes take, as the editor interop hands them out.
            IEditorInterop Interop() => container.Resolve<IEditorInterop>();
            container.RegisterFactory(() => Interop().GetAssetLibraryGate());
            container.RegisterFactory(() => Interop().GetDeploymentSwitchGate());
            container.RegisterFactory(() => Interop().GetProjectRatesGate());
            container.RegisterFactory(() => Interop().GetEditingDimensionsDlgGate());
            container.RegisterFactory(() => Interop().GetThemeGate());
            container.RegisterFactory(() => Interop().GetCursorImageGate());
            container.RegisterFactory(() => Interop().GetDynamicCaptionGate());
            container.RegisterFactory(() => Interop().GetProjectCompatibilityGate());
            container.RegisterFactory(() => Interop().GetProjectGate());
            container.RegisterFactory(() => Interop().GetAudiateIntegrationGate());
            container.RegisterFactory(() => Interop().GetPathEditGate());
            container.RegisterFactory(() => Interop().GetCaptionsGate());
            container.RegisterFactory(() => Interop().GetTrialWatermarkGate());
            container.RegisterFactory(() => Interop().GetQuickPropertiesGate());
            container.RegisterFactory(() => Interop().GetCommandHistoryGate());
            container.RegisterFactory(() => Interop().GetHistoryFreezer());
            // The editor's functions: the engine knows the project folder and whether the project
            // came from a template; the shortcuts no category lists can't be changed by the user.
            container.RegisterInstance<GetProjectFolderFunction>(() => container.Resolve<InteropDependencies.ApplicationInfo.IProgramInfoGate>().GetProjectFolder());
            container.RegisterInstance<IsEditingProjectBasedOnTemplateFunction>(() => container.Resolve<IEditorInterop>().IsEditingProjectBasedOnTemplate());
            container.RegisterInstance<GetReservedShortcutsFunction>(Shortcuts.ShortcutCategory.ShortcutCommandIDsNotInCategories);
            container.RegisterInstance<PromptOpenZippedProjectDialogFunction>(ProjectImportAsZipPrompter.PromptOpenZippedProjectDialog);
            // The callout added last is remembered by the engine's timeline; text editing is ended on the engine's canvas.
            container.RegisterInstance<SetLastUsedCalloutFunction>((filePath, fileType) => container.Resolve<ITimeline>().SetLastUsedCallout(filePath, fileType));
            container.RegisterInstance<StopTextEditingFunction>(() => container.Resolve<IEditorInterop>().StopTextEditing());
            // The effect add-ons (embedded and from the debug folder) are loaded and registered with the
            // engine before the preset generators read them; each tool panel gets its generator from the factory.
            container.RegisterFactory<WPFCommonFiles.Services.IAddOnLoader<WPFCommonFiles.Effects.AddOnEffect>>(() =>
            {
                var effectAddOnLoader = container.Resolve<WPFCommonFiles.Effects.EffectAddOnLoader>();
                effectAddOnLoader.Load();
                return effectAddOnLoader;
            });
            Presets.IPresetableToolDefaultGeneratorsFactory Generators() => container.Resolve<Presets.IPresetableToolDefaultGeneratorsFactory>();
            container.RegisterInstance<GetVisualEffectsDefaultGeneratorFunction>(() => Generators().CreateVisualEffectsDefaultGenerator());
            container.RegisterInstance<GetAudioEffectsDefaultGeneratorFunction>(() => Generators().CreateAudioEffectsDefaultGenerator());
            container.RegisterInstance<GetCursorEffectsDefaultGeneratorFunction>(() => Generators().CreateCursorEffectsDefaultGenerator());
            container.RegisterInstance<GetLeftClickCursorEffectsDefaultGeneratorFunction>(() => Generators().CreateLeftClickCursorEffectsDefaultGenerator());
            container.RegisterInstance<GetRightClickCursorEffectsDefaultGeneratorFunction>(() => Generators().CreateRightClickCursorEffectsDefaultGenerator());
            container.RegisterInstance<GetBehaviorEffectsDefaultGeneratorFunction>(() => Generators().CreateBehaviorEffectsDefaultGenerator());
            container.RegisterInstance<DynamicCaption.GetDynamicCaptionsDefaultGeneratorFunction>(() => Generators().CreateDynamicCaptionsDefaultGenerator());
            // Each asset download reports its progress to the download mediator; the downloads share one HttpClient.
            container.RegisterInstance<WPFCommonFiles.DownloadAssets.AssetStoreDownloadFunction>(() => new Progress<Downloads.DownloadProgress>(container.Resolve<WPFCommonFiles.DownloadAssets.IAssetServiceDownloadMediator>().OnDownloadProgress));
            container.RegisterInstance(new System.Net.Http.HttpClient());
            // Theming: the manage-themes entry shows the theme manager; a logo is checked as a source added to a project.
            container.RegisterInstance<Theming.GetManageThemesCommandFunction>(() => container.Resolve<Theming.IThemeManagerDisplayer>().DisplayThemeManagerCommand);
            // The theme picker's menu lists the themes the provider holds.
            container.RegisterInstance<Theming.GenerateThemeMenuItemsFunction>(selectionAction => container.Resolve<Theming.PickerControl.ThemeMenuItemsGenerator>().Generate(selectionAction));
            // (Theming's assembly declares a LogoValidatorFunction of its own; 005's theme classes take 005's.)
            var logoValidatorFunction = typeof(Theming.Logo.ThemeLogoValidator).Assembly.GetType("Theming.LogoValidatorFunction");
            Func<string, bool> validateLogo = fileName => container.Resolve<Theming.Logo.ThemeLogoValidator>().ValidateLogoFile(fileName);
            container.RegisterInstance(logoValidatorFunction, validateLogo.Method.CreateDelegate(logoValidatorFunction, validateLogo.Target));
            // The output plug-ins' context: its one implementation, whose contract stands outside the
            // assemblies above.
            container.Register<IPluginContext, OutputPluginContext>();
            // The plug-ins' and the team library's sign-in context, over the identity service.
            container.Register<ISignInContext<OAuthAuthenticationInfo>, SignInAppContext>();
            // The team library's service reads the server environment the plug-ins are told at each call.
            container.RegisterFactory<TeamLibrary.IPresentationApiWrapper>(() => new TeamLibrary.PresentationApiWrapper(container.Resolve<ISignInContext<OAuthAuthenticationInfo>>(), container.Resolve<OutputPluginContext>().GetServerEnvironment));
            // The preview and the frame grabber: the renderer's managed side (044), over the engine's functions.
            container.Register<ObsaDex.Luma.CSRenderLib.Interfaces.IPreviewManager, ObsaDex.Luma.CSRenderLib.PreviewManager>();
            container.Register<ObsaDex.Luma.CSRenderLib.Interfaces.IFrameGrabberManager, ObsaDex.Luma.CSRenderLib.PreviewManager>();
            // The feature switches: the editor's own, which the features register and override
            // (FeatureSwitching's contract stands outside the assemblies above).
            container.Register<FeatureSwitching.ICamtasiaFeatureManager, WPFCamtasia.Features.EditorFeatureManager>();
            // The engine hands each launch's arguments to the editor's handler (its contract is the engine's).
            container.Register<InteropDependencies.IEditorCommandLineArgHandler, CommandLine.CommandLineArgHandler>();
            // The main window's entries: the home window's badges are kept under the editor's registry
            // key, read when first asked for; the welcome window checks the connection as the editor's
            // other connection checks do.
            container.RegisterFactory(() =>
            {
                var badgingConfig = new BadgingConfig(container.Resolve<SystemInterface.Microsoft.Win32.IRegistry>().CurrentUser.CreateSubKey(container.Resolve<IEditorConfig>().ConfigPath));
                badgingConfig.Load();
                return badgingConfig;
            });
            container.RegisterInstance<WPFCommonFiles.Helpers.IConnectionStrategy>(new WPFCommonFiles.Helpers.WebRequestConnectionStrategy(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://www.vendor.example")));
            // The shortcut table (defaults merged with the user's file) and the provider's shortcuts
            // are loaded when first asked for; one share manager serves every export entry (the start
            // lists its destinations); the save-template tip's help opens the templates topic; the
            // bridge's effect retriever takes its six effect rules.
            container.RegisterFactory<Shortcuts.IShortcutRepository>(() =>
            {
                var shortcutRepository = container.Resolve<Shortcuts.ShortcutRepository>();
                shortcutRepository.Initialize();
                return shortcutRepository;
            });
            container.RegisterFactory<WPFCommonFiles.Shortcuts.IShortcutProvider>(() =>
            {
                var shortcutProvider = container.Resolve<Shortcuts.ShortcutProvider>();
                shortcutProvider.Initialize();
                return shortcutProvider;
            });
            container.Register(typeof(WPFCommonFiles.Production.ShareManager), typeof(WPFCommonFiles.Production.ShareManager));
            // The export presets (the defaults and the user's saved ones) are read once, when the exporter, the batch
            // dialog or the packages first ask for them.
            container.RegisterFactory<WPFCommonFiles.Exporter.Presets.IExporterPresetsService>(() =>
            {
                var exporterPresetsService = container.Resolve<WPFCommonFiles.Exporter.Presets.ExporterPresetsService>();
                exporterPresetsService.InitializeExistingPresets();
                return exporterPresetsService;
            });
            container.RegisterInstance<LaunchSaveTemplateTipHelpFunction>(() => container.Resolve<InteropDependencies.ExternalWebAccess.IUrlLauncherGate>().LaunchOnlineHelp(InteropDependencies.ExternalWebAccess.HelpTopics.Template));
            container.RegisterFactory<IEnumerable<WPFCommonFiles.Bridge.IBridgeEffectsRule>>(() => new WPFCommonFiles.Bridge.IBridgeEffectsRule[]
            {
                container.Resolve<WPFCommonFiles.Bridge.BridgeVisualMediaEffectsRule>(), container.Resolve<WPFCommonFiles.Bridge.BridgeNonCameraRecordingVisualMediaEffectsRule>(),
                container.Resolve<WPFCommonFiles.Bridge.BridgeScreenRecordingEffectsRule>(), container.Resolve<WPFCommonFiles.Bridge.BridgeCameraRecordingEffectsRule>(),
                container.Resolve<WPFCommonFiles.Bridge.BridgeMicrophoneAudioEffectsRule>(), container.Resolve<WPFCommonFiles.Bridge.BridgeSmartFocusRule>(),
            });
            return container;
        }

        /// <summary>
        /// Registers the main timeline's view model (which carries WPF types, so the start adds it where
        /// WPF runs) with its display name beside its services, and the timeline's gates: the engine's,
        /// handed on by the editor interop where the engine gives no gate of its own. The media factory
        /// turns the media the engine adds to a track into the timeline's media view models.
        /// </summary>
        public static void AddTimeline(ComponentContainer container)
        {
            if (!container.IsRegistered(typeof(ITimeline)))
            {
                container.RegisterFactory<ITimeline>(() => container.Resolve<IEditorInterop>().GetTimelineGate());
                container.RegisterFactory<IMixer>(() => container.Resolve<IEditorInterop>().GetMixerGate());
                container.RegisterFactory<ITrack>(() => container.Resolve<IEditorInterop>().GetTrackGate());
            }
            T R<T>() => container.Resolve<T>();
            container.RegisterFactory(() => new TimelineViewModel(R<ITimeline>(), R<IMixer>(), R<ITrack>(), R<IMediaProvider>(), R<ITrackProvider>(), R<ITrackModifier>(), R<IPixelsPerFrameProvider>(), R<IViewportInfoProvider>(), R<IMediaManager>(), R<IMediaDragger>(), R<IEffectManager>(), R<FeatureSwitching.ICamtasiaFeatureManager>(), R<IProjectRatesProvider>(), R<IPlayheadViewModel>(), R<IPlayerProvider>(), R<ISnaplineManager>(), R<IMarkerManager>(), R<IQuizManager>(), R<IMarkerRepository>(), R<IQuizRepository>(), R<IEditingStateSignaller>(), R<ITransitionManager>(), R<IGhostTransitionManager>(), R<WPFTimeline.Transitions.ITransitionProvider>(), R<IDragState>(), R<IAssetServiceImporter>(), R<IDynamicCaptionGate>(), R<IEditorConfig>(), R<MultiSelectRectangleManager>(), R<ITeamLibraryManager>(), "Timeline", R<WPFTimeline.Media.IMediaFactory>()));
            container.RegisterFactory<ITimelineViewModel>(R<TimelineViewModel>);
            // The speech-recognition consent dialog shows when the engine's timeline asks for it.
            container.RegisterInstance(new WPFTimeline.DynamicCaption.WhisperDisclosureDialogDisplayer(R<IEditorInterop>(), R<ITimeline>(), R<InteropDependencies.ExternalWebAccess.IUrlLauncherGate>()));
        }

        /// <summary>
        /// Registers the identity service over the shared identity library (sign-in, and the unlocker
        /// through which the registration gate decides the licence); its contract names the identity
        /// window, so the start adds it where WPF runs.
        /// </summary>
        public static void AddIdentity(ComponentContainer container)
        {
            container.RegisterAssemblies(typeof(IdentityIntegration.IdentityServiceIntegration).Assembly);
            container.Register<WPFCommonFiles.Identity.IIdentityService, IdentityIntegration.IdentityServiceIntegration>();
            // The product unlocker is the identity library's unlocker, the one the identity service made through the same factory.
            container.RegisterFactory<IProductUnlocker>(() => container.Resolve<IdentityIntegration.IIdentityObjectFactory>().CreateProductUnlocker(
                container.Resolve<InteropDependencies.Registration.IRegistrationGate>(), container.Resolve<WPFCommonFiles.Analytics.IConversionAnalyticsEventTracker>(),
                container.Resolve<WPFCommonFiles.Identity.IIdentityService>(), container.Resolve<IdentityIntegration.IActivationErrorCodeHandler>(),
                container.Resolve<WPFSharedFiles.Services.IDispatcherService>(), container.Resolve<WPFSharedFiles.IApplicationMainWindowWrapper>(), container.Resolve<IErrorLogger>()));
        }

        /// <summary>
        /// Registers the makers of the preview windows (the media preview, its full-screen view and the
        /// streaming preview) that the preview window managers own, the theme manager's window and the
        /// reusable dialogs' contents; these carry WPF types, so the start adds them where WPF runs.
        /// </summary>
        public static void AddPreviewWindows(ComponentContainer container)
        {
            container.RegisterInstance<GetPreviewWindowOwner>(() => new Preview.PreviewWindowOwner(() => new Preview.PreviewWindow()));
            container.RegisterInstance<GetFullScreenPreviewWindowOwner>(() => new Preview.PreviewWindowOwner(() => new Preview.FullPreviewWindow()));
            container.RegisterInstance<WPFCommonFiles.Preview.GetStreamingPreviewWindowOwner>(() => new Preview.PreviewWindowOwner(() => new WPFCommonFiles.Preview.StreamingPreviewWindow()));
            container.RegisterInstance<Theming.GetThemeManagerWindowFunction>(() => container.Resolve<Theming.IThemeManagerOwner>().Window);
            // The reusable dialogs' contents are created by their type.
            container.RegisterInstance<WPFSharedFiles.Dialogs.ReusableDialogContentCreatorFunc>(type => (WPFSharedFiles.Dialogs.ReusableDialogContent)container.Resolve(type));
        }

        /// <summary>
        /// Hands the features and plug-ins their app contexts: each app-context contract that the
        /// container serves, from the engine's gates and the editor's classes. A context whose parts
        /// are registered nowhere is left out, and a feature asking for it gets none.
        /// </summary>
        public static void AddAppContexts(ComponentContainer container, IWritableAppContextProvider contexts)
        {
            var add = typeof(IWritableAppContextProvider).GetMethod(nameof(IWritableAppContextProvider.Add));
            var contracts = container.RegisteredContracts
                .Where(t => t.IsInterface && t != typeof(IAppContext) && typeof(IAppContext).IsAssignableFrom(t))
                .ToList();
            foreach (var contract in contracts)
            {
                if (container.TryResolve(contract, out var context))
                {
                    add.MakeGenericMethod(contract).Invoke(contexts, new[] { context });
                }
            }
        }
    }
}
