/*
 * Covers plugin export: building ProductionSettings from a plugin id, uploading a production with
 * its video duration, handling the returned OutputResultInfo with a file path, and post-production
 * actions on the settings.
 */
using System;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace WPFCommonFiles.Production
{
    public interface IPluginService
    {
        ProductionSettings GenerateProductionSettings(string pluginId);

        void PostProductionActions(ProductionSettings productionSettings);

        OutputResultInfo UploadProductionToPlugin(ObsaDexOutput plugin, ProductionSettings productionSettings, TimeSpan videoDuration);

        void HandlePluginUploadResult(string pluginName, OutputResultInfo outputResult, string filePath);
    }
}
