/*
 * Runs productions: shares a rendered MP4 to an output plugin, and renders WebM, MP4, GIF or M4A
 * files for the exporter. Each production first gets a project from IProductionProjectProvider and
 * adds the trial watermark and then the general watermark. The project is then handed, with
 * ProductionOptions built from the output path and the provider's selection range, to
 * IProjectProducer. The plugin path adds checks, a temporary production folder, upload, analytics
 * and cleanup, and hides the parent window while work runs. ShouldAllowProduction is a separate
 * gate that ends the application or reports the trial-watermark decision.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using ObsaDex.Luma;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Watermark;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Production
{
    public class ProductionService : IProductionService
    {
        private readonly ILicenseState _licenseState;
        private readonly IIdentityService _identityService;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly ITrialWatermarkService _trialWatermarkService;
        private readonly ISystemEnvironmentWrapper _systemEnvironmentWrapper;
        private readonly IProjectProducer _projectProducer;
        private readonly IErrorLogger _errorLogger;
        private readonly IProductionProjectProvider _productionProjectProvider;
        private readonly IExporterFileManager _exporterFileManager;
        private readonly IProductionExceptionDisplayer _productionExceptionDisplayer;
        private readonly IPluginService _pluginService;
        private readonly IExporterAnalyticsEventTracker _exporterAnalyticsEventTracker;
        private readonly IWatermarkService _watermarkService;
        private readonly IEditorConfig _config;

        /// <summary>
        /// Every dependency is required and a null one throws ArgumentNullException, so later code
        /// uses the fields without checks.
        /// </summary>
        public ProductionService(ILicenseState licenseState, IIdentityService identityService, IReusableDialogWrapper reusableDialogWrapper, ITrialWatermarkService trialWatermarkService, ISystemEnvironmentWrapper systemEnvironmentWrapper, 
            IProjectProducer projectProducer, IErrorLogger errorLogger, IProductionProjectProvider ProductionProjectProvider, IExporterFileManager exporterFileManager, 
            IPluginService pluginService, IExporterAnalyticsEventTracker exporterAnalyticsEventTracker, IProductionExceptionDisplayer productionExceptionDisplayer,
            IWatermarkService watermarkService, IEditorConfig config)
        {
            _licenseState = licenseState ?? throw new ArgumentNullException(nameof(licenseState));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _trialWatermarkService = trialWatermarkService ?? throw new ArgumentNullException(nameof(trialWatermarkService));
            _systemEnvironmentWrapper = systemEnvironmentWrapper ?? throw new ArgumentNullException(nameof(systemEnvironmentWrapper));
            _projectProducer = projectProducer ?? throw new ArgumentNullException(nameof(projectProducer));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));
            _exporterFileManager = exporterFileManager ?? throw new ArgumentNullException(nameof(exporterFileManager));
            _productionExceptionDisplayer = productionExceptionDisplayer ?? throw new ArgumentNullException(nameof(productionExceptionDisplayer));
            _pluginService = pluginService ?? throw new ArgumentNullException(nameof(pluginService));
            _exporterAnalyticsEventTracker = exporterAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exporterAnalyticsEventTracker));
            _watermarkService = watermarkService ?? throw new ArgumentNullException(nameof(watermarkService));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        #region IProductionService

        /// <summary>
        /// Returns without producing when sign-in is needed but disabled, when the user cancels the
        /// feature warning, when the settings are invalid, or when the plugin declines to prepare
        /// output. Only ProductionException is caught during production, and it is rethrown when
        /// the displayer does not handle it.
        /// </summary>
        public async Task ShareToPluginAsync(ObsaDexOutput plugin)
        {
            if (plugin is null)
            {
                throw new ArgumentNullException(nameof(plugin));
            }

            // This one plugin id needs sign-in. When sign-in is disabled, a warning dialog is
            // shown and nothing is produced.
            if (plugin.PluginId == "{672CDBDB-0270-4eb9-83EC-216377522D21}" && !_identityService.IsSignInEnabled())
            {
                _reusableDialogWrapper.ShowModal("Camtasia Editor", string.Format(WPFElementsRes.Properties.Resources.IDS_Disabled_Sign_In, "ObsaDex"), WPFElementsRes.Properties.Resources.IDS_OK, MessageBoxContentImage.Warning);
                return;
            }

            if (!_productionProjectProvider.WarnForUnsupportedFeatures(SupportedFeatures.GetExportRouteForPlugin(plugin.PluginId)))
            {
                return;
            }

            // The plugin's settings get a fresh temporary folder before validation, so IsValid
            // sees a ProductionFolder. VideoFilePath is then derived from it and ProjectName.
            var productionSettings = _pluginService.GenerateProductionSettings(plugin.PluginId);

            productionSettings.ProductionFolder = _exporterFileManager.CreateTempProductionDirectory();
            
            // An invalid settings object is only logged. The temporary folder made just above is
            // not deleted on this path.
            if (!productionSettings.IsValid())
            {
                _errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Invalid production settings"));
                return;
            }

            // The plugin gets one MP4 description before rendering, with zero duration and no
            // length because the file does not exist yet. Returning false from preparation ends
            // the share quietly.
            var metadatas = new List<FileMetadata>()
                {  new VideoMetadata(productionSettings.VideoFilePath, TimeSpan.Zero, 0, productionSettings.OutputDimensions, FileFormat.FileFormatMp4, null) };
            if (!await plugin.TryPrepareOutputAsync(productionSettings.ProjectName, metadatas, false))
            {
                return;
            }

            // The parent window stays hidden during rendering and upload. The finally block shows
            // it again on every exit from the try, including returns and exceptions.
            _productionProjectProvider.HideProductionParentWindow();
            try
            {
                // The using disposes the project after the upload, so it must stay alive until
                // Duration and EditFPS have been read.
                using (var project = GenerateProjectForProduction(productionSettings.ProductionFolder))
                {
                    // A failed or cancelled render deletes the temporary folder and returns
                    // without calling the plugin.
                    if (ProduceProjectForPlugin(project, productionSettings) != ProductionResult.Success)
                    {
                        _exporterFileManager.DeleteTempDirectory(productionSettings.ProductionFolder);
                        return;
                    }
                    _pluginService.PostProductionActions(productionSettings);

                    // Duration is divided by EditFPS to get seconds. For example, 900 at 30 frames
                    // per second gives 30 seconds.
                    var duration = TimeSpan.FromSeconds(project.Duration / project.EditFPS);
                    var result = _pluginService.UploadProductionToPlugin(plugin, productionSettings, duration);
                    
                    // The temporary folder is deleted only after a successful upload. On any other
                    // result the video stays at VideoFilePath, which is passed on to
                    // HandlePluginUploadResult.
                    if (result.Result == OutputResult.Success)
                    {
                        _exporterAnalyticsEventTracker.TrackMediaExported(productionSettings.VideoFilePath, null);

                        _exporterAnalyticsEventTracker.ExportedPlugin(plugin.PluginId);

                        _exporterFileManager.DeleteTempDirectory(productionSettings.ProductionFolder);
                    }

                    _productionProjectProvider.ShowProductionParentWindow();
                    _pluginService.HandlePluginUploadResult(plugin.Name, result, productionSettings.VideoFilePath);    
                }
            }
            catch (ProductionException exception)
            {
                // A ProductionException clears the temporary folder, restores the window and is
                // logged before the displayer gets a chance to show it.
                _exporterFileManager.DeleteTempDirectory(productionSettings.ProductionFolder);
                _productionProjectProvider.ShowProductionParentWindow();
                _errorLogger.LogError($"{exception}");  

                if(!_productionExceptionDisplayer.DisplayException(exception))
                    throw;
            }
            finally
            {
                _productionProjectProvider.ShowProductionParentWindow();
            }
        }

        /// <summary>
        /// Renders the whole project, since the options carry no selection range, and never burns
        /// in captions.
        /// </summary>
        private ProductionResult ProduceProjectForPlugin(ProjectInternal project, ProductionSettings productionSettings)
        {
            string projectName = productionSettings.ProjectName;
            // This path must match ProductionSettings.VideoFilePath, because the upload and
            // analytics read the file from there.
            string outputFilePath = Path.Combine(productionSettings.ProductionFolder, NeverTranslateNS.NeverTranslateClass.NeverTranslate(projectName + ".mp4"));

            // The settings built for the plugin are owned here and disposed once production
            // returns.
            using (MP4ExporterSettings settings = GenerateMP4ExporterSettingsForPlugin(productionSettings))
            {
                var productionOptions = new ProductionOptions(outputFilePath, shouldRenderCaptions: false, null);
                return ProduceProjectToMp4Internal(project, productionOptions, settings, (Resources.IDS_Exporting_Project, Resources.IDS_Exporter_Rendering));
            }
        }

        /// <summary>
        /// Size, frame rate and key-frame spacing come from the plugin settings. Profile, quality
        /// 60 and CPU encoding are fixed. The caller owns the returned object and must dispose it.
        /// </summary>
        private MP4ExporterSettings GenerateMP4ExporterSettingsForPlugin(ProductionSettings productionSettings)
        {
            var mP4ExporterSettingsForPlugin = new MP4ExporterSettings();
            // The checked casts truncate fractional sizes (1280.7 becomes 1280) and throw
            // OverflowException when a dimension does not fit in an int.
            mP4ExporterSettingsForPlugin.SetOutputWidth(checked((int)productionSettings.OutputDimensions.Width));
            mP4ExporterSettingsForPlugin.SetOutputHeight(checked((int)productionSettings.OutputDimensions.Height));
            mP4ExporterSettingsForPlugin.SetOutputFrameRate(productionSettings.FrameRate);
            // The key-frame interval is in frames. With 30 frames per second and the default
            // KeyFrameRate of 2, it is 60. The checked multiply throws on int overflow.
            mP4ExporterSettingsForPlugin.SetKeyframeInterval(checked(productionSettings.FrameRate * productionSettings.KeyFrameRate));
            mP4ExporterSettingsForPlugin.SetVideoProfile(MP4VideoProfile.MP4VideoProfileHigh);
            mP4ExporterSettingsForPlugin.SetVideoQuality(60);
            mP4ExporterSettingsForPlugin.SetUseGpuEncoding(useGpuEncoding: false);
            return mP4ExporterSettingsForPlugin;
        }

        /// <summary>
        /// The order matters: the trial watermark is added before the general one. The trial
        /// watermark receives the directory part of the given path, so C:\out\a.mp4 gives C:\out.
        /// </summary>
        private ProjectInternal GenerateProjectForProduction(string outputFilePath)
        {
            var project =  _productionProjectProvider.Project();
            _trialWatermarkService.AddTrialWatermarkToProject(project, Path.GetDirectoryName(outputFilePath));
            _watermarkService.AddWatermarkToProject(project);
            return project;
        }

        /// <summary>
        /// Each exporter entry point builds and disposes its own project. The provider's current
        /// SelectionRange limits the output, and null means the whole project.
        /// </summary>
        public ProductionResult ProduceWebmFromExporter(string outputFilePath, bool shouldRenderCaptions, WebmExporterSettings webmExporterSettings)
        {
            using(var project = GenerateProjectForProduction(outputFilePath))
            {
                var productionOptions = new ProductionOptions(outputFilePath, shouldRenderCaptions, _productionProjectProvider.SelectionRange);
                return _projectProducer.ProduceWebmWithWorker(project, productionOptions, webmExporterSettings, Resources.IDS_Exporting_Project, Resources.IDS_Exporter_Rendering);
            }
        }

        /// <summary>
        /// MP4 goes through ProduceProjectToMp4Internal, which validates the inputs and turns on
        /// audio encoding in the given settings.
        /// </summary>
        public ProductionResult ProduceMP4FromExporter(string outputFilePath, bool shouldRenderCaptions, MP4ExporterSettings mp4ExporterSettings)
        {
            using (var project = GenerateProjectForProduction(outputFilePath))
            {
                var productionOptions = new ProductionOptions(outputFilePath, shouldRenderCaptions, _productionProjectProvider.SelectionRange);
                return ProduceProjectToMp4Internal(project, productionOptions, mp4ExporterSettings, (Resources.IDS_Exporting_Project, Resources.IDS_Exporter_Rendering));
            }

        }
        public ProductionResult ProduceGIFFromExporter(string outputFilePath, bool shouldRenderCaptions, GIFExporterSettings gifExporterSettings)
        {
            using (var project = GenerateProjectForProduction(outputFilePath))
            {
                var productionOptions = new ProductionOptions(outputFilePath, shouldRenderCaptions, _productionProjectProvider.SelectionRange);
                return _projectProducer.ProduceGifWithWorker(project, productionOptions, gifExporterSettings, Resources.IDS_Exporting_Project, Resources.IDS_Exporter_Rendering);
            }
        }

        public ProductionResult ProduceM4AFromExporter(string outputFilePath, M4AExporterSettings m4aExporterSettings)
        {
            using (var project = GenerateProjectForProduction(outputFilePath))
            {
                // Audio-only output never renders captions, so false is passed whatever the caller
                // wants.
                var productionOptions = new ProductionOptions(outputFilePath, false, _productionProjectProvider.SelectionRange);
                return _projectProducer.ProduceM4AWithWorker(project, productionOptions, m4aExporterSettings, Resources.IDS_Exporting_Project, Resources.IDS_Exporter_Rendering);
            }
        }

        /// <summary>
        /// Shared by the plugin and exporter MP4 paths. A null project throws. A null or invalid
        /// options object also throws ArgumentNullException.
        /// </summary>
        private ProductionResult ProduceProjectToMp4Internal(ProjectInternal project, ProductionOptions productionOptions, MP4ExporterSettings mp4ExporterSettings, (string projectProductionInformation, string projectProductionDetails) progressLabels)
        {
            if (project == null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            if (productionOptions == null || !productionOptions.IsValid())
            {
                throw new ArgumentNullException(nameof(productionOptions));
            }

            // This changes the caller's settings object, so after the call it always asks for
            // audio encoding.
            mp4ExporterSettings.SetWillEncodeAudio(true);
            return _projectProducer.ProduceMp4WithWorker(project, productionOptions, mp4ExporterSettings, progressLabels.projectProductionInformation, progressLabels.projectProductionDetails);
        }

        /// <summary>
        /// If the license state demands an exit, the application is told to exit with code -1.
        /// Otherwise the trial-watermark check decides the result.
        /// </summary>
        public TrialWatermarkDlgResult ShouldAllowProduction()
        {
            if (_licenseState.ShouldExit())
            {
                _systemEnvironmentWrapper.ExitApplication(-1);
            }

            return _trialWatermarkService.CheckForTrialWatermark();
        }

        #endregion

    }
}
