/*
 * Gives the project dimensions as a WPF Size, either raw or capped at 1080p.
 */
namespace WPFCommonFiles.Exporter
{
    public interface IExporterDimensionProvider
    {
        System.Windows.Size GetProjectDimensions();
        System.Windows.Size GetProjectDimensionsCapped1080p();
    }
}
