/*
 * Declares making an exporter for a project from a preset, writing to the given output path.
 */
using ObsaDex.Luma;
using WPFCommonFiles.Exporter.Presets;

namespace WPFCommonFiles.Batch
{
    public interface IFileTypeExporterFactory
    {
        IExporter CreateExporter(ProjectInternal project, ExporterPreset preset, string outputFilePath);
    }
}
