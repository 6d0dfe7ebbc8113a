/*
 * Builds the production settings for a plugin export from the open project and from the features
 * that the plugin's export route allows. After rendering, it writes the captions and hands the
 * video and its metadata to the share upload coordinator. The three methods share one
 * ProductionSettings object, and their order matters: PostProductionActions can switch
 * OutputCaptions off, and UploadProductionToPlugin only sends a captions path while that flag is
 * still on.
 */
using System;
using System.IO;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Production
{
    /// <summary>
    /// Plugin exports: the settings come from the project being produced and from the features the
    /// plugin's export route supports; the upload and its result go through the share upload
    /// coordinator to the output plugin.
    /// </summary>
    public class PluginService : IPluginService
    {
        private readonly IProductionProjectProvider _productionProjectProvider;
        private readonly IEditorInterop _editorInterop;
        private readonly ICaptionsGate _captionsGate;
        private readonly IProjectInfoGate _projectInfoGate;
        private readonly IShareUploadCoordinator _shareUploadCoordinator;

        public PluginService(IProductionProjectProvider productionProjectProvider, IEditorInterop editorInterop, ICaptionsGate captionsGate,
            IProjectInfoGate projectInfoGate, IShareUploadCoordinator shareUploadCoordinator)
        {
            _productionProjectProvider = productionProjectProvider ?? throw new ArgumentNullException(nameof(productionProjectProvider));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _captionsGate = captionsGate ?? throw new ArgumentNullException(nameof(captionsGate));
            _projectInfoGate = projectInfoGate ?? throw new ArgumentNullException(nameof(projectInfoGate));
            _shareUploadCoordinator = shareUploadCoordinator ?? throw new ArgumentNullException(nameof(shareUploadCoordinator));
        }

        /// <summary>
        /// Captions and markers go with the video only where the plugin's route supports them.
        /// </summary>
        public ProductionSettings GenerateProductionSettings(string pluginId)
        {
            // When the route is missing from the table, supportedFeatures stays null, and the ==
            // true tests below make both captions and markers false.
            SupportedFeatures.ExportRouteSupportedFeatures.TryGetValue(SupportedFeatures.GetExportRouteForPlugin(pluginId), out var supportedFeatures);
            // ProjectName drops the folder and the extension, so a project file named Demo.proj
            // gives Demo. HasCaptions and HasMarkers are only asked when the route supports the
            // feature.
            return new ProductionSettings
            {
                ProjectName = Path.GetFileNameWithoutExtension(_editorInterop.GetProjectFilePath()),
                OutputDimensions = _productionProjectProvider.ProjectDimensions(),
                FrameRate = _productionProjectProvider.ProjectFrameRate(),
                OutputCaptions = supportedFeatures?.SupportCaption == true && _productionProjectProvider.HasCaptions(),
                NeedOutputMarkers = supportedFeatures?.SupportMarker == true && _projectInfoGate.HasMarkers(),
            };
        }

        /// <summary>
        /// Writes the captions file beside the rendered video.
        /// </summary>
        public void PostProductionActions(ProductionSettings productionSettings)
        {
            if (productionSettings.OutputCaptions)
            {
                // The export's result replaces the flag, so a failed export leaves OutputCaptions
                // false.
                productionSettings.OutputCaptions = _captionsGate.ExportCaptions(productionSettings.CaptionsFilePath);
            }
        }

        public OutputResultInfo UploadProductionToPlugin(ObsaDexOutput plugin, ProductionSettings productionSettings, TimeSpan videoDuration)
        {
            var captionsFilePath = productionSettings.OutputCaptions ? productionSettings.CaptionsFilePath : null;
            // The frame count is seconds times frame rate, rounded, so 12.5 s at 30 fps gives 375.
            // The checked conversion makes a count beyond the int range throw OverflowException
            // instead of wrapping.
            var frameCount = checked((int)Math.Round(videoDuration.TotalSeconds * productionSettings.FrameRate));
            // The video is always described as MP4, whatever file VideoFilePath names.
            var videoMetadata = new VideoMetadata(productionSettings.VideoFilePath, videoDuration, frameCount, productionSettings.OutputDimensions, FileFormat.FileFormatMp4, captionsFilePath);
            return _shareUploadCoordinator.OutputProductionToPlugin(plugin, videoMetadata);
        }

        /// <summary>
        /// Forwards the call with the result moved ahead of the plugin name, to match the
        /// coordinator's parameter order.
        /// </summary>
        public void HandlePluginUploadResult(string pluginName, OutputResultInfo outputResult, string filePath) =>
            _shareUploadCoordinator.HandlePluginUploadResult(outputResult, pluginName, filePath);
    }
}
