/*
 * Entry point for producing output. ShouldAllowProduction reports the trial watermark dialog's
 * state, ShareToPluginAsync sends to a plugin, and four Produce methods write WebM, MP4, GIF or
 * M4A files from exporter settings.
 */
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public interface IProductionService
    {
        /// <returns>A value indicating the status of the Trial Watermark Dialog.</returns>
        TrialWatermarkDlgResult ShouldAllowProduction();
        Task ShareToPluginAsync(ObsaDexOutput plugin);
        ProductionResult ProduceWebmFromExporter(string outputFilePath, bool shouldRenderCaptions, WebmExporterSettings webmExporterSettings);
        ProductionResult ProduceMP4FromExporter(string outputFilePath, bool shouldRenderCaptions, MP4ExporterSettings mp4ExporterSettings);
        ProductionResult ProduceGIFFromExporter(string outputFilePath, bool shouldRenderCaptions, GIFExporterSettings gifExporterSettings);
        /// <summary>
        /// Unlike the three video formats, M4A takes no shouldRenderCaptions flag.
        /// </summary>
        ProductionResult ProduceM4AFromExporter(string outputFilePath, M4AExporterSettings m4aExporterSettings);
    }
}
