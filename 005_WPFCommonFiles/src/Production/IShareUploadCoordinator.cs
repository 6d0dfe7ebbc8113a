/*
 * Declares two steps for plugin output: one sends an output with its file metadata to a plugin and
 * returns an OutputResultInfo, the other handles such a result.
 */
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace WPFCommonFiles.Production;

public interface IShareUploadCoordinator
{
    OutputResultInfo OutputProductionToPlugin(
        ObsaDexOutput output,
        FileMetadata fileData);

    void HandlePluginUploadResult(
        OutputResultInfo outputResult,
        string pluginName,
        string filePath);
}
